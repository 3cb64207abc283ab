/*
 * Carries one required string field named set, tag 1, as a protobuf-net message.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_Get_Jiemian_Info")]
  public class SC_Get_Jiemian_Info : IExtensible
  {
    /// <summary>
    /// Initialised to string.Empty, so the property is not null before a value is set; because it
    /// is required, protobuf-net always writes it.
    /// </summary>
    private string _set = string.Empty;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"set")]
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
