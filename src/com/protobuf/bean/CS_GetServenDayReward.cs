/*
 * Request with three required ints, id, itemId and type, under tags 1–3. Each is written even at
 * zero, so the receiver always sees all three.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_GetServenDayReward")]
  public class CS_GetServenDayReward : IExtensible
  {
    private int _id;
    private int _itemId;
    private int _type;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"itemId")]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type")]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// Holds fields with tags other than 1–3 that were read from the peer, so they are written back
    /// if this instance is reserialized.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
