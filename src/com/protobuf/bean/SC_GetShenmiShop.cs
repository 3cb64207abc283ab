/*
 * Carries a repeated ShenmiShopInfo list and two required values, nextRefreshTime as a long and
 * nextRefreshCount as an int, in one protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetShenmiShop")]
  public class SC_GetShenmiShop : IExtensible
  {
    /// <summary>
    /// Never null; decoding appends each item, so an absent tag 1 leaves it empty.
    /// </summary>
    private readonly List<ShenmiShopInfo> _info = new List<ShenmiShopInfo>();
    /// <summary>
    /// Both scalars are required and so are written even when 0; each is a plain varint, so a value
    /// of 300 takes two bytes.
    /// </summary>
    private long _nextRefreshTime;
    private int _nextRefreshCount;
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info")]
    public List<ShenmiShopInfo> info
    {
      get { return _info; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"nextRefreshTime")]
    public long nextRefreshTime
    {
      get { return _nextRefreshTime; }
      set { _nextRefreshTime = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"nextRefreshCount")]
    public int nextRefreshCount
    {
      get { return _nextRefreshCount; }
      set { _nextRefreshCount = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
