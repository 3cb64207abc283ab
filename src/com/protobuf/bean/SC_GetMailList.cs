/*
 * Wraps one repeated MailSimpleInfo field, tag 1, for protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetMailList")]
  public class SC_GetMailList : IExtensible
  {
    /// <summary>
    /// Initialised here and get-only, so it is never null; protobuf-net adds each decoded entry,
    /// and an absent tag leaves it empty.
    /// </summary>
    private readonly List<MailSimpleInfo> _info = new List<MailSimpleInfo>();
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info")]
    public List<MailSimpleInfo> info
    {
      get { return _info; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
