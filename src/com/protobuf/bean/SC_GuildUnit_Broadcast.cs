/*
 * Contract holding a repeated list of GuildProductInfo at tag 1 and a required long startTime at
 * tag 2. The list is getter-only and never null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GuildUnit_Broadcast")]
  public class SC_GuildUnit_Broadcast : IExtensible
  {
    private long _startTime;
    private readonly List<GuildProductInfo> _info = new List<GuildProductInfo>();
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info")]
    public List<GuildProductInfo> info
    {
      get { return _info; }
    }

    /// <summary>
    /// Declared after info, which matches the tag order. Wire order is set by the tag numbers
    /// alone, so reordering these members would not change the bytes.
    /// </summary>
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"startTime")]
    public long startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
