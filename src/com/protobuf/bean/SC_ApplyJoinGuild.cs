/*
 * Protobuf-net message with a required int errorCode at field 1 and a required long guildId at
 * field 2.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_ApplyJoinGuild")]
  public class SC_ApplyJoinGuild : IExtensible
  {
    private int _errorCode;
    private long _guildId;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    /// <summary>
    /// Being required, guildId is written even when zero, so the value arrives on every message
    /// whatever errorCode holds.
    /// </summary>
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"guildId")]
    public long guildId
    {
      get { return _guildId; }
      set { _guildId = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
