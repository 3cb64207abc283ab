/*
 * Request with one required long, isLandId, under tag 1. It is written even when 0, and as a
 * 64-bit varint it holds any long value unchanged.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_GetWeixiuchang")]
  public class CS_GetWeixiuchang : IExtensible
  {
    private long _isLandId;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"isLandId")]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
