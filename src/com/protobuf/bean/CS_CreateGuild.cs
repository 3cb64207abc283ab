/*
 * Request carrying a name string, three required ints and a repeated label list. The name is
 * optional on the wire and omitted when empty, while the ints are always sent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_CreateGuild")]
  public class CS_CreateGuild : IExtensible
  {
    /// <summary>
    /// Starts empty so the property never yields null on a fresh instance.
    /// </summary>
    private string _name = string.Empty;
    private int _icon;
    private int _addSet;
    private int _langueType;
    /// <summary>
    /// Getter-only list: callers fill it with Add, and deserialization appends each received tag-5
    /// value in order. An empty list writes nothing.
    /// </summary>
    private readonly List<int> _label = new List<int>();
    [ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"name"), DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"icon")]
    public int icon
    {
      get { return _icon; }
      set { _icon = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"addSet")]
    public int addSet
    {
      get { return _addSet; }
      set { _addSet = value; }
    }
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"langueType")]
    public int langueType
    {
      get { return _langueType; }
      set { _langueType = value; }
    }
    /// <summary>
    /// Written unpacked, with one tag-5 key per element.
    /// </summary>
    [ProtoMember(5, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"label")]
    public List<int> label
    {
      get { return _label; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
