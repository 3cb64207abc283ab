/*
 * Protobuf-net message returning a required errorCode, islandId and endTime around a repeated
 * weixiu list of ZhansunFeichuanInfo.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_Weixiu")]
  public class SC_Weixiu : IExtensible
  {
    private int _errorCode;
    private long _islandId;
    /// <summary>
    /// The list has no setter, and the serializer appends each decoded entry, so a reused instance
    /// keeps its old entries. An empty list writes nothing, not even the tag.
    /// </summary>
    private readonly List<ZhansunFeichuanInfo> _weixiu = new List<ZhansunFeichuanInfo>();
    private long _endTime;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"islandId")]
    public long islandId
    {
      get { return _islandId; }
      set { _islandId = value; }
    }
    [ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"weixiu")]
    public List<ZhansunFeichuanInfo> weixiu
    {
      get { return _weixiu; }
    }
    /// <summary>
    /// endTime sits at field 4, after the list; protobuf-net writes members in field-number order,
    /// so the list bytes come before it.
    /// </summary>
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"endTime")]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
