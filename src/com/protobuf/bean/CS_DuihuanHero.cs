/*
 * Request with one required int, tpId, under tag 1. It is written even when zero, and unknown
 * incoming tags are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_DuihuanHero")]
  public class CS_DuihuanHero : IExtensible
  {
    private int _tpId;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"tpId")]
    public int tpId
    {
      get { return _tpId; }
      set { _tpId = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
