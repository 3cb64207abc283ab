/*
 * Protobuf-net contract carrying a buf entry: two int and two long fields under tags 1–4. All four
 * are marked required, so every one is written even when zero.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"BufInfo")]
  public class BufInfo : IExtensible
  {
    private int _bufId;
    private int _subType;
    private long _beginTime;
    private long _expiredTime;
    /// <summary>
    /// Tag numbers, not property names, identify fields on the wire. Renumbering any of these
    /// breaks messages exchanged with a peer built on the old numbers.
    /// </summary>
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"bufId")]
    public int bufId
    {
      get { return _bufId; }
      set { _bufId = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"subType")]
    public int subType
    {
      get { return _subType; }
      set { _subType = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"beginTime")]
    public long beginTime
    {
      get { return _beginTime; }
      set { _beginTime = value; }
    }
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"expiredTime")]
    public long expiredTime
    {
      get { return _expiredTime; }
      set { _expiredTime = value; }
    }

    /// <summary>
    /// Keeps unrecognised fields so they survive a read-then-write round trip.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
