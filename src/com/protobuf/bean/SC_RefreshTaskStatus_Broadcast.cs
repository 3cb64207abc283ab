/*
 * Protobuf-net message with three required ints, taskId, status and count, as fields 1 to 3.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_RefreshTaskStatus_Broadcast")]
  public class SC_RefreshTaskStatus_Broadcast : IExtensible
  {
    /// <summary>
    /// These values overlap TaskInfo's id, status and count but sit under different field numbers,
    /// so the two messages are not wire-interchangeable.
    /// </summary>
    private int _taskId;
    private int _status;
    private int _count;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"taskId")]
    public int taskId
    {
      get { return _taskId; }
      set { _taskId = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"status")]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"count")]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }

    /// <summary>
    /// Keeps undeclared fields so that re-serializing does not drop them.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
