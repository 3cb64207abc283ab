/*
 * A message with two optional strings, userId and platformId, and a required int, serverId, in
 * fields 1 to 3. An empty string is left off the wire and reads back as string.Empty, so a
 * receiver cannot tell empty from unset.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_Login_Platform")]
  public class CS_Login_Platform : IExtensible
  {
    private string _userId = string.Empty;
    private string _platformId = string.Empty;
    private int _serverId;
    [ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"userId"), DefaultValue("")]
    public string userId
    {
      get { return _userId; }
      set { _userId = value; }
    }
    [ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"platformId"), DefaultValue("")]
    public string platformId
    {
      get { return _platformId; }
      set { _platformId = value; }
    }
    /// <summary>
    /// Because serverId is required, it is written even when 0. TwosComplement stores it as a plain
    /// varint, so 5 takes one byte and any negative value takes ten.
    /// </summary>
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"serverId")]
    public int serverId
    {
      get { return _serverId; }
      set { _serverId = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
