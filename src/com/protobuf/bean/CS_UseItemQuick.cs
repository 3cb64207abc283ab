/*
 * Request contract with the same three tags as CS_UseItem: itemId at 1, islandId at 2 and count at
 * 3. Here itemId is an int rather than a long. All three are required, so zeros are still written.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_UseItemQuick")]
  public class CS_UseItemQuick : IExtensible
  {
    /// <summary>
    /// An int, matching ItemUseInfo.itemId. Values above 2,147,483,647 that a long itemId could
    /// hold cannot be set here.
    /// </summary>
    private int _itemId;
    private long _islandId;
    private int _count;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"itemId")]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"islandId")]
    public long islandId
    {
      get { return _islandId; }
      set { _islandId = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"count")]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
