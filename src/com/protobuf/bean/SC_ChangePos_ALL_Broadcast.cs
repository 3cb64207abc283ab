/*
 * Protobuf-net message with a required long roleId at field 1 and a required int post at field 2.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_ChangePos_ALL_Broadcast")]
  public class SC_ChangePos_ALL_Broadcast : IExtensible
  {
    private long _roleId;
    private int _post;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"roleId")]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// The wire carries only tag 2, not the name post, so renaming the property doesn't affect
    /// peers, but changing the number does.
    /// </summary>
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"post")]
    public int post
    {
      get { return _post; }
      set { _post = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
