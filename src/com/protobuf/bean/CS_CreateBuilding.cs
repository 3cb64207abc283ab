/*
 * Request with an isLandId long and two required ints, tmpId and type, under tags 1–3.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_CreateBuilding")]
  public class CS_CreateBuilding : IExtensible
  {
    /// <summary>
    /// A 64-bit field on the wire; the property type must stay long for the peer's values to be
    /// read in full.
    /// </summary>
    private long _isLandId;
    private int _tmpId;
    private int _type;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"isLandId")]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"tmpId")]
    public int tmpId
    {
      get { return _tmpId; }
      set { _tmpId = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type")]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// Stores any tags beyond 1–3 that arrive from the peer.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
