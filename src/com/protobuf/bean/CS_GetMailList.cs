/*
 * Request carrying a repeated long id list under tag 1, written unpacked. An empty list sends
 * nothing, and the getter-only list is appended to, never replaced.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_GetMailList")]
  public class CS_GetMailList : IExtensible
  {
    private readonly List<long> _id = new List<long>();
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public List<long> id
    {
      get { return _id; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
