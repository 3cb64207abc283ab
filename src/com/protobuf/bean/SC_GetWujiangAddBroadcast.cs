/*
 * Carries one optional WujiangInfo sub-message, addWujiangInfo, as a protobuf-net message.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetWujiangAddBroadcast")]
  public class SC_GetWujiangAddBroadcast : IExtensible
  {
    private WujiangInfo _addWujiangInfo;
    /// <summary>
    /// Not required and defaulting to null, so a null value is omitted when encoding, and the
    /// property stays null if tag 1 never arrives.
    /// </summary>
    [ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"addWujiangInfo"), DefaultValue(null)]
    public WujiangInfo addWujiangInfo
    {
      get { return _addWujiangInfo; }
      set { _addWujiangInfo = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
