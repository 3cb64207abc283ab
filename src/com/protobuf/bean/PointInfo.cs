/*
 * Declares the protobuf-net message for one map point. It has a required x, y and 64-bit id, an
 * optional templateId, and three optional nested messages in fields 5 to 7. Optional members are
 * skipped on write when they equal their default of zero or null, and keep that default when
 * absent on read. SC_GetMapPointList, SC_GetSimpleMapPointList and SC_GetSimpleMapPoint carry
 * these points.
 */
namespace com.protobuf.bean
{

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PointInfo")]
  public class PointInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// templateId is field 1 yet optional, so a zero template id is never sent and can't be told
    /// apart from a missing one.
    /// </summary>
    private int _templateId = default(int);
    private int _x;
    private int _y;
    private long _id;
    /// <summary>
    /// Each of the three nested members may be null on its own; nothing in this class requires
    /// exactly one of them to be set.
    /// </summary>
    private IslandPointInfo _islandId;
    private ResourcePointInfo _resource;
    private YijiPointInfo _yiji;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int templateId
    {
      get { return _templateId; }
      set { _templateId = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int x
    {
      get { return _x; }
      set { _x = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int y
    {
      get { return _y; }
      set { _y = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long id
    {
      get { return _id; }
      set { _id = value; }
    }

    /// <summary>
    /// The member named islandId holds an IslandPointInfo message, not a numeric id.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"islandId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public IslandPointInfo islandId
    {
      get { return _islandId; }
      set { _islandId = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"resource", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ResourcePointInfo resource
    {
      get { return _resource; }
      set { _resource = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"yiji", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public YijiPointInfo yiji
    {
      get { return _yiji; }
      set { _yiji = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}
