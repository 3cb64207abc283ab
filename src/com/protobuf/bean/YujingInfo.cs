/*
 * Wire message with an optional nested YujingRoleInfo under tag 1 and a repeated YujingTeamInfo
 * list under tag 2; unknown fields survive in the extension object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"YujingInfo")]
  public class YujingInfo : IExtensible
  {
    /// <summary>
    /// Stays null when tag 1 is absent, and a null value is not written.
    /// </summary>
    private YujingRoleInfo _roleInfo;
    private readonly List<YujingTeamInfo> _teamInfo = new List<YujingTeamInfo>();
    [ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"roleInfo"), DefaultValue(null)]
    public YujingRoleInfo roleInfo
    {
      get { return _roleInfo; }
      set { _roleInfo = value; }
    }
    [ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"teamInfo")]
    public List<YujingTeamInfo> teamInfo
    {
      get { return _teamInfo; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
