/*
 * Declares protobuf-net message contracts. Each class is a mutable set of properties whose
 * ProtoMember attributes fix the wire tag, the field name and the varint encoding. The classes
 * hold no logic: callers fill the properties and pass the object to the ProtoBuf serializer, which
 * reads the attributes to write or read each field by its tag number. Several classes pair up by
 * name in a CS_ and an SC_ form, where the SC_ form adds a required errorCode and repeats some of
 * the request's fields as optional values. LineInfo is embedded in SC_LineChangeBroadcast, and
 * LineDetailInfo is embedded in SC_GetLineInfo. Every class keeps an extension slot, so unknown
 * tags survive a decode and re-encode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace com.protobuf.bean {
  /// <summary>
  /// Only errorCode is required here, so it is written even when it is zero. The other five fields
  /// are optional and are skipped whenever they hold zero, so a reader cannot tell an explicit zero
  /// from an absent field. For example, endX = 0 and endY = 7 puts only the tag 5 key and its value
  /// on the wire for the two coordinates.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SC_Jijie")]
  public class SC_Jijie : global::ProtoBuf.IExtensible {
    public SC_Jijie() {}

    /// <summary>
    /// This field has no initializer, but the CLR zeroes it, so a fresh message reports errorCode 0
    /// until it is set.
    /// </summary>
    private int _errorCode;
    private long _departIslandId = default(long);
    private long _teamId = default(long);
    private int _endX = default(int);
    private int _endY = default(int);
    private long _time = default(long);
    /// <summary>
    /// This is the backing store for fields whose tags match no property. It stays null until
    /// protobuf-net asks for it with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// This explicit interface member is hidden from normal callers. It hands the private field by
    /// ref to Extensible.GetExtensionObject, which allocates the store only when createIfMissing is
    /// true, so a message with no unknown tags allocates nothing.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    /// <summary>
    /// Tag 1 with varint wire type gives key byte 0x08. TwosComplement encodes a negative code such
    /// as -1 as a full ten-byte varint, while a small positive code such as 3 takes a single byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errorCode {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    /// <summary>
    /// The DefaultValue attribute must match the field initializer. protobuf-net skips writing a
    /// value equal to the attribute, so both a freshly built object and one decoded without tag 2
    /// then report the same 0.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"departIslandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long departIslandId {
      get { return _departIslandId; }
      set { _departIslandId = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long teamId {
      get { return _teamId; }
      set { _teamId = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"endX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int endX {
      get { return _endX; }
      set { _endX = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"endY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int endY {
      get { return _endY; }
      set { _endY = value; }
    }
    /// <summary>
    /// Tag 6 gives key byte 0x30, which is (6 &lt;&lt; 3) | 0. The long value goes out as a varint,
    /// taking one byte per 7 significant bits.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long time {
      get { return _time; }
      set { _time = value; }
    }
  }

  /// <summary>
  /// All four members are required, so each is written even when it is zero. For example, minutes =
  /// 0 still emits the bytes 0x20 0x00. The caller must set every property before serializing,
  /// because unset values go out as 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CS_Xuanzhan")]
  public class CS_Xuanzhan : global::ProtoBuf.IExtensible {
    public CS_Xuanzhan() {}

    private long _departIslandId;
    private long _teamId;
    private long _targetIslandId;
    private int _minutes;
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"departIslandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long departIslandId {
      get { return _departIslandId; }
      set { _departIslandId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long teamId {
      get { return _teamId; }
      set { _teamId = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"targetIslandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long targetIslandId {
      get { return _targetIslandId; }
      set { _targetIslandId = value; }
    }
    /// <summary>
    /// As a varint, minutes = 90 fits in one byte and minutes = 200 needs two, since values of 128
    /// and above carry a continuation bit.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"minutes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int minutes {
      get { return _minutes; }
      set { _minutes = value; }
    }
  }

  /// <summary>
  /// The tags run 1, 2, 3, 5, 6, so tag 4 maps to no property here. Any tag 4 field met while
  /// decoding is kept in the extension store instead. errorCode is always written, and the four ids
  /// and time are written only when they are nonzero.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SC_Xuanzhan")]
  public class SC_Xuanzhan : global::ProtoBuf.IExtensible {
    public SC_Xuanzhan() {}

    private int _errorCode;
    private long _departIslandId = default(long);
    /// <summary>
    /// Unlike its neighbours, this field has no explicit initializer. C# still zeroes it, so it
    /// agrees with the DefaultValue(default(long)) attribute on targetIslandId.
    /// </summary>
    private long _targetIslandId;
    private long _teamId = default(long);
    private long _time = default(long);
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errorCode {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"departIslandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long departIslandId {
      get { return _departIslandId; }
      set { _departIslandId = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"targetIslandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long targetIslandId {
      get { return _targetIslandId; }
      set { _targetIslandId = value; }
    }
    /// <summary>
    /// teamId sits at tag 5 here, not at the tag 2 it uses in CS_Xuanzhan. Values must be copied
    /// between the two classes property by property, not by reusing bytes.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long teamId {
      get { return _teamId; }
      set { _teamId = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long time {
      get { return _time; }
      set { _time = value; }
    }
  }

  /// <summary>
  /// Both ids are required and are always written, so a default instance still produces four bytes:
  /// 0x08 0x00 0x10 0x00.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CS_Return")]
  public class CS_Return : global::ProtoBuf.IExtensible {
    public CS_Return() {}

    private long _islandId;
    private long _teamId;
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"islandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long islandId {
      get { return _islandId; }
      set { _islandId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long teamId {
      get { return _teamId; }
      set { _teamId = value; }
    }
  }

  /// <summary>
  /// This has the same two ids as CS_Return under tags 2 and 3, with errorCode taking tag 1.
  /// Because the ids are optional here, a zero id is left off the wire.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SC_Return")]
  public class SC_Return : global::ProtoBuf.IExtensible {
    public SC_Return() {}

    private int _errorCode;
    private long _islandId = default(long);
    private long _teamId = default(long);
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errorCode {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"islandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long islandId {
      get { return _islandId; }
      set { _islandId = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long teamId {
      get { return _teamId; }
      set { _teamId = value; }
    }
  }

  /// <summary>
  /// Every member is required, so all five fields go on the wire even when they are zero. Note that
  /// endX and endY sit at tags 3 and 4 here, while SC_Zhencha places them the same way but moves
  /// count to tag 7 and unitId to tag 8.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CS_Zhencha")]
  public class CS_Zhencha : global::ProtoBuf.IExtensible {
    public CS_Zhencha() {}

    private long _departIslandId;
    private int _count;
    private int _endX;
    private int _endY;
    private long _unitId;
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"departIslandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long departIslandId {
      get { return _departIslandId; }
      set { _departIslandId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count {
      get { return _count; }
      set { _count = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"endX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int endX {
      get { return _endX; }
      set { _endX = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"endY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int endY {
      get { return _endY; }
      set { _endY = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"unitId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long unitId {
      get { return _unitId; }
      set { _unitId = value; }
    }
  }

  /// <summary>
  /// This class carries a single embedded LineInfo. DataFormat.Default makes it a length-delimited
  /// sub-message under key byte 0x0A, with LineInfo's own bytes following a varint length.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SC_LineChangeBroadcast")]
  public class SC_LineChangeBroadcast : global::ProtoBuf.IExtensible {
    public SC_LineChangeBroadcast() {}

    /// <summary>
    /// There is no initializer, so info is null on a new instance. A caller builds a LineInfo and
    /// assigns it before serializing.
    /// </summary>
    private LineInfo _info;
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public LineInfo info {
      get { return _info; }
      set { _info = value; }
    }
  }

  /// <summary>
  /// The only payload is the required teamId, so a default instance still serializes to 0x08 0x00.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SC_DelLineBroadcast")]
  public class SC_DelLineBroadcast : global::ProtoBuf.IExtensible {
    public SC_DelLineBroadcast() {}

    private long _teamId;
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long teamId {
      get { return _teamId; }
      set { _teamId = value; }
    }
  }

  /// <summary>
  /// All four coordinates are required and always written. beginy keeps a lowercase y in both the
  /// property and the wire Name. The binary encoding uses only the tag numbers, so renaming a
  /// property leaves the bytes unchanged, while renumbering a tag does not.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SC_DelJijie_Broadcast")]
  public class SC_DelJijie_Broadcast : global::ProtoBuf.IExtensible {
    public SC_DelJijie_Broadcast() {}

    private int _beginX;
    private int _beginy;
    private int _endX;
    private int _endY;
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"beginX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int beginX {
      get { return _beginX; }
      set { _beginX = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"beginy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int beginy {
      get { return _beginy; }
      set { _beginy = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"endX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int endX {
      get { return _endX; }
      set { _endX = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"endY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int endY {
      get { return _endY; }
      set { _endY = value; }
    }
  }

  /// <summary>
  /// This holds the same data as CS_Zhencha plus teamId and time, but only errorCode is required.
  /// The tag numbers differ between the two classes: count is tag 2 there and tag 7 here. A
  /// response built from a request must therefore copy each property individually.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SC_Zhencha")]
  public class SC_Zhencha : global::ProtoBuf.IExtensible {
    public SC_Zhencha() {}

    private int _errorCode;
    private long _departIslandId = default(long);
    private int _endX = default(int);
    private int _endY = default(int);
    private long _teamId = default(long);
    private long _time = default(long);
    /// <summary>
    /// count and unitId are optional here, so a zero count is not written, unlike in CS_Zhencha,
    /// where it always is.
    /// </summary>
    private int _count = default(int);
    private long _unitId = default(long);
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errorCode {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"departIslandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long departIslandId {
      get { return _departIslandId; }
      set { _departIslandId = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"endX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int endX {
      get { return _endX; }
      set { _endX = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"endY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int endY {
      get { return _endY; }
      set { _endY = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long teamId {
      get { return _teamId; }
      set { _teamId = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long time {
      get { return _time; }
      set { _time = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count {
      get { return _count; }
      set { _count = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"unitId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long unitId {
      get { return _unitId; }
      set { _unitId = value; }
    }
  }

  /// <summary>
  /// This is a repeated long field that is not marked packed. Each id is written as its own key and
  /// varint, so three ids give three 0x08 keys, each followed by a value. An empty list writes
  /// nothing at all.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CS_GetLineInfo")]
  public class CS_GetLineInfo : global::ProtoBuf.IExtensible {
    public CS_GetLineInfo() {}
    
    /// <summary>
    /// The list is readonly and exposed without a setter, so it is never null. protobuf-net fills
    /// it by calling Add, which means that decoding into an instance that already holds ids appends
    /// to them rather than replacing them. Callers must reuse a message only after clearing the
    /// list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<long> _teamId = new global::System.Collections.Generic.List<long>();
    [global::ProtoBuf.ProtoMember(1, Name=@"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<long> teamId {
      get { return _teamId; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Each LineDetailInfo in the list is written as its own length-delimited entry under tag 1.
  /// Element order on the wire follows list order.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SC_GetLineInfo")]
  public class SC_GetLineInfo : global::ProtoBuf.IExtensible {
    public SC_GetLineInfo() {}
    
    /// <summary>
    /// As with the CS_GetLineInfo list, there is no setter, and decoded entries are appended
    /// through Add. A message reused without clearing the list keeps its old entries ahead of the
    /// new ones.
    /// </summary>
    private readonly global::System.Collections.Generic.List<LineDetailInfo> _info = new global::System.Collections.Generic.List<LineDetailInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<LineDetailInfo> info {
      get { return _info; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Every member is optional, so any field equal to its initializer is left out, which keeps an
  /// entry with few filled fields short. A reader cannot tell an unset field from one explicitly
  /// set to its default.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LineDetailInfo")]
  public class LineDetailInfo : global::ProtoBuf.IExtensible {
    public LineDetailInfo() {}

    private long _teamId = default(long);
    /// <summary>
    /// Each string field is initialized to match its DefaultValue attribute, so the getters of a
    /// fresh instance do not return null. A caller that assigns null through a setter replaces that
    /// value.
    /// </summary>
    private string _atkerName = "";
    private string _atkerGuildName = "";
    /// <summary>
    /// The icon fields and creatureId are plain ints sent as varints. Their meaning comes from
    /// whatever code reads them.
    /// </summary>
    private int _atkerIcon = default(int);
    private string _definerName = "";
    private string _definerGuildName = "";
    private int _definerIcon = default(int);
    private int _creatureId = default(int);
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long teamId {
      get { return _teamId; }
      set { _teamId = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"atkerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string atkerName {
      get { return _atkerName; }
      set { _atkerName = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"atkerGuildName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string atkerGuildName {
      get { return _atkerGuildName; }
      set { _atkerGuildName = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"atkerIcon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int atkerIcon {
      get { return _atkerIcon; }
      set { _atkerIcon = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"definerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string definerName {
      get { return _definerName; }
      set { _definerName = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"definerGuildName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string definerGuildName {
      get { return _definerGuildName; }
      set { _definerGuildName = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"definerIcon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int definerIcon {
      get { return _definerIcon; }
      set { _definerIcon = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"creatureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int creatureId {
      get { return _creatureId; }
      set { _creatureId = value; }
    }
  }

  /// <summary>
  /// There are fifteen optional fields on tags 1 through 15. Every key fits in one byte, because
  /// (15 &lt;&lt; 3) | 2 is 122, below 128. A sixteenth field would need tag 16, whose key takes
  /// two bytes. Any field left at zero is omitted, so a broadcast in which most values are zero
  /// stays small.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LineInfo")]
  public class LineInfo : global::ProtoBuf.IExtensible {
    public LineInfo() {}

    /// <summary>
    /// The four coordinate fields are ints, and a negative coordinate would take ten bytes under
    /// TwosComplement. The non-negative values below 128 used here take one byte each.
    /// </summary>
    private int _departX = default(int);
    private int _departY = default(int);
    private int _arriveX = default(int);
    private int _arriveY = default(int);
    /// <summary>
    /// time and seconds are both longs sent as varints. Nothing in this class links their values.
    /// </summary>
    private long _time = default(long);
    private long _teamId = default(long);
    private long _seconds = default(long);
    /// <summary>
    /// action, chuzhengType and jijieType are plain ints whose values are interpreted outside this
    /// class. Leaving one at 0 removes it from the wire.
    /// </summary>
    private int _action = default(int);
    private long _islandId = default(long);
    private int _count = default(int);
    private int _add = default(int);
    /// <summary>
    /// atkerId and definerId are optional longs on tags 12 and 13. Their keys are 0x60 and 0x68.
    /// </summary>
    private long _atkerId = default(long);
    private long _definerId = default(long);
    private int _chuzhengType = default(int);
    private int _jijieType = default(int);
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"departX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int departX {
      get { return _departX; }
      set { _departX = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"departY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int departY {
      get { return _departY; }
      set { _departY = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"arriveX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int arriveX {
      get { return _arriveX; }
      set { _arriveX = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"arriveY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int arriveY {
      get { return _arriveY; }
      set { _arriveY = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long time {
      get { return _time; }
      set { _time = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long teamId {
      get { return _teamId; }
      set { _teamId = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"seconds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long seconds {
      get { return _seconds; }
      set { _seconds = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int action {
      get { return _action; }
      set { _action = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"islandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long islandId {
      get { return _islandId; }
      set { _islandId = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count {
      get { return _count; }
      set { _count = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"add", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int add {
      get { return _add; }
      set { _add = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"atkerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long atkerId {
      get { return _atkerId; }
      set { _atkerId = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"definerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long definerId {
      get { return _definerId; }
      set { _definerId = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"chuzhengType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chuzhengType {
      get { return _chuzhengType; }
      set { _chuzhengType = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"jijieType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int jijieType {
      get { return _jijieType; }
      set { _jijieType = value; }
    }
  }

  /// <summary>
  /// Members are declared in an order that differs from their tags, with teamId on tag 6 listed
  /// after the two lists on tags 4 and 5. The tags, not the member order, decide the wire layout.
  /// The four scalar fields are required and always written, while the lists write one entry per
  /// element.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CS_Yunshu")]
  public class CS_Yunshu : global::ProtoBuf.IExtensible {
    public CS_Yunshu() {}

    /// <summary>
    /// These scalar fields carry no initializers and are zero until they are set. Since they are
    /// required, an unset one goes out as 0.
    /// </summary>
    private long _departIslandId;
    private int _endX;
    private int _endY;
    private long _teamId;
    private global::ProtoBuf.IExtension extensionObject;
  
    /// <summary>
    /// Each element of res is written as its own entry under tag 4. An empty list emits nothing, so
    /// a request with neither res nor goods still carries its four required fields. The list is
    /// readonly, so decoding appends to it through Add.
    /// </summary>
    private readonly global::System.Collections.Generic.List<LoadRes> _res = new global::System.Collections.Generic.List<LoadRes>();
    [global::ProtoBuf.ProtoMember(4, Name=@"res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<LoadRes> res {
      get { return _res; }
    }
  
    /// <summary>
    /// goods follows the same rules under tag 5. Its elements come after any res entries when
    /// written in tag order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<LoadGoods> _goods = new global::System.Collections.Generic.List<LoadGoods>();
    [global::ProtoBuf.ProtoMember(5, Name=@"goods", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<LoadGoods> goods {
      get { return _goods; }
    }
  
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"departIslandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long departIslandId {
      get { return _departIslandId; }
      set { _departIslandId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"endX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int endX {
      get { return _endX; }
      set { _endX = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"endY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int endY {
      get { return _endY; }
      set { _endY = value; }
    }
    /// <summary>
    /// teamId is tag 6 with key byte 0x30. It is required, so it is written even when it is zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long teamId {
      get { return _teamId; }
      set { _teamId = value; }
    }
    /// <summary>
    /// This forwards to the shared Extensible helper exactly as the other classes do. The store is
    /// created only when protobuf-net passes true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


}
