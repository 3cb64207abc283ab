/*
 * A message carrying one optional string, userId, as field 1. Because DefaultValue is "", an empty
 * userId is not written. When the field is missing, it reads back as string.Empty rather than
 * null.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_Login")]
  public class CS_Login : IExtensible
  {
    private string _userId = string.Empty;
    [ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"userId"), DefaultValue("")]
    public string userId
    {
      get { return _userId; }
      set { _userId = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
