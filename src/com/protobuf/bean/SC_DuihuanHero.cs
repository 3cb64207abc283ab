/*
 * Protobuf-net message with a required int errorCode at field 1 and a required int tpId at field
 * 2.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_DuihuanHero")]
  public class SC_DuihuanHero : IExtensible
  {
    private int _errorCode;
    private int _tpId;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"tpId")]
    public int tpId
    {
      get { return _tpId; }
      set { _tpId = value; }
    }

    /// <summary>
    /// Lazily created store for fields outside this contract, so data from a peer that sends more
    /// fields is carried through a later write.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
