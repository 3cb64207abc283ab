/*
 * A message describing one entry through ten fields. roleId, icon, time, type, attachmentId and
 * attachmentTime are required numbers, written even when zero. roleName, guildName and content are
 * optional strings, and an empty one is left off the wire and reads back as string.Empty.
 * jijieInfo is an optional nested JijieChatInfo that is written only when non-null.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"ChatInfo")]
  public class ChatInfo : IExtensible
  {
    private long _roleId;
    private string _roleName = string.Empty;
    private int _icon;
    private string _guildName = string.Empty;
    private string _content = string.Empty;
    private long _time;
    private int _type;
    private long _attachmentId;
    private long _attachmentTime;
    /// <summary>
    /// Unlike the string fields, this field has no initializer. It stays null unless field 10 is
    /// read or code assigns it, so callers must check for null before use.
    /// </summary>
    private JijieChatInfo _jijieInfo;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"roleId")]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    [ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"roleName"), DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"icon")]
    public int icon
    {
      get { return _icon; }
      set { _icon = value; }
    }
    [ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"guildName"), DefaultValue("")]
    public string guildName
    {
      get { return _guildName; }
      set { _guildName = value; }
    }
    [ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"content"), DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    /// <summary>
    /// time and attachmentTime are longs sent as plain varints. A value around 2^40 takes six
    /// bytes, and a negative one takes ten.
    /// </summary>
    [ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"time")]
    public long time
    {
      get { return _time; }
      set { _time = value; }
    }
    [ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type")]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    [ProtoMember(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"attachmentId")]
    public long attachmentId
    {
      get { return _attachmentId; }
      set { _attachmentId = value; }
    }
    [ProtoMember(9, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"attachmentTime")]
    public long attachmentTime
    {
      get { return _attachmentTime; }
      set { _attachmentTime = value; }
    }
    /// <summary>
    /// With DefaultValue(null), a null jijieInfo writes nothing. A non-null one is written as a
    /// length-prefixed nested message, even if all of its own fields hold defaults.
    /// </summary>
    [ProtoMember(10, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"jijieInfo"), DefaultValue(null)]
    public JijieChatInfo jijieInfo
    {
      get { return _jijieInfo; }
      set { _jijieInfo = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
