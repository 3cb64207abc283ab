/*
 * Pairs a required int errorCode with a required string name as one protobuf-net message.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_ModifyName")]
  public class SC_ModifyName : IExtensible
  {
    /// <summary>
    /// Required, so an errorCode of 0 is still sent.
    /// </summary>
    private int _errorCode;
    /// <summary>
    /// Initialised to string.Empty so it is not null before assignment; being required, it is
    /// always written.
    /// </summary>
    private string _name = string.Empty;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"name")]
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
