/*
 * Protobuf-net message with a required int errorCode at tag 1 and optional int shopId and count at
 * tags 2 and 3.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [Serializable, ProtoContract(Name = @"SC_BuyServenDayShop")]
    public class SC_BuyServenDayShop : IExtensible
    {

        private int _errorCode;

        [ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private int _shopId;

        /// <summary>
        /// Optional with default 0: a shopId of 0 is left out of the output, and a reader missing
        /// tag 2 sees 0, the same as an explicit zero.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int)), ProtoMember(2, IsRequired = false, Name = @"shopId", DataFormat = DataFormat.TwosComplement)]
        public int shopId
        {
            get { return _shopId; }
            set { _shopId = value; }
        }

        private int _count;

        /// <summary>
        /// With errorCode 5, shopId 3 and count 0, only tags 1 and 2 are written, four bytes in
        /// total.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int)), ProtoMember(3, IsRequired = false, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
