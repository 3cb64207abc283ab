/*
 * Protobuf-net message with 25 fields numbered 1 to 25 in declaration order: two optional strings,
 * userId and name, and 23 required int or long values. Required values go onto the wire even when
 * zero, so every serialized instance carries each numeric field. The strings are skipped when
 * empty. Field numbers, not names, identify each value to the peer, so renumbering breaks
 * compatibility. Unknown fields from a peer land in the extension object and are written back out.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"RoleInfo")]
  public class RoleInfo : IExtensible
  {
    /// <summary>
    /// Starts as string.Empty, so an instance that never received field 1 still yields a non-null
    /// string.
    /// </summary>
    private string _userId = string.Empty;
    private long _roleId;
    private string _name = string.Empty;
    private int _icon;
    private int _lv;
    private long _diamond;
    private int _firstJoinGuild;
    private long _keji;
    private int _needModiName;
    private int _shengwang;
    private int _countryId;
    private long _fightScore;
    private long _createTime;
    private long _xinshouValue;
    private long _xinshouEndTime;
    private int _outside;
    private int _todayGuildCoin;
    private long _totalGuildCoin;
    private int _tili;
    private long _tiliRefreshTime;
    private int _searchCount;
    private int _tiliUseCount;
    private long _gongxun;
    private int _shouchongGiftStatus;
    private int _loginDays;
    /// <summary>
    /// IsRequired false plus DefaultValue("") means an empty userId is not written at all; a reader
    /// sees string.Empty either way.
    /// </summary>
    [ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"userId"), DefaultValue("")]
    public string userId
    {
      get { return _userId; }
      set { _userId = value; }
    }
    /// <summary>
    /// Long fields cover the full 64-bit range. As a two's-complement varint, 1,000,000 takes three
    /// bytes, while any negative value takes ten.
    /// </summary>
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"roleId")]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    [ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"name"), DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// Int fields hold 32-bit values. A negative int is sign-extended to 64 bits on the wire, so it
    /// too takes ten bytes.
    /// </summary>
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"icon")]
    public int icon
    {
      get { return _icon; }
      set { _icon = value; }
    }
    [ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"lv")]
    public int lv
    {
      get { return _lv; }
      set { _lv = value; }
    }
    [ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"diamond")]
    public long diamond
    {
      get { return _diamond; }
      set { _diamond = value; }
    }
    [ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"firstJoinGuild")]
    public int firstJoinGuild
    {
      get { return _firstJoinGuild; }
      set { _firstJoinGuild = value; }
    }
    [ProtoMember(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"keji")]
    public long keji
    {
      get { return _keji; }
      set { _keji = value; }
    }
    [ProtoMember(9, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"needModiName")]
    public int needModiName
    {
      get { return _needModiName; }
      set { _needModiName = value; }
    }
    [ProtoMember(10, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"shengwang")]
    public int shengwang
    {
      get { return _shengwang; }
      set { _shengwang = value; }
    }
    [ProtoMember(11, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"countryId")]
    public int countryId
    {
      get { return _countryId; }
      set { _countryId = value; }
    }
    [ProtoMember(12, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"fightScore")]
    public long fightScore
    {
      get { return _fightScore; }
      set { _fightScore = value; }
    }
    /// <summary>
    /// Because this and the other numeric fields are required, a zero is sent like any other value,
    /// and a receiver cannot tell an unset field from zero.
    /// </summary>
    [ProtoMember(13, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"createTime")]
    public long createTime
    {
      get { return _createTime; }
      set { _createTime = value; }
    }
    [ProtoMember(14, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"xinshouValue")]
    public long xinshouValue
    {
      get { return _xinshouValue; }
      set { _xinshouValue = value; }
    }
    [ProtoMember(15, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"xinshouEndTime")]
    public long xinshouEndTime
    {
      get { return _xinshouEndTime; }
      set { _xinshouEndTime = value; }
    }
    [ProtoMember(16, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"outside")]
    public int outside
    {
      get { return _outside; }
      set { _outside = value; }
    }
    /// <summary>
    /// todayGuildCoin is 32-bit while the next field, totalGuildCoin, is 64-bit, so the total can
    /// exceed 2,147,483,647 where this value cannot.
    /// </summary>
    [ProtoMember(17, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"todayGuildCoin")]
    public int todayGuildCoin
    {
      get { return _todayGuildCoin; }
      set { _todayGuildCoin = value; }
    }
    [ProtoMember(18, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"totalGuildCoin")]
    public long totalGuildCoin
    {
      get { return _totalGuildCoin; }
      set { _totalGuildCoin = value; }
    }
    [ProtoMember(19, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"tili")]
    public int tili
    {
      get { return _tili; }
      set { _tili = value; }
    }
    /// <summary>
    /// A long, unlike the int tili before it. A zero here is still written, as with every required
    /// field.
    /// </summary>
    [ProtoMember(20, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"tiliRefreshTime")]
    public long tiliRefreshTime
    {
      get { return _tiliRefreshTime; }
      set { _tiliRefreshTime = value; }
    }
    [ProtoMember(21, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"searchCount")]
    public int searchCount
    {
      get { return _searchCount; }
      set { _searchCount = value; }
    }
    [ProtoMember(22, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"tiliUseCount")]
    public int tiliUseCount
    {
      get { return _tiliUseCount; }
      set { _tiliUseCount = value; }
    }
    [ProtoMember(23, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"gongxun")]
    public long gongxun
    {
      get { return _gongxun; }
      set { _gongxun = value; }
    }
    [ProtoMember(24, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"shouchongGiftStatus")]
    public int shouchongGiftStatus
    {
      get { return _shouchongGiftStatus; }
      set { _shouchongGiftStatus = value; }
    }
    /// <summary>
    /// Highest field number in the contract. A new field needs an unused number, for example 26, so
    /// readers that don't know it keep it as an extension.
    /// </summary>
    [ProtoMember(25, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"loginDays")]
    public int loginDays
    {
      get { return _loginDays; }
      set { _loginDays = value; }
    }

    /// <summary>
    /// Lazily holds unknown fields. Extensible.GetExtensionObject creates it only when
    /// createIfMissing is true; otherwise it can return null.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
