/*
 * Defines a protobuf-net message pairing a required int id with a required int count. It is the
 * element type of the itemInfo list in SC_TeamReturnResBroadcast.
 */
using System;
using ProtoBuf;
using pb = global::ProtoBuf;
namespace com.protobuf.bean
{
    [pb::ProtoContract(Name = @"TeamItemInfo")]
    [global::System.SerializableAttribute]
    public class TeamItemInfo : pb::IExtensible
    {
        private int _id;
        private int _count;


        private pb::IExtension extensionObject;
        public TeamItemInfo()
        {
        }

        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
        { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }


        [pb::ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = pb::DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// count is an int here but a long in TeamResInfo, so item counts are limited to
        /// 2,147,483,647.
        /// </summary>
        [pb::ProtoMember(2, IsRequired = true, Name = @"count", DataFormat = pb::DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

    }

}
