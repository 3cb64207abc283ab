/*
 * Protobuf-net message with two required ints, errorCode at field 1 and id at field 2, each
 * written even when zero.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_BuyShenmiShop")]
  public class SC_BuyShenmiShop : IExtensible
  {
    private int _errorCode;
    private int _id;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }

    /// <summary>
    /// Keeps fields this contract doesn't declare, created on demand, so they are written again if
    /// the object is serialized again.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
