/*
 * Reply message that carries a list of JijieSimpleInfoAck entries as repeated field 1, with each
 * entry written under its own tag and length prefix.
 */
namespace com.protobuf.bean {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SC_GetJijieInfo")]
  public partial class SC_GetJijieInfo : global::ProtoBuf.IExtensible {
    
    /// <summary>
    /// Never null, because the list is created with the object and has no setter, so an empty reply
    /// reads as an empty list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<JijieSimpleInfoAck> _ack = new global::System.Collections.Generic.List<JijieSimpleInfoAck>();
    
    [global::ProtoBuf.ProtoMember(1, Name=@"ack", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<JijieSimpleInfoAck> ack
    {
      get { return _ack; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
