/*
 * Item record with four required varint fields and one optional string. The varint fields are long
 * itemId, int templateId, int count and long endTime at tags 1 to 4, and the string attr is at tag
 * 5. It is the element type of SC_GetBagInfo.info and of all three SC_ItemUpdate_Broadcast lists.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"ItemInfo")]
  public class ItemInfo : IExtensible
  {
    private long _itemId;
    private int _templateId;
    private int _count;
    private long _endTime;
    /// <summary>
    /// Starts as string.Empty rather than null, matching its DefaultValue. A message without tag 5
    /// therefore still yields an empty string.
    /// </summary>
    private string _attr = string.Empty;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"itemId")]
    public long itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"templateId")]
    public int templateId
    {
      get { return _templateId; }
      set { _templateId = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"count")]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"endTime")]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    /// <summary>
    /// Because attr is optional with DefaultValue(""), an empty string is not written at all. Only
    /// a non-empty attr produces a tag 5 entry on the wire.
    /// </summary>
    [ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"attr"), DefaultValue("")]
    public string attr
    {
      get { return _attr; }
      set { _attr = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
