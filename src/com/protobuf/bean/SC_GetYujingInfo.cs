/*
 * Pairs a required ownerIslandId with an optional YujingInfo sub-message in one protobuf-net
 * message.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetYujingInfo")]
  public class SC_GetYujingInfo : IExtensible
  {
    /// <summary>
    /// Required, so it is written even when 0.
    /// </summary>
    private long _ownerIslandId;
    private YujingInfo _info;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"ownerIslandId")]
    public long ownerIslandId
    {
      get { return _ownerIslandId; }
      set { _ownerIslandId = value; }
    }
    /// <summary>
    /// Null when absent from the wire and skipped on encode when null, so callers need a null check
    /// before reading it.
    /// </summary>
    [ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info"), DefaultValue(null)]
    public YujingInfo info
    {
      get { return _info; }
      set { _info = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
