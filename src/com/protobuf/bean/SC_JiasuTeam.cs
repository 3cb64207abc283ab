/*
 * Defines a protobuf-net reply message with a required error code and an optional island id and
 * item id. The optional fields are skipped when zero. A reply containing only an error code
 * decodes with islandId and itemId both zero.
 */
using System;
using ProtoBuf;
using pb = global::ProtoBuf;
namespace com.protobuf.bean
{
    [pb::ProtoContract(Name = @"SC_JiasuTeam")]
    [global::System.SerializableAttribute]
    public class SC_JiasuTeam : pb::IExtensible
    {
        private int _errorCode;
        private long _islandId;
        private int _itemId;


        private pb::IExtension extensionObject;
        public SC_JiasuTeam()
        {
        }

        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
        { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }


        /// <summary>
        /// Required, so errorCode is written even when zero. A zero code appears on the wire as the
        /// key byte for tag 1 followed by one zero byte, two bytes in all.
        /// </summary>
        [pb::ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = pb::DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        [pb::ProtoMember(2, IsRequired = false, Name = @"islandId", DataFormat = pb::DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long islandId
        {
            get { return _islandId; }
            set { _islandId = value; }
        }

        [pb::ProtoMember(3, IsRequired = false, Name = @"itemId", DataFormat = pb::DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }

    }

}
