/*
 * Pairs a required errorCode with a required taskId, both ints, as one protobuf-net message.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetTaskReward")]
  public class SC_GetTaskReward : IExtensible
  {
    /// <summary>
    /// Both fields are required, so they are written even when 0, and protobuf-net writes them in
    /// tag order with errorCode first.
    /// </summary>
    private int _errorCode;
    private int _taskId;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"taskId")]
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
