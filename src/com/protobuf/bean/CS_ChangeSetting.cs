/*
 * Request holding four required ints, two optional strings and a repeated label list. The strings
 * start empty, and because their DefaultValue is also empty, protobuf-net skips writing them when
 * they hold that value. A receiver therefore cannot tell an empty string from an absent one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_ChangeSetting")]
  public class CS_ChangeSetting : IExtensible
  {
    private int _addSet;
    /// <summary>
    /// Readonly and exposed without a setter: protobuf-net fills it by adding to the existing list,
    /// and callers add labels rather than replacing the list.
    /// </summary>
    private readonly List<int> _label = new List<int>();
    private string _xuanyan = string.Empty;
    private string _name = string.Empty;
    private int _icon;
    private int _langueType;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"addSet")]
    public int addSet
    {
      get { return _addSet; }
      set { _addSet = value; }
    }
    /// <summary>
    /// No IsPacked flag is set, so each label is written as its own tag-2 varint entry.
    /// </summary>
    [ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"label")]
    public List<int> label
    {
      get { return _label; }
    }
    [ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"xuanyan"), DefaultValue("")]
    public string xuanyan
    {
      get { return _xuanyan; }
      set { _xuanyan = value; }
    }
    [ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"name"), DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    [ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"icon")]
    public int icon
    {
      get { return _icon; }
      set { _icon = value; }
    }
    [ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"langueType")]
    public int langueType
    {
      get { return _langueType; }
      set { _langueType = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
