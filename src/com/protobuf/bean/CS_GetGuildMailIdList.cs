/*
 * Request with one required long, time, under tag 1. Because it is required, a time of 0 is still
 * written, and as a varint any long value round-trips.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_GetGuildMailIdList")]
  public class CS_GetGuildMailIdList : IExtensible
  {
    private long _time;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"time")]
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
