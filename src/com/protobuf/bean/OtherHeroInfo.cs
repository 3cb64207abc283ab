/*
 * Protobuf-net message of three required ints, id, pinzhi and level at tags 1 to 3, and the type
 * of OtherRoleInfo's optional tag-9 field.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [Serializable, ProtoContract(Name = @"OtherHeroInfo")]
    public class OtherHeroInfo : IExtensible
    {

        private int _id;

        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _pinzhi;

        /// <summary>
        /// Each int is written as a varint even when 0; a value of 5 takes one byte after its tag,
        /// and 200 takes two.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"pinzhi", DataFormat = DataFormat.TwosComplement)]
        public int pinzhi
        {
            get { return _pinzhi; }
            set { _pinzhi = value; }
        }

        private int _level;

        [ProtoMember(3, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
