/*
 * Carries one repeated GuildInfo field, tag 1, as a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetGuildList")]
  public class SC_GetGuildList : IExtensible
  {
    /// <summary>
    /// The list is never null; an absent field leaves it empty, and decoding only ever adds to it.
    /// </summary>
    private readonly List<GuildInfo> _info = new List<GuildInfo>();
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info")]
    public List<GuildInfo> info
    {
      get { return _info; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
