/*
 * Request with three required longs, ownerIslandId, teamId and teamIslandId, under tags 1–3. All
 * three are always written, so a zero in any of them reaches the receiver as an explicit value
 * rather than an absent field.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_GetYujingInfo")]
  public class CS_GetYujingInfo : IExtensible
  {
    private long _ownerIslandId;
    private long _teamId;
    private long _teamIslandId;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"ownerIslandId")]
    public long ownerIslandId
    {
      get { return _ownerIslandId; }
      set { _ownerIslandId = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"teamId")]
    public long teamId
    {
      get { return _teamId; }
      set { _teamId = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"teamIslandId")]
    public long teamIslandId
    {
      get { return _teamIslandId; }
      set { _teamIslandId = value; }
    }

    /// <summary>
    /// Keeps fields with tags beyond 3 that this contract does not map to a property.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
