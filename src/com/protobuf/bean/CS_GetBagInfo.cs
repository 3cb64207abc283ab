/*
 * Request contract with a single required int, bagType, at tag 1. SC_GetBagInfo answers by name
 * with a list of ItemInfo entries.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_GetBagInfo")]
  public class CS_GetBagInfo : IExtensible
  {
    private int _bagType;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"bagType")]
    public int bagType
    {
      get { return _bagType; }
      set { _bagType = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
