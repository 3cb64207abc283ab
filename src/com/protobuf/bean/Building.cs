/*
 * Declares protobuf-net message contracts about buildings on islands, including Jiasu and Fangyu
 * variants. Each class only holds fields and has no logic beyond get and set. The serializer maps
 * each property to its ProtoMember tag number, and that number, not the property or Name text,
 * identifies the field in the binary form. Types prefixed CS_ and SC_ come in pairs sharing
 * identifiers such as isLandId and buildingId, and every SC_ type except the two broadcasts leads
 * with a required errorCode at tag 1. Three types nest lists of BuildingInfo, SimpleBuildingInfo
 * or FangyuBuildingUnit, and every class keeps an extension object so that unknown tags read from
 * the wire survive re-serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using ProtoBuf.Meta;

namespace com.protobuf.bean
{
	[Serializable, ProtoContract(Name = @"SC_UpgradeBuilding")]
	public partial class SC_UpgradeBuilding : IExtensible
	{
		/// <summary>
		/// errorCode is the only required member of SC_UpgradeBuilding: protobuf-net writes it even
		/// when it is 0, so tag 1 is always present, while the five optional members below are left
		/// out of the output whenever they hold 0.
		/// </summary>
		private int _errorCode;
		/// <summary>
		/// The initialiser matches the DefaultValue attribute on endTime. A message that arrives
		/// without tag 2 keeps this initial value, and a writer omits exactly the values equal to
		/// the attribute, so both sides agree that missing means 0.
		/// </summary>
		private long _endTime = default(long);
		private long _id = default(long);
		private long _islandId = default(long);
		private int _type = default(int);
		private int _lv = default(int);
		
		/// <summary>
		/// TwosComplement makes this a plain varint. Tag 1 with wire type 0 gives the key byte
		/// 0x08, and errorCode = 300 follows as the two bytes 0xAC 0x02. A negative value such as
		/// -1 is sign-extended to 64 bits and takes ten bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
		public int errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		/// <summary>
		/// With IsRequired false and a default of 0, setting endTime to 0 writes nothing for tag 2.
		/// The reader then sees the initialiser value, so an absent endTime and a zero endTime
		/// cannot be told apart.
		/// </summary>
		[DefaultValue(default(long))]
		[ProtoMember(2, IsRequired = false, Name = @"endTime", DataFormat = DataFormat.TwosComplement)]
		public long endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		[DefaultValue(default(long))]
		[ProtoMember(3, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public long id
		{
			get { return _id; }
			set { _id = value; }
		}
		[DefaultValue(default(long))]
		[ProtoMember(4, IsRequired = false, Name = @"islandId", DataFormat = DataFormat.TwosComplement)]
		public long islandId
		{
			get { return _islandId; }
			set { _islandId = value; }
		}
		[DefaultValue(default(int))]
		[ProtoMember(5, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// lv is stored in a 32-bit int, while id and islandId above use long. The same varint
		/// encoding carries both widths, so only the C# type limits the range.
		/// </summary>
		[DefaultValue(default(int))]
		[ProtoMember(6, IsRequired = false, Name = @"lv", DataFormat = DataFormat.TwosComplement)]
		public int lv
		{
			get { return _lv; }
			set { _lv = value; }
		}
		/// <summary>
		/// Holds fields read from the wire whose tags this contract does not declare, so that
		/// writing the object again emits them back. It stays null until protobuf-net asks for it
		/// with createIfMissing set to true.
		/// </summary>
		private IExtension extensionObject;
		/// <summary>
		/// The explicit interface implementation keeps this method off the public surface of the
		/// class. Extensible.GetExtensionObject creates the buffer in the ref field only when
		/// createIfMissing is true; otherwise it returns whatever is stored, which may be null.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name = @"CS_Free")]
	public partial class CS_Free : IExtensible
	{
		/// <summary>
		/// Both members of CS_Free are required, so type and id are written even when they are 0.
		/// Here id is a 32-bit int, unlike the long ids used by most building types in this file.
		/// </summary>
		private int _type;
		private int _id;
		
		[ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name = @"SC_Free")]
	public partial class SC_Free : IExtensible
	{
		/// <summary>
		/// Only errorCode is always written. id and type are dropped at 0, so a reply that carries
		/// nothing but errorCode decodes with id and type both 0.
		/// </summary>
		private int _errorCode;
		private int _id = default(int);
		private int _type = default(int);
		
		[ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
		public int errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name = @"CS_OverBuilding")]
	public partial class CS_OverBuilding : IExtensible
	{
		/// <summary>
		/// Both identifiers are required 64-bit varints under tags 1 and 2. The Name isLandId
		/// matters only for schema text, so renaming the property leaves the bytes unchanged.
		/// </summary>
		private long _isLandId;
		private long _id;
		
		[ProtoMember(1, IsRequired = true, Name = @"isLandId", DataFormat = DataFormat.TwosComplement)]
		public long isLandId
		{
			get { return _isLandId; }
			set { _isLandId = value; }
		}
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
	
	[Serializable, ProtoContract(Name = @"SC_OverBuilding")]
	public partial class SC_OverBuilding : IExtensible
	{
		/// <summary>
		/// Field order in the class does not set the wire order. id is optional tag 2 and isLandId
		/// is required tag 3, and protobuf-net writes members in ascending tag order, so an
		/// isLandId of 0 still appears while an id of 0 does not.
		/// </summary>
		private int _errorCode;
		private long _id = default(long);
		private long _isLandId;
		
		[ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
		public int errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		[DefaultValue(default(long))]
		[ProtoMember(2, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public long id
		{
			get { return _id; }
			set { _id = value; }
		}
		[ProtoMember(3, IsRequired = true, Name = @"isLandId", DataFormat = DataFormat.TwosComplement)]
		public long isLandId
		{
			get { return _isLandId; }
			set { _isLandId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name = @"CS_GetBuildingList")]
	public partial class CS_GetBuildingList : IExtensible
	{
		/// <summary>
		/// This type carries a single required field, so even a zero isLandId produces the two
		/// bytes 0x08 0x00.
		/// </summary>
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
	
	[Serializable, ProtoContract(Name = @"SC_GetBuildingList")]
	public partial class SC_GetBuildingList : IExtensible
	{
		private long _isLandId;
		/// <summary>
		/// The list is created once and has no setter. protobuf-net fills it by calling Add on this
		/// instance, so info is never null. Merging data into an existing object appends to the
		/// items already there instead of replacing them.
		/// </summary>
		private readonly List<BuildingInfo> _info = new List<BuildingInfo>();
		
		/// <summary>
		/// For a list of contract types, DataFormat.Default writes each element as its own
		/// length-delimited tag 1 record with key byte 0x0A. Three buildings therefore become three
		/// tag 1 records in list order, and an empty list writes none.
		/// </summary>
		[ProtoMember(1, Name = @"info", DataFormat = DataFormat.Default)]
		public List<BuildingInfo> info
		{
			get { return _info; }
		}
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
	
	[Serializable, ProtoContract(Name = @"CS_JiasuBuilding")]
	public partial class CS_JiasuBuilding : IExtensible
	{
		/// <summary>
		/// isLandId and buildingId identify the target and are always written. itemId and count are
		/// optional and are left out at 0.
		/// </summary>
		private long _isLandId;
		private long _buildingId;
		private int _itemId = default(int);
		private int _count = default(int);
		
		[ProtoMember(1, IsRequired = true, Name = @"isLandId", DataFormat = DataFormat.TwosComplement)]
		public long isLandId
		{
			get { return _isLandId; }
			set { _isLandId = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"buildingId", DataFormat = DataFormat.TwosComplement)]
		public long buildingId
		{
			get { return _buildingId; }
			set { _buildingId = value; }
		}
		/// <summary>
		/// Leaving itemId at 0 sends no tag 3 at all, so the receiver gets the same bytes as from a
		/// message that never set it.
		/// </summary>
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name = @"itemId", DataFormat = DataFormat.TwosComplement)]
		public int itemId
		{
			get { return _itemId; }
			set { _itemId = value; }
		}
		[DefaultValue(default(int))]
		[ProtoMember(4, IsRequired = false, Name = @"count", DataFormat = DataFormat.TwosComplement)]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name = @"SC_JiasuBuilding")]
	public partial class SC_JiasuBuilding : IExtensible
	{
		/// <summary>
		/// After the required errorCode, every member of SC_JiasuBuilding is optional. A failure
		/// reply that sets only errorCode therefore decodes with isLandId, buildingId and endTime
		/// all 0.
		/// </summary>
		private int _errorCode;
		private long _isLandId = default(long);
		private long _buildingId = default(long);
		private long _endTime = default(long);
		
		[ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
		public int errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		[DefaultValue(default(long))]
		[ProtoMember(2, IsRequired = false, Name = @"isLandId", DataFormat = DataFormat.TwosComplement)]
		public long isLandId
		{
			get { return _isLandId; }
			set { _isLandId = value; }
		}
		[DefaultValue(default(long))]
		[ProtoMember(3, IsRequired = false, Name = @"buildingId", DataFormat = DataFormat.TwosComplement)]
		public long buildingId
		{
			get { return _buildingId; }
			set { _buildingId = value; }
		}
		[DefaultValue(default(long))]
		[ProtoMember(4, IsRequired = false, Name = @"endTime", DataFormat = DataFormat.TwosComplement)]
		public long endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name = @"CS_CancelBuilding")]
	public partial class CS_CancelBuilding : IExtensible
	{
		/// <summary>
		/// This type has the same two required tags, with the same types, as CS_LevelDownBuilding.
		/// Equal values encode to identical bytes, and protobuf bytes carry no type name, so only
		/// the type chosen by the reader tells the two apart.
		/// </summary>
		private long _isLandId;
		private long _buildingId;
		
		[ProtoMember(1, IsRequired = true, Name = @"isLandId", DataFormat = DataFormat.TwosComplement)]
		public long isLandId
		{
			get { return _isLandId; }
			set { _isLandId = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"buildingId", DataFormat = DataFormat.TwosComplement)]
		public long buildingId
		{
			get { return _buildingId; }
			set { _buildingId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name = @"SC_CancelBuilding")]
	public partial class SC_CancelBuilding : IExtensible
	{
		/// <summary>
		/// Unlike in SC_JiasuBuilding, all three members here are required, so isLandId and
		/// buildingId are on the wire even when they are 0.
		/// </summary>
		private int _errorCode;
		private long _isLandId;
		private long _buildingId;
		
		[ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
		public int errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"isLandId", DataFormat = DataFormat.TwosComplement)]
		public long isLandId
		{
			get { return _isLandId; }
			set { _isLandId = value; }
		}
		[ProtoMember(3, IsRequired = true, Name = @"buildingId", DataFormat = DataFormat.TwosComplement)]
		public long buildingId
		{
			get { return _buildingId; }
			set { _buildingId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name = @"CS_LevelDownBuilding")]
	public partial class CS_LevelDownBuilding : IExtensible
	{
		/// <summary>
		/// The shape matches CS_CancelBuilding: two required longs under tags 1 and 2.
		/// </summary>
		private long _isLandId;
		private long _buildingId;
		
		[ProtoMember(1, IsRequired = true, Name = @"isLandId", DataFormat = DataFormat.TwosComplement)]
		public long isLandId
		{
			get { return _isLandId; }
			set { _isLandId = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"buildingId", DataFormat = DataFormat.TwosComplement)]
		public long buildingId
		{
			get { return _buildingId; }
			set { _buildingId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name = @"SC_LevelDownBuilding")]
	public partial class SC_LevelDownBuilding : IExtensible
	{
		/// <summary>
		/// Like SC_CancelBuilding, every member is required, so the encoded form always contains
		/// tags 1, 2 and 3.
		/// </summary>
		private int _errorCode;
		private long _isLandId;
		private long _buildingId;
		
		[ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
		public int errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"isLandId", DataFormat = DataFormat.TwosComplement)]
		public long isLandId
		{
			get { return _isLandId; }
			set { _isLandId = value; }
		}
		[ProtoMember(3, IsRequired = true, Name = @"buildingId", DataFormat = DataFormat.TwosComplement)]
		public long buildingId
		{
			get { return _buildingId; }
			set { _buildingId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name = @"SC_UpdateBuildingBroadcast")]
	public partial class SC_UpdateBuildingBroadcast : IExtensible
	{
		/// <summary>
		/// This broadcast has no errorCode. isLandId is required under tag 2, and the list under
		/// tag 1 may be empty, in which case only tag 2 is written.
		/// </summary>
		private long _isLandId;
		/// <summary>
		/// The list follows the same read-only pattern as SC_GetBuildingList.info: it is never
		/// null, items are appended on read, and each element is one length-delimited tag 1 record.
		/// </summary>
		private readonly List<SimpleBuildingInfo> _info = new List<SimpleBuildingInfo>();
		
		[ProtoMember(1, Name = @"info", DataFormat = DataFormat.Default)]
		public List<SimpleBuildingInfo> info
		{
			get { return _info; }
		}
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
	
	[Serializable, ProtoContract(Name = @"SC_AddFangyuBuild_Broadcast")]
	public partial class SC_AddFangyuBuild_Broadcast : IExtensible
	{
		/// <summary>
		/// All three members of SC_AddFangyuBuild_Broadcast are required. count is an int here,
		/// while BuildingInfo.count and SimpleBuildingInfo.count are long.
		/// </summary>
		private int _count;
		private long _isLandId;
		private int _templateId;
		
		[ProtoMember(1, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"isLandId", DataFormat = DataFormat.TwosComplement)]
		public long isLandId
		{
			get { return _isLandId; }
			set { _isLandId = value; }
		}
		[ProtoMember(3, IsRequired = true, Name = @"templateId", DataFormat = DataFormat.TwosComplement)]
		public int templateId
		{
			get { return _templateId; }
			set { _templateId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name = @"SimpleBuildingInfo")]
	public partial class SimpleBuildingInfo : IExtensible
	{
		/// <summary>
		/// Both members of SimpleBuildingInfo are required, so each list element always carries an
		/// id and a count, even when they are 0.
		/// </summary>
		private int _id;
		private long _count;
		
		[ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// Tag 5 identifies count on the wire with key byte 0x28. The gap after tag 1 does not
		/// affect encoding, and renumbering it would stop peers that use tag 5 from reading the
		/// field.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
		public long count
		{
			get { return _count; }
			set { _count = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name = @"BuildingInfo")]
	public partial class BuildingInfo : IExtensible
	{
		/// <summary>
		/// All seven members of BuildingInfo are required, so each nested record always holds all
		/// seven tags. A building with endTime 0 still writes the two bytes 0x20 0x00.
		/// </summary>
		private long _id;
		/// <summary>
		/// tmpId and the level, status and guildHelp members are 32-bit ints, while id, endTime and
		/// count use long.
		/// </summary>
		private int _tmpId;
		private int _level;
		private long _endTime;
		private long _count;
		private int _status;
		private int _guildHelp;
		
		[ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public long id
		{
			get { return _id; }
			set { _id = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"tmpId", DataFormat = DataFormat.TwosComplement)]
		public int tmpId
		{
			get { return _tmpId; }
			set { _tmpId = value; }
		}
		[ProtoMember(3, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		[ProtoMember(4, IsRequired = true, Name = @"endTime", DataFormat = DataFormat.TwosComplement)]
		public long endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		[ProtoMember(5, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
		public long count
		{
			get { return _count; }
			set { _count = value; }
		}
		[ProtoMember(6, IsRequired = true, Name = @"status", DataFormat = DataFormat.TwosComplement)]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		[ProtoMember(7, IsRequired = true, Name = @"guildHelp", DataFormat = DataFormat.TwosComplement)]
		public int guildHelp
		{
			get { return _guildHelp; }
			set { _guildHelp = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name = @"CS_GetFangyuBuildingList")]
	public partial class CS_GetFangyuBuildingList : IExtensible
	{
		/// <summary>
		/// The Name here is islandId, whereas several types above use isLandId. That spelling only
		/// appears in schema text; the binary form depends on tag 1 alone.
		/// </summary>
		private long _islandId;
		
		[ProtoMember(1, IsRequired = true, Name = @"islandId", DataFormat = DataFormat.TwosComplement)]
		public long islandId
		{
			get { return _islandId; }
			set { _islandId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name = @"SC_GetFangyuBuildingList")]
	public partial class SC_GetFangyuBuildingList : IExtensible
	{
		private long _islandId = default(long);
		/// <summary>
		/// Unlike the required isLandId of SC_GetBuildingList, islandId here is optional and is
		/// dropped at 0.
		/// </summary>
		private readonly List<FangyuBuildingUnit> _info = new List<FangyuBuildingUnit>();
		
		/// <summary>
		/// This list follows the same read-only, append-on-read pattern as the other info lists,
		/// with each FangyuBuildingUnit written as a length-delimited tag 1 record.
		/// </summary>
		[ProtoMember(1, Name = @"info", DataFormat = DataFormat.Default)]
		public List<FangyuBuildingUnit> info
		{
			get { return _info; }
		}
		[DefaultValue(default(long))]
		[ProtoMember(2, IsRequired = false, Name = @"islandId", DataFormat = DataFormat.TwosComplement)]
		public long islandId
		{
			get { return _islandId; }
			set { _islandId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name = @"CS_CreateFangyuBuilding")]
	public partial class CS_CreateFangyuBuilding : IExtensible
	{
		private long _islandId;
		private int _tmpId;
		/// <summary>
		/// type is the only optional member of CS_CreateFangyuBuilding. A request that leaves it at
		/// 0 carries just tags 1 and 2.
		/// </summary>
		private int _type = default(int);
		
		[ProtoMember(1, IsRequired = true, Name = @"islandId", DataFormat = DataFormat.TwosComplement)]
		public long islandId
		{
			get { return _islandId; }
			set { _islandId = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"tmpId", DataFormat = DataFormat.TwosComplement)]
		public int tmpId
		{
			get { return _tmpId; }
			set { _tmpId = value; }
		}
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name = @"SC_CreateFangyuBuilding")]
	public partial class SC_CreateFangyuBuilding : IExtensible
	{
		/// <summary>
		/// Every member after errorCode is optional and omitted at 0. A reader that needs to tell a
		/// real zero from an absent value cannot do so from these fields alone.
		/// </summary>
		private int _errorCode;
		private long _endTime = default(long);
		private int _tmpId = default(int);
		private long _islandId = default(long);
		private int _type = default(int);
		/// <summary>
		/// beginTime takes tag 6 even though its neighbours in the class are declared in tag order
		/// 1 to 5. Adding any member later needs a tag above 6 so that existing bytes keep their
		/// meaning.
		/// </summary>
		private long _beginTime = default(long);
		
		[ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
		public int errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		[DefaultValue(default(long))]
		[ProtoMember(2, IsRequired = false, Name = @"endTime", DataFormat = DataFormat.TwosComplement)]
		public long endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired = false, Name = @"tmpId", DataFormat = DataFormat.TwosComplement)]
		public int tmpId
		{
			get { return _tmpId; }
			set { _tmpId = value; }
		}
		[DefaultValue(default(long))]
		[ProtoMember(4, IsRequired = false, Name = @"islandId", DataFormat = DataFormat.TwosComplement)]
		public long islandId
		{
			get { return _islandId; }
			set { _islandId = value; }
		}
		[DefaultValue(default(int))]
		[ProtoMember(5, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		[DefaultValue(default(long))]
		[ProtoMember(6, IsRequired = false, Name = @"beginTime", DataFormat = DataFormat.TwosComplement)]
		public long beginTime
		{
			get { return _beginTime; }
			set { _beginTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name = @"CS_OverFangyuBuilding")]
	public partial class CS_OverFangyuBuilding : IExtensible
	{
		private long _isLandId;
		/// <summary>
		/// The tempId field is an int under tag 2. The Name string affects only schema text, not
		/// the bytes.
		/// </summary>
		private int _tempId;
		
		[ProtoMember(1, IsRequired = true, Name = @"isLandId", DataFormat = DataFormat.TwosComplement)]
		public long isLandId
		{
			get { return _isLandId; }
			set { _isLandId = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"tempId", DataFormat = DataFormat.TwosComplement)]
		public int tempId
		{
			get { return _tempId; }
			set { _tempId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name = @"SC_OverFangyuBuilding")]
	public partial class SC_OverFangyuBuilding : IExtensible
	{
		/// <summary>
		/// tempId is optional at tag 2, while isLandId is required at tag 3. As a result, a reply
		/// always carries errorCode and isLandId, and carries tempId only when it is non-zero.
		/// </summary>
		private int _errorCode;
		private int _tempId = default(int);
		private long _isLandId;
		
		[ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
		public int errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name = @"tempId", DataFormat = DataFormat.TwosComplement)]
		public int tempId
		{
			get { return _tempId; }
			set { _tempId = value; }
		}
		[ProtoMember(3, IsRequired = true, Name = @"isLandId", DataFormat = DataFormat.TwosComplement)]
		public long isLandId
		{
			get { return _isLandId; }
			set { _isLandId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
