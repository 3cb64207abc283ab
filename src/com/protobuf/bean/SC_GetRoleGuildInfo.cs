/*
 * Bundles a required status, an optional GuildInfo, repeated members, a repeated list of 64-bit
 * req values and a required canEnterTime into one protobuf-net message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetRoleGuildInfo")]
  public class SC_GetRoleGuildInfo : IExtensible
  {
    private int _status;
    private GuildInfo _info;
    private readonly List<GuildMemberInfo> _member = new List<GuildMemberInfo>();
    private readonly List<long> _req = new List<long>();
    private long _canEnterTime;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"status")]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    /// <summary>
    /// Null unless tag 2 arrives; when it is null it is not written, so readers must allow for it.
    /// </summary>
    [ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info"), DefaultValue(null)]
    public GuildInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    [ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"member")]
    public List<GuildMemberInfo> member
    {
      get { return _member; }
    }
    /// <summary>
    /// No packing is requested, so each long is written as its own tagged varint; a negative value
    /// takes ten bytes.
    /// </summary>
    [ProtoMember(4, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"req")]
    public List<long> req
    {
      get { return _req; }
    }
    /// <summary>
    /// Required like status, so it is written even when 0.
    /// </summary>
    [ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"canEnterTime")]
    public long canEnterTime
    {
      get { return _canEnterTime; }
      set { _canEnterTime = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
