/*
 * Contract with a required int count at tag 1 and a repeated list of HuoyueDetailInfo at tag 2.
 * SC_GetHuoyueInfo holds two instances of it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"HuoyueInfo")]
  public class HuoyueInfo : IExtensible
  {
    private int _count;
    /// <summary>
    /// The list is created with the object and only exposed through a getter, so it is never null.
    /// Protobuf-net fills it by adding elements, and an empty list writes nothing for tag 2.
    /// </summary>
    private readonly List<HuoyueDetailInfo> _info = new List<HuoyueDetailInfo>();
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"count")]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    [ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info")]
    public List<HuoyueDetailInfo> info
    {
      get { return _info; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
