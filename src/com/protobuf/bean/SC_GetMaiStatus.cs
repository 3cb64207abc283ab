/*
 * Holds four required int counters, fightReportCount, sysmailCount, guildmailCount and chatCount,
 * as one protobuf-net message.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetMaiStatus")]
  public class SC_GetMaiStatus : IExtensible
  {
    /// <summary>
    /// All four counters are required, so each one is written even when 0 instead of being dropped
    /// as a default value.
    /// </summary>
    private int _fightReportCount;
    private int _sysmailCount;
    private int _guildmailCount;
    private int _chatCount;
    /// <summary>
    /// TwosComplement writes the int as a plain varint: values 0 to 127 take one byte, 128 takes
    /// two, and a negative value is sign-extended to ten bytes.
    /// </summary>
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"fightReportCount")]
    public int fightReportCount
    {
      get { return _fightReportCount; }
      set { _fightReportCount = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"sysmailCount")]
    public int sysmailCount
    {
      get { return _sysmailCount; }
      set { _sysmailCount = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"guildmailCount")]
    public int guildmailCount
    {
      get { return _guildmailCount; }
      set { _guildmailCount = value; }
    }
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"chatCount")]
    public int chatCount
    {
      get { return _chatCount; }
      set { _chatCount = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
