/*
 * Message with four required int fields, id, pinzhi, star and lv, under tags 1 to 4. Each is
 * always written as a varint, so an all-zero instance still takes eight bytes: one tag byte and
 * one value byte per field.
 */
namespace com.protobuf.bean {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"JijieHeroInfo")]
  public partial class JijieHeroInfo : global::ProtoBuf.IExtensible {
    
    private int _id;
    private int _pinzhi;
    private int _star;
    private int _lv;
    /// <summary>
    /// Tag numbers, not declaration order, identify fields on the wire, so renumbering any of them
    /// breaks compatibility with the other side.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pinzhi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pinzhi
    {
      get { return _pinzhi; }
      set { _pinzhi = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int star
    {
      get { return _star; }
      set { _star = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lv
    {
      get { return _lv; }
      set { _lv = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
