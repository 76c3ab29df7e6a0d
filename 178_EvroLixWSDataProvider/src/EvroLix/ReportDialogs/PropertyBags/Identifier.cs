/*
 * Holds a report's unique ID and display name as a plain settable pair.
 */
namespace EvroLix.ReportDialogs.PropertyBags
{
  public class Identifier
  {
    /// <summary>
    /// Both start as empty strings, so a parameterless Identifier has no null values; the other
    /// constructor stores its arguments as given.
    /// </summary>
    private string m_strUniqueIdentifier = string.Empty;
    private string m_strDisplayName = string.Empty;

    public Identifier()
    {
    }

    public Identifier(string id, string displayName)
    {
      m_strUniqueIdentifier = id;
      m_strDisplayName = displayName;
    }

    public string ID
    {
      get { return m_strUniqueIdentifier; }
      set { m_strUniqueIdentifier = value; }
    }

    public string DisplayName
    {
      get { return m_strDisplayName; }
      set { m_strDisplayName = value; }
    }

  }
}
