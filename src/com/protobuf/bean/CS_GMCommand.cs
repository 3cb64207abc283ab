/*
 * Request carrying the commond text as an optional UTF-8 string under tag 1. An empty commond is
 * not written at all, so the receiver sees the field as absent.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_GMCommand")]
  public class CS_GMCommand : IExtensible
  {
    private string _commond = string.Empty;
    [ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"commond"), DefaultValue("")]
    public string commond
    {
      get { return _commond; }
      set { _commond = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
