/*
 * Request carrying one optional string, set, under tag 1. It is omitted on the wire when empty, so
 * an empty set and a missing one read back alike.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_Jiemian_Baocun")]
  public class CS_Jiemian_Baocun : IExtensible
  {
    private string _set = string.Empty;
    [ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"set"), DefaultValue("")]
    public string set
    {
      get { return _set; }
      set { _set = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
