/*
 * A message with a required long islandId (field 1), a required int type (field 2) and a repeated
 * list of ZhansunFeichuanInfo entries (field 3). The two numbers are written even when zero. The
 * list is never null because it is created with the object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_Weixiu")]
  public class CS_Weixiu : IExtensible
  {
    private long _islandId;
    private int _type;
    private readonly List<ZhansunFeichuanInfo> _weixiu = new List<ZhansunFeichuanInfo>();
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"islandId")]
    public long islandId
    {
      get { return _islandId; }
      set { _islandId = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type")]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// The property is get-only, so deserialization adds entries to the existing list. Each element
    /// is written as its own length-prefixed field-3 sub-message, and an empty list writes nothing.
    /// </summary>
    [ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"weixiu")]
    public List<ZhansunFeichuanInfo> weixiu
    {
      get { return _weixiu; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
