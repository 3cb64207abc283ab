/*
 * Defines protobuf-net message contracts, which the ProtoBuf serializer turns into protocol buffer
 * bytes and back by reading the ProtoContract and ProtoMember attributes rather than any code
 * here. Each class is a passive holder with a private backing field per value, a property carrying
 * that value's tag number and encoding, and a slot for unknown fields. Three types appear only
 * nested inside others: CangkuInfo fills the insert, update and delete lists of both update
 * broadcasts, KejiInfo fills SC_Get_KejiList.info, and SousuoBean is the optional info of
 * SC_Sousuo. Most types prefixed CS_ have an SC_ type with the same suffix. No member keeps state
 * shared between instances, and no call order is required.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
    /// <summary>
    /// The Name given to ProtoContract is the contract's message name, but on the wire only tag
    /// numbers identify fields. Renaming a class or property therefore keeps encoded data
    /// compatible, while changing a tag number does not.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CS_DropItem")]
    public class CS_DropItem : IExtensible
    {
        private long _itemId;
        /// <summary>
        /// IsRequired = true makes protobuf-net write this field even when it holds 0, instead of
        /// omitting it. TwosComplement selects plain varint encoding: an itemId of 300 becomes the
        /// key byte 0x08 (tag 1, wire type 0) followed by 0xAC 0x02. Any negative value takes the
        /// full ten bytes because it is sign-extended to 64 bits.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"itemId", DataFormat = DataFormat.TwosComplement)]
        public long itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }
        /// <summary>
        /// count is a 32-bit int with no range check in this class, so the serializer encodes
        /// whatever value is set, including negatives.
        /// </summary>
        private int _count;
        [ProtoMember(2, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }
        /// <summary>
        /// Holds fields whose tags this class does not declare, so a message that is decoded and
        /// then re-encoded keeps them. It stays null until the library asks for it with
        /// createIfMissing true.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Delegates to Extensible.GetExtensionObject, passing the field by ref so that a store
        /// created on demand is assigned back to this instance and reused on later calls.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// SC_DropItem puts errorCode at tag 1, which shifts itemId to tag 2 and count to tag 3.
    /// CS_DropItem uses tags 1 and 2 for those same names, so bytes of one type cannot be read
    /// correctly through the other class.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SC_DropItem")]
    public class SC_DropItem : IExtensible
    {
        private int _errorCode;
        [ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        private long _itemId;
        [ProtoMember(2, IsRequired = true, Name = @"itemId", DataFormat = DataFormat.TwosComplement)]
        public long itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }
        private int _count;
        [ProtoMember(3, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries an island id at tag 1 and three repeated lists of CangkuInfo. Each list element is
    /// encoded as its own length-delimited sub-message under the list's tag. An empty list
    /// therefore adds no bytes, and a receiver cannot tell an empty list from one that was never
    /// filled.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SC_CangkuUpdate_Broadcast")]
    public class SC_CangkuUpdate_Broadcast : IExtensible
    {
        private long _isLandId;
        [ProtoMember(1, IsRequired = true, Name = @"isLandId", DataFormat = DataFormat.TwosComplement)]
        public long isLandId
        {
            get { return _isLandId; }
            set { _isLandId = value; }
        }
        /// <summary>
        /// The list has no setter and is created in the field initializer, so the deserializer
        /// appends decoded entries to it and it is never null. Decoding into an instance that
        /// already holds entries, for example by merging into a reused object, adds to them rather
        /// than replacing them.
        /// </summary>
        private readonly List<CangkuInfo> _insert = new List<CangkuInfo>();
        [ProtoMember(2, Name = @"insert", DataFormat = DataFormat.Default)]
        public List<CangkuInfo> insert
        {
            get { return _insert; }
        }

        /// <summary>
        /// This class does not stop the same itemId from appearing in insert, update and delete at
        /// once, and it imposes no order or precedence among the three lists.
        /// </summary>
        private readonly List<CangkuInfo> _update = new List<CangkuInfo>();
        [ProtoMember(3, Name = @"update", DataFormat = DataFormat.Default)]
        public List<CangkuInfo> update
        {
            get { return _update; }
        }

        private readonly List<CangkuInfo> _delete = new List<CangkuInfo>();
        [ProtoMember(4, Name = @"delete", DataFormat = DataFormat.Default)]
        public List<CangkuInfo> delete
        {
            get { return _delete; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// All three values are required. A CangkuInfo with count 0 is still sent with an explicit zero
    /// rather than leaving the field absent.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CangkuInfo")]
    public class CangkuInfo : IExtensible
    {
        private long _itemId;
        [ProtoMember(1, IsRequired = true, Name = @"itemId", DataFormat = DataFormat.TwosComplement)]
        public long itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }
        /// <summary>
        /// templateId is a plain int with no lookup or validation here. Its meaning depends
        /// entirely on whatever reads it.
        /// </summary>
        private int _templateId;
        [ProtoMember(2, IsRequired = true, Name = @"templateId", DataFormat = DataFormat.TwosComplement)]
        public int templateId
        {
            get { return _templateId; }
            set { _templateId = value; }
        }
        /// <summary>
        /// As a varint, a count of 5 takes one byte and 200 takes two (0xC8 0x01), so small counts
        /// stay compact.
        /// </summary>
        private int _count;
        [ProtoMember(3, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Holds the same three lists and element type as SC_CangkuUpdate_Broadcast but no island id,
    /// so its tags start at 1. Insert is tag 1 here and tag 2 there, so bytes from one broadcast
    /// must not be decoded as the other.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SC_GuildCangkuUpdate_Broadcast")]
    public class SC_GuildCangkuUpdate_Broadcast : IExtensible
    {
        private readonly List<CangkuInfo> _insert = new List<CangkuInfo>();
        [ProtoMember(1, Name = @"insert", DataFormat = DataFormat.Default)]
        public List<CangkuInfo> insert
        {
            get { return _insert; }
        }

        private readonly List<CangkuInfo> _update = new List<CangkuInfo>();
        [ProtoMember(2, Name = @"update", DataFormat = DataFormat.Default)]
        public List<CangkuInfo> update
        {
            get { return _update; }
        }

        private readonly List<CangkuInfo> _delete = new List<CangkuInfo>();
        [ProtoMember(3, Name = @"delete", DataFormat = DataFormat.Default)]
        public List<CangkuInfo> delete
        {
            get { return _delete; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Requires isLandId and tmpId and leaves type optional. The same island, template, type layout
    /// is used by the other requests built around these ids.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CS_CreateKeji")]
    public class CS_CreateKeji : IExtensible
    {
        private long _isLandId;
        [ProtoMember(1, IsRequired = true, Name = @"isLandId", DataFormat = DataFormat.TwosComplement)]
        public long isLandId
        {
            get { return _isLandId; }
            set { _isLandId = value; }
        }
        private int _tmpId;
        [ProtoMember(2, IsRequired = true, Name = @"tmpId", DataFormat = DataFormat.TwosComplement)]
        public int tmpId
        {
            get { return _tmpId; }
            set { _tmpId = value; }
        }
        private int _type;
        /// <summary>
        /// With IsRequired false and DefaultValue(default(int)), protobuf-net skips writing type
        /// when it equals 0. A decoder that finds no tag 3 leaves the field at its initial 0, so a
        /// 0 round-trips without using any bytes. A nonzero value such as 2 appears as key 0x18
        /// followed by 0x02.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Only errorCode is required, and the other five fields are optional with zero defaults. A
    /// reply carrying just an errorCode decodes with endTime, id, tmpId, islandId and type all 0,
    /// which cannot be told apart from a reply that sent those zeros.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SC_CreateKeji")]
    public class SC_CreateKeji : IExtensible
    {
        private int _errorCode;
        [ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        /// <summary>
        /// endTime is a 64-bit varint. A value of 2^40 needs 41 bits and so takes six bytes, which
        /// an int field could not hold at all.
        /// </summary>
        private long _endTime;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"endTime", DataFormat = DataFormat.TwosComplement), DefaultValue(default(long))]
        public long endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        private long _id;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(long))]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _tmpId;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"tmpId", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int tmpId
        {
            get { return _tmpId; }
            set { _tmpId = value; }
        }
        /// <summary>
        /// This property is spelled islandId, while the requests use isLandId. Only tag 5 matters
        /// on the wire, so the spelling does not affect encoding. C# member names are
        /// case-sensitive, though, so code that refers to the field by name has to use this exact
        /// casing.
        /// </summary>
        private long _islandId;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"islandId", DataFormat = DataFormat.TwosComplement), DefaultValue(default(long))]
        public long islandId
        {
            get { return _islandId; }
            set { _islandId = value; }
        }
        private int _type;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Identifies its target by a 64-bit id rather than by tmpId. Tags 1 and 2 are required, and
    /// type is optional with a default of 0, matching CS_CreateKeji.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CS_UpgradeKeji")]
    public class CS_UpgradeKeji : IExtensible
    {
        private long _isLandId;
        [ProtoMember(1, IsRequired = true, Name = @"isLandId", DataFormat = DataFormat.TwosComplement)]
        public long isLandId
        {
            get { return _isLandId; }
            set { _isLandId = value; }
        }
        private long _id;
        [ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _type;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Tags 1 to 3 hold the same names as in SC_CreateKeji, but the layouts diverge from tag 4 on.
    /// Here islandId is tag 4 and type is tag 5, where SC_CreateKeji uses 5 and 6, and tag 6 is lv
    /// here but type there. Neither reply can be decoded through the other's class.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SC_UpgradeKeji")]
    public class SC_UpgradeKeji : IExtensible
    {
        private int _errorCode;
        [ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        private long _endTime;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"endTime", DataFormat = DataFormat.TwosComplement), DefaultValue(default(long))]
        public long endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        private long _id;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(long))]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        private long _islandId;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"islandId", DataFormat = DataFormat.TwosComplement), DefaultValue(default(long))]
        public long islandId
        {
            get { return _islandId; }
            set { _islandId = value; }
        }
        private int _type;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private int _lv;
        /// <summary>
        /// lv is optional with a default of 0, so a level of 0 is never written and an absent tag 6
        /// reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"lv", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int lv
        {
            get { return _lv; }
            set { _lv = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Both fields are required, so a request with id 0 still carries both tags explicitly.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CS_OverKeji")]
    public class CS_OverKeji : IExtensible
    {
        private long _isLandId;
        [ProtoMember(1, IsRequired = true, Name = @"isLandId", DataFormat = DataFormat.TwosComplement)]
        public long isLandId
        {
            get { return _isLandId; }
            set { _isLandId = value; }
        }
        private long _id;
        [ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Unlike the create and upgrade replies, every field here is required. id and islandId are
    /// written even when they are 0, so their presence does not depend on errorCode.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SC_OverKeji")]
    public class SC_OverKeji : IExtensible
    {
        private int _errorCode;
        [ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        private long _id;
        [ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        private long _islandId;
        [ProtoMember(3, IsRequired = true, Name = @"islandId", DataFormat = DataFormat.TwosComplement)]
        public long islandId
        {
            get { return _islandId; }
            set { _islandId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// info is tag 1 and isLandId is tag 2. A reply with no entries still carries isLandId, because
    /// that field is required, while info then contributes no bytes and decodes as an empty list.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SC_Get_KejiList")]
    public class SC_Get_KejiList : IExtensible
    {
        /// <summary>
        /// The getter-only list is filled in place by the deserializer and starts empty. Reading it
        /// after decoding never yields null, even if the message had no tag 1 entries.
        /// </summary>
        private readonly List<KejiInfo> _info = new List<KejiInfo>();
        [ProtoMember(1, Name = @"info", DataFormat = DataFormat.Default)]
        public List<KejiInfo> info
        {
            get { return _info; }
        }

        private long _isLandId;
        [ProtoMember(2, IsRequired = true, Name = @"isLandId", DataFormat = DataFormat.TwosComplement)]
        public long isLandId
        {
            get { return _isLandId; }
            set { _isLandId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Carries only the required island id. It is a one-field message whose tag is 1, like the
    /// island id of the other requests.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CS_Get_KejiList")]
    public class CS_Get_KejiList : IExtensible
    {
        private long _isLandId;
        [ProtoMember(1, IsRequired = true, Name = @"isLandId", DataFormat = DataFormat.TwosComplement)]
        public long isLandId
        {
            get { return _isLandId; }
            set { _isLandId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The first two fields are required, and itemId and count are optional with zero defaults. A
    /// request that leaves both at 0 encodes only tags 1 and 2.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CS_JiasuKeji")]
    public class CS_JiasuKeji : IExtensible
    {
        private long _isLandId;
        [ProtoMember(1, IsRequired = true, Name = @"isLandId", DataFormat = DataFormat.TwosComplement)]
        public long isLandId
        {
            get { return _isLandId; }
            set { _isLandId = value; }
        }
        private long _kejiId;
        [ProtoMember(2, IsRequired = true, Name = @"kejiId", DataFormat = DataFormat.TwosComplement)]
        public long kejiId
        {
            get { return _kejiId; }
            set { _kejiId = value; }
        }
        private int _itemId;
        /// <summary>
        /// Here itemId is declared as a 32-bit int, while the itemId in CS_DropItem and CangkuInfo
        /// is a long. A value copied from those types must fit in int range before it is assigned
        /// here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"itemId", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }
        private int _count;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"count", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Only errorCode is required. isLandId, kejiId and endTime read back as 0 whether the sender
    /// omitted them or sent explicit zeros.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SC_JiasuKeji")]
    public class SC_JiasuKeji : IExtensible
    {
        private int _errorCode;
        [ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        private long _isLandId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"isLandId", DataFormat = DataFormat.TwosComplement), DefaultValue(default(long))]
        public long isLandId
        {
            get { return _isLandId; }
            set { _isLandId = value; }
        }
        private long _kejiId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"kejiId", DataFormat = DataFormat.TwosComplement), DefaultValue(default(long))]
        public long kejiId
        {
            get { return _kejiId; }
            set { _kejiId = value; }
        }
        private long _endTime;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"endTime", DataFormat = DataFormat.TwosComplement), DefaultValue(default(long))]
        public long endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Both ids are required and are written even when 0. The layout matches CS_JiasuKeji without
    /// that type's optional item fields.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CS_CancelKeji")]
    public class CS_CancelKeji : IExtensible
    {
        private long _isLandId;
        [ProtoMember(1, IsRequired = true, Name = @"isLandId", DataFormat = DataFormat.TwosComplement)]
        public long isLandId
        {
            get { return _isLandId; }
            set { _isLandId = value; }
        }
        private long _kejiId;
        [ProtoMember(2, IsRequired = true, Name = @"kejiId", DataFormat = DataFormat.TwosComplement)]
        public long kejiId
        {
            get { return _kejiId; }
            set { _kejiId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Every field is required, so the reply always echoes isLandId and kejiId alongside errorCode,
    /// at tags 2 and 3.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SC_CancelKeji")]
    public class SC_CancelKeji : IExtensible
    {
        private int _errorCode;
        [ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        private long _isLandId;
        [ProtoMember(2, IsRequired = true, Name = @"isLandId", DataFormat = DataFormat.TwosComplement)]
        public long isLandId
        {
            get { return _isLandId; }
            set { _isLandId = value; }
        }
        private long _kejiId;
        [ProtoMember(3, IsRequired = true, Name = @"kejiId", DataFormat = DataFormat.TwosComplement)]
        public long kejiId
        {
            get { return _kejiId; }
            set { _kejiId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// All six fields are required and written even when 0. status and guildHelp are plain ints
    /// with no enum mapping in this class, so nothing here limits their values.
    /// </summary>
    [Serializable, ProtoContract(Name = @"KejiInfo")]
    public class KejiInfo : IExtensible
    {
        private long _id;
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _tmpId;
        [ProtoMember(2, IsRequired = true, Name = @"tmpId", DataFormat = DataFormat.TwosComplement)]
        public int tmpId
        {
            get { return _tmpId; }
            set { _tmpId = value; }
        }
        private int _level;
        [ProtoMember(3, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private long _endTime;
        /// <summary>
        /// endTime is a required 64-bit varint written in every entry. A large value costs more
        /// bytes than a small one, up to ten for negatives.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"endTime", DataFormat = DataFormat.TwosComplement)]
        public long endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        private int _status;
        [ProtoMember(5, IsRequired = true, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
        private int _guildHelp;
        [ProtoMember(6, IsRequired = true, Name = @"guildHelp", DataFormat = DataFormat.TwosComplement)]
        public int guildHelp
        {
            get { return _guildHelp; }
            set { _guildHelp = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// x, y and id are required 32-bit ints. A negative coordinate costs ten bytes because
    /// TwosComplement sign-extends it, for example x = -1 encodes as nine 0xFF bytes followed by
    /// 0x01.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CS_Sousuo")]
    public class CS_Sousuo : IExtensible
    {
        private int _x;
        [ProtoMember(1, IsRequired = true, Name = @"x", DataFormat = DataFormat.TwosComplement)]
        public int x
        {
            get { return _x; }
            set { _x = value; }
        }
        private int _y;
        [ProtoMember(2, IsRequired = true, Name = @"y", DataFormat = DataFormat.TwosComplement)]
        public int y
        {
            get { return _y; }
            set { _y = value; }
        }
        private int _id;
        [ProtoMember(3, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"SC_Sousuo")]
    public class SC_Sousuo : IExtensible
    {
        private int _errorCode;
        [ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        private SousuoBean _info;
        /// <summary>
        /// info is an optional nested message. When it is null it is skipped entirely, and on
        /// decode an absent tag 2 leaves it null. Readers must check it for null before using its
        /// id, x or y.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public SousuoBean info
        {
            get { return _info; }
            set { _info = value; }
        }
        private int _sousuoCount;
        /// <summary>
        /// sousuoCount is required, so it is written and decoded even when info is null.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"sousuoCount", DataFormat = DataFormat.TwosComplement)]
        public int sousuoCount
        {
            get { return _sousuoCount; }
            set { _sousuoCount = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Holds the same id, x and y names as CS_Sousuo but in a different tag order. Here id is tag
    /// 1, x is 2 and y is 3, while CS_Sousuo has x at 1, y at 2 and id at 3, so the two types do
    /// not share a byte layout.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SousuoBean")]
    public class SousuoBean : IExtensible
    {
        /// <summary>
        /// All three fields are required, so a bean at coordinates 0,0 with id 0 still encodes all
        /// three tags when it is present.
        /// </summary>
        private int _id;
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _x;
        [ProtoMember(2, IsRequired = true, Name = @"x", DataFormat = DataFormat.TwosComplement)]
        public int x
        {
            get { return _x; }
            set { _x = value; }
        }
        private int _y;
        [ProtoMember(3, IsRequired = true, Name = @"y", DataFormat = DataFormat.TwosComplement)]
        public int y
        {
            get { return _y; }
            set { _y = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
