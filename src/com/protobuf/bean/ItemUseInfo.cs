/*
 * Contract with two required fields: int itemId at tag 1 and long nextUseTime at tag 2. The int
 * itemId matches CS_UseItemQuick rather than the long used by ItemInfo and CS_UseItem.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"ItemUseInfo")]
  public class ItemUseInfo : IExtensible
  {
    private int _itemId;
    private long _nextUseTime;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"itemId")]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    /// <summary>
    /// Required, so it is written as a varint even when zero.
    /// </summary>
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"nextUseTime")]
    public long nextUseTime
    {
      get { return _nextUseTime; }
      set { _nextUseTime = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
