/*
 * Declares a protobuf-net message wrapping one optional PointInfo as field 1.
 */
namespace com.protobuf.bean
{

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SC_GetSimpleMapPoint")]
  public class SC_GetSimpleMapPoint : global::ProtoBuf.IExtensible
  {
    private PointInfo _info;
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// When info is null the field is omitted, and reading a message without it leaves info null,
    /// so check it before dereferencing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PointInfo info
    {
      get { return _info; }
      set { _info = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
