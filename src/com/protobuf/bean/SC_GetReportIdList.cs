/*
 * Wraps one repeated FightReportIdInfo field named sp, tag 1, as a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetReportIdList")]
  public class SC_GetReportIdList : IExtensible
  {
    /// <summary>
    /// Never null, since it is built here and has no setter; an empty or absent field leaves it
    /// with zero entries.
    /// </summary>
    private readonly List<FightReportIdInfo> _sp = new List<FightReportIdInfo>();
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"sp")]
    public List<FightReportIdInfo> sp
    {
      get { return _sp; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
