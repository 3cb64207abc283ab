/*
 * Carries a single repeated BufInfo field, tag 1, as a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetBufList")]
  public class SC_GetBufList : IExtensible
  {
    private readonly List<BufInfo> _bufInfo = new List<BufInfo>();
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"bufInfo")]
    public List<BufInfo> bufInfo
    {
      get { return _bufInfo; }
    }

    /// <summary>
    /// Holds fields with undeclared tags and is created only when protobuf-net asks with
    /// createIfMissing true.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
