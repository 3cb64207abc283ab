/*
 * Holds one protobuf-net message: a required isLandId plus three repeated FeichuanInfo lists,
 * insert, update and delete, that decoding fills in place.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_FeichuanUpdate_Broadcast")]
  public class SC_FeichuanUpdate_Broadcast : IExtensible
  {
    /// <summary>
    /// Required, so it is written even when 0; TwosComplement makes it a plain varint, which takes
    /// ten bytes if the value is negative.
    /// </summary>
    private long _isLandId;
    /// <summary>
    /// Get-only and created here, so these lists are never null; decoding appends to them, and an
    /// absent tag leaves a list empty.
    /// </summary>
    private readonly List<FeichuanInfo> _insert = new List<FeichuanInfo>();
    private readonly List<FeichuanInfo> _update = new List<FeichuanInfo>();
    private readonly List<FeichuanInfo> _delete = new List<FeichuanInfo>();
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"isLandId")]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }
    [ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"insert")]
    public List<FeichuanInfo> insert
    {
      get { return _insert; }
    }
    [ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"update")]
    public List<FeichuanInfo> update
    {
      get { return _update; }
    }
    [ProtoMember(4, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"delete")]
    public List<FeichuanInfo> delete
    {
      get { return _delete; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
