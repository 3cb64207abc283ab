/*
 * Pairs a required isLandId with a repeated FeichuanInfo list as one protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetFeichuanList")]
  public class SC_GetFeichuanList : IExtensible
  {
    /// <summary>
    /// Required, so it is serialised even when 0 instead of being skipped as a default.
    /// </summary>
    private long _isLandId;
    /// <summary>
    /// Never null; decoding appends each FeichuanInfo, and when no entries arrive the list stays
    /// empty.
    /// </summary>
    private readonly List<FeichuanInfo> _info = new List<FeichuanInfo>();
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"isLandId")]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }
    [ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info")]
    public List<FeichuanInfo> info
    {
      get { return _info; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
