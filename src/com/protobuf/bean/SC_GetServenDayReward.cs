/*
 * Carries one required int errorCode as a protobuf-net message.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetServenDayReward")]
  public class SC_GetServenDayReward : IExtensible
  {
    /// <summary>
    /// Required, so an errorCode of 0 is still written instead of being omitted as the default; the
    /// field is a plain varint.
    /// </summary>
    private int _errorCode;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
