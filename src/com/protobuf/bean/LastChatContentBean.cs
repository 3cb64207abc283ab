/*
 * Protobuf-net message contract pairing a required long roleId (tag 1) with a required string
 * content (tag 2). SC_GetLastChatContent holds a repeated list of these.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
	[global::ProtoBuf.ProtoContract(Name="LastChatContentBean")]
	[System.Serializable]
	public class LastChatContentBean : IExtensible
	{
		private long _roleId;
		private string _content;
		private IExtension extensionObject;

		public LastChatContentBean()
			{
			}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long roleId
			{
			get { return _roleId; }
			set { _roleId = value; }
			}

		/// <summary>
		/// Strings are length-prefixed UTF-8, so "ab" encodes as 12 02 61 62 under tag 2, where the
		/// key is (2 &lt;&lt; 3) | 2.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="content", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string content
			{
			get { return _content; }
			set { _content = value; }
			}
	}
	
}
