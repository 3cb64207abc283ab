/*
 * Protobuf-net message carrying a single required long score at tag 1.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [Serializable, ProtoContract(Name = @"SC_FightScore_Broadcast")]
    public class SC_FightScore_Broadcast : IExtensible
    {
        private long _score;

        /// <summary>
        /// Always written, even as 0; a varint holds seven bits per byte, so a score of 1000 takes
        /// two bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"score", DataFormat = DataFormat.TwosComplement)]
        public long score
        {
            get { return _score; }
            set { _score = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
