/*
 * Wraps one repeated ActivityInfo field, tag 1, for protobuf-net; decoding appends entries to the
 * list the object owns.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetActivityInfo")]
  public class SC_GetActivityInfo : IExtensible
  {
    private readonly List<ActivityInfo> _info = new List<ActivityInfo>();
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info")]
    public List<ActivityInfo> info
    {
      get { return _info; }
    }

    /// <summary>
    /// Created on demand to hold fields with tags this class does not declare, so they are kept
    /// when the message is re-encoded.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
