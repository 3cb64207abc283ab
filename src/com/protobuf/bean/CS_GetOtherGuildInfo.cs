/*
 * Request with one required long, guildId, under tag 1. The field is always sent, even as 0, and
 * undeclared incoming fields are kept for reserialization.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_GetOtherGuildInfo")]
  public class CS_GetOtherGuildInfo : IExtensible
  {
    private long _guildId;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"guildId")]
    public long guildId
    {
      get { return _guildId; }
      set { _guildId = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
