/*
 * Protobuf-net message pairing an errorCode that is always written with an optional MailInfo that
 * is omitted while null.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_OpenMail")]
  public class SC_OpenMail : IExtensible
  {
    private int _errorCode;
    private MailInfo _mailInfo;
    /// <summary>
    /// IsRequired makes a zero code still go on the wire; as a TwosComplement plain varint, a
    /// negative code takes ten bytes.
    /// </summary>
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    [ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"mailInfo"), DefaultValue(null)]
    public MailInfo mailInfo
    {
      get { return _mailInfo; }
      set { _mailInfo = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
