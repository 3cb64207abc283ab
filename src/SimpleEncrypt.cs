/*
 * Symmetric byte transform keyed by two concatenated strings; Initial must run before encode or
 * decode.
 */
using System.Text;

public class SimpleEncrypt
{
  private byte[] key;

  public void Initial(string key1, string key2)
  {
    key = Encoding.UTF8.GetBytes(key1 + key2);
  }

  public byte[] encode(byte[] data)
  {
    byte[] numArray = new byte[data.Length];
    for (int index = 0; index < data.Length; ++index)
      numArray[index] = (byte) ((int) data[index] ^ (int) key[index % key.Length] ^ index);
    return numArray;
  }

  public byte[] decode(byte[] data)
  {
    return encode(data);
  }
}
