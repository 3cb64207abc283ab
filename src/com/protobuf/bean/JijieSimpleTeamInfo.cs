/*
 * Protobuf-net message of three required long values under field numbers 1 to 3. The numbers, not
 * the property names, identify fields on the wire, so they must not change while peers still use
 * them.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"JijieSimpleTeamInfo")]
  public class JijieSimpleTeamInfo : IExtensible
  {
    private long _roleId;
    private long _beginTime;
    private long _endTime;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"roleId")]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"beginTime")]
    public long beginTime
    {
      get { return _beginTime; }
      set { _beginTime = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"endTime")]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }

    /// <summary>
    /// Holds fields the contract doesn't declare; Extensible.GetExtensionObject creates it only
    /// when createIfMissing is true, so fields kept on a read are written back out.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
