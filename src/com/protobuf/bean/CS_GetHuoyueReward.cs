/*
 * Contract with two required varint fields: an int id at tag 1 and a long islandId at tag 2.
 * SC_GetHuoyueReward repeats both names, but under tags 2 and 3.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_GetHuoyueReward")]
  public class CS_GetHuoyueReward : IExtensible
  {
    private int _id;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Spelled islandId here, not isLandId as in the unit and cangku contracts. Only tag 2 reaches
    /// the wire, so the spelling matters just to code that uses the property.
    /// </summary>
    private long _islandId;
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"islandId")]
    public long islandId
    {
      get { return _islandId; }
      set { _islandId = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
