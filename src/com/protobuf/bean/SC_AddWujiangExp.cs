/*
 * Protobuf-net message of four required numbers: an int errorCode, a long wujiangId, and two ints,
 * exp and level. All four are written even when zero, so a receiver gets each value on every
 * message.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_AddWujiangExp")]
  public class SC_AddWujiangExp : IExtensible
  {
    /// <summary>
    /// Other messages in this namespace also use field 1 for errorCode. Each contract decodes on
    /// its own, so numbers only need to be unique within this class.
    /// </summary>
    private int _errorCode;
    private long _wujiangId;
    private int _exp;
    private int _level;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"wujiangId")]
    public long wujiangId
    {
      get { return _wujiangId; }
      set { _wujiangId = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"exp")]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"level")]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
