/*
 * Protobuf-net message returning a required errorCode and a repeated list of ShenmiShopInfo under
 * field 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_RefreshShenmiShop_ByRole")]
  public class SC_RefreshShenmiShop_ByRole : IExtensible
  {
    private int _errorCode;
    /// <summary>
    /// Each entry is written as its own field-2 record. With no setter, callers fill the list
    /// through Add, and a reused instance accumulates entries across reads.
    /// </summary>
    private readonly List<ShenmiShopInfo> _info = new List<ShenmiShopInfo>();
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    [ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info")]
    public List<ShenmiShopInfo> info
    {
      get { return _info; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
