/*
 * Protobuf-net message returning a required errorCode with the ints tpId and pinzhi under fields 2
 * and 3.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_UpPinzhi")]
  public class SC_UpPinzhi : IExtensible
  {
    private int _errorCode;
    private int _tpId;
    private int _pinzhi;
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
    /// pinzhi shares its name with WujiangInfo.pinzhi, which is field 6 there; the field numbers
    /// differ, so values move between them only by copying.
    /// </summary>
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"pinzhi")]
    public int pinzhi
    {
      get { return _pinzhi; }
      set { _pinzhi = value; }
    }

    /// <summary>
    /// Stores wire fields that this class does not declare.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
