namespace AlnoLix.Tools.Log
{
  using System.Collections;
  using AlnoLix.LogAPI;

  /// <summary>
  /// Cache for the output of log events to reduce worker threads to a minimum.
  /// </summary>
  /// <remarks>
  /// Active only for <see cref="LogDbTable">database tables</see>.
  /// </remarks>
  public class LogWorkerThreadCache
  {
    /// <summary>
    /// Log objects that have been collected but not yet written, with no duplicates.
    /// </summary>
    private ILogSink m_Sink;
    private ArrayList m_Array;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="iSink">Log sink, which the cache uses for writing the log data</param>
    public LogWorkerThreadCache(ILogSink iSink)
    {
      m_Sink = iSink;
      m_Array = new ArrayList();
    }

    /// <summary>
    /// Add log entries
    /// </summary>
    /// <param name="iObject">Log object</param>
    public void Add(ILogObject iObject)
    {
      // Contains uses Equals, so an object already queued is skipped. The check is a linear scan,
      // so each Add costs O(n).
      if (!m_Array.Contains(iObject))
        m_Array.Add(iObject);
    }

    /// <summary>
    /// Finally writes the log entries
    /// </summary>
    public void Write()
    {
      // Writes the whole batch in one call to the sink and does not empty it; call Clear
      // afterwards or the same entries are written again.
      m_Sink.Write((ILogObject[])m_Array.ToArray(typeof(ILogObject)));
    }

    /// <summary>
    /// Clears the log entries
    /// </summary>
    public void Clear()
    {
      m_Array.Clear();
    }
  }
}
