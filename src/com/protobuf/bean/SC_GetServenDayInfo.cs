/*
 * Protobuf-net message with a repeated ServenDayRewardInfo list at tag 1, a required long
 * beginTime at tag 2 and a repeated ServenDayShopInfo list at tag 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{

    [Serializable, ProtoContract(Name = @"SC_GetServenDayInfo")]
    public class SC_GetServenDayInfo : IExtensible
    {

        /// <summary>
        /// Get-only list: protobuf-net adds each decoded tag-1 element to this instance, and an
        /// empty list writes nothing, so zero items and no field decode alike.
        /// </summary>
        private readonly List<ServenDayRewardInfo> _info = new List<ServenDayRewardInfo>();

        [ProtoMember(1, Name = @"info", DataFormat = DataFormat.Default)]
        public List<ServenDayRewardInfo> info
        {
            get { return _info; }
        }

        private long _beginTime;

        [ProtoMember(2, IsRequired = true, Name = @"beginTime", DataFormat = DataFormat.TwosComplement)]
        public long beginTime
        {
            get { return _beginTime; }
            set { _beginTime = value; }
        }

        /// <summary>
        /// Same get-only pattern as info; deserializing into an object that already holds items
        /// appends to them.
        /// </summary>
        private readonly List<ServenDayShopInfo> _servenDayShopInfo = new List<ServenDayShopInfo>();

        [ProtoMember(3, Name = @"servenDayShopInfo", DataFormat = DataFormat.Default)]
        public List<ServenDayShopInfo> servenDayShopInfo
        {
            get { return _servenDayShopInfo; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
