/*
 * Defines a protobuf-net message identifying one team by island id and team id, both required and
 * so written even when zero.
 */
using System;
using ProtoBuf;
using pb = global::ProtoBuf;
namespace com.protobuf.bean
{
    [pb::ProtoContract(Name = @"CS_JiesanTeam")]
    [global::System.SerializableAttribute]
    public class CS_JiesanTeam : pb::IExtensible
    {
        private long _isLandId;
        private long _teamId;


        private pb::IExtension extensionObject;
        public CS_JiesanTeam()
        {
        }

        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
        { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }


        [pb::ProtoMember(1, IsRequired = true, Name = @"isLandId", DataFormat = pb::DataFormat.TwosComplement)]
        public long isLandId
        {
            get { return _isLandId; }
            set { _isLandId = value; }
        }

        /// <summary>
        /// The wire tag is 4, not 2. Tags 2 and 3 are unused in this class, so a peer must read and
        /// write teamId under tag 4 to match.
        /// </summary>
        [pb::ProtoMember(4, IsRequired = true, Name = @"teamId", DataFormat = pb::DataFormat.TwosComplement)]
        public long teamId
        {
            get { return _teamId; }
            set { _teamId = value; }
        }
    }

}
