/*
 * Contract whose only required field is errorCode at tag 1. Tags 2 to 6 are optional varints named
 * like the CS_AddUnit fields, plus startTime. Tag 7 is an optional nested
 * SC_CangkuUpdate_Broadcast and tag 8 a repeated list of SC_Resource_Broadcast. SC_ReduceUnit has
 * the same shape but a different tag order. Readers should check errorCode first, since any
 * optional field may simply be absent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_AddUnit")]
  public class SC_AddUnit : IExtensible
  {
    private int _errorCode;
    private long _isLandId;
    private int _type;
    private int _templateId;
    private int _count;
    private long _startTime;
    private SC_CangkuUpdate_Broadcast _items;
    private readonly List<SC_Resource_Broadcast> _res = new List<SC_Resource_Broadcast>();
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    /// <summary>
    /// With IsRequired false and DefaultValue(0), protobuf-net omits this field whenever it is
    /// zero. A reader then cannot distinguish a zero isLandId from one that was never sent; the
    /// same holds for tags 3 to 6.
    /// </summary>
    [ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"isLandId"), DefaultValue(default(long))]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }
    [ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type"), DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    [ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"templateId"), DefaultValue(default(int))]
    public int templateId
    {
      get { return _templateId; }
      set { _templateId = value; }
    }
    [ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"count"), DefaultValue(default(int))]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    [ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"startTime"), DefaultValue(default(long))]
    public long startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    /// <summary>
    /// Optional nested message with a null default. When items is null, nothing is written for tag
    /// 7, and after reading it stays null unless tag 7 was present.
    /// </summary>
    [ProtoMember(7, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"items"), DefaultValue(null)]
    public SC_CangkuUpdate_Broadcast items
    {
      get { return _items; }
      set { _items = value; }
    }
    /// <summary>
    /// Getter-only list created with the object, so it is never null. Each SC_Resource_Broadcast is
    /// written as its own tag 8 entry, and reading appends to whatever the list already holds.
    /// </summary>
    [ProtoMember(8, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"res")]
    public List<SC_Resource_Broadcast> res
    {
      get { return _res; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
