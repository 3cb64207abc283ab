/*
 * Declares a protobuf-net message carrying a repeated list of PointInfo messages in field 1.
 */
namespace com.protobuf.bean
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SC_GetMapPointList")]
  public class SC_GetMapPointList : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each PointInfo is written as its own length-prefixed entry tagged as field 1. The list keeps
    /// wire order and is never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PointInfo> _info = new global::System.Collections.Generic.List<PointInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PointInfo> info => _info;

    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
