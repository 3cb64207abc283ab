/*
 * Request carrying an id and a count as required int fields with tags 1 and 2. IsRequired makes
 * both appear on the wire even when they are zero.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_BuyNormalShop")]
  public class CS_BuyNormalShop : IExtensible
  {
    private int _id;
    private int _count;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"count")]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }

    /// <summary>
    /// Lazily created holder for fields whose tags are not declared here.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
