/*
 * Contract holding one repeated field: a getter-only, never-null list of ItemInfo at tag 1. An
 * empty bag serializes to zero bytes, and reading appends each entry to the list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetBagInfo")]
  public class SC_GetBagInfo : IExtensible
  {
    private readonly List<ItemInfo> _info = new List<ItemInfo>();
    [ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info")]
    public List<ItemInfo> info
    {
      get { return _info; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
