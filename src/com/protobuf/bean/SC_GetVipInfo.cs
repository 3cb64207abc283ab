/*
 * Holds required exp, loginExp and addExpTime values plus two repeated int lists, freeGift and
 * payGift, as one protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_GetVipInfo")]
  public class SC_GetVipInfo : IExtensible
  {
    /// <summary>
    /// The three scalars are required and always written, even when 0.
    /// </summary>
    private int _exp;
    private int _loginExp;
    private long _addExpTime;
    private readonly List<int> _freeGift = new List<int>();
    private readonly List<int> _payGift = new List<int>();
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"exp")]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"loginExp")]
    public int loginExp
    {
      get { return _loginExp; }
      set { _loginExp = value; }
    }
    /// <summary>
    /// A 64-bit field; with TwosComplement a value such as 1,000,000 takes three varint bytes.
    /// </summary>
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"addExpTime")]
    public long addExpTime
    {
      get { return _addExpTime; }
      set { _addExpTime = value; }
    }
    /// <summary>
    /// No packing is requested, so each int is written as its own tag and varint; the list is never
    /// null, and decoding appends to it.
    /// </summary>
    [ProtoMember(4, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"freeGift")]
    public List<int> freeGift
    {
      get { return _freeGift; }
    }
    [ProtoMember(5, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"payGift")]
    public List<int> payGift
    {
      get { return _payGift; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
