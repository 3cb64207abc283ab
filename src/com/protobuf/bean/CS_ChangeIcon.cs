/*
 * Single-field request: the icon number travels under tag 1 as a required varint, so an icon of 0
 * is still written explicitly.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_ChangeIcon")]
  public class CS_ChangeIcon : IExtensible
  {
    private int _icon;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"icon")]
    public int icon
    {
      get { return _icon; }
      set { _icon = value; }
    }

    /// <summary>
    /// Preserves unknown tags from the peer.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
