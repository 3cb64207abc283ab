/*
 * Wraps a repeated MailIdInfo field named id, tag 1, for protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetGuildMailIdList")]
  public class SC_GetGuildMailIdList : IExtensible
  {
    /// <summary>
    /// Readonly and built here, so it is never null, and decoding appends every received element.
    /// </summary>
    private readonly List<MailIdInfo> _id = new List<MailIdInfo>();
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"id")]
    public List<MailIdInfo> id
    {
      get { return _id; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
