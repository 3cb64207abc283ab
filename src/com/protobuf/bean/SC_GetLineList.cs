/*
 * Reply holding a repeated field of LineInfo messages under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
    [global::System.Serializable, ProtoContract(Name = @"SC_GetLineList")]
    public class SC_GetLineList : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// The list is created once and exposed only through a getter. protobuf-net adds decoded
        /// items to this existing list, and an empty list writes nothing, so an empty reply encodes
        /// to zero bytes.
        /// </summary>
        private readonly List<LineInfo> _info = new List<LineInfo>();

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Reflection.Obfuscation(Exclude=true, Feature="renaming-")]
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        [ProtoMember(1, Name = @"info", DataFormat = DataFormat.Default)]
        public List<LineInfo> info { get => _info; }
    }
}
