/*
 * Carries one repeated TaskInfo field named taskInfo, tag 1, for protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetTaskList")]
  public class SC_GetTaskList : IExtensible
  {
    private readonly List<TaskInfo> _taskInfo = new List<TaskInfo>();
    /// <summary>
    /// The tag number, not the property name, identifies this field on the wire, so a rename leaves
    /// the encoding unchanged but changing 1 breaks agreement with the other side.
    /// </summary>
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"taskInfo")]
    public List<TaskInfo> taskInfo
    {
      get { return _taskInfo; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
