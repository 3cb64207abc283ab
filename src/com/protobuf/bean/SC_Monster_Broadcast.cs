/*
 * Carries a single required int lv as a protobuf-net message.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_Monster_Broadcast")]
  public class SC_Monster_Broadcast : IExtensible
  {
    /// <summary>
    /// Required, so it is written even when 0; values up to 127 fit in one varint byte.
    /// </summary>
    private int _lv;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"lv")]
    public int lv
    {
      get { return _lv; }
      set { _lv = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
