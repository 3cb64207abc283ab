/*
 * Protobuf-net record of four required ints, id, count, moneyType and moneyValue, carried in lists
 * by SC_RefreshShenmiShop and SC_RefreshShenmiShop_ByRole.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"ShenmiShopInfo")]
  public class ShenmiShopInfo : IExtensible
  {
    private int _id;
    private int _count;
    /// <summary>
    /// moneyType and moneyValue are plain ints; this class defines no codes for the values
    /// moneyType can take.
    /// </summary>
    private int _moneyType;
    private int _moneyValue;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"count")]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"moneyType")]
    public int moneyType
    {
      get { return _moneyType; }
      set { _moneyType = value; }
    }
    /// <summary>
    /// Values are bounded by the int range. As a TwosComplement varint, 300 takes two bytes and any
    /// negative value takes ten.
    /// </summary>
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"moneyValue")]
    public int moneyValue
    {
      get { return _moneyValue; }
      set { _moneyValue = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
