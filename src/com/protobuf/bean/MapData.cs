/*
 * Declares SC_Yiji_Zhanling_Broadcast, a protobuf-net message with required int coordinates x and
 * y and an optional nested YijiPointInfo message as field 3.
 */
namespace com.protobuf.bean
{

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SC_Yiji_Zhanling_Broadcast")]
  public class SC_Yiji_Zhanling_Broadcast : global::ProtoBuf.IExtensible
  {
    private int _x;
    private int _y;
    private YijiPointInfo _yiji;
    private global::ProtoBuf.IExtension extensionObject;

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

    /// <summary>
    /// Written as a length-prefixed submessage only when yiji is non-null. When field 3 is absent
    /// on read the property stays null, so callers must check it before use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"yiji", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public YijiPointInfo yiji
    {
      get { return _yiji; }
      set { _yiji = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

  }
}
