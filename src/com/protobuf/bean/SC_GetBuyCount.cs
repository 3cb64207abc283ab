/*
 * Carries two independent repeated TeamItemInfo fields, info at tag 1 and lianmengInfo at tag 2,
 * and protobuf-net decoding fills both by appending.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetBuyCount")]
  public class SC_GetBuyCount : IExtensible
  {
    private readonly List<TeamItemInfo> _info = new List<TeamItemInfo>();
    /// <summary>
    /// Same element type as _info; only the tag number tells the two lists apart on the wire, so
    /// both tags must stay as declared.
    /// </summary>
    private readonly List<TeamItemInfo> _lianmengInfo = new List<TeamItemInfo>();
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info")]
    public List<TeamItemInfo> info
    {
      get { return _info; }
    }
    [ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"lianmengInfo")]
    public List<TeamItemInfo> lianmengInfo
    {
      get { return _lianmengInfo; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
