/*
 * Carries one optional GuildMemberInfo sub-message, member, for protobuf-net.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_JoinGuild_ALL_Broadcast")]
  public class SC_JoinGuild_ALL_Broadcast : IExtensible
  {
    private GuildMemberInfo _member;
    /// <summary>
    /// Defaults to null and is not required, so a null member is omitted when encoding and stays
    /// null when tag 1 is absent on decode.
    /// </summary>
    [ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"member"), DefaultValue(null)]
    public GuildMemberInfo member
    {
      get { return _member; }
      set { _member = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
