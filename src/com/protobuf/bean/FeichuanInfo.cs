/*
 * Message that describes one entry by a required long feichuanId, an int templateId and an int
 * count. All three are required, so all three are always written.
 */
namespace com.protobuf.bean {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FeichuanInfo")]
  public partial class FeichuanInfo : global::ProtoBuf.IExtensible {
    
    /// <summary>
    /// Being a long, the id round-trips values above 2147483647: for example, 5000000000 fits here
    /// but would not fit in templateId or count.
    /// </summary>
    private long _feichuanId;
    private int _templateId;
    private int _count;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"feichuanId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long feichuanId
    {
      get { return _feichuanId; }
      set { _feichuanId = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int templateId
    {
      get { return _templateId; }
      set { _templateId = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
