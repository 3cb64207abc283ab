/*
 * Protobuf-net message with a required int errorCode at field 1 and a required long groupId at
 * field 2.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_Chat")]
  public class SC_Chat : IExtensible
  {
    private int _errorCode;
    private long _groupId;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    /// <summary>
    /// Being a long, groupId spans the 64-bit range. It is sent even when zero because the field is
    /// required.
    /// </summary>
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"groupId")]
    public long groupId
    {
      get { return _groupId; }
      set { _groupId = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
