/*
 * Defines a protobuf-net message with four required longs at tags 1 to 4: an old and a new island
 * id, and an old and a new team id. All four are written even when zero, so an encoded message
 * always holds four fields.
 */
using System;
using ProtoBuf;
using pb = global::ProtoBuf;
namespace com.protobuf.bean
{
    [pb::ProtoContract(Name = @"SC_TeamChangeBroadcast")]
    [global::System.SerializableAttribute]
    public class SC_TeamChangeBroadcast : pb::IExtensible
    {
        /// <summary>
        /// The old values sit at tags 1 and 3 and the new values at tags 2 and 4. The tags
        /// interleave rather than group old and new, so a peer must match these exact numbers.
        /// </summary>
        private long _oldIslandId;
        private long _newIslandId;
        private long _oldTeamId;
        private long _newTeamId;


        private pb::IExtension extensionObject;
        public SC_TeamChangeBroadcast()
        {
        }

        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
        { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }


        [pb::ProtoMember(1, IsRequired = true, Name = @"oldIslandId", DataFormat = pb::DataFormat.TwosComplement)]
        public long oldIslandId
        {
            get { return _oldIslandId; }
            set { _oldIslandId = value; }
        }

        [pb::ProtoMember(2, IsRequired = true, Name = @"newIslandId", DataFormat = pb::DataFormat.TwosComplement)]
        public long newIslandId
        {
            get { return _newIslandId; }
            set { _newIslandId = value; }
        }

        [pb::ProtoMember(3, IsRequired = true, Name = @"oldTeamId", DataFormat = pb::DataFormat.TwosComplement)]
        public long oldTeamId
        {
            get { return _oldTeamId; }
            set { _oldTeamId = value; }
        }

        [pb::ProtoMember(4, IsRequired = true, Name = @"newTeamId", DataFormat = pb::DataFormat.TwosComplement)]
        public long newTeamId
        {
            get { return _newTeamId; }
            set { _newTeamId = value; }
        }

    }

}
