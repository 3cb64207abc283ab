/*
 * Request with two required ints, type under tag 1 and id under tag 2. This tag order differs from
 * sibling contracts that put id first, and the tags, not the declaration order, fix the wire
 * layout.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_GetVipReward")]
  public class CS_GetVipReward : IExtensible
  {
    private int _type;
    private int _id;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type")]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
