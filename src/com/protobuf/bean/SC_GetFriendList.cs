/*
 * Wraps a single repeated FriendInfo field, tag 1, for protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetFriendList")]
  public class SC_GetFriendList : IExtensible
  {
    /// <summary>
    /// Created with the object and only readable, so protobuf-net fills it by adding items rather
    /// than replacing it.
    /// </summary>
    private readonly List<FriendInfo> _info = new List<FriendInfo>();
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info")]
    public List<FriendInfo> info
    {
      get { return _info; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
