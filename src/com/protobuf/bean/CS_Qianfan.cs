/*
 * Defines a protobuf-net message naming a team by a required island id and team id, with an
 * optional type and an optional x, y pair. Each optional int defaults to zero and is left off the
 * wire when it is zero. A decoded message therefore carries zero for any of them the sender did
 * not set.
 */
using System;
using ProtoBuf;
using pb = global::ProtoBuf;
namespace com.protobuf.bean
{
    [pb::ProtoContract(Name = @"CS_Qianfan")]
    [global::System.SerializableAttribute]
    public class CS_Qianfan : pb::IExtensible
    {
        private long _islandId;
        private long _teamId;
        /// <summary>
        /// Starts at zero, matching the DefaultValue attribute on type.
        /// </summary>
        private int _type;
        private int _x;
        private int _y;


        private pb::IExtension extensionObject;
        public CS_Qianfan()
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

        [pb::ProtoMember(3, IsRequired = false, Name = @"type", DataFormat = pb::DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// x and y are separate optional fields. A point at (0, 7) sends only y, and the reader
        /// leaves x at the zero it starts with.
        /// </summary>
        [pb::ProtoMember(4, IsRequired = false, Name = @"x", DataFormat = pb::DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int x
        {
            get { return _x; }
            set { _x = value; }
        }

        [pb::ProtoMember(5, IsRequired = false, Name = @"y", DataFormat = pb::DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int y
        {
            get { return _y; }
            set { _y = value; }
        }
    }

}
