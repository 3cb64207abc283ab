/*
 * Request listing mailId values as a repeated long under tag 1. An empty list produces an empty
 * message, and duplicates are sent as given.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_DelMail")]
  public class CS_DelMail : IExtensible
  {
    private readonly List<long> _mailId = new List<long>();
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"mailId")]
    public List<long> mailId
    {
      get { return _mailId; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
