/*
 * Declares protobuf-net message contracts: plain classes whose properties protobuf-net's
 * serializer maps to numbered wire fields by reading the ProtoContract and ProtoMember attributes.
 * None of them holds logic, and each encodes and decodes only through the library. Some nest
 * others: SC_Notice_Broadcast holds CodeParam items, SC_GetNotice_List and SC_AddNotice_Brocast
 * hold NoticeBean, and SC_GetPaihangbang holds lists of PaihangbangGuildInfo and
 * PaihangbangRoleInfo. Every class implements IExtensible, so fields with tags it does not declare
 * are kept in a per-instance extension object and written out again rather than lost.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
    /// <summary>
    /// Only errorCode is required here. The other five fields are optional and declare a
    /// DefaultValue of zero, so protobuf-net skips any of them that holds 0. For example, errorCode
    /// 5 with all else zero encodes to just the two bytes 0x08 0x05, which is tag 1 as a varint
    /// followed by 5. On read, a missing field and a zero are therefore the same thing.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SC_Yunshu")]
    public class SC_Yunshu : IExtensible
    {
        /// <summary>
        /// The backing fields are written and read only through the properties below. Their C#
        /// default of zero is what a decoded instance keeps for any optional field that was absent.
        /// </summary>
        private int _errorCode;
        private long _departIslandId;
        private int _endX;
        private int _endY;
        private long _teamId;
        private long _time;
        /// <summary>
        /// This field starts null and is filled lazily by Extensible.GetExtensionObject when it is
        /// called with createIfMissing true. Decoding does that when it meets an unknown tag, and
        /// the stored bytes are emitted again on the next serialize.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// With IsRequired true, protobuf-net writes the field even when it is 0. TwosComplement
        /// uses a plain varint, so 300 costs two bytes (0xAC 0x02), while any negative value is
        /// sign-extended and costs ten. Changing DataFormat or the tag number changes the bytes on
        /// the wire, so every peer must change with it.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        /// <summary>
        /// The DefaultValue must equal the backing field's starting value, here 0. A value equal to
        /// the attribute is not written, and the reader then sees only what the field started with.
        /// If the two disagreed, that value would not survive a round trip.
        /// </summary>
        [DefaultValue(default(long))]
        [ProtoMember(2, IsRequired = false, Name = @"departIslandId", DataFormat = DataFormat.TwosComplement)]
        public long departIslandId
        {
            get { return _departIslandId; }
            set { _departIslandId = value; }
        }
        /// <summary>
        /// A coordinate of exactly 0 is never sent, and it decodes as 0 because of the shared
        /// default. endY follows the same rule.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name = @"endX", DataFormat = DataFormat.TwosComplement)]
        public int endX
        {
            get { return _endX; }
            set { _endX = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(4, IsRequired = false, Name = @"endY", DataFormat = DataFormat.TwosComplement)]
        public int endY
        {
            get { return _endY; }
            set { _endY = value; }
        }
        [DefaultValue(default(long))]
        [ProtoMember(5, IsRequired = false, Name = @"teamId", DataFormat = DataFormat.TwosComplement)]
        public long teamId
        {
            get { return _teamId; }
            set { _teamId = value; }
        }
        [DefaultValue(default(long))]
        [ProtoMember(6, IsRequired = false, Name = @"time", DataFormat = DataFormat.TwosComplement)]
        public long time
        {
            get { return _time; }
            set { _time = value; }
        }
        /// <summary>
        /// This explicit interface implementation passes the field by ref so that the helper can
        /// store a newly created extension object in it. With createIfMissing false, it returns the
        /// current value, which may be null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Both fields are required and always written. For example, type 1 and value 300 encode as
    /// 0x08 0x01 0x10 0xAC 0x02, where 0x10 is tag 2 with varint wire type. Changing value from
    /// long to int would keep the same bytes for small numbers but would fail on values past int
    /// range.
    /// </summary>
    [Serializable, ProtoContract(Name = @"LoadRes")]
    public class LoadRes : IExtensible
    {
        private int _type;
        private long _value;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"value", DataFormat = DataFormat.TwosComplement)]
        public long value
        {
            get { return _value; }
            set { _value = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The fields are encoded in tag order: two required ints, the repeated CodeParam list at tag
    /// 3, then the required tankuangType at tag 4.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SC_Notice_Broadcast")]
    public class SC_Notice_Broadcast : IExtensible
    {
        private int _type;
        private int _code;
        /// <summary>
        /// The list is created once and exposed without a setter, so protobuf-net adds decoded
        /// items into this same instance. Merging into an object that already holds items appends
        /// to them rather than replacing them. An empty list writes nothing at all.
        /// </summary>
        private readonly List<CodeParam> _param = new List<CodeParam>();
        private int _tankuangType;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"code", DataFormat = DataFormat.TwosComplement)]
        public int code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// Because CodeParam is a message type, DataFormat.Default writes each element as its own
        /// tag-3, length-prefixed sub-message. Order in the list is order on the wire.
        /// </summary>
        [ProtoMember(3, Name = @"param", DataFormat = DataFormat.Default)]
        public List<CodeParam> param
        {
            get { return _param; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"tankuangType", DataFormat = DataFormat.TwosComplement)]
        public int tankuangType
        {
            get { return _tankuangType; }
            set { _tankuangType = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// type is a varint, and param is a UTF-8 string behind a length prefix. _param has no
    /// initializer, so it stays null when tag 2 is absent from the input.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CodeParam")]
    public class CodeParam : IExtensible
    {
        private int _type;
        private string _param;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"param", DataFormat = DataFormat.Default)]
        public string param
        {
            get { return _param; }
            set { _param = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// This type declares no fields. Its encoded form is empty unless extension data was captured,
    /// so only the type itself distinguishes it from other empty messages.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CS_GetNotice_List")]
    public class CS_GetNotice_List : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"SC_GetNotice_List")]
    public class SC_GetNotice_List : IExtensible
    {
        /// <summary>
        /// This list is read-only and filled by protobuf-net as each tag-1 NoticeBean arrives. A
        /// response with no notices encodes to zero bytes, the same as CS_GetNotice_List.
        /// </summary>
        private readonly List<NoticeBean> _bean = new List<NoticeBean>();
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"bean", DataFormat = DataFormat.Default)]
        public List<NoticeBean> bean
        {
            get { return _bean; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Five scalars are required. param is a repeated string at tag 4, and each entry is written as
    /// a separate length-prefixed field, because protobuf does not pack strings.
    /// </summary>
    [Serializable, ProtoContract(Name = @"NoticeBean")]
    public class NoticeBean : IExtensible
    {
        private long _id;
        private long _beginTime;
        private long _endTime;
        /// <summary>
        /// A null entry inside this list cannot be encoded as a protobuf string, so the list should
        /// hold only non-null entries.
        /// </summary>
        private readonly List<string> _param = new List<string>();
        private int _jiange;
        private int _code;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"beginTime", DataFormat = DataFormat.TwosComplement)]
        public long beginTime
        {
            get { return _beginTime; }
            set { _beginTime = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"endTime", DataFormat = DataFormat.TwosComplement)]
        public long endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        [ProtoMember(4, Name = @"param", DataFormat = DataFormat.Default)]
        public List<string> param
        {
            get { return _param; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"jiange", DataFormat = DataFormat.TwosComplement)]
        public int jiange
        {
            get { return _jiange; }
            set { _jiange = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"code", DataFormat = DataFormat.TwosComplement)]
        public int code
        {
            get { return _code; }
            set { _code = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// This type carries only an id, of the same long type and varint encoding as NoticeBean.id.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SC_DelNotice_Brocast")]
    public class SC_DelNotice_Brocast : IExtensible
    {
        private long _id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"SC_AddNotice_Brocast")]
    public class SC_AddNotice_Brocast : IExtensible
    {
        /// <summary>
        /// Unlike the list fields, this reference starts null. A decoded instance keeps null if tag
        /// 1 never arrived, so readers must check it before use.
        /// </summary>
        private NoticeBean _bean;
        private IExtension extensionObject;

        /// <summary>
        /// The NoticeBean is written as a nested length-prefixed message at tag 1, with the same
        /// layout as one element of SC_GetNotice_List.bean.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"bean", DataFormat = DataFormat.Default)]
        public NoticeBean bean
        {
            get { return _bean; }
            set { _bean = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The single required string sits at tag 1. Tag numbers are scoped to each contract, so this
    /// tag 1 has no relation to SC_SendLaba's tag 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CS_SendLaba")]
    public class CS_SendLaba : IExtensible
    {
        private string _content;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"SC_SendLaba")]
    public class SC_SendLaba : IExtensible
    {
        /// <summary>
        /// In this reply type, tag 1 is the int code and content moves to tag 2. A decoder that
        /// used CS_SendLaba's layout here would misread both fields.
        /// </summary>
        private int _code;
        private string _content;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"code", DataFormat = DataFormat.TwosComplement)]
        public int code
        {
            get { return _code; }
            set { _code = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// type and page are both required, so they are written even when 0. SC_GetPaihangbang places
    /// the same two fields at the same tags 1 and 2.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CS_GetPaihangbang")]
    public class CS_GetPaihangbang : IExtensible
    {
        private int _type;
        private int _page;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"page", DataFormat = DataFormat.TwosComplement)]
        public int page
        {
            get { return _page; }
            set { _page = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"SC_GetPaihangbang")]
    public class SC_GetPaihangbang : IExtensible
    {
        private int _type;
        private int _page;
        /// <summary>
        /// guildInfo and roleInfo are independent repeated fields. Nothing here enforces that only
        /// one is filled, and either may come back empty.
        /// </summary>
        private readonly List<PaihangbangGuildInfo> _guildInfo = new List<PaihangbangGuildInfo>();
        private readonly List<PaihangbangRoleInfo> _roleInfo = new List<PaihangbangRoleInfo>();
        /// <summary>
        /// nextRefreshTime is required and sits after both lists at tag 5. Because protobuf matches
        /// by tag, its position in the encoded bytes relative to the lists does not affect
        /// decoding.
        /// </summary>
        private long _nextRefreshTime;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"page", DataFormat = DataFormat.TwosComplement)]
        public int page
        {
            get { return _page; }
            set { _page = value; }
        }
        [ProtoMember(3, Name = @"guildInfo", DataFormat = DataFormat.Default)]
        public List<PaihangbangGuildInfo> guildInfo
        {
            get { return _guildInfo; }
        }
        [ProtoMember(4, Name = @"roleInfo", DataFormat = DataFormat.Default)]
        public List<PaihangbangRoleInfo> roleInfo
        {
            get { return _roleInfo; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"nextRefreshTime", DataFormat = DataFormat.TwosComplement)]
        public long nextRefreshTime
        {
            get { return _nextRefreshTime; }
            set { _nextRefreshTime = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// All eight fields are required. name and leaderName have no initializers, so they are null
    /// until assigned or decoded.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PaihangbangGuildInfo")]
    public class PaihangbangGuildInfo : IExtensible
    {
        private string _name;
        private int _icon;
        private long _id;
        private string _leaderName;
        private long _value;
        private int _paiming;
        private int _up;
        private long _leaderId;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"icon", DataFormat = DataFormat.TwosComplement)]
        public int icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"leaderName", DataFormat = DataFormat.Default)]
        public string leaderName
        {
            get { return _leaderName; }
            set { _leaderName = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"value", DataFormat = DataFormat.TwosComplement)]
        public long value
        {
            get { return _value; }
            set { _value = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"paiming", DataFormat = DataFormat.TwosComplement)]
        public int paiming
        {
            get { return _paiming; }
            set { _paiming = value; }
        }
        [ProtoMember(7, IsRequired = true, Name = @"up", DataFormat = DataFormat.TwosComplement)]
        public int up
        {
            get { return _up; }
            set { _up = value; }
        }
        [ProtoMember(8, IsRequired = true, Name = @"leaderId", DataFormat = DataFormat.TwosComplement)]
        public long leaderId
        {
            get { return _leaderId; }
            set { _leaderId = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"PaihangbangRoleInfo")]
    public class PaihangbangRoleInfo : IExtensible
    {
        private string _name;
        private int _icon;
        private long _id;
        /// <summary>
        /// The "" initializer matches the DefaultValue("") below. An empty guild name is therefore
        /// skipped on write, and an absent tag 4 reads back as "" rather than null.
        /// </summary>
        private string _guildName = "";
        private long _value;
        /// <summary>
        /// paiming and up are plain required ints, like the same-named fields in
        /// PaihangbangGuildInfo, and use the same tags 6 and 7.
        /// </summary>
        private int _paiming;
        private int _up;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"icon", DataFormat = DataFormat.TwosComplement)]
        public int icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = @"guildName", DataFormat = DataFormat.Default)]
        public string guildName
        {
            get { return _guildName; }
            set { _guildName = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"value", DataFormat = DataFormat.TwosComplement)]
        public long value
        {
            get { return _value; }
            set { _value = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"paiming", DataFormat = DataFormat.TwosComplement)]
        public int paiming
        {
            get { return _paiming; }
            set { _paiming = value; }
        }
        [ProtoMember(7, IsRequired = true, Name = @"up", DataFormat = DataFormat.TwosComplement)]
        public int up
        {
            get { return _up; }
            set { _up = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// errorCode is required, and returnValue is an optional string that defaults to "".
    /// SC_GetWeixinPayInfo has the same tags, types and defaults, so the bytes of one decode
    /// cleanly as the other.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SC_GetAliPayInfo")]
    public class SC_GetAliPayInfo : IExtensible
    {

        private int _errorCode;
        /// <summary>
        /// This initializer keeps returnValue non-null when tag 2 is omitted. That happens whenever
        /// the sender held "", because protobuf-net skips a value equal to the default.
        /// </summary>
        private string _returnValue = "";
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = @"returnValue", DataFormat = DataFormat.Default)]
        public string returnValue
        {
            get { return _returnValue; }
            set { _returnValue = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// result is optional at tag 1 and status is required at tag 2. Here the string result sits at
    /// tag 1, whereas SC_AliPayResult puts errorCode at tag 1 and result at tag 2.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CS_AliPayResult")]
    public class CS_AliPayResult : IExtensible
    {
        private string _result = "";
        /// <summary>
        /// Unlike _result, status has no initializer and stays null if tag 2 is absent.
        /// </summary>
        private string _status;
        private IExtension extensionObject;

        [DefaultValue("")]
        [ProtoMember(1, IsRequired = false, Name = @"result", DataFormat = DataFormat.Default)]
        public string result
        {
            get { return _result; }
            set { _result = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"status", DataFormat = DataFormat.Default)]
        public string status
        {
            get { return _status; }
            set { _status = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"SC_AliPayResult")]
    public class SC_AliPayResult : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// As in the request type, "" is both the initializer and the declared default, so an empty
        /// result is not sent and reads back as "".
        /// </summary>
        private string _result = "";
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = @"result", DataFormat = DataFormat.Default)]
        public string result
        {
            get { return _result; }
            set { _result = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"SC_GetWeixinPayInfo")]
    public class SC_GetWeixinPayInfo : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// This mirrors SC_GetAliPayInfo._returnValue: the initializer and DefaultValue agree, so
        /// an empty value round-trips as "".
        /// </summary>
        private string _returnValue = "";
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = @"returnValue", DataFormat = DataFormat.Default)]
        public string returnValue
        {
            get { return _returnValue; }
            set { _returnValue = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// This type has no declared fields, so its payload is empty apart from any captured extension
    /// data.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CS_GetShouchongGift")]
    public class CS_GetShouchongGift : IExtensible
    {

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"SC_GetShouchongGift")]
    public class SC_GetShouchongGift : IExtensible
    {
        /// <summary>
        /// This is the only field of the reply. Being required, it is written even when 0, so the
        /// reply is never empty the way its request is.
        /// </summary>
        private int _errorCode;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// This type, like CS_GetShouchongGift, declares no fields, so its payload is empty unless
    /// extension data was kept.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SC_ShouchongBroadcast")]
    public class SC_ShouchongBroadcast : IExtensible
    {

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
