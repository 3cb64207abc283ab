/*
 * Carries two required strings, name and content, as one protobuf-net message.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_Laba_Brocast")]
  public class SC_Laba_Brocast : IExtensible
  {
    /// <summary>
    /// Both strings start as string.Empty rather than null; as required members, protobuf-net
    /// always writes them in tag order, name then content.
    /// </summary>
    private string _name = string.Empty;
    private string _content = string.Empty;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"name")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"content")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
