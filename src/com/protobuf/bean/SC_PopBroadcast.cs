/*
 * Declares a protobuf-net message pairing a required 64-bit isLandId with a required int pop
 * value.
 */
namespace com.protobuf.bean
{

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SC_PopBroadcast")]
  public class SC_PopBroadcast : global::ProtoBuf.IExtensible
  {
    private long _isLandId;
    private int _pop;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isLandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }

    /// <summary>
    /// pop is an int here, as IsLandInfo.pop is, so a value from one can be assigned to the other
    /// without conversion.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pop", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pop
    {
      get { return _pop; }
      set { _pop = value; }
    }

    /// <summary>
    /// Creates the unknown-field store lazily, only when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
