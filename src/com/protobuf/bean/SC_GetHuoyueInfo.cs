/*
 * Contract with two required nested HuoyueInfo messages: riInfo at tag 1 and zhouInfo at tag 2.
 * Each is written as a length-delimited sub-message.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetHuoyueInfo")]
  public class SC_GetHuoyueInfo : IExtensible
  {
    /// <summary>
    /// Unlike the lists in this namespace, these message fields start as null. They hold an object
    /// only after a setter assigns one or a read finds the tag.
    /// </summary>
    private HuoyueInfo _riInfo;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"riInfo")]
    public HuoyueInfo riInfo
    {
      get { return _riInfo; }
      set { _riInfo = value; }
    }
    private HuoyueInfo _zhouInfo;
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"zhouInfo")]
    public HuoyueInfo zhouInfo
    {
      get { return _zhouInfo; }
      set { _zhouInfo = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
