/*
 * Holds the To, Cc and Bcc email recipients and a directory. The constructor sets them once, and
 * read-only properties expose them.
 */
namespace EvroLix.Panes.ReportBookExecution
{
  internal class BurstingInfo
  {
    string emailTo;
    string emailCc;
    string emailBcc;
    string directory;

    /// <summary>
    /// Values are stored as given, with no checks for null or empty.
    /// </summary>
    public BurstingInfo(string emailTo, string emailCc, string emailBcc, string directory)
    {
      this.emailTo = emailTo;
      this.emailCc = emailCc;
      this.emailBcc = emailBcc;
      this.directory = directory;
    }

    public string EmailTo
    {
      get { return this.emailTo; }
    }

    public string EmailCc
    {
      get { return this.emailCc; }
    }

    public string EmailBcc
    {
      get { return this.emailBcc; }
    }

    public string Directory
    {
      get { return this.directory; }
    }
  }
}
