/*
 * A message of two required numbers: islandId as a long in field 1 and type as an int in field 2.
 * Both are written even when zero. As plain varints, an islandId of 200 takes two bytes and a
 * negative type takes ten.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_Refresh")]
  public class CS_Refresh : IExtensible
  {
    private long _islandId;
    private int _type;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"islandId")]
    public long islandId
    {
      get { return _islandId; }
      set { _islandId = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type")]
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
