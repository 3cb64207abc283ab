/*
 * Request message with five required numeric fields, serialized by protobuf-net under the contract
 * name shown. Each public property reads and writes its backing field directly, so no checks run
 * on the values before they go onto the wire.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [global::System.Serializable, ProtoContract(Name = @"CS_Depart")]
    public class CS_Depart : IExtensible
    {
        private long _departIslandId;
        private long _teamId;
        private int _endX;
        private int _endY;
        private int _action;
        private IExtension extensionObject;

        /// <summary>
        /// Fields on the wire that this class has no member for are kept in extensionObject, which
        /// is created only when createIfMissing is true, so writing the message again carries them
        /// along.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Reflection.Obfuscation(Exclude=true, Feature="renaming-")]
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        /// <summary>
        /// IsRequired makes tag 1 be written even when the value is 0. TwosComplement means a plain
        /// varint, where a negative id takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"departIslandId", DataFormat = DataFormat.TwosComplement)]

        public long departIslandId
        {
            get => _departIslandId;
            set => _departIslandId = value;
        }
        [ProtoMember(2, IsRequired = true, Name=@"teamId", DataFormat = DataFormat.TwosComplement)]

        public long teamId
        {
            get => _teamId;
            set => _teamId = value;
        }
        [ProtoMember(3, IsRequired = true, Name=@"endX", DataFormat = DataFormat.TwosComplement)]

        public int endX
        {
            get => _endX;
            set => _endX = value;
        }
        [ProtoMember(4, IsRequired = true, Name=@"endY", DataFormat = DataFormat.TwosComplement)]

        public int endY
        {
            get => _endY;
            set => _endY = value;
        }
        /// <summary>
        /// action is tag 5 here but tag 7 in SC_Depart, so the two messages must be mapped by
        /// property, not by tag.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name=@"action", DataFormat = DataFormat.TwosComplement)]

        public int action
        {
            get => _action;
            set => _action = value;
        }
    }

}
