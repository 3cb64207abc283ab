/*
 * Combines a required int type, a required 64-bit groupId and an optional ChatInfo sub-message in
 * one protobuf-net message.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_NewChat_Broadcast")]
  public class SC_NewChat_Broadcast : IExtensible
  {
    /// <summary>
    /// type and groupId are required and always written, even when 0.
    /// </summary>
    private int _type;
    private long _groupId;
    private ChatInfo _info;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type")]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"groupId")]
    public long groupId
    {
      get { return _groupId; }
      set { _groupId = value; }
    }
    /// <summary>
    /// Null unless tag 3 arrives, and a null info is omitted on encode, so check it before reading
    /// fields from it.
    /// </summary>
    [ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info"), DefaultValue(null)]
    public ChatInfo info
    {
      get { return _info; }
      set { _info = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
