/*
 * Protobuf-net message pairing two required ints, x and y, with an optional nested JijieTeamInfo
 * at field 3.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_AddZengyuanTeam_Broadcast")]
  public class SC_AddZengyuanTeam_Broadcast : IExtensible
  {
    private int _x;
    private int _y;
    private JijieTeamInfo _teamInfo;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"x")]
    public int x
    {
      get { return _x; }
      set { _x = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"y")]
    public int y
    {
      get { return _y; }
      set { _y = value; }
    }
    /// <summary>
    /// With DefaultValue(null), a null teamInfo is simply omitted, and a message without field 3
    /// leaves the property null, so readers must check it before use. When present, it is written
    /// as a length-prefixed JijieTeamInfo.
    /// </summary>
    [ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"teamInfo"), DefaultValue(null)]
    public JijieTeamInfo teamInfo
    {
      get { return _teamInfo; }
      set { _teamInfo = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
