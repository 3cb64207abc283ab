/*
 * Declares a protobuf-net message with a required 64-bit isLandId and four required 32-bit current
 * values, each written on every serialization.
 */
namespace com.protobuf.bean
{

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SC_GeneteZiyuan")]
  public class SC_GeneteZiyuan : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// IsLandInfo holds its amounts as longs, but these current values are ints. A value above
    /// int.MaxValue (2147483647) can't be stored here without a narrowing cast.
    /// </summary>
    private long _isLandId;
    private int _currentKuangshi;
    private int _currentShiyou;
    private int _currentQiti;
    private int _currentCoin;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isLandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }

    /// <summary>
    /// Fields 2 to 5 run kuangshi, shiyou, qiti, coin, unlike IsLandInfo's 9 to 12 (shiyou,
    /// kuangshi, qiti, coin), so copy between them by name, not by position.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currentKuangshi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currentKuangshi
    {
      get { return _currentKuangshi; }
      set { _currentKuangshi = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"currentShiyou", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currentShiyou
    {
      get { return _currentShiyou; }
      set { _currentShiyou = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"currentQiti", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currentQiti
    {
      get { return _currentQiti; }
      set { _currentQiti = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"currentCoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currentCoin
    {
      get { return _currentCoin; }
      set { _currentCoin = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
