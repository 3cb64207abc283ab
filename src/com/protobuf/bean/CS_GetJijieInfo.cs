/*
 * Request message that carries a list of JijieSimpleInfoReq entries as repeated field 1. An empty
 * list writes nothing, so the reader gets an empty list rather than null.
 */
namespace com.protobuf.bean {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CS_GetJijieInfo")]
  public partial class CS_GetJijieInfo : global::ProtoBuf.IExtensible {
    
    private readonly global::System.Collections.Generic.List<JijieSimpleInfoReq> _simpleInfos = new global::System.Collections.Generic.List<JijieSimpleInfoReq>();
    
    [global::ProtoBuf.ProtoMember(1, Name=@"simpleInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<JijieSimpleInfoReq> simpleInfos
    {
      get { return _simpleInfos; }
    }
    /// <summary>
    /// Holds any fields with tags this class does not know, so they survive a read followed by a
    /// write. It is created only when GetExtensionObject is called with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
