/*
 * Protobuf-net message of five required fields, type, islandId, id, endTime and name, numbered 1
 * to 5. Each is written even at its default, and unknown fields are kept for round trips.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_ReduceTime_Broadcast")]
  public class SC_ReduceTime_Broadcast : IExtensible
  {
    private int _type;
    private long _islandId;
    private int _id;
    private long _endTime;
    /// <summary>
    /// Starts as string.Empty, so a message built without setting name still holds a non-null
    /// string.
    /// </summary>
    private string _name = string.Empty;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type")]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"islandId")]
    public long islandId
    {
      get { return _islandId; }
      set { _islandId = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// endTime is a 64-bit value with no unit set in this code; TwosComplement writes it as a plain
    /// varint.
    /// </summary>
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"endTime")]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    [ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"name")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
