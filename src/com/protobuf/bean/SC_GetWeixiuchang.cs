/*
 * Carries a required isLandId, a repeated ZhansunFeichuanInfo list and a required endTime in one
 * protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetWeixiuchang")]
  public class SC_GetWeixiuchang : IExtensible
  {
    private long _isLandId;
    /// <summary>
    /// Never null; protobuf-net appends each decoded element, and the list stays empty when tag 2
    /// is absent.
    /// </summary>
    private readonly List<ZhansunFeichuanInfo> _info = new List<ZhansunFeichuanInfo>();
    private long _endTime;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"isLandId")]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }
    [ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info")]
    public List<ZhansunFeichuanInfo> info
    {
      get { return _info; }
    }
    /// <summary>
    /// Required, so it is written even when 0; as a plain varint, a negative endTime takes ten
    /// bytes.
    /// </summary>
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"endTime")]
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
