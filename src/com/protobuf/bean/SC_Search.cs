/*
 * Protobuf-net message wrapping a single optional OtherRoleInfo in field 1.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_Search")]
  public class SC_Search : IExtensible
  {
    private OtherRoleInfo _info;
    /// <summary>
    /// DefaultValue(null) marks null as the default, so an unset info is left off the wire and
    /// reads back as null.
    /// </summary>
    [ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info"), DefaultValue(null)]
    public OtherRoleInfo info
    {
      get { return _info; }
      set { _info = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
