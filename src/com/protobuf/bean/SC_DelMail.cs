/*
 * Protobuf-net message with a required int errorCode and a repeated list of long mailId values at
 * field 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_DelMail")]
  public class SC_DelMail : IExtensible
  {
    private int _errorCode;
    /// <summary>
    /// Readonly and never null. The field isn't packed, so each id becomes its own tagged varint;
    /// an empty list writes nothing, and reading appends.
    /// </summary>
    private readonly List<long> _mailId = new List<long>();
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    [ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"mailId")]
    public List<long> mailId
    {
      get { return _mailId; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
