/*
 * A message with one optional string, guildName, as field 1. An empty guildName equals its
 * declared default and is left off the wire. A reader that finds no field 1 keeps string.Empty.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_SerchGuild")]
  public class CS_SerchGuild : IExtensible
  {
    private string _guildName = string.Empty;
    [ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"guildName"), DefaultValue("")]
    public string guildName
    {
      get { return _guildName; }
      set { _guildName = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
