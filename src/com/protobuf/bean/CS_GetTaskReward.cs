/*
 * Request naming one taskId, a required int under tag 1 that is written even when zero. Unknown
 * tags from the peer are held in the extension object.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_GetTaskReward")]
  public class CS_GetTaskReward : IExtensible
  {
    private int _taskId;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"taskId")]
    public int taskId
    {
      get { return _taskId; }
      set { _taskId = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
