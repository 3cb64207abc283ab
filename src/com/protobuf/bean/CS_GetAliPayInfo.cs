/*
 * Request with a single required int id under tag 1, written even when zero. Any fields the
 * contract does not declare are held in the extension object.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_GetAliPayInfo")]
  public class CS_GetAliPayInfo : IExtensible
  {
    private int _id;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
