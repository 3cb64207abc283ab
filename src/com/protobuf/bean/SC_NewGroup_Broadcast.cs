/*
 * Protobuf-net message holding one optional LastContactInfo under field 1, plus storage for
 * unknown fields so they survive a read-then-write round trip.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_NewGroup_Broadcast")]
  public class SC_NewGroup_Broadcast : IExtensible
  {
    private LastContactInfo _info;
    /// <summary>
    /// When left null, the field is skipped on write, and a reader without field 1 keeps null.
    /// </summary>
    [ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info"), DefaultValue(null)]
    public LastContactInfo info
    {
      get { return _info; }
      set { _info = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
