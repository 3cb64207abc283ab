/*
 * Wraps one repeated ShoucangInfo field, tag 1, as a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetShoucangInfo")]
  public class SC_GetShoucangInfo : IExtensible
  {
    /// <summary>
    /// Built with the object and never replaced; protobuf-net fills it by appending, so it is
    /// empty, not null, when nothing arrives.
    /// </summary>
    private readonly List<ShoucangInfo> _info = new List<ShoucangInfo>();
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info")]
    public List<ShoucangInfo> info
    {
      get { return _info; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
