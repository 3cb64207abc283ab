/*
 * Declares a protobuf-net message with a required errorCode. Its optional x, y and islandId echo
 * the fields of CS_BanjiaPoint, but sit at numbers 2 to 4 instead of 1 to 3.
 */
namespace com.protobuf.bean
{

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SC_BanjiaPoint")]
  public class SC_BanjiaPoint : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// errorCode is the only required member, so it is always written, even when it is 0.
    /// </summary>
    private int _errorCode;
    private int _x = default(int);
    private int _y = default(int);
    private long _islandId = default(long);
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }

    /// <summary>
    /// Optional with a zero default: a value of 0 is omitted, so x = 0 and an unset x look the same
    /// to a reader.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int x
    {
      get { return _x; }
      set { _x = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int y
    {
      get { return _y; }
      set { _y = value; }
    }

    /// <summary>
    /// Follows the same rule, so a message carrying only errorCode deserializes with islandId at 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"islandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long islandId
    {
      get { return _islandId; }
      set { _islandId = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
