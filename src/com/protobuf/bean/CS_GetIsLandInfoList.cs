/*
 * Declares a protobuf-net message with no fields, so it serializes to zero bytes apart from any
 * unknown fields kept in extensionObject.
 */
namespace com.protobuf.bean
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CS_GetIsLandInfoList")]
  public class CS_GetIsLandInfoList : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
