/*
 * Request identified by an x and y pair, both required ints under tags 1 and 2, so a pair of zeros
 * is still written explicitly.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_DelShoucang")]
  public class CS_DelShoucang : IExtensible
  {
    private int _x;
    private int _y;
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
    /// Keeps undeclared fields from incoming data.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
