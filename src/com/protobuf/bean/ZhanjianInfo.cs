/*
 * Two-field message of required integers, tempId under tag 1 and count under tag 2, each always
 * written as a plain varint; for example count = 5 encodes as the bytes 0x10 0x05.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"ZhanjianInfo")]
  public class ZhanjianInfo : IExtensible
  {
    private int _tempId;
    private int _count;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"tempId")]
    public int tempId
    {
      get { return _tempId; }
      set { _tempId = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"count")]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
