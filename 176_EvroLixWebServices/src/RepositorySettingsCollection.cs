using System.Web.Services;
using System.ServiceModel;
using System.Security.Principal;
using System.Web.Configuration;
using System.Web;
using System.Web.Security;
using AlnoLix.Tools;
using AlnoLix.Tree;
using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;
using AlnoLix.LogAPI;
using QuateTo.Tools;
using EvroLix.InteropWebHost;

namespace EvroLix.WebServices
{
  /// <summary>
  /// Caches the repository settings per repository.
  /// </summary>
  public class RepositorySettingsCollection
  {
    #region Private Fields

    /// <summary>
    /// The lock on this instance guards every access, because Hashtable allows only one writer at a
    /// time.
    /// </summary>
    private System.Collections.Hashtable m_refHashtable = new System.Collections.Hashtable();

    private const string Const_RepositorySettingsFileNameFormat = "{0}_RepositorySettings.xml";

    #endregion

    #region Default Constructor

    /// <summary>
    /// Perform Default Initializations
    /// </summary>
    public RepositorySettingsCollection()
    {

    }
    #endregion

    /// <summary>
    /// Returns the Repository Settings.
    /// If it is in a cache, returns it from there,
    /// else loads it up from the xml sent as a parameter
    /// </summary>
    /// <param name="repositoryName">The repository to load the settings for</param>
    /// <param name="xml">The xml for the repository</param>
    /// <returns></returns>
    public RepositorySettings GetRepositorySettings(string repositoryName, string xml)
    {
      // Check and add must happen under one lock, otherwise two requests for the same new
      // repository would both miss and the second Add would throw on the duplicate key.
      lock (this)
      {
        // Once cached, the settings stay fixed: the xml passed on later calls is ignored, so
        // changed settings need a new collection instance.
        if (m_refHashtable.ContainsKey(repositoryName))
        {
          RepositorySettings settings = m_refHashtable[repositoryName] as RepositorySettings;

          return settings; 
        }
        else
        {
          RepositorySettings settings = new RepositorySettings();
          // Settings are loaded before they are cached, so a failed load leaves nothing in the
          // cache and the next call tries again.
          settings.LoadSettings(xml);

          m_refHashtable.Add(repositoryName, settings);

          return settings;
        }
      }
    }
  }
}
