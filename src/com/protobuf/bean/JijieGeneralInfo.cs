/*
 * Protobuf-net message with one required int and a repeated int list; packing isn't turned on, so
 * each list entry is written as its own tagged varint.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"JijieGeneralInfo")]
  public class JijieGeneralInfo : IExtensible
  {
    private int _mainIcon;
    /// <summary>
    /// Readonly and created here, so the getter never returns null. Deserialization appends to this
    /// same list, and an empty list writes nothing.
    /// </summary>
    private readonly List<int> _icons = new List<int>();
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"mainIcon")]
    public int mainIcon
    {
      get { return _mainIcon; }
      set { _mainIcon = value; }
    }
    [ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"icons")]
    public List<int> icons
    {
      get { return _icons; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
