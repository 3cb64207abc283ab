/*
 * Combines a required errorCode, an optional RoleInfo sub-message and a required serverOpenTime in
 * one protobuf-net message.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_Login")]
  public class SC_Login : IExtensible
  {
    private int _errorCode;
    /// <summary>
    /// Not required and defaulting to null: a null roleInfo is left off the wire, and after
    /// decoding it is null when tag 2 was not sent, so check it before reading it.
    /// </summary>
    private RoleInfo _roleInfo;
    private long _serverOpenTime;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    [ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"roleInfo"), DefaultValue(null)]
    public RoleInfo roleInfo
    {
      get { return _roleInfo; }
      set { _roleInfo = value; }
    }
    /// <summary>
    /// Required, so it is written even at 0.
    /// </summary>
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"serverOpenTime")]
    public long serverOpenTime
    {
      get { return _serverOpenTime; }
      set { _serverOpenTime = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
