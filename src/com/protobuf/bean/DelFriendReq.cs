/*
 * Protobuf-net message carrying two required long ids, roleId at tag 1 and otherId at tag 2.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [Serializable, ProtoContract(Name = @"DelFriendReq")]
    public class DelFriendReq : IExtensible
    {

        private long _roleId;

        [ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        public long roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        private long _otherId;

        /// <summary>
        /// Both ids are always written, even when zero; as TwosComplement varints a value of 300
        /// takes two bytes and a negative value ten.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"otherId", DataFormat = DataFormat.TwosComplement)]
        public long otherId
        {
            get { return _otherId; }
            set { _otherId = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
