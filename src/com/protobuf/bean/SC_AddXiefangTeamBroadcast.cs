/*
 * Defines a protobuf-net message pairing a required island id with one required nested
 * XiefangTeamInfo message, both written even when empty or zero.
 */
using System;
using ProtoBuf;
using pb = global::ProtoBuf;
namespace com.protobuf.bean
{
    [pb::ProtoContract(Name = @"SC_AddXiefangTeamBroadcast")]
    [global::System.SerializableAttribute]
    public class SC_AddXiefangTeamBroadcast : pb::IExtensible
    {
        private long _islandId;
        private XiefangTeamInfo _xiefangInfo;


        private pb::IExtension extensionObject;
        public SC_AddXiefangTeamBroadcast() { }

        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
        { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }


        [pb::ProtoMember(1, IsRequired = true, Name = @"islandId", DataFormat = pb::DataFormat.TwosComplement)]
        public long islandId
        {
            get { return _islandId; }
            set { _islandId = value; }
        }

        /// <summary>
        /// The field starts null and nothing in this class assigns it, so the sender sets it before
        /// serializing. The nested message is written as a length-prefixed block under tag 2.
        /// </summary>
        [pb::ProtoMember(2, IsRequired = true, Name = @"xiefangInfo", DataFormat = pb::DataFormat.Default)]
        public XiefangTeamInfo xiefangInfo
        {
            get { return _xiefangInfo; }
            set { _xiefangInfo = value; }
        }
    }

}
