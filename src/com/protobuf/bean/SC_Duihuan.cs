/*
 * Protobuf-net message of four required numbers: an int errorCode, a long islandId, an int
 * goumaili and a long zijin, numbered 1 to 4 in declaration order. Each is written even when zero.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_Duihuan")]
  public class SC_Duihuan : IExtensible
  {
    private int _errorCode;
    private long _islandId;
    private int _goumaili;
    private long _zijin;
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
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"goumaili")]
    public int goumaili
    {
      get { return _goumaili; }
      set { _goumaili = value; }
    }
    /// <summary>
    /// zijin is 64-bit, so unlike goumaili it can exceed 2,147,483,647. Changing either width
    /// changes which values a peer can send.
    /// </summary>
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"zijin")]
    public long zijin
    {
      get { return _zijin; }
      set { _zijin = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
