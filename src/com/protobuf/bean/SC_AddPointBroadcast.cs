/*
 * Server message wrapping one PointInfo in required tag 1, encoded as a length-delimited nested
 * message. The field starts null, and a reader that gets no tag 1 leaves info null, so code
 * reading info has to allow for that.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [global::System.Serializable, ProtoContract(Name = @"SC_AddPointBroadcast")]
    public class SC_AddPointBroadcast : IExtensible
    {
        private PointInfo _info = null;
        private IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Reflection.Obfuscation(Exclude=true, Feature="renaming-")]
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [ProtoMember(1, IsRequired = true, Name=@"info", DataFormat = DataFormat.Default)]

        public PointInfo info
        {
            get => _info;
            set => _info = value;
        }
    }
}
