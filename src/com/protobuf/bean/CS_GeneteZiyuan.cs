/*
 * Declares a protobuf-net message whose only content is a required 64-bit island id, written as
 * field 1 even when it is zero.
 */
namespace com.protobuf.bean
{

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CS_GeneteZiyuan")]
  public class CS_GeneteZiyuan : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A long, so ids above int.MaxValue (2147483647) round-trip without truncation.
    /// </summary>
    private long _isLandId;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isLandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
