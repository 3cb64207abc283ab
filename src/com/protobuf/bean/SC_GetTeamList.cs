/*
 * Defines a protobuf-net message carrying an island id and two repeated lists, one of TeamInfo and
 * one of XiefangTeamInfo. Each list is written as one tagged entry per element. An empty list adds
 * no bytes, and the receiver still gets an empty, non-null list.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using pb = global::ProtoBuf;
namespace com.protobuf.bean
{
    [pb::ProtoContract(Name = @"SC_GetTeamList")]
    [global::System.SerializableAttribute]
    public class SC_GetTeamList : pb::IExtensible
    {
        private long _islandId;
        private readonly List<TeamInfo> _info = new List<TeamInfo>();
        private readonly List<XiefangTeamInfo> _xiefangInfo = new List<XiefangTeamInfo>();


        private pb::IExtension extensionObject;
        public SC_GetTeamList()
        {
        }

        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
        { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }


        [pb::ProtoMember(1, IsRequired = true, Name = @"islandId", DataFormat = pb::DataFormat.TwosComplement)]
        public long islandId
        {
            get { return _islandId; }
            set { _islandId = value; }
        }

        [pb::ProtoMember(2, Name = @"info", DataFormat = pb::DataFormat.Default)]
        public List<TeamInfo> info
        {
            get { return _info; }
        }

        /// <summary>
        /// Elements are decoded in wire order, so the receiver sees them in the order the sender
        /// added them.
        /// </summary>
        [pb::ProtoMember(3, Name = @"xiefangInfo", DataFormat = pb::DataFormat.Default)]
        public List<XiefangTeamInfo> xiefangInfo
        {
            get { return _xiefangInfo; }
        }
    }

}
