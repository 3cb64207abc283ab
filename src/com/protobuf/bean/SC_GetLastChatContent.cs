/*
 * Protobuf-net message contract whose only content is a repeated list of LastChatContentBean
 * messages under tag 1, each a roleId and content pair.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{

	
	[global::ProtoBuf.ProtoContract(Name="SC_GetLastChatContent")]
	[System.Serializable]
	public class SC_GetLastChatContent : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// An empty list writes no bytes at all.
		/// </summary>
		private readonly List<LastChatContentBean> _bean = new List<LastChatContentBean>();
		[global::ProtoBuf.ProtoMember(1, Name="bean", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<LastChatContentBean> bean
			{
			get { return _bean; }
			}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
