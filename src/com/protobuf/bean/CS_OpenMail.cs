/*
 * A message with one required long, mailId, as field 1. It is written on every serialization, so a
 * mailId of 0 still costs a tag byte plus a one-byte varint.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_OpenMail")]
  public class CS_OpenMail : IExtensible
  {
    private long _mailId;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"mailId")]
    public long mailId
    {
      get { return _mailId; }
      set { _mailId = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
