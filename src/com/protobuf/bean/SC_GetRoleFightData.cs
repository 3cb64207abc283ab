/*
 * Reply message that carries a list of RoleFightDataInfo pairs as repeated field 1, in the same
 * shape as SC_RoleFightData_Changed_Broadcast.
 */
namespace com.protobuf.bean {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SC_GetRoleFightData")]
  public partial class SC_GetRoleFightData : global::ProtoBuf.IExtensible {
    
    /// <summary>
    /// Entries keep their wire order, and nothing here merges duplicates, so two entries with the
    /// same type both appear in the list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<RoleFightDataInfo> _info = new global::System.Collections.Generic.List<RoleFightDataInfo>();
    
    [global::ProtoBuf.ProtoMember(1, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RoleFightDataInfo> info
    {
      get { return _info; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
