/*
 * Declares the protobuf-net message for one island record: position, several int attributes, a
 * 64-bit id and several 64-bit amounts and dated values. Fields 1 to 15 are required and always
 * written. Fields 16 to 18 are optional and default to zero; they are left off the wire whenever
 * they equal zero. SC_GetIsLandInfoList carries a list of these records in its mapInfo field.
 */
namespace com.protobuf.bean
{

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IsLandInfo")]
  public class IsLandInfo : global::ProtoBuf.IExtensible
  {
    private int _x;
    private int _y;
    private int _type;
    private int _area;
    private int _pre;
    private int _pop;
    private long _id;
    private int _tpId;
    private long _shiyou;
    private long _kuangshi;
    private long _qiti;
    private long _coin;
    /// <summary>
    /// popRefreshDate and goumailiRefreshDate are plain longs, and this class applies no unit or
    /// epoch conversion to them.
    /// </summary>
    private long _popRefreshDate;
    private long _goumailiRefreshDate;
    private int _goumailiCount;
    /// <summary>
    /// These initializers must match the DefaultValue attributes below. Otherwise a value equal to
    /// the attribute default is skipped on write, then read back as the initializer instead.
    /// </summary>
    private long _hudunEnd = default(long);
    private int _xinshouHudun = default(int);
    private long _hudunBegin = default(long);
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Required fields are written even when zero: x = 0 still costs a tag byte plus a one-byte
    /// varint, two bytes in all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int x
    {
      get { return _x; }
      set { _x = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int y
    {
      get { return _y; }
      set { _y = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"area", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int area
    {
      get { return _area; }
      set { _area = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"pre", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pre
    {
      get { return _pre; }
      set { _pre = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"pop", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pop
    {
      get { return _pop; }
      set { _pop = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long id
    {
      get { return _id; }
      set { _id = value; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"tpId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tpId
    {
      get { return _tpId; }
      set { _tpId = value; }
    }

    /// <summary>
    /// The four amounts are longs encoded with TwosComplement. A negative amount costs ten bytes on
    /// the wire, while a small positive one costs as little as one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"shiyou", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long shiyou
    {
      get { return _shiyou; }
      set { _shiyou = value; }
    }

    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"kuangshi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long kuangshi
    {
      get { return _kuangshi; }
      set { _kuangshi = value; }
    }

    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"qiti", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long qiti
    {
      get { return _qiti; }
      set { _qiti = value; }
    }

    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long coin
    {
      get { return _coin; }
      set { _coin = value; }
    }

    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"popRefreshDate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long popRefreshDate
    {
      get { return _popRefreshDate; }
      set { _popRefreshDate = value; }
    }

    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"goumailiRefreshDate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long goumailiRefreshDate
    {
      get { return _goumailiRefreshDate; }
      set { _goumailiRefreshDate = value; }
    }

    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"goumailiCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goumailiCount
    {
      get { return _goumailiCount; }
      set { _goumailiCount = value; }
    }

    /// <summary>
    /// Optional with a zero default: when hudunEnd is 0 the field is left out entirely, and a
    /// message that lacks field 16 leaves it at 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"hudunEnd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long hudunEnd
    {
      get { return _hudunEnd; }
      set { _hudunEnd = value; }
    }

    /// <summary>
    /// Follows the same optional rule as field 16: zero is never sent, so a reader can't tell an
    /// explicit 0 from an absent value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"xinshouHudun", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int xinshouHudun
    {
      get { return _xinshouHudun; }
      set { _xinshouHudun = value; }
    }

    /// <summary>
    /// Numbered 18 though it shares the hudun prefix with field 16. Protobuf matches fields by
    /// number, not by declaration order, so these numbers must stay fixed.
    /// </summary>
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"hudunBegin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long hudunBegin
    {
      get { return _hudunBegin; }
      set { _hudunBegin = value; }
    }

    /// <summary>
    /// Keeps fields not declared above, so an IsLandInfo that is read and written again keeps them.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}
