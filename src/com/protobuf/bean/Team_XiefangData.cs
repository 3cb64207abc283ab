/*
 * Protobuf-net record of a required 64-bit roleId and an optional roleName, nested as
 * TeamInfo.xiefangData.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"Team_XiefangData")]
  public class Team_XiefangData : IExtensible
  {
    private long _roleId;
    /// <summary>
    /// Starts empty to match DefaultValue(""), so an empty roleName is omitted when writing and
    /// reads back as empty.
    /// </summary>
    private string _roleName = string.Empty;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"roleId")]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    [ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"roleName"), DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }

    /// <summary>
    /// Keeps undeclared fields for round trips.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
