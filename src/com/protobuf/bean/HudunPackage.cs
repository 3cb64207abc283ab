/*
 * Contracts for a map query and for broadcasts that add or remove a Hudun. The query bounds a
 * rectangle by begin and end values on each axis. The add and remove broadcasts for all carry one
 * x, y point. The per-island broadcast carries an island id with a begin and end time. Every field
 * is a required varint, so zeros are written.
 */
using ProtoBuf;
using System;
namespace com.protobuf.bean
{
        [ProtoContract(Name = "CS_GetMapPointList")]
	[Serializable]
	public class CS_GetMapPointList: IExtensible
	{
		
		public CS_GetMapPointList() {}
		
		/// <summary>
		/// The tags interleave the axes: beingX is 1, endX is 2, beingY is 3 and endY is 4. Nothing
		/// here checks that a begin value is at most its end value.
		/// </summary>
		private int _beingX;
		[ProtoMember(1, IsRequired = true, Name = "beingX", DataFormat = DataFormat.TwosComplement)]
		public int beingX
		{
			get { return _beingX; }
			set { _beingX = value; }
		}

		private int _endX;
		[ProtoMember(2, IsRequired = true, Name = "endX", DataFormat = DataFormat.TwosComplement)]
		public int endX
		{
			get { return _endX; }
			set { _endX = value; }
		}

		private int _beingY;
		[ProtoMember(3, IsRequired = true, Name = "beingY", DataFormat = DataFormat.TwosComplement)]
		public int beingY
		{
			get { return _beingY; }
			set { _beingY = value; }
		}

		private int _endY;
		[ProtoMember(4, IsRequired = true, Name = "endY", DataFormat = DataFormat.TwosComplement)]
		public int endY
		{
			get { return _endY; }
			set { _endY = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Has the same layout as the remove broadcast below (x at tag 1, y at tag 2). The bytes alone
	/// cannot tell add from remove, so the message type has to be known before decoding.
	/// </summary>
	[ProtoContract(Name = "SC_AddHudunToAll_Broadcast")]
	[Serializable]
	public class SC_AddHudunToAll_Broadcast: IExtensible
	{
		
		public SC_AddHudunToAll_Broadcast() {}
		
		private int _x;
		[ProtoMember(1, IsRequired = true, Name = "x", DataFormat = DataFormat.TwosComplement)]
		public int x
		{
			get { return _x; }
			set { _x = value; }
		}

		private int _y;
		[ProtoMember(2, IsRequired = true, Name = "y", DataFormat = DataFormat.TwosComplement)]
		public int y
		{
			get { return _y; }
			set { _y = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Has the same layout as the add broadcast; see the note there.
	/// </summary>
	[ProtoContract(Name = "SC_RemoveHudunToAll_Broadcast")]
	[Serializable]
	public class SC_RemoveHudunToAll_Broadcast: IExtensible
	{
		
		public SC_RemoveHudunToAll_Broadcast() {}
		
		private int _x;
		[ProtoMember(1, IsRequired = true, Name = "x", DataFormat = DataFormat.TwosComplement)]
		public int x
		{
			get { return _x; }
			set { _x = value; }
		}

		private int _y;
		[ProtoMember(2, IsRequired = true, Name = "y", DataFormat = DataFormat.TwosComplement)]
		public int y
		{
			get { return _y; }
			set { _y = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Targets one island by id instead of a point.
	/// </summary>
	[ProtoContract(Name = "SC_AddHudunToOne_Broadcast")]
	[Serializable]
	public class SC_AddHudunToOne_Broadcast: IExtensible
	{
		
		public SC_AddHudunToOne_Broadcast() {}
		
		private long _islandId;
		[ProtoMember(1, IsRequired = true, Name = "islandId", DataFormat = DataFormat.TwosComplement)]
		public long islandId
		{
			get { return _islandId; }
			set { _islandId = value; }
		}

		/// <summary>
		/// beginTime and endTime are independent longs. No ordering between them is enforced here.
		/// </summary>
		private long _beginTime;
		[ProtoMember(2, IsRequired = true, Name = "beginTime", DataFormat = DataFormat.TwosComplement)]
		public long beginTime
		{
			get { return _beginTime; }
			set { _beginTime = value; }
		}

		private long _endTime;
		[ProtoMember(3, IsRequired = true, Name = "endTime", DataFormat = DataFormat.TwosComplement)]
		public long endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
