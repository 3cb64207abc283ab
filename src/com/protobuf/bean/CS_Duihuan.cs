/*
 * Request holding an islandId long and three int fields, kuangshi, qiti and shiyou, each required
 * and varint-encoded under tags 1–4.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_Duihuan")]
  public class CS_Duihuan : IExtensible
  {
    private long _islandId;
    private int _kuangshi;
    private int _qiti;
    private int _shiyou;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"islandId")]
    public long islandId
    {
      get { return _islandId; }
      set { _islandId = value; }
    }
    /// <summary>
    /// Zero values are still written because IsRequired is set. A negative value encodes as ten
    /// bytes, since TwosComplement is not zigzag.
    /// </summary>
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"kuangshi")]
    public int kuangshi
    {
      get { return _kuangshi; }
      set { _kuangshi = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"qiti")]
    public int qiti
    {
      get { return _qiti; }
      set { _qiti = value; }
    }
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"shiyou")]
    public int shiyou
    {
      get { return _shiyou; }
      set { _shiyou = value; }
    }

    /// <summary>
    /// Created on demand when protobuf-net meets a tag it has no member for, and reused to write
    /// those fields back.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
