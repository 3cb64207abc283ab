/*
 * Protobuf-net message with two required ints and a required string, xuanyan, at field 3.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_ChangeSetting")]
  public class SC_ChangeSetting : IExtensible
  {
    private int _errorCode;
    private int _addSet;
    private string _xuanyan = string.Empty;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"addSet")]
    public int addSet
    {
      get { return _addSet; }
      set { _addSet = value; }
    }
    /// <summary>
    /// This string is required and has no DefaultValue, so an empty xuanyan is still written as a
    /// zero-length field. It starts as string.Empty, so it is non-null before any read.
    /// </summary>
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"xuanyan")]
    public string xuanyan
    {
      get { return _xuanyan; }
      set { _xuanyan = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
