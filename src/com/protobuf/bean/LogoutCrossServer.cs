/*
 * Protobuf-net message carrying only a required long roleId at tag 1.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [Serializable, ProtoContract(Name = @"LogoutCrossServer")]
    public class LogoutCrossServer : IExtensible
    {

        private long _roleId;

        /// <summary>
        /// Being required, roleId is written even when 0, so a reader always finds the field on the
        /// wire instead of falling back to a default.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        public long roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
