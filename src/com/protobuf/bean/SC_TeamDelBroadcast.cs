/*
 * Defines a protobuf-net message identifying a team by a required island id and team id at tags 1
 * and 2.
 */
using System;
using ProtoBuf;
using pb = global::ProtoBuf;
namespace com.protobuf.bean
{
    [pb::ProtoContract(Name = @"SC_TeamDelBroadcast")]
    [global::System.SerializableAttribute]
    public class SC_TeamDelBroadcast : pb::IExtensible
    {
        /// <summary>
        /// Both fields start at zero because the constructor assigns nothing.
        /// </summary>
        private long _islandId;
        private long _teamId;


        private pb::IExtension extensionObject;
        public SC_TeamDelBroadcast()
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

        /// <summary>
        /// Required, so a teamId of zero is still written: the key byte for tag 2 followed by a
        /// single zero byte.
        /// </summary>
        [pb::ProtoMember(2, IsRequired = true, Name = @"teamId", DataFormat = pb::DataFormat.TwosComplement)]
        public long teamId
        {
            get { return _teamId; }
            set { _teamId = value; }
        }
    }

}
