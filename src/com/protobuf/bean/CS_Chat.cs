/*
 * Chat request with two optional strings and three required numeric fields. The required fields
 * are always written, including zero attachment values. In contrast, content and receiverName are
 * omitted whenever they equal the empty default.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_Chat")]
  public class CS_Chat : IExtensible
  {
    /// <summary>
    /// Initialised to empty rather than null, so an instance whose field was absent on the wire
    /// reads back as an empty string, matching the DefaultValue below.
    /// </summary>
    private string _content = string.Empty;
    private string _receiverName = string.Empty;
    private int _type;
    private long _attachmentId;
    private long _attachmentTime;
    [ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"content"), DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    [ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"receiverName"), DefaultValue("")]
    public string receiverName
    {
      get { return _receiverName; }
      set { _receiverName = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type")]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// attachmentId and attachmentTime are 64-bit varints, so any long round-trips. Values under
    /// 128 take one byte, and larger ones grow by one byte per seven bits.
    /// </summary>
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"attachmentId")]
    public long attachmentId
    {
      get { return _attachmentId; }
      set { _attachmentId = value; }
    }
    [ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"attachmentTime")]
    public long attachmentTime
    {
      get { return _attachmentTime; }
      set { _attachmentTime = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
