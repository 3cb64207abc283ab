/*
 * Protobuf-net message pairing a required int type code and a byte payload with a list of long
 * role ids; the payload bytes are carried here without being parsed.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{

    [Serializable, ProtoContract(Name = @"BroadcastMsg")]
    public class BroadcastMsg : IExtensible
    {

        private int _type;

        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private byte[] _content;

        [ProtoMember(2, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public byte[] content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// Get-only list: protobuf-net appends each tag-3 entry it reads to this instance, and an
        /// empty list writes nothing, so zero ids and an absent field decode the same.
        /// </summary>
        private readonly List<long> _roleId = new List<long>();

        [ProtoMember(3, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        public List<long> roleId
        {
            get { return _roleId; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
