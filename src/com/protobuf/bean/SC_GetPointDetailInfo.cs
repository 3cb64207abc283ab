/*
 * Reply to CS_GetPointDetailInfo: a required id plus four optional nested detail messages, of
 * types ResourcePointDetailInfo, TansuoPointDetailInfo, FeixuPointDetailInfo and
 * YijiPointDetailInfo. Each nested member starts null and is written only when set, so a reader
 * gets null for every one the sender left out. Nothing in the class limits how many of the four
 * are set, so readers have to check each one for null.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
    [global::System.Serializable, ProtoContract(Name = @"SC_GetPointDetailInfo")]
    public class SC_GetPointDetailInfo : IExtensible
    {
        private long _id;
        private ResourcePointDetailInfo _resourceDtInfo = null;
        private TansuoPointDetailInfo _tansuoDtInfo = null;
        private FeixuPointDetailInfo _feixuDtInfo = null;
        private YijiPointDetailInfo _yijiDtInfo = null;
        private IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Reflection.Obfuscation(Exclude=true, Feature="renaming-")]
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        /// <summary>
        /// Required and always written, so even a reply whose four details are all null still
        /// carries tag 1.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]

        public long id
        {
            get => _id;
            set => _id = value;
        }
        /// <summary>
        /// DefaultValue(null) matches the starting value. A message without tag 2 leaves this
        /// member null rather than creating an empty ResourcePointDetailInfo.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(2, IsRequired = false, Name=@"resourceDtInfo", DataFormat = DataFormat.Default)]

        public ResourcePointDetailInfo resourceDtInfo
        {
            get => _resourceDtInfo;
            set => _resourceDtInfo = value;
        }
        [DefaultValue(null)]
        [ProtoMember(3, IsRequired = false, Name=@"tansuoDtInfo", DataFormat = DataFormat.Default)]

        public TansuoPointDetailInfo tansuoDtInfo
        {
            get => _tansuoDtInfo;
            set => _tansuoDtInfo = value;
        }
        [DefaultValue(null)]
        [ProtoMember(4, IsRequired = false, Name=@"feixuDtInfo", DataFormat = DataFormat.Default)]

        public FeixuPointDetailInfo feixuDtInfo
        {
            get => _feixuDtInfo;
            set => _feixuDtInfo = value;
        }
        [DefaultValue(null)]
        [ProtoMember(5, IsRequired = false, Name=@"yijiDtInfo", DataFormat = DataFormat.Default)]

        public YijiPointDetailInfo yijiDtInfo
        {
            get => _yijiDtInfo;
            set => _yijiDtInfo = value;
        }
    }
}
