/*
 * Protobuf-net record of a required id, a 64-bit count and a status, fields 1 to 3.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"ServenDayRewardInfo")]
  public class ServenDayRewardInfo : IExtensible
  {
    private int _id;
    /// <summary>
    /// The field order differs from SC_ServenDayTaskStatusBroadcast, which puts status at 2 and
    /// count at 3, so map by name, not by position, when copying between them.
    /// </summary>
    private long _count;
    private int _status;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"count")]
    public long count
    {
      get { return _count; }
      set { _count = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"status")]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }

    /// <summary>
    /// Stores fields not declared here so they survive re-serialization.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
