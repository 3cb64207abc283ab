/*
 * Protobuf-net message carrying only a required int errorCode at tag 1.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [Serializable, ProtoContract(Name = @"SC_ResetIslandInMap")]
    public class SC_ResetIslandInMap : IExtensible
    {
        private int _errorCode;

        /// <summary>
        /// Written even when 0, so an errorCode of 0 encodes as two bytes: the tag byte and a zero
        /// varint.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
