namespace ZalneZa.Common.ConsoleTools.Jobs
{
  using System.Collections.Generic;
  using ZalneZa.Common.CommandLine;

  /// <summary>
  /// This is an internal job implementation that does nothing on execution.
  /// Use it to return a <see cref="IJob"/> in factory methods.
  /// </summary>
  internal abstract class JobContract : Job
  {
    protected override IEnumerable<ArgId> MandatoryArgs
    {
      get
      {
        // Returning null declares that no argument is mandatory for this job.
        return null;
      }
    }

    /// <summary>
    /// Does nothing.
    /// </summary>
    protected override void DoExecute()
    {
    }
  }
}
