/*
 * Request message with no fields of its own, so it serializes to zero bytes unless unknown fields
 * were kept in its extension object.
 */
namespace com.protobuf.bean {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CS_GetRoleFightData")]
  public partial class CS_GetRoleFightData : global::ProtoBuf.IExtensible {
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
