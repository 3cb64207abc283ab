/*
 * Defines a protobuf-net message holding an error code, followed by the same island, ZhanjianInfo
 * list, leader, team and name fields as CS_EditTeam, each one tag higher. Only errorCode is
 * required. The other numbers are written only when nonzero and name only when it is not empty. A
 * reply holding just a code therefore encodes as a single field.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using pb = global::ProtoBuf;
namespace com.protobuf.bean
{
    [pb::ProtoContract(Name = @"SC_EditTeam")]
    [global::System.SerializableAttribute]
    public class SC_EditTeam : pb::IExtensible
    {
        private int _errorCode;
        private long _isLandId;
        /// <summary>
        /// The list is readonly and preset, so decoding appends to it. If an instance is reused and
        /// a second payload is merged into it, the entries from both payloads accumulate.
        /// </summary>
        private readonly List<ZhanjianInfo> _info = new List<ZhanjianInfo>();
        private long _leaderId;
        private long _teamId;
        /// <summary>
        /// Initialized to the empty string to match DefaultValue(""). An empty name is omitted when
        /// writing, and an absent one decodes back to empty rather than null.
        /// </summary>
        private string _name = string.Empty;


        private pb::IExtension extensionObject;
        public SC_EditTeam()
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

        [pb::ProtoMember(3, Name = @"info", DataFormat = pb::DataFormat.Default)]
        public List<ZhanjianInfo> info
        {
            get { return _info; }
        }

        [pb::ProtoMember(4, IsRequired = false, Name = @"leaderId", DataFormat = pb::DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long leaderId
        {
            get { return _leaderId; }
            set { _leaderId = value; }
        }

        [pb::ProtoMember(5, IsRequired = false, Name = @"teamId", DataFormat = pb::DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long teamId
        {
            get { return _teamId; }
            set { _teamId = value; }
        }

        [pb::ProtoMember(6, IsRequired = false, Name = @"name", DataFormat = pb::DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

    }

}
