/*
 * Protobuf-net message pairing a required int type and byte payload with an optional long roleId
 * at tag 3.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [Serializable, ProtoContract(Name = @"RelayMsg")]
    public class RelayMsg : IExtensible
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

        private long _roleId;

        /// <summary>
        /// Optional with default 0: a roleId of 0 is not written, and an absent tag 3 leaves the
        /// field at 0, so a reader cannot tell an explicit 0 from no roleId.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(long)), ProtoMember(3, IsRequired = false, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        public long roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
