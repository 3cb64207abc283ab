/*
 * Contract carrying three repeated lists of ItemInfo: insert at tag 1, update at tag 2 and delete
 * at tag 3. All three are getter-only, never null, and write nothing when empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_ItemUpdate_Broadcast")]
  public class SC_ItemUpdate_Broadcast : IExtensible
  {
    /// <summary>
    /// Each list is filled by appending during deserialization. Reading into an instance that
    /// already holds items keeps the old entries ahead of the new ones.
    /// </summary>
    private readonly List<ItemInfo> _insert = new List<ItemInfo>();
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"insert")]
    public List<ItemInfo> insert
    {
      get { return _insert; }
    }

    private readonly List<ItemInfo> _update = new List<ItemInfo>();
    [ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"update")]
    public List<ItemInfo> update
    {
      get { return _update; }
    }

    private readonly List<ItemInfo> _delete = new List<ItemInfo>();
    [ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"delete")]
    public List<ItemInfo> delete
    {
      get { return _delete; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
