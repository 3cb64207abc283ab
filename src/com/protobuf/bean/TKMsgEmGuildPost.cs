/*
 * Declares one compile-time int constant, which is inlined into callers when they build.
 */
namespace com.protobuf.bean
{
  public class TKMsgEmGuildPost
  {
    public const int LEADER = 1;
  }
}
