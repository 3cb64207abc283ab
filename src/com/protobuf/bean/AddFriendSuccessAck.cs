/*
 * Protobuf-net message with the same two required long ids and tags as the add-friend request, so
 * both ends must agree on tags 1 and 2.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [Serializable, ProtoContract(Name = @"AddFriendSuccessAck")]
    public class AddFriendSuccessAck : IExtensible
    {
        private long _senderId;

        [ProtoMember(1, IsRequired = true, Name = @"senderId", DataFormat = DataFormat.TwosComplement)]
        public long senderId
        {
            get { return _senderId; }
            set { _senderId = value; }
        }

        private long _receiverId;

        [ProtoMember(2, IsRequired = true, Name = @"receiverId", DataFormat = DataFormat.TwosComplement)]
        public long receiverId
        {
            get { return _receiverId; }
            set { _receiverId = value; }
        }

        private IExtension extensionObject;

        /// <summary>
        /// Creates the store for undeclared fields only when createIfMissing is true, so fields
        /// this class does not know survive a read-then-write round trip.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
