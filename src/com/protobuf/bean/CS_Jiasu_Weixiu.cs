/*
 * Request with a single required long, islandId, under tag 1. It is always written, even as zero,
 * and undeclared incoming tags are retained in the extension object.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_Jiasu_Weixiu")]
  public class CS_Jiasu_Weixiu : IExtensible
  {
    private long _islandId;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"islandId")]
    public long islandId
    {
      get { return _islandId; }
      set { _islandId = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
