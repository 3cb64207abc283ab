/*
 * Protobuf-net message returning a required errorCode together with islandId and id, both of which
 * are 64-bit.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_SetDefWujiang")]
  public class SC_SetDefWujiang : IExtensible
  {
    private int _errorCode;
    private long _islandId;
    private long _id;
    /// <summary>
    /// IsRequired makes the serializer write errorCode even at zero; TwosComplement stores it as a
    /// plain varint, ten bytes if negative.
    /// </summary>
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"islandId")]
    public long islandId
    {
      get { return _islandId; }
      set { _islandId = value; }
    }
    /// <summary>
    /// id is a long, unlike the int id of several sibling messages, so keep 64-bit storage when
    /// copying it.
    /// </summary>
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public long id
    {
      get { return _id; }
      set { _id = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
