/*
 * A message carrying one optional string, name, as field 1. An empty name matches
 * DefaultValue(""), so it is not written. When name is absent, it reads back as string.Empty
 * rather than null.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_Search")]
  public class CS_Search : IExtensible
  {
    private string _name = string.Empty;
    [ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"name"), DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
