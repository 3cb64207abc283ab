/*
 * Protobuf-net message contract with a required time (tag 1) and a repeated, unpacked list of long
 * ids (tag 2). CS_GetLastContactList carries the same list shape under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{

	
	[global::ProtoBuf.ProtoContract(Name="SC_GetLastContactIdList")]
	[System.Serializable]
	public class SC_GetLastContactIdList : IExtensible
	{
		private long _time;
		private IExtension extensionObject;
		/// <summary>
		/// ids {3} encodes as 10 03: the key (2 &lt;&lt; 3) | 0, then the varint.
		/// </summary>
		private readonly List<long> _ids = new List<long>();
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long time
			{
			get { return _time; }
			set { _time = value; }
			}

		[global::ProtoBuf.ProtoMember(2, Name="ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<long> ids
			{
			get { return _ids; }
			}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
