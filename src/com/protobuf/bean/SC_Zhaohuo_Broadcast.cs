/*
 * Server broadcast carrying an int coordinate pair and a long zhaohuoEndTime, all three required
 * and varint-encoded.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [global::System.Serializable, ProtoContract(Name = @"SC_Zhaohuo_Broadcast")]
    public class SC_Zhaohuo_Broadcast : IExtensible
    {
        private int _x;
        private int _y;
        private long _zhaohuoEndTime;
        private IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Reflection.Obfuscation(Exclude=true, Feature="renaming-")]
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [ProtoMember(1, IsRequired = true, Name=@"x", DataFormat = DataFormat.TwosComplement)]

        public int x
        {
            get => _x;
            set => _x = value;
        }
        [ProtoMember(2, IsRequired = true, Name=@"y", DataFormat = DataFormat.TwosComplement)]

        public int y
        {
            get => _y;
            set => _y = value;
        }
        /// <summary>
        /// Required here, so 0 is still sent. In IslandPointInfo the same name is optional and 0 is
        /// left off the wire, so a reader there sees 0 whether or not the sender wrote it.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name=@"zhaohuoEndTime", DataFormat = DataFormat.TwosComplement)]

        public long zhaohuoEndTime
        {
            get => _zhaohuoEndTime;
            set => _zhaohuoEndTime = value;
        }
    }

}
