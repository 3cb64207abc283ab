/*
 * Protobuf-net message of five required numbers: an int errorCode, a long id, the ints type and
 * tmpId, and a long endTime. Every field is written even when zero, so a reply always carries all
 * five values whatever errorCode holds.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_CreateBuilding")]
  public class SC_CreateBuilding : IExtensible
  {
    private int _errorCode;
    private long _id;
    private int _type;
    private int _tmpId;
    private long _endTime;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    /// <summary>
    /// id is 64-bit but tmpId is 32-bit. Both are varints on the wire, so 1 takes one byte and
    /// 2,147,483,647 takes five in either.
    /// </summary>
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
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"tmpId")]
    public int tmpId
    {
      get { return _tmpId; }
      set { _tmpId = value; }
    }
    [ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"endTime")]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
