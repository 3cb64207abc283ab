/*
 * Contract with a required errorCode at tag 1. It then has optional id and islandId at tags 2 and
 * 3, the two fields CS_GetHuoyueReward sends under tags 1 and 2.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetHuoyueReward")]
  public class SC_GetHuoyueReward : IExtensible
  {
    private int _errorCode;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    private int _id;
    /// <summary>
    /// Optional with a zero default, so an id of 0 is not written and reads back as 0. The same
    /// goes for islandId; check errorCode rather than relying on these being present.
    /// </summary>
    [ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id"), DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private long _islandId;
    [ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"islandId"), DefaultValue(default(long))]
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
