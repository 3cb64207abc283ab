/*
 * Wraps one repeated WujiangInfo field, tag 1, for protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetWujiangList")]
  public class SC_GetWujiangList : IExtensible
  {
    /// <summary>
    /// Created here and exposed without a setter, so it is never null, and decoding fills it by
    /// appending each WujiangInfo.
    /// </summary>
    private readonly List<WujiangInfo> _wujiangInfo = new List<WujiangInfo>();
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"wujiangInfo")]
    public List<WujiangInfo> wujiangInfo
    {
      get { return _wujiangInfo; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
