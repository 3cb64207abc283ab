/*
 * A message with three required ints, x, y and type, in fields 1 to 3, and an optional string,
 * name, in field 4. The ints are written even when zero. An empty name is omitted and reads back
 * as string.Empty.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_Shoucang")]
  public class CS_Shoucang : IExtensible
  {
    private int _x;
    private int _y;
    private int _type;
    private string _name = string.Empty;
    /// <summary>
    /// TwosComplement stores these ints as plain varints. A value of 100 takes one byte, 200 takes
    /// two, and any negative value takes ten, because it is sign-extended to 64 bits.
    /// </summary>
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
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type")]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    [ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"name"), DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
