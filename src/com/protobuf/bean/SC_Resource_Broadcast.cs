/*
 * Contract with three required varint fields and one optional long. The required ones are int
 * moneyType at tag 1, long moneyValue at tag 2 and long current at tag 3; the optional one is
 * islandId at tag 4. It is the element type of the res lists in SC_AddUnit and SC_ReduceUnit.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_Resource_Broadcast")]
  public class SC_Resource_Broadcast : IExtensible
  {
    private int _moneyType;
    private long _moneyValue;
    private long _current;
    private long _islandId;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"moneyType")]
    public int moneyType
    {
      get { return _moneyType; }
      set { _moneyType = value; }
    }
    /// <summary>
    /// Both moneyValue and current are required longs, so each is written as a varint even when
    /// zero. Because of TwosComplement, a negative value takes ten bytes.
    /// </summary>
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"moneyValue")]
    public long moneyValue
    {
      get { return _moneyValue; }
      set { _moneyValue = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"current")]
    public long current
    {
      get { return _current; }
      set { _current = value; }
    }
    /// <summary>
    /// Optional with a zero default: an islandId of 0 is omitted on write and reads back as 0 when
    /// tag 4 is missing.
    /// </summary>
    [ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"islandId"), DefaultValue(default(long))]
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
