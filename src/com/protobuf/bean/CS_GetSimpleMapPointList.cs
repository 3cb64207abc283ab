/*
 * Declares a protobuf-net message whose single repeated field 1 lists Pos entries.
 */
namespace com.protobuf.bean
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CS_GetSimpleMapPointList")]
  public class CS_GetSimpleMapPointList : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Read-only and created up front, so deserialization appends into this list instead of
    /// replacing it, and an empty list writes nothing for field 1.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Pos> _pos = new global::System.Collections.Generic.List<Pos>();
    [global::ProtoBuf.ProtoMember(1, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Pos> pos => _pos;

    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
