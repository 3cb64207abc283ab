/*
 * Defines a protobuf-net message carrying a required island id and team id, plus three repeated
 * lists of TeamResInfo, TeamItemInfo and TeamFeichuanInfo entries. TeamResInfo and TeamItemInfo
 * each pair an id with a count: the first uses a long count and the second an int count. Each list
 * is written element by element under its own tag, so any of them may be empty without affecting
 * the others.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using pb = global::ProtoBuf;
namespace com.protobuf.bean
{
    [pb::ProtoContract(Name = @"SC_TeamReturnResBroadcast")]
    [global::System.SerializableAttribute]
    public class SC_TeamReturnResBroadcast : pb::IExtensible
    {
        private long _islandId;
        private long _teamId;
        /// <summary>
        /// These readonly lists are built at construction. Decoding adds entries to them, and they
        /// are never null even when nothing arrives.
        /// </summary>
        private readonly List<TeamResInfo> _resInfo = new List<TeamResInfo>();
        private readonly List<TeamItemInfo> _itemInfo = new List<TeamItemInfo>();
        private readonly List<TeamFeichuanInfo> _feichuanInfo = new List<TeamFeichuanInfo>();


        private pb::IExtension extensionObject;
        public SC_TeamReturnResBroadcast()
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

        [pb::ProtoMember(3, Name = @"resInfo", DataFormat = pb::DataFormat.Default)]
        public List<TeamResInfo> resInfo
        {
            get { return _resInfo; }
        }

        [pb::ProtoMember(4, Name = @"itemInfo", DataFormat = pb::DataFormat.Default)]
        public List<TeamItemInfo> itemInfo
        {
            get { return _itemInfo; }
        }

        [pb::ProtoMember(5, Name = @"feichuanInfo", DataFormat = pb::DataFormat.Default)]
        public List<TeamFeichuanInfo> feichuanInfo
        {
            get { return _feichuanInfo; }
        }
    }

}
