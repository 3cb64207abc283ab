/*
 * Wraps one optional JijieSimpleInfoAck sub-message, ack, as a protobuf-net message.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetYijiInfo")]
  public class SC_GetYijiInfo : IExtensible
  {
    private JijieSimpleInfoAck _ack;
    /// <summary>
    /// Optional with DefaultValue(null): null is not written, and ack stays null after decoding if
    /// tag 1 is missing, so test it first.
    /// </summary>
    [ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"ack"), DefaultValue(null)]
    public JijieSimpleInfoAck ack
    {
      get { return _ack; }
      set { _ack = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
