/*
 * Protobuf-net message carrying delWujiangIds, a repeated field of 64-bit values.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_WujiangDelBroadcast")]
  public class SC_WujiangDelBroadcast : IExtensible
  {
    private readonly List<long> _delWujiangIds = new List<long>();
    /// <summary>
    /// The field is not packed, so each long is written with its own field-1 tag, and
    /// TwosComplement makes each negative id take ten bytes.
    /// </summary>
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"delWujiangIds")]
    public List<long> delWujiangIds
    {
      get { return _delWujiangIds; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
