/*
 * Adds the current thread's managed id, in square brackets, to the front of each log message.
 */
namespace ZalneZa.Common.CommandLine.Logging.Internal.Decorators
{
  using System.Threading;

  internal class ThreadIdDecorator : MessageDecorator
  {
    public override string Id
    {
      get
      {
        return "ThreadId";
      }
    }

    public override Decoration Prepend()
    {
      // PadLeft(2) right-aligns the id to two characters, so thread 7 gives " 7" and single-digit
      // ids line up with two-digit ones.
      return new Decoration("[{0}] ", new object[] { Thread.CurrentThread.ManagedThreadId.ToString().PadLeft(2) });
    }
  }
}
