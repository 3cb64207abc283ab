/*
 * Defines a protobuf-net message with a required island id, a required team id and an optional
 * item id. Both ids are always written. itemId is skipped when it holds its default of zero, so a
 * receiver cannot tell a zero from an absent value.
 */
using System;
using ProtoBuf;
using pb = global::ProtoBuf;
namespace com.protobuf.bean
{
    [pb::ProtoContract(Name = @"CS_JiasuTeam")]
    [global::System.SerializableAttribute]
    public class CS_JiasuTeam : pb::IExtensible
    {
        private long _islandId;
        private long _teamId;
        private int _itemId;


        private pb::IExtension extensionObject;
        public CS_JiasuTeam()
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

        /// <summary>
        /// TwosComplement writes a plain varint: an itemId of 5 takes one byte, while a negative
        /// value such as -1 takes ten.
        /// </summary>
        [pb::ProtoMember(3, IsRequired = false, Name = @"itemId", DataFormat = pb::DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }

    }

}
