/*
 * Defines a one-field protobuf-net message holding an island id at tag 1, marked required so it is
 * written even when zero.
 */
using System;
using ProtoBuf;
using pb = global::ProtoBuf;
namespace com.protobuf.bean
{
    [pb::ProtoContract(Name = @"CS_GetTeamList")]
    [global::System.SerializableAttribute]
    public class CS_GetTeamList : pb::IExtensible
    {
        private long _islandId;


        private pb::IExtension extensionObject;
        public CS_GetTeamList()
        {
        }

        /// <summary>
        /// Unknown fields read from the wire are kept in extensionObject, which is allocated only
        /// when createIfMissing is true, so they are written back out unchanged.
        /// </summary>
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
        { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }


        [pb::ProtoMember(1, IsRequired = true, Name = @"islandId", DataFormat = pb::DataFormat.TwosComplement)]
        public long islandId
        {
            get { return _islandId; }
            set { _islandId = value; }
        }

    }

}
