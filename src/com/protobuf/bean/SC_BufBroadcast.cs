/*
 * Protobuf-net message of three required numbers (type, isLandId and removebufId) plus an optional
 * nested BufInfo at field 4. The numbers are written even when zero, while addbufInfo is sent only
 * when it is set.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_BufBroadcast")]
  public class SC_BufBroadcast : IExtensible
  {
    private int _type;
    private long _isLandId;
    private int _removebufId;
    private BufInfo _addbufInfo;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type")]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"isLandId")]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"removebufId")]
    public int removebufId
    {
      get { return _removebufId; }
      set { _removebufId = value; }
    }
    /// <summary>
    /// Null is the default, so a null addbufInfo is not written, and an incoming message without
    /// field 4 leaves it null; check it before dereferencing.
    /// </summary>
    [ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"addbufInfo"), DefaultValue(null)]
    public BufInfo addbufInfo
    {
      get { return _addbufInfo; }
      set { _addbufInfo = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
