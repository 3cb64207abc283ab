/*
 * Declares the const msgok as 1, and callers copy the value at compile time.
 */
namespace com.protobuf.bean
{
  public class TKMsgErrorCL
  {
    public const int msgok = 1;
  }
}
