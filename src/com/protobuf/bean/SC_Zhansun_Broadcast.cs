/*
 * Broadcast message keyed by a required long isLandId, with an optional long teamId and two
 * repeated lists of ZhansunFeichuanInfo, delete and update. The lists are separate fields, 3 and
 * 4, so the list an entry lands in is the only thing that records which group it was sent in. An
 * empty list writes nothing.
 */
namespace com.protobuf.bean {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SC_Zhansun_Broadcast")]
  public partial class SC_Zhansun_Broadcast : global::ProtoBuf.IExtensible {
    
    private long _isLandId;
    /// <summary>
    /// A teamId of 0 is omitted and reads back as 0.
    /// </summary>
    private long _teamId;
    /// <summary>
    /// Both lists are created with the object and have no setter, so readers can loop over them
    /// without a null check, and entries stay in wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ZhansunFeichuanInfo> _delete = new global::System.Collections.Generic.List<ZhansunFeichuanInfo>();
    
    private readonly global::System.Collections.Generic.List<ZhansunFeichuanInfo> _update = new global::System.Collections.Generic.List<ZhansunFeichuanInfo>();
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isLandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long isLandId
    {
      get { return _isLandId; }
      set { _isLandId = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(long))]
    public long teamId
    {
      get { return _teamId; }
      set { _teamId = value; }
    }

    [global::ProtoBuf.ProtoMember(3, Name=@"delete", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ZhansunFeichuanInfo> delete
    {
      get { return _delete; }
    }

    [global::ProtoBuf.ProtoMember(4, Name=@"update", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ZhansunFeichuanInfo> update
    {
      get { return _update; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
