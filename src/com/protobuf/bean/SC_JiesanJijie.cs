/*
 * Reply message with a required errorCode and the begin and end coordinates as optional ints. It
 * has the same coordinate names as CS_JiesanJijie, but here they sit at tags 2 to 5 because tag 1
 * is taken by errorCode, so the two classes share field names but not tag numbers.
 */
namespace com.protobuf.bean {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SC_JiesanJijie")]
  public partial class SC_JiesanJijie : global::ProtoBuf.IExtensible {
    
    private int _errorCode;
    private int _beginX;
    private int _beginY;
    private int _endX;
    private int _endY;
    /// <summary>
    /// Because it is required, errorCode is written even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }

    /// <summary>
    /// An optional coordinate equal to 0 is omitted. A reply with errorCode 0 and all-zero
    /// coordinates therefore encodes as just the two bytes of field 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"beginX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int beginX
    {
      get { return _beginX; }
      set { _beginX = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"beginY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int beginY
    {
      get { return _beginY; }
      set { _beginY = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"endX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int endX
    {
      get { return _endX; }
      set { _endX = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"endY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int endY
    {
      get { return _endY; }
      set { _endY = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
