/*
 * Message with two optional strings and a repeated list of TeamItemInfo under tag 3. The strings
 * start empty to match their declared default, so absent tags read back as empty strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"YujingTeamInfo")]
  public class YujingTeamInfo : IExtensible
  {
    private string _teamName = string.Empty;
    private string _roleName = string.Empty;
    /// <summary>
    /// Get-only: protobuf-net fills this existing list while decoding, and an empty list writes no
    /// tag 3 at all.
    /// </summary>
    private readonly List<TeamItemInfo> _units = new List<TeamItemInfo>();
    [ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"teamName"), DefaultValue("")]
    public string teamName
    {
      get { return _teamName; }
      set { _teamName = value; }
    }
    [ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"roleName"), DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    [ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"units")]
    public List<TeamItemInfo> units
    {
      get { return _units; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
