/*
 * Protobuf-net message contract with a single required time value under tag 1.
 * SC_GetLastContactIdList carries a time at tag 1 plus a repeated ids list.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
	[global::ProtoBuf.ProtoContract(Name="CS_GetLastContactIdList")]
	[System.Serializable]
	public class CS_GetLastContactIdList : IExtensible
	{
		private long _time;
		private IExtension extensionObject;

		public CS_GetLastContactIdList()
			{
			}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		/// <summary>
		/// Written even when zero, because IsRequired is true.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long time
			{
			get { return _time; }
			set { _time = value; }
			}
	}
	
}
