/*
 * Request pairing a long id with an int count under tags 1 and 2, both required varints. The id is
 * 64-bit, unlike the int ids in several sibling contracts, so narrowing it to int would cut off
 * larger values.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_FangqiFeichuan")]
  public class CS_FangqiFeichuan : IExtensible
  {
    private long _id;
    private int _count;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public long id
    {
      get { return _id; }
      set { _id = value; }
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
