/*
 * Carries one required 64-bit nextAddTime as a protobuf-net message.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_LeaveGuild_SINGLE_Broadcast")]
  public class SC_LeaveGuild_SINGLE_Broadcast : IExtensible
  {
    /// <summary>
    /// Required, so it is written even when 0; as a TwosComplement varint, a negative value is
    /// sign-extended to ten bytes.
    /// </summary>
    private long _nextAddTime;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"nextAddTime")]
    public long nextAddTime
    {
      get { return _nextAddTime; }
      set { _nextAddTime = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
