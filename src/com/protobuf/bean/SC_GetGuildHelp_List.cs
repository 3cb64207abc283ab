/*
 * Wraps one repeated GuildHelpInfo field named list, tag 1, as a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetGuildHelp_List")]
  public class SC_GetGuildHelp_List : IExtensible
  {
    private readonly List<GuildHelpInfo> _list = new List<GuildHelpInfo>();
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"list")]
    public List<GuildHelpInfo> list
    {
      get { return _list; }
    }

    /// <summary>
    /// Storage for unrecognised fields, so a re-encoded message still carries them; it stays null
    /// until it is created on demand.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
