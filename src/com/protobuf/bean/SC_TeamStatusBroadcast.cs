/*
 * Defines a protobuf-net message describing one team's state on an island. It holds required ids,
 * action and status codes, a time and a lineId, with an optional begin time, coordinates, target
 * Point, nested Team_XiefangData and task id. Required fields are always written. Optional numbers
 * are left off when zero and optional messages when null, so a receiver sees zero or null for
 * anything the sender did not set. The required fields use tags 1 to 5 and 12, so the optional
 * block sits between them in tag order.
 */
using System;
using ProtoBuf;
using pb = global::ProtoBuf;

namespace com.protobuf.bean
{
    [pb::ProtoContract(Name = @"SC_TeamStatusBroadcast")]
    [global::System.SerializableAttribute]
    public class SC_TeamStatusBroadcast : pb::IExtensible
    {
        private long _islandId;
        private long _teamId;
        /// <summary>
        /// action and status are plain ints with no range checks in this class, so any int value,
        /// including negatives, is carried as is.
        /// </summary>
        private int _action;
        private int _status;
        private long _time;
        private long _beginTime;
        private int _x;
        private int _y;
        /// <summary>
        /// Both nested messages start null. When present they are written as length-prefixed blocks
        /// under tags 9 and 10, and when null they add nothing.
        /// </summary>
        private Point _target;
        private Team_XiefangData _xiefangData;
        private int _taskId;
        /// <summary>
        /// lineId is required even though it comes last, so it is written on every message, zero
        /// included.
        /// </summary>
        private long _lineId;
        private pb::IExtension extensionObject;
        public SC_TeamStatusBroadcast() { }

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

        [pb::ProtoMember(3, IsRequired = true, Name = @"action", DataFormat = pb::DataFormat.TwosComplement)]
        public int action
        {
            get { return _action; }
            set { _action = value; }
        }

        [pb::ProtoMember(4, IsRequired = true, Name = @"status", DataFormat = pb::DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// time and beginTime are longs while taskId is an int. A time of 2,000,000,000 fits in
        /// either type and takes five varint bytes.
        /// </summary>
        [pb::ProtoMember(5, IsRequired = true, Name = @"time", DataFormat = pb::DataFormat.TwosComplement)]
        public long time
        {
            get { return _time; }
            set { _time = value; }
        }

        [pb::ProtoMember(6, IsRequired = false, Name = @"beginTime", DataFormat = pb::DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long beginTime
        {
            get { return _beginTime; }
            set { _beginTime = value; }
        }

        /// <summary>
        /// DefaultValue((int)0) has the same effect as default(int): an x of zero is not written.
        /// </summary>
        [pb::ProtoMember(7, IsRequired = false, Name = @"x", DataFormat = pb::DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)0)]
        public int x
        {
            get { return _x; }
            set { _x = value; }
        }

        [pb::ProtoMember(8, IsRequired = false, Name = @"y", DataFormat = pb::DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)0)]
        public int y
        {
            get { return _y; }
            set { _y = value; }
        }

        [pb::ProtoMember(9, IsRequired = false, Name = @"target", DataFormat = pb::DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Point target
        {
            get { return _target; }
            set { _target = value; }
        }

        [pb::ProtoMember(10, IsRequired = false, Name = @"xiefangData", DataFormat = pb::DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Team_XiefangData xiefangData
        {
            get { return _xiefangData; }
            set { _xiefangData = value; }
        }

        [pb::ProtoMember(11, IsRequired = false, Name = @"taskId", DataFormat = pb::DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)0)]
        public int taskId
        {
            get { return _taskId; }
            set { _taskId = value; }
        }

        [pb::ProtoMember(12, IsRequired = true, Name = @"lineId", DataFormat = pb::DataFormat.TwosComplement)]
        public long lineId
        {
            get { return _lineId; }
            set { _lineId = value; }
        }
    }

}
