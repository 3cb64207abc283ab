/*
 * Protobuf-net message with three required fields, long time, int count and int giftId, at tags 1
 * to 3 and no error code.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [Serializable, ProtoContract(Name = @"SC_GetNextOnlineGiftTime")]
    public class SC_GetNextOnlineGiftTime : IExtensible
    {

        private long _time;

        /// <summary>
        /// Tag 1 holds time here but errorCode in SC_GetNextOnlineGift, so bytes from one type must
        /// not be decoded as the other.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"time", DataFormat = DataFormat.TwosComplement)]
        public long time
        {
            get { return _time; }
            set { _time = value; }
        }

        private int _count;

        [ProtoMember(2, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        private int _giftId;

        /// <summary>
        /// All three fields are written even at 0, so a zero giftId still appears on the wire.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"giftId", DataFormat = DataFormat.TwosComplement)]
        public int giftId
        {
            get { return _giftId; }
            set { _giftId = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
