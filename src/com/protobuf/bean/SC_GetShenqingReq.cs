/*
 * Wraps a single repeated GuildApplyInfo field, tag 1, for protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetShenqingReq")]
  public class SC_GetShenqingReq : IExtensible
  {
    private readonly List<GuildApplyInfo> _info = new List<GuildApplyInfo>();
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info")]
    public List<GuildApplyInfo> info
    {
      get { return _info; }
    }

    /// <summary>
    /// Keeps fields whose tags are not declared here; Extensible creates it on demand when
    /// createIfMissing is true.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
