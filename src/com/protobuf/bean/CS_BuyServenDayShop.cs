/*
 * Protobuf-net message carrying one required int shopId at tag 1, plus storage for unknown fields.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [Serializable, ProtoContract(Name = @"CS_BuyServenDayShop")]
    public class CS_BuyServenDayShop : IExtensible
    {

        private int _shopId;

        /// <summary>
        /// Because the field is required it is written even for shopId 0, so 0 still reaches the
        /// reader explicitly.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"shopId", DataFormat = DataFormat.TwosComplement)]
        public int shopId
        {
            get { return _shopId; }
            set { _shopId = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
