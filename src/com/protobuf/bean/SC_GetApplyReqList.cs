/*
 * Wraps one repeated FriendApplyInfo field for protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetApplyReqList")]
  public class SC_GetApplyReqList : IExtensible
  {
    /// <summary>
    /// Readonly and initialised here, so callers never see null; decoding adds each received item,
    /// and an empty field leaves the list empty.
    /// </summary>
    private readonly List<FriendApplyInfo> _info = new List<FriendApplyInfo>();
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info")]
    public List<FriendApplyInfo> info
    {
      get { return _info; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
