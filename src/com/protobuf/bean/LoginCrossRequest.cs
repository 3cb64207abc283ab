/*
 * Protobuf-net message pairing a required long roleId at tag 1 with a nested RPCData message at
 * tag 2.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [Serializable, ProtoContract(Name = @"LoginCrossRequest")]
    public class LoginCrossRequest : IExtensible
    {

        private long _roleId;

        [ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        public long roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        private RPCData _rpcData;

        /// <summary>
        /// The nested message is written length-delimited; since RPCData declares no fields, a
        /// plain instance encodes as just the tag and a zero length.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"rpcData", DataFormat = DataFormat.Default)]
        public RPCData rpcData
        {
            get { return _rpcData; }
            set { _rpcData = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
