/*
 * A message of two required longs: islandId in field 1 and mailId in field 2. Both are written
 * even when 0. As plain varints, a mailId of 300 takes two bytes and any negative value takes ten.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_getAttch")]
  public class CS_getAttch : IExtensible
  {
    private long _islandId;
    private long _mailId;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"islandId")]
    public long islandId
    {
      get { return _islandId; }
      set { _islandId = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"mailId")]
    public long mailId
    {
      get { return _mailId; }
      set { _mailId = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
