/*
 * Protobuf-net message pairing two required ints, id at field 1 and value at field 2; both are
 * written even when zero.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"LoadGoods")]
  public class LoadGoods : IExtensible
  {
    private int _id;
    private int _value;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Inside the setter, value is the implicit parameter, not this property, and _value is the
    /// backing field.
    /// </summary>
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"value")]
    public int value
    {
      get { return _value; }
      set { _value = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
