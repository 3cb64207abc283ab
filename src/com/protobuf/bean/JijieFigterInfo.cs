/*
 * Message that describes one side, with an optional name, guildName and guildIcon and a required
 * x, y, id and type. An optional field equal to its default is left off the wire. A missing one
 * reads back as that default, because the backing fields start at the same values the DefaultValue
 * attributes declare.
 */
namespace com.protobuf.bean {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"JijieFigterInfo")]
  public partial class JijieFigterInfo : global::ProtoBuf.IExtensible {
    
    /// <summary>
    /// Starts as the empty string to match DefaultValue(""), so an unsent name reads back as ""
    /// rather than null, and a name set to "" is not written at all.
    /// </summary>
    private string _name = "";
    private int _x;
    private int _y;
    private string _guildName = "";
    private int _id;
    private int _type;
    private int _guildIcon;
    /// <summary>
    /// Strings use the Default format: UTF-8 bytes prefixed by their length.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int x
    {
      get { return _x; }
      set { _x = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int y
    {
      get { return _y; }
      set { _y = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"guildName", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string guildName
    {
      get { return _guildName; }
      set { _guildName = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// A guildIcon of 0 is omitted on write and reads back as 0, so the reader cannot tell an
    /// explicit 0 from an icon that was never sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"guildIcon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int guildIcon
    {
      get { return _guildIcon; }
      set { _guildIcon = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
