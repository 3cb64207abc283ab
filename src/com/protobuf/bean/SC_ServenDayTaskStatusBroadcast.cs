/*
 * Protobuf-net message with a required id, a status and a 64-bit count, fields 1 to 3.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_ServenDayTaskStatusBroadcast")]
  public class SC_ServenDayTaskStatusBroadcast : IExtensible
  {
    private int _id;
    private int _status;
    /// <summary>
    /// count is long here, unlike the int count of SC_RefreshTaskStatus_Broadcast.
    /// ServenDayRewardInfo also keeps count as long, but under field 2 with status at 3.
    /// </summary>
    private long _count;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"status")]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"count")]
    public long count
    {
      get { return _count; }
      set { _count = value; }
    }

    /// <summary>
    /// Unknown incoming fields are stored here and written back out.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
