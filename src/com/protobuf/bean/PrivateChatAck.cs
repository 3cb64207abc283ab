/*
 * Protobuf-net message for a private chat result: sender id, an int error code, the text content
 * and the receiver id, all required. Its tags differ from PrivateChatRequest, where content is tag
 * 2 and receiverId tag 3, so bytes of one cannot be decoded as the other.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [Serializable, ProtoContract(Name = @"PrivateChatAck")]
    public class PrivateChatAck : IExtensible
    {
        private long _senderId;

        [ProtoMember(1, IsRequired = true, Name = @"senderId", DataFormat = DataFormat.TwosComplement)]
        public long senderId
        {
            get { return _senderId; }
            set { _senderId = value; }
        }

        private int _errorCode;

        [ProtoMember(2, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private string _content;

        /// <summary>
        /// Strings travel as length-prefixed UTF-8, so the encoded size follows the byte count of
        /// content, not its character count.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }

        private long _receiverId;

        [ProtoMember(4, IsRequired = true, Name = @"receiverId", DataFormat = DataFormat.TwosComplement)]
        public long receiverId
        {
            get { return _receiverId; }
            set { _receiverId = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
