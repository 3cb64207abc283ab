/*
 * Declares protobuf-net message contracts that the ProtoBuf serializer turns into and back from
 * the protobuf wire format. Apart from property storage, the classes hold no logic. Each property
 * is known on the wire by its ProtoMember tag number, not by its name or its place in the source,
 * so both ends agree only while those tags stay fixed. Many classes share a name after their CS_
 * or SC_ prefix, and several SC_ types put an always-written errorCode at tag 1 ahead of further
 * fields. Every class keeps an extension object, so wire fields it does not declare survive a read
 * and a rewrite.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean{
  [System.Serializable]
  [ProtoContract(Name = @"SC_BuyGifts")]
  public partial class SC_BuyGifts : IExtensible
  {

    /// <summary>
    /// IsRequired makes protobuf-net write this field on every serialize, even when it is 0, so a
    /// reader always finds tag 1. TwosComplement is the plain varint encoding, under which a
    /// negative code costs ten bytes on the wire.
    /// </summary>
    private int _errorCode;
    [ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    /// <summary>
    /// Optional with a zero default: protobuf-net leaves id off the wire when it equals 0. A
    /// message without tag 2 reads back as 0 because the initializer matches DefaultValue, so a
    /// sent 0 and a missing id look the same to the receiver.
    /// </summary>
    private int _id = default(int);
    [ProtoMember(2, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Stores wire fields whose tags this class does not declare. It stays null until protobuf-net
    /// asks for it with createIfMissing true, and whatever it holds is written back out on the next
    /// serialize.
    /// </summary>
    private IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, so it is reachable only through an IExtensible reference.
    /// Extensible.GetExtensionObject fills the field through the ref argument when createIfMissing
    /// is true and it is still null; otherwise it returns the current value.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"CS_GetGiftsInfo")]
  public partial class CS_GetGiftsInfo : IExtensible
  {
    /// <summary>
    /// With no declared members, this message encodes to an empty body unless unknown fields were
    /// captured into the extension object.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"SC_GetGiftsInfo")]
  public partial class SC_GetGiftsInfo : IExtensible
  {
    /// <summary>
    /// Readonly and created at construction, so info is never null. Having no setter, protobuf-net
    /// appends each decoded element to this same list. Deserializing into an instance that already
    /// holds items therefore adds to them rather than replacing them.
    /// </summary>
    private readonly System.Collections.Generic.List<GiftsInfo> _info = new System.Collections.Generic.List<GiftsInfo>();
    /// <summary>
    /// Each GiftsInfo is written as its own length-delimited entry under tag 1, in list order, and
    /// an empty list writes nothing at all.
    /// </summary>
    [ProtoMember(1, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<GiftsInfo> info
    {
      get { return _info; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"GiftsInfo")]
  public partial class GiftsInfo : IExtensible
  {
    /// <summary>
    /// Both index and subId are required, so they are written even when zero. A GiftsInfo always
    /// carries tags 1 and 2 on the wire.
    /// </summary>
    private int _index;
    [ProtoMember(1, IsRequired = true, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private int _subId;
    [ProtoMember(2, IsRequired = true, Name = @"subId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int subId
    {
      get { return _subId; }
      set { _subId = value; }
    }
    /// <summary>
    /// Starts as an empty string, matching DefaultValue, so an empty version is left out when
    /// writing and a missing tag 3 reads back as empty rather than null.
    /// </summary>
    private string _version = string.Empty;
    [ProtoMember(3, IsRequired = false, Name = @"version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    public string version
    {
      get { return _version; }
      set { _version = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"SC_GiftsInfo_Broadcast")]
  public partial class SC_GiftsInfo_Broadcast : IExtensible
  {

    /// <summary>
    /// A nested message, written length-delimited under tag 1. The field starts null, so a newly
    /// built broadcast has no info until one is assigned or decoded.
    /// </summary>
    private GiftsInfo _info;
    [ProtoMember(1, IsRequired = true, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public GiftsInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"CS_BuyYueka")]
  public partial class CS_BuyYueka : IExtensible
  {

    /// <summary>
    /// Required, so the id is sent even when it is 0.
    /// </summary>
    private int _id;
    [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"SC_BuyYueka")]
  public partial class SC_BuyYueka : IExtensible
  {

    private int _errorCode;
    [ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    /// <summary>
    /// Unlike the optional id in SC_BuyGifts and SC_GetYuekaReward, this id is required, so it is
    /// written even when it is 0.
    /// </summary>
    private int _id;
    [ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"CS_GetYuekaInfo")]
  public partial class CS_GetYuekaInfo : IExtensible
  {
    /// <summary>
    /// Carries no fields of its own; only unknown fields captured in the extension object add bytes
    /// to its body.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"SC_GetYuekaInfo")]
  public partial class SC_GetYuekaInfo : IExtensible
  {
    /// <summary>
    /// Same readonly, never-null, append-on-read list as in SC_GetGiftsInfo, here holding YuekaInfo
    /// entries under tag 1.
    /// </summary>
    private readonly System.Collections.Generic.List<YuekaInfo> _info = new System.Collections.Generic.List<YuekaInfo>();
    [ProtoMember(1, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<YuekaInfo> info
    {
      get { return _info; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"SC_YuekaInfoBuy_Broadcast")]
  public partial class SC_YuekaInfoBuy_Broadcast : IExtensible
  {

    /// <summary>
    /// Holds a single YuekaInfo rather than a list. It starts null until it is assigned or read
    /// from the wire.
    /// </summary>
    private YuekaInfo _info;
    [ProtoMember(1, IsRequired = true, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public YuekaInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"YuekaInfo")]
  public partial class YuekaInfo : IExtensible
  {
    /// <summary>
    /// Required tag 1. It is the only int field in YuekaInfo; the two time fields that follow are
    /// 64-bit.
    /// </summary>
    private int _id;
    [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// A long written as a 64-bit varint. This class takes the value as given, with no range check
    /// or unit conversion.
    /// </summary>
    private long _endTime;
    [ProtoMember(2, IsRequired = true, Name = @"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    /// <summary>
    /// Also required, so a zero value is still written rather than omitted.
    /// </summary>
    private long _lastGetRewardTime;
    [ProtoMember(3, IsRequired = true, Name = @"lastGetRewardTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long lastGetRewardTime
    {
      get { return _lastGetRewardTime; }
      set { _lastGetRewardTime = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"CS_GetYuekaReward")]
  public partial class CS_GetYuekaReward : IExtensible
  {
    /// <summary>
    /// Required tag 1 and the only declared field of this message.
    /// </summary>
    private int _id;
    [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name =@"SC_GetYuekaReward")]
  public partial class SC_GetYuekaReward : IExtensible
  {
    private int _errorCode;
    [ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    /// <summary>
    /// Optional with a zero default, so a 0 id and a missing tag 2 read back the same. The
    /// errorCode above is always present.
    /// </summary>
    private int _id = default(int);
    [ProtoMember(2, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"CS_GetProductList")]
  public partial class CS_GetProductList : IExtensible
  {
    /// <summary>
    /// A long, encoded as a 64-bit varint, so the full long range round-trips; both this field and
    /// type are always written.
    /// </summary>
    private long _isLandId;
    [ProtoMember(1, IsRequired = true, Name = @"isLandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }
    private int _type;
    [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"SC_GetProductList")]
  public partial class SC_GetProductList : IExtensible
  {
    /// <summary>
    /// Optional here even though the matching field in CS_GetProductList is required, so a 0 value
    /// is not written.
    /// </summary>
    private long _isLandId = default(long);
    [ProtoMember(1, IsRequired = false, Name = @"isLandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(long))]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }
    /// <summary>
    /// Readonly and created at construction, so it is never null; protobuf-net appends decoded
    /// ProductInfo entries to this list under tag 2.
    /// </summary>
    private readonly System.Collections.Generic.List<ProductInfo> _info = new System.Collections.Generic.List<ProductInfo>();
    [ProtoMember(2, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<ProductInfo> info
    {
      get { return _info; }
    }

    /// <summary>
    /// Tag 4 follows tag 2 with nothing declared at tag 3. An incoming tag 3 field is not lost:
    /// protobuf-net keeps it in the extension object.
    /// </summary>
    private int _type = default(int);
    [ProtoMember(4, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Required, unlike the optional startTime in SC_OverUnit, SC_JiasuUnit and
    /// SC_RestartUnit_Broadcast, so it is written even when 0.
    /// </summary>
    private long _startTime;
    [ProtoMember(5, IsRequired = true, Name = @"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"ProductInfo")]
  public partial class ProductInfo : IExtensible
  {
    /// <summary>
    /// ProductInfo pairs two required ints, templateId at tag 1 and count at tag 2. Each list entry
    /// that holds it always carries both.
    /// </summary>
    private int _templateId;
    [ProtoMember(1, IsRequired = true, Name = @"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int templateId
    {
      get { return _templateId; }
      set { _templateId = value; }
    }
    private int _count;
    [ProtoMember(2, IsRequired = true, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"CS_OverUnit")]
  public partial class CS_OverUnit : IExtensible
  {
    /// <summary>
    /// Same two required fields, at the same tags, as CS_GetProductList and CS_JiasuUnit.
    /// </summary>
    private long _isLandId;
    [ProtoMember(1, IsRequired = true, Name = @"isLandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }
    private int _type;
    [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"SC_OverUnit")]
  public partial class SC_OverUnit : IExtensible
  {
    /// <summary>
    /// The explicit default(int) initializer changes nothing on the wire: IsRequired still writes
    /// the code when it is 0.
    /// </summary>
    private int _errorCode = default(int);
    [ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    /// <summary>
    /// Optional with a zero default, so an isLandId of 0 is omitted and reads back as 0.
    /// </summary>
    private long _isLandId = default(long);
    [ProtoMember(2, IsRequired = false, Name = @"isLandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(long))]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }
    private int _type = default(int);
    [ProtoMember(3, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Optional here, so when the value is 0 the reply is shorter by one field and a reader still
    /// sees 0.
    /// </summary>
    private long _startTime = default(long);
    [ProtoMember(4, IsRequired = false, Name = @"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(long))]
    public long startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"CS_JiasuUnit")]
  public partial class CS_JiasuUnit : IExtensible
  {
    /// <summary>
    /// Required at tag 1 with type at tag 2, matching CS_OverUnit; itemId and count below are the
    /// only extra fields.
    /// </summary>
    private long _isLandId;
    [ProtoMember(1, IsRequired = true, Name = @"isLandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }
    private int _type;
    [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// itemId and count are both optional with zero defaults. Leaving either at 0 drops it from the
    /// message, and the receiver reads an absent value as 0.
    /// </summary>
    private int _itemId = default(int);
    [ProtoMember(3, IsRequired = false, Name = @"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private int _count = default(int);
    [ProtoMember(4, IsRequired = false, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }

    private IExtension extensionObject;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"SC_JiasuUnit")]
  public partial class SC_JiasuUnit : IExtensible
  {
    /// <summary>
    /// Always written at tag 1; the remaining fields of this reply are optional or repeated.
    /// </summary>
    private int _errorCode;
    [ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    private long _isLandId = default(long);
    [ProtoMember(2, IsRequired = false, Name = @"isLandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(long))]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }
    private int _type = default(int);
    [ProtoMember(3, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private long _startTime = default(long);
    [ProtoMember(4, IsRequired = false, Name = @"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(long))]
    public long startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    /// <summary>
    /// Uses the same readonly, append-on-read list as SC_GetProductList, but under tag 5 instead of
    /// tag 2. The two replies are therefore not interchangeable on the wire, even though both carry
    /// ProductInfo lists.
    /// </summary>
    private readonly System.Collections.Generic.List<ProductInfo> _info = new System.Collections.Generic.List<ProductInfo>();
    [ProtoMember(5, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<ProductInfo> info
    {
      get { return _info; }
    }

    /// <summary>
    /// Unknown tags, including any at numbers this class leaves unused, are kept here.
    /// </summary>
    private IExtension extensionObject;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"SC_RestartUnit_Broadcast")]
  public partial class SC_RestartUnit_Broadcast : IExtensible
  {
    /// <summary>
    /// The only required field of this broadcast. Every other field below is optional and defaults
    /// to 0.
    /// </summary>
    private long _isLandId;
    [ProtoMember(1, IsRequired = true, Name = @"isLandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }
    private int _type = default(int);
    [ProtoMember(2, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private long _startTime = default(long);
    [ProtoMember(3, IsRequired = false, Name = @"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(long))]
    public long startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    /// <summary>
    /// id and count are optional with zero defaults, so a broadcast may carry only isLandId;
    /// missing values read back as 0.
    /// </summary>
    private int _id = default(int);
    [ProtoMember(4, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _count = default(int);
    [ProtoMember(5, IsRequired = false, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"CS_AddDuilie")]
  public partial class CS_AddDuilie : IExtensible
  {

    /// <summary>
    /// Required and the only declared field, so every CS_AddDuilie carries a type, even a zero one.
    /// </summary>
    private int _type;
    [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"SC_AddDuilie")]
  public partial class SC_AddDuilie : IExtensible
  {
    private int _errorCode;
    [ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    /// <summary>
    /// Optional with a zero default, so a reply with a 0 type carries only the errorCode field.
    /// </summary>
    private int _type = default(int);
    [ProtoMember(2, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"CS_GetDuilie")]
  public partial class CS_GetDuilie : IExtensible
  {
    /// <summary>
    /// Declares no fields; its body holds only unknown fields captured in the extension object, if
    /// there are any.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [System.Serializable]
  [ProtoContract(Name = @"SC_GetDuilie")]
  public partial class SC_GetDuilie : IExtensible
  {
    /// <summary>
    /// Readonly, never-null list of DuilieIno under tag 1; decoding appends to whatever it already
    /// holds.
    /// </summary>
    private readonly System.Collections.Generic.List<DuilieIno> _info = new System.Collections.Generic.List<DuilieIno>();
    [ProtoMember(1, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<DuilieIno> info
    {
      get { return _info; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [System.Serializable]
  [ProtoContract(Name = @"DuilieIno")]
  public partial class DuilieIno : IExtensible
  {
    /// <summary>
    /// The element type is spelled DuilieIno, and ProtoContract uses that same name. Both type and
    /// count are required, so each entry writes both tags.
    /// </summary>
    private int _type;
    [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Required tag 2, written even when 0, so a zero count is still present on the wire.
    /// </summary>
    private int _count;
    [ProtoMember(2, IsRequired = true, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
