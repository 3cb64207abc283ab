/*
 * Message that describes one entry by a required templateId, count and long id, with an optional
 * count2 at tag 4. Its fields overlap FeichuanInfo but under different tags (id is tag 3 here and
 * tag 1 there), so neither type decodes the other's bytes correctly.
 */
namespace com.protobuf.bean {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ZhansunFeichuanInfo")]
  public partial class ZhansunFeichuanInfo : global::ProtoBuf.IExtensible {
    
    private int _templateId;
    private int _count;
    private long _id;
    private int _count2;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int templateId
    {
      get { return _templateId; }
      set { _templateId = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long id
    {
      get { return _id; }
      set { _id = value; }
    }

    /// <summary>
    /// count2 is optional, so 0 is not written and reads back as 0. A sender that never sets it
    /// produces the same bytes as one that sets it to 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"count2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int count2
    {
      get { return _count2; }
      set { _count2 = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
