/*
 * Request with an isLandId, a leaderId, an optional name and a repeated list of ZhanjianInfo
 * sub-messages under tag 2. The longs are always sent, even as zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_CreateTeam")]
  public class CS_CreateTeam : IExtensible
  {
    private long _isLandId;
    /// <summary>
    /// Each element is written as a length-delimited nested message. The list is never replaced,
    /// only appended to, both by callers and by protobuf-net when reading.
    /// </summary>
    private readonly List<ZhanjianInfo> _info = new List<ZhanjianInfo>();
    private long _leaderId;
    private string _name = string.Empty;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"isLandId")]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }
    [ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info")]
    public List<ZhanjianInfo> info
    {
      get { return _info; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"leaderId")]
    public long leaderId
    {
      get { return _leaderId; }
      set { _leaderId = value; }
    }
    /// <summary>
    /// Skipped on the wire when empty because it matches the empty DefaultValue.
    /// </summary>
    [ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"name"), DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
