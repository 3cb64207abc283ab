/*
 * Defines a protobuf-net message with three required fields, an island id, a team id and an int
 * endTime, all written even when zero.
 */
using System;
using ProtoBuf;
using pb = global::ProtoBuf;
namespace com.protobuf.bean
{
    [pb::ProtoContract(Name = @"SC_TeamReturnBroadcast")]
    [global::System.SerializableAttribute]
    public class SC_TeamReturnBroadcast : pb::IExtensible
    {
        private long _islandId;
        private long _teamId;
        /// <summary>
        /// endTime is a 32-bit int while the ids are longs, so it holds at most 2,147,483,647. A
        /// larger value cannot be carried in this field.
        /// </summary>
        private int _endTime;


        private pb::IExtension extensionObject;
        public SC_TeamReturnBroadcast()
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

        [pb::ProtoMember(2, IsRequired = true, Name = @"teamId", DataFormat = pb::DataFormat.TwosComplement)]
        public long teamId
        {
            get { return _teamId; }
            set { _teamId = value; }
        }

        [pb::ProtoMember(3, IsRequired = true, Name = @"endTime", DataFormat = pb::DataFormat.TwosComplement)]
        public int endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

    }

}
