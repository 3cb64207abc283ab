/*
 * Protobuf-net request naming a wujiangId, an itemId and a count. All three are required and sent
 * as plain varints.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_AddWujiangExp")]
  public class CS_AddWujiangExp : IExtensible
  {
    private long _wujiangId;
    private int _itemId;
    private int _count;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"wujiangId")]
    public long wujiangId
    {
      get { return _wujiangId; }
      set { _wujiangId = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"itemId")]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    /// <summary>
    /// TwosComplement is plain varint, not zigzag. A negative count such as -1 still encodes, but
    /// takes ten bytes instead of one.
    /// </summary>
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"count")]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }

    /// <summary>
    /// Unknown tags read into this object are preserved for reserialization.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
