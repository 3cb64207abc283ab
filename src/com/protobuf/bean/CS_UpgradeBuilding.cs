/*
 * A message of three required numbers: isLandId and id as longs in fields 1 and 2, and type as an
 * int in field 3. All three are written even when zero. As plain varints, an id of 300 takes two
 * bytes and a negative type takes ten.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_UpgradeBuilding")]
  public class CS_UpgradeBuilding : IExtensible
  {
    private long _isLandId;
    private long _id;
    private int _type;
    /// <summary>
    /// Only field number 1 goes on the wire. The Name string just labels the field in a generated
    /// schema, so its exact spelling does not affect decoding.
    /// </summary>
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"isLandId")]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public long id
    {
      get { return _id; }
      set { _id = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type")]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
