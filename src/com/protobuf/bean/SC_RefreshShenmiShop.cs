/*
 * Protobuf-net message carrying a repeated list of ShenmiShopInfo entries and a required
 * nextRefreshTime.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_RefreshShenmiShop")]
  public class SC_RefreshShenmiShop : IExtensible
  {
    /// <summary>
    /// Readonly and getter-only: the serializer adds decoded entries into this same list, so
    /// merging into a reused instance appends rather than replaces. An empty list writes nothing.
    /// </summary>
    private readonly List<ShenmiShopInfo> _info = new List<ShenmiShopInfo>();
    private long _nextRefreshTime;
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

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
