/*
 * Declares a protobuf-net message whose repeated field 1 carries a list of IsLandInfo records.
 */
namespace com.protobuf.bean
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SC_GetIsLandInfoList")]
  public class SC_GetIsLandInfoList : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Get-only and created up front, so deserialization appends into it and it is never null; zero
    /// records produce no bytes for field 1.
    /// </summary>
    private readonly global::System.Collections.Generic.List<IsLandInfo> _mapInfo = new global::System.Collections.Generic.List<IsLandInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"mapInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<IsLandInfo> mapInfo => _mapInfo;

    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
