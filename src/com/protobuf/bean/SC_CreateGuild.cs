/*
 * Protobuf-net message with a required int errorCode and an optional nested GuildInfo at field 2.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_CreateGuild")]
  public class SC_CreateGuild : IExtensible
  {
    private int _errorCode;
    private GuildInfo _info;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    /// <summary>
    /// A null info is omitted on write and stays null when field 2 is absent, so readers must test
    /// it for null.
    /// </summary>
    [ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info"), DefaultValue(null)]
    public GuildInfo info
    {
      get { return _info; }
      set { _info = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
