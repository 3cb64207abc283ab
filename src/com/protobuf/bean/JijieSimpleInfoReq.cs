/*
 * Request entry that names a region by begin and end coordinates, held as four required ints under
 * tags 1 to 4; CS_GetJijieInfo sends a list of these. Because they are required, every coordinate
 * is written even when it is zero.
 */
namespace com.protobuf.bean {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"JijieSimpleInfoReq")]
  public partial class JijieSimpleInfoReq : global::ProtoBuf.IExtensible {
    
    private int _beginX;
    private int _beginY;
    private int _endX;
    private int _endY;
    /// <summary>
    /// These tags and types match the first four fields of JijieSimpleInfoAck, so the coordinates
    /// copy across between the two classes field for field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"beginX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int beginX
    {
      get { return _beginX; }
      set { _beginX = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"beginY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int beginY
    {
      get { return _beginY; }
      set { _beginY = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"endX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int endX
    {
      get { return _endX; }
      set { _endX = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"endY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
