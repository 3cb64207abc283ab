/*
 * A message that pairs a required long, roleId (field 1), with an optional string, beizhu (field
 * 2). roleId is written even when 0. An empty beizhu is omitted and reads back as string.Empty.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_ModifyBeizhu")]
  public class CS_ModifyBeizhu : IExtensible
  {
    private long _roleId;
    private string _beizhu = string.Empty;
    /// <summary>
    /// As a plain varint, a roleId of 300 takes two bytes and -1 takes ten.
    /// </summary>
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"roleId")]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    [ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"beizhu"), DefaultValue("")]
    public string beizhu
    {
      get { return _beizhu; }
      set { _beizhu = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
