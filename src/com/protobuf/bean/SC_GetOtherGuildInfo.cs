/*
 * Carries an optional GuildInfo and a repeated GuildMemberInfo list as one protobuf-net message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetOtherGuildInfo")]
  public class SC_GetOtherGuildInfo : IExtensible
  {
    private GuildInfo _info;
    private readonly List<GuildMemberInfo> _member = new List<GuildMemberInfo>();
    /// <summary>
    /// Optional with DefaultValue(null): a null info is left off the wire, and after decoding it
    /// stays null when tag 1 was absent, so check it before use.
    /// </summary>
    [ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info"), DefaultValue(null)]
    public GuildInfo info
    {
      get { return _info; }
      set { _info = value; }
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
