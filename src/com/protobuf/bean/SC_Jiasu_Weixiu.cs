/*
 * Pairs a required int errorCode with a required 64-bit islandId as one protobuf-net message.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_Jiasu_Weixiu")]
  public class SC_Jiasu_Weixiu : IExtensible
  {
    /// <summary>
    /// Both fields are required and are written even at 0; each uses a plain varint, so an islandId
    /// of 200 takes two bytes.
    /// </summary>
    private int _errorCode;
    private long _islandId;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"islandId")]
    public long islandId
    {
      get { return _islandId; }
      set { _islandId = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
