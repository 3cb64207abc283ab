/*
 * Protobuf-net contract for an activity record with three required varint fields, id, status and
 * endTime. Unknown fields read from the wire are kept in the extension object and written back
 * out.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"ActivityInfo")]
  public class ActivityInfo : IExtensible
  {
    private int _id;
    private int _status;
    private long _endTime;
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
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"endTime")]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }

    /// <summary>
    /// Holds fields whose tags this contract does not declare; Extensible creates it on first
    /// request only when createIfMissing is true.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
