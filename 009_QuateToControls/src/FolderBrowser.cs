/*
 * Opens a folder picker from the Windows Forms design-time editors and returns the chosen path.
 * Deriving from FolderNameEditor lets the code name that editor's protected nested FolderBrowser
 * dialog and its enums. The private constructor means ShowFolders is the only way in. ShowFolders
 * creates one dialog the first time it runs and keeps it in a static field. On each call it copies
 * the title, start folder and style onto that dialog from the wrapper's own enums, shows it
 * modally, and returns the path on OK or null otherwise.
 */
using System.Windows.Forms;

namespace QuateTo.Controls
{
    public class FolderBrowser : System.Windows.Forms.Design.FolderNameEditor
    {
        /// <summary>
        /// Private, so the class is used only through its static ShowFolders method.
        /// </summary>
        private FolderBrowser()
        {
        }

		/// <summary>
		/// Open folder browser dialog. Return null if dialog canceled.
		/// </summary>
        public static string ShowFolders(string title, BrowserFolders browserFolder, BrowserStyles browserStyles)
        {
            // create dialog
            if (m_refDialog == null)
            {
                // Created once on first use and reused on every later call, so settings from an
                // earlier call stay on it until they are overwritten.
                m_refDialog = new System.Windows.Forms.Design.FolderNameEditor.FolderBrowser();
            }
            // The title is shown as the dialog's description text above the folder tree.
            m_refDialog.Description = title;
            // Each listed BrowserFolders value maps to the FolderBrowserFolder of the same name. A
            // value not listed here leaves StartLocation as the previous call set it, or as the
            // new dialog starts on the first call.
            switch (browserFolder)
            {
                case BrowserFolders.Desktop:
                    m_refDialog.StartLocation = System.Windows.Forms.Design.FolderNameEditor.FolderBrowserFolder.Desktop;
                    break;
                case BrowserFolders.Favorites:
                    m_refDialog.StartLocation = System.Windows.Forms.Design.FolderNameEditor.FolderBrowserFolder.Favorites;
                    break;
                case BrowserFolders.MyComputer:
                    m_refDialog.StartLocation = System.Windows.Forms.Design.FolderNameEditor.FolderBrowserFolder.MyComputer;
                    break;
                case BrowserFolders.MyDocuments:
                    m_refDialog.StartLocation = System.Windows.Forms.Design.FolderNameEditor.FolderBrowserFolder.MyDocuments;
                    break;
                case BrowserFolders.MyPictures:
                    m_refDialog.StartLocation = System.Windows.Forms.Design.FolderNameEditor.FolderBrowserFolder.MyPictures;
                    break;
                case BrowserFolders.NetAndDialUpConnections:
                    m_refDialog.StartLocation = System.Windows.Forms.Design.FolderNameEditor.FolderBrowserFolder.NetAndDialUpConnections;
                    break;
                case BrowserFolders.NetworkNeighborhood:
                    m_refDialog.StartLocation = System.Windows.Forms.Design.FolderNameEditor.FolderBrowserFolder.NetworkNeighborhood;
                    break;
                case BrowserFolders.Printers:
                    m_refDialog.StartLocation = System.Windows.Forms.Design.FolderNameEditor.FolderBrowserFolder.Printers;
                    break;
                case BrowserFolders.Recent:
                    m_refDialog.StartLocation = System.Windows.Forms.Design.FolderNameEditor.FolderBrowserFolder.Recent;
                    break;
                case BrowserFolders.SendTo:
                    m_refDialog.StartLocation = System.Windows.Forms.Design.FolderNameEditor.FolderBrowserFolder.SendTo;
                    break;
                case BrowserFolders.StartMenu:
                    m_refDialog.StartLocation = System.Windows.Forms.Design.FolderNameEditor.FolderBrowserFolder.StartMenu;
                    break;
                case BrowserFolders.Templates:
                    m_refDialog.StartLocation = System.Windows.Forms.Design.FolderNameEditor.FolderBrowserFolder.Templates;
                    break;
            }
            // Style is set only on an exact match with one listed value. Any other value,
            // including a combination if the enum allows one, leaves the previous Style in place.
            switch (browserStyles)
            {
                case BrowserStyles.BrowseForComputer:
                    m_refDialog.Style = System.Windows.Forms.Design.FolderNameEditor.FolderBrowserStyles.BrowseForComputer;
                    break;
                case BrowserStyles.BrowseForEverything:
                    m_refDialog.Style = System.Windows.Forms.Design.FolderNameEditor.FolderBrowserStyles.BrowseForEverything;
                    break;
                case BrowserStyles.BrowseForPrinter:
                    m_refDialog.Style = System.Windows.Forms.Design.FolderNameEditor.FolderBrowserStyles.BrowseForPrinter;
                    break;
                case BrowserStyles.RestrictToDomain:
                    m_refDialog.Style = System.Windows.Forms.Design.FolderNameEditor.FolderBrowserStyles.RestrictToDomain;
                    break;
                case BrowserStyles.RestrictToFilesystem:
                    m_refDialog.Style = System.Windows.Forms.Design.FolderNameEditor.FolderBrowserStyles.RestrictToFilesystem;
                    break;
                case BrowserStyles.RestrictToSubfolders:
                    m_refDialog.Style = System.Windows.Forms.Design.FolderNameEditor.FolderBrowserStyles.RestrictToSubfolders;
                    break;
                case BrowserStyles.ShowTextBox:
                    m_refDialog.Style = System.Windows.Forms.Design.FolderNameEditor.FolderBrowserStyles.ShowTextBox;
                    break;
            }

            // show dialog
            if (m_refDialog.ShowDialog() == DialogResult.OK)
            {
                // DirectoryPath holds the folder the user picked in the dialog.
                return m_refDialog.DirectoryPath;
            }

            // Cancel, or any result other than OK, gives null, so callers must check for null
            // before using the path.
            return null;
		}

		#region Variables

        /// <summary>
        /// Shared by all callers in the process; ShowFolders assigns it lazily and never clears it.
        /// </summary>
        private static System.Windows.Forms.Design.FolderNameEditor.FolderBrowser m_refDialog = null;

		#endregion Variables
	}
}
