/*
 * Pairs a report Identifier with its RangeList for the report dialogs.
 */
namespace EvroLix.ReportDialogs.PropertyBags
{
  public class ReportSettings
  {
    /// <summary>
    /// By default Identifier is null and RangeCollection is a new empty RangeList; the two-argument
    /// constructor replaces both references with the ones passed in.
    /// </summary>
    private Identifier m_refIdentifier = null;
    private RangeList m_refRangeCollection = new RangeList();

    public ReportSettings()
    {
    }

    public ReportSettings(Identifier reportIdentifier, RangeList rangeCollection)
    {
      m_refIdentifier = reportIdentifier;
      m_refRangeCollection = rangeCollection;
    }

    public Identifier Identifier
    {
      get { return m_refIdentifier; }
      set { m_refIdentifier = value; }
    }

    public RangeList RangeCollection
    {
      get { return m_refRangeCollection; }
      set { m_refRangeCollection = value; }
    }

  }
}
