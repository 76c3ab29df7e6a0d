/*
 * Opens compiled HTML help for a topic of the HelpTopics enum through one shared instance.
 * Initialize creates that instance once from a parent control, a folder and a culture, and
 * Singleton stays null until then. Each ShowHelp first picks the help file from the culture's
 * two-letter prefix, falling back to the EN file when that file is missing. When the file name has
 * changed, it rebuilds the topic table from the HelpTopicAttribute marks on the enum's fields. It
 * then opens the topic's page with the file prefix stripped off.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace QuateTo.Controls {
    public class HelpProvider {
        private const string Const_HelpFileNameFormat = "Repository_{0}.chm";
        private static HelpProvider m_HelpProvider;

        private Control m_Parent;
        private const string Const_RegistryPath = @"Software\TORVODEX AG\DecisionWare Common Object Store Administration";
        private string m_strHelpFileName = string.Empty;
        private string m_strHelpFileFullName = string.Empty;
        private Hashtable m_hshTopics = new Hashtable();
        private string m_StoredUICulture = string.Empty;
        private string m_RootFolder = string.Empty;

        private HelpProvider(Control oParent, string sRootFolder, string sCulture) {
            m_Parent = oParent;
            m_RootFolder = sRootFolder;
            m_StoredUICulture = sCulture;

        }

        static HelpProvider() {
        }

        public static HelpProvider Singleton {
            get {
                return m_HelpProvider;
            }
        }
        /// <summary>
        /// Each read copies the full path into newly allocated COM task memory; the caller owns the
        /// pointer and has to free it with Marshal.FreeCoTaskMem.
        /// </summary>
        public IntPtr HelpFilePath {
            get {
                return Marshal.StringToCoTaskMemUni( m_strHelpFileFullName );
            }
        }
        private void InitFile() {
            string strFileName = String.Format( Const_HelpFileNameFormat, CurrentMainStoredUICulture );

            // Work is done only when the name differs from the last one. Example: culture "de-DE"
            // gives Repository_de.chm; if that file is absent, the name becomes Repository_EN.chm,
            // so on the next call "de" and "EN" differ again and the check, the fallback and the
            // table rebuild all repeat.
            if( m_strHelpFileName != strFileName ) {
                m_strHelpFileName = strFileName;
                m_strHelpFileFullName = m_RootFolder + Path.DirectorySeparatorChar + m_strHelpFileName;
                if( !File.Exists( m_strHelpFileFullName ) ) {
                    m_strHelpFileName = String.Format( Const_HelpFileNameFormat, "EN" );
                    m_strHelpFileFullName = m_RootFolder + Path.DirectorySeparatorChar + m_strHelpFileName;
                }
                InitializeTopicEntries();
            }
        }

        private string CurrentMainStoredUICulture {
            get {
                string strCurrentUICulture = m_StoredUICulture;
                // Only the first two characters count, so a stored "fr-CA" yields "fr". An empty
                // stored value defers to the thread's UI culture, whose name must also have at
                // least two characters or Substring throws.
                if( strCurrentUICulture.Length > 0 ) {
                    return strCurrentUICulture.Substring( 0, 2 );
                } else {
                    return Thread.CurrentThread.CurrentUICulture.Name.Substring( 0, 2 );
                }
            }
        }

        private string CreateTopicEntry( HelpTopicAttribute helpTopicAttribute ) {
            return m_strHelpFileName + "::" + helpTopicAttribute.HtmlPageName;
        }
        private string GetTopicEntry( HelpTopics helpTopic ) {
            return m_hshTopics[helpTopic.ToString()] as string;
        }

        private void InitializeTopicEntries() {
            m_hshTopics.Clear();
            // Keys are field names, which match the enum's ToString used in GetTopicEntry; fields
            // without the attribute get no entry, so looking them up yields null.
            foreach( FieldInfo fi in typeof( HelpTopics ).GetFields() ) {
                object[] attrs = fi.GetCustomAttributes( typeof( HelpTopicAttribute ), false );
                if( attrs.Length > 0 ) {
                    m_hshTopics.Add( fi.Name, CreateTopicEntry( attrs[0] as HelpTopicAttribute ) );
                }
            }
        }

        public static void Initialize( Control oParent, string sRootFolder, string sCulture ) {
            // Later calls keep the first instance and ignore their arguments.
            if( Singleton != null ) {
                return;
            }
            m_HelpProvider = new HelpProvider( oParent, sRootFolder, sCulture );
        }

        public void ShowHelp( HelpTopics helpTopic ) {
            try {
                InitFile();
                string strTopicEntry = GetSmallTopicEntry( helpTopic );
                // Any exception, including one from a topic with no table entry, is caught here,
                // so the request then shows nothing.
                Help.ShowHelp( m_Parent, m_strHelpFileFullName, strTopicEntry );
            } catch( Exception ) {
            }
        }

        private string GetSmallTopicEntry( HelpTopics helpTopic ) {
            string sTopicEntry = GetTopicEntry( helpTopic );
            string sHelpTopicEntryFragment = m_strHelpFileName + "::";
            // Entries are stored as "file::page"; cutting off the length of the current file name
            // plus "::" leaves only the page, e.g. "Repository_EN.chm::start.htm" gives
            // "start.htm". A topic without an entry is null here, and this call throws.
            sTopicEntry = sTopicEntry.Substring( sHelpTopicEntryFragment.Length );
            return sTopicEntry;
        }
    }

}

namespace QuateTo.Controls {
    /// <summary>
    /// Identifiziert eine statische Membervariable einer Klasse, die ein
    /// Hilfethema darstellt. Die Membervariable repräsentiert einen konstanten
    /// String, der den Namen der zugehörigen HTML-Seite darstellt.
    /// </summary>
    [AttributeUsage( AttributeTargets.Field )]
public class HelpTopicAttribute : Attribute {
        private string m_strHtmlPageName;

        public HelpTopicAttribute( string htmlPageName ) {
            m_strHtmlPageName = htmlPageName;
        }

        public string HtmlPageName {
            get {
                return m_strHtmlPageName;
            }
        }
    }    
}
