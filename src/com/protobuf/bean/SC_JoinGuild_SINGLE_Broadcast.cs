/*
 * Carries an optional GuildInfo named guildInfo and a repeated GuildMemberInfo list as one
 * protobuf-net message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_JoinGuild_SINGLE_Broadcast")]
  public class SC_JoinGuild_SINGLE_Broadcast : IExtensible
  {
    private GuildInfo _guildInfo;
    /// <summary>
    /// Never null; members are appended during decoding, so zero members means an empty list.
    /// </summary>
    private readonly List<GuildMemberInfo> _member = new List<GuildMemberInfo>();
    /// <summary>
    /// May be null after decoding when tag 1 is absent; a null value is simply not written.
    /// </summary>
    [ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"guildInfo"), DefaultValue(null)]
    public GuildInfo guildInfo
    {
      get { return _guildInfo; }
      set { _guildInfo = value; }
    }
    [ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"member")]
    public List<GuildMemberInfo> member
    {
      get { return _member; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
