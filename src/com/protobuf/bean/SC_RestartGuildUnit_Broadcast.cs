/*
 * Contract with two required ints, templateId and count. They sit at tags 3 and 4, not 1 and 2.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_RestartGuildUnit_Broadcast")]
  public class SC_RestartGuildUnit_Broadcast : IExtensible
  {
    private int _templateId;
    private int _count;
    /// <summary>
    /// No member uses tags 1 or 2. Whatever arrives under those tags goes into the extension object
    /// rather than into a property.
    /// </summary>
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"templateId")]
    public int templateId
    {
      get { return _templateId; }
      set { _templateId = value; }
    }
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"count")]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
