/*
 * Protobuf-net envelope with two required bool flags, a required int seqId and type, plus optional
 * timestamp, byte content, roleId and eventmsg. Required members are always written; optional ones
 * are skipped when they equal their DefaultValue, and a missing optional keeps its initial value
 * on read.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [Serializable, ProtoContract(Name = @"RpcMsg")]
    public class RpcMsg : IExtensible
    {
        private bool _server;

        /// <summary>
        /// Bools use DataFormat.Default and encode as a one-byte varint, 0 or 1, after the tag.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"server", DataFormat = DataFormat.Default)]
        public bool server
        {
            get { return _server; }
            set { _server = value; }
        }

        private bool _sync;

        [ProtoMember(2, IsRequired = true, Name = @"sync", DataFormat = DataFormat.Default)]
        public bool sync
        {
            get { return _sync; }
            set { _sync = value; }
        }

        private int _seqId;

        [ProtoMember(3, IsRequired = true, Name = @"seqId", DataFormat = DataFormat.TwosComplement)]
        public int seqId
        {
            get { return _seqId; }
            set { _seqId = value; }
        }

        private long _timestamp;

        /// <summary>
        /// Optional with default 0, so a timestamp of 0 is never sent and a missing tag 4 reads
        /// back as 0.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(long)), ProtoMember(4, IsRequired = false, Name = @"timestamp", DataFormat = DataFormat.TwosComplement)]
        public long timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        private int _type;

        [ProtoMember(5, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private byte[] _content;

        /// <summary>
        /// Null is the default, so a null payload is left out and a message without tag 6 reads
        /// back with content null.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(null), ProtoMember(6, IsRequired = false, Name = @"content", DataFormat = DataFormat.Default)]
        public byte[] content
        {
            get { return _content; }
            set { _content = value; }
        }

        private long _roleId;

        [global::System.ComponentModel.DefaultValue(default(long)), ProtoMember(7, IsRequired = false, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        public long roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        /// <summary>
        /// Starts as string.Empty to match DefaultValue(""), so an empty eventmsg is not written
        /// and a missing tag 8 reads as empty rather than null.
        /// </summary>
        private string _eventmsg = string.Empty;

        [global::System.ComponentModel.DefaultValue(""), ProtoMember(8, IsRequired = false, Name = @"eventmsg", DataFormat = DataFormat.Default)]
        public string eventmsg
        {
            get { return _eventmsg; }
            set { _eventmsg = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
