/*
 * Declares a protobuf-net message holding one required pair of int coordinates, x as field 1 and y
 * as field 2.
 */
namespace com.protobuf.bean
{

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CS_GetSimpleMapPoint")]
  public class CS_GetSimpleMapPoint : global::ProtoBuf.IExtensible
  {
    private int _x;
    private int _y;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int x
    {
      get { return _x; }
      set { _x = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int y
    {
      get { return _y; }
      set { _y = value; }
    }

    /// <summary>
    /// Returns the store for fields that were received but aren't declared here; passing false
    /// yields null when none were read, which avoids an allocation.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
