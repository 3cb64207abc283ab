/*
 * Defines a protobuf-net reply message with a required error code, an optional island id and an
 * optional nested TeamInfo. Only errorCode is always written. isLandId is dropped when zero and
 * info when null, so a reply can carry just the code.
 */
using System;
using ProtoBuf;
using pb = global::ProtoBuf;
namespace com.protobuf.bean
{
    [pb::ProtoContract(Name = @"SC_CreateTeam")]
    [global::System.SerializableAttribute]
    public class SC_CreateTeam : pb::IExtensible
    {
        private int _errorCode;
        private long _isLandId;
        private TeamInfo _info;


        private pb::IExtension extensionObject;
        public SC_CreateTeam()
        {
        }

        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
        { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }


        [pb::ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = pb::DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        [pb::ProtoMember(2, IsRequired = false, Name = @"isLandId", DataFormat = pb::DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long isLandId
        {
            get { return _isLandId; }
            set { _isLandId = value; }
        }

        /// <summary>
        /// DefaultValue(null) matches the uninitialized field. When info is absent on the wire the
        /// property stays null after decoding, so readers must check for null before using it.
        /// </summary>
        [pb::ProtoMember(3, IsRequired = false, Name = @"info", DataFormat = pb::DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public TeamInfo info
        {
            get { return _info; }
            set { _info = value; }
        }
    }

}
