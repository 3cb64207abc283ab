/*
 * Reads and writes a protobuf-net message of four required ints and one optional string, each
 * property tied to a fixed field number that the wire format uses in place of its name. The four
 * ints are always written. The string is left out when empty. Fields this contract doesn't declare
 * are held by the extension object, so they are kept on a read and written back on the next write.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"JijieChatInfo")]
  public class JijieChatInfo : IExtensible
  {
    private int _beginX;
    private int _beginY;
    private int _endX;
    private int _endY;
    private string _param = string.Empty;
    /// <summary>
    /// Required ints are written even when zero. As two's-complement varints, 300 takes two bytes
    /// but any negative value takes ten.
    /// </summary>
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"beginX")]
    public int beginX
    {
      get { return _beginX; }
      set { _beginX = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"beginY")]
    public int beginY
    {
      get { return _beginY; }
      set { _beginY = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"endX")]
    public int endX
    {
      get { return _endX; }
      set { _endX = value; }
    }
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"endY")]
    public int endY
    {
      get { return _endY; }
      set { _endY = value; }
    }
    /// <summary>
    /// An empty string matches DefaultValue, so it is omitted on write, and an absent field leaves
    /// the string.Empty initializer in place on read.
    /// </summary>
    [ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"param"), DefaultValue("")]
    public string param
    {
      get { return _param; }
      set { _param = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
