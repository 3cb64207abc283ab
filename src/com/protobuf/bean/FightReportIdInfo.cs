/*
 * A message of three required numbers: id and time as longs in fields 1 and 3, and type as an int
 * in field 2. All are written even when zero, as plain varints. A time value around 2^40 therefore
 * takes six bytes, a type of 2 takes one, and any negative value takes ten.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"FightReportIdInfo")]
  public class FightReportIdInfo : IExtensible
  {
    private long _id;
    private int _type;
    private long _time;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public long id
    {
      get { return _id; }
      set { _id = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type")]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"time")]
    public long time
    {
      get { return _time; }
      set { _time = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
