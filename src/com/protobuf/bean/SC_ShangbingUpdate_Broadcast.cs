/*
 * Protobuf-net message for one isLandId carrying three separate repeated lists of
 * ZhansunFeichuanInfo, named insert, update and delete, under fields 2 to 4.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_ShangbingUpdate_Broadcast")]
  public class SC_ShangbingUpdate_Broadcast : IExtensible
  {
    /// <summary>
    /// Spelled isLandId, both as property and as wire name, unlike islandId elsewhere; decoding
    /// matches on field number 1, not on the name.
    /// </summary>
    private long _isLandId;
    /// <summary>
    /// The three lists are readonly and filled by Add. Empty lists emit nothing, and decoding into
    /// a reused instance appends to whatever each list already holds.
    /// </summary>
    private readonly List<ZhansunFeichuanInfo> _insert = new List<ZhansunFeichuanInfo>();
    private readonly List<ZhansunFeichuanInfo> _update = new List<ZhansunFeichuanInfo>();
    private readonly List<ZhansunFeichuanInfo> _delete = new List<ZhansunFeichuanInfo>();
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"isLandId")]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }
    [ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"insert")]
    public List<ZhansunFeichuanInfo> insert
    {
      get { return _insert; }
    }
    [ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"update")]
    public List<ZhansunFeichuanInfo> update
    {
      get { return _update; }
    }
    [ProtoMember(4, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"delete")]
    public List<ZhansunFeichuanInfo> delete
    {
      get { return _delete; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
