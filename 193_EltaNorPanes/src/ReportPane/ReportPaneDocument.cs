/*
 * Backs the report pane's tree. It creates the pane's commands, finds tree nodes by the folder,
 * report or catalog they wrap so it can refresh or select them, and decides from permission flags
 * whether folders and reports may be deleted. Lookups all go through FindByInnerObject and return
 * false, rather than throwing, when no node wraps the object. The first child of RootNode holds
 * the report catalog, which Refresh and getRoot rely on. The application connection is kept in a
 * static field, so every instance shares it.
 */
using AlnoLix.ObjectModel;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Forms;
using EltaNor.ObjectModel;
using EltaNor.Panes.ReportPane.Nodes;
using EltaNor.Panes.Resources;
using EltaNor.ViewExecutor;
using Keys = System.Windows.Forms.Keys;
using EltaNor.Common;
using EltaNor.ObjectProperties;
using EltaNor.ObjectModel;
using EltaNor.FormulaEditor;
using EltaNor.Controls;
using QuateTo.Controls;
using QuateTo.Tools;
using ListControlsMessage = QuaneRaControls.Messages;
using AlnoLix;

namespace EltaNor.Panes.ReportPane
{
    
    internal sealed class ReportPaneDocument : PaneDocument<ReportPaneCommands>
    {
        /// <summary>
        /// Static, so a connection set through any document is seen by all documents until it is
        /// replaced.
        /// </summary>
        private static IApplicationConnection _connection;

        public ReportPaneDocument(ReportPane thePane)
            : base(thePane)
        { }

        public void Refresh()
        {
            // The cast throws InvalidCastException if the first root node's provider is not a
            // ReportCatalog; this reloads the catalog rather than a single node.
            ReportCatalog reportsRoot = (ReportCatalog)RootNode[0].Provider;
            reportsRoot.Reload();
        }

        public bool Refresh(IFolder folder)
        {
            // Null when no node in the tree wraps this folder; in that case nothing is refreshed
            // and false is returned.
            ITreeNode currentNode = FindByInnerObject(folder);

            if (currentNode == null)
                return false;

            currentNode.Refresh();

            return true;
        }

        public bool Select(IFolder folder)
        {
            // Same lookup as Refresh(IFolder); the three Select overloads differ only in the
            // object type they search for.
            ITreeNode currentNode = FindByInnerObject(folder);

            if (currentNode == null)
                return false;

            SelectNode(currentNode.ID, true, 0);

            return true;
        }

        public bool Select(IReport report)
        {
            ITreeNode currentNode = FindByInnerObject(report);

            if (currentNode == null)
                return false;

            SelectNode(currentNode.ID, true, 0);

            return true;
        }

        public bool Select(IReportCatalog catalog)
        {
            ITreeNode currentNode = FindByInnerObject(catalog);

            if (currentNode == null)
                return false;

            SelectNode(currentNode.ID, true, 0);

            return true;
        }

        public bool CanDelete(IFolder folder, IFolder root, bool fullCheck)
        {
            // Bit test on the permission flags: a folder without the Delete bit fails even if it
            // holds other rights.
            if ((folder.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Delete) != AlnoLix.ObjectModel.ObjectPermissionAccess.Delete)
                return false;

            // A folder with no parent is a top folder and can never be deleted.
            if (folder.Parent == null)
                return false;

            // With fullCheck the whole subtree is checked depth first, and the first child that
            // fails stops the walk; without it, only this folder's own rights matter.
            if (fullCheck == true)
            {
                foreach (IFolder childFolder in folder.Folders)
                {
                    if (CanDelete(childFolder, root, true) == false)
                        return false;
                }

                foreach (IReport childReport in folder.Reports)
                {
                    // A failing report posts its own error message, while folder failures add
                    // none, so the message shown comes from the first report that blocks the
                    // delete.
                    if (CanDelete(childReport, root) == false)
                        return false;
                }
            }

            return true;
        }

        public bool CanDelete(IReport report, IFolder root)
        {
            // Modify on the parent folder is checked before Delete on the report itself; each
            // failure posts an error naming the object and returns false.
            if ((report.Parent.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) != AlnoLix.ObjectModel.ObjectPermissionAccess.Modify)
            {
                Messages.Stack.Add(MessageLevel.Error, Strings.MB_Message_NoPermissionToModifyFolder, report.Parent.LocalizedName);
                return false;
            }
            
            if ((report.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Delete) != AlnoLix.ObjectModel.ObjectPermissionAccess.Delete)
            {
                Messages.Stack.Add(MessageLevel.Error, Strings.MB_Message_NoPermissionForDeletingReport, report.LocalizedName);
                return false;
            }

            return true;
        }

        public bool AreCompatible(IFolder source, IFolder target)
        {
            return false;
        }

        public bool AreCompatible(IReport source, IFolder target)
        {
            return false;
        }

        #region PaneDocument members

        protected override void CreateCommands(ICommandCreator<ReportPaneCommands> creator)
        {
            // Rebinds the list control's logged-on message as a command with the same text,
            // tooltip and icon as NewFormulaReport, and gives it Ctrl+N.
            creator.ModifyCommand((ListViewCommands)ListControlsMessage.MILoggedOn,
                Strings.MI_RP_Folder_NewExcelReport, Strings.TI_RP_Folder_NewExcelReport, Images.Reports,
                Keys.N | Keys.Control);

            creator.AddCommand(ReportPaneCommands.LogOff, Strings.MI_Project_Logout, Strings.TI_Project_Logout, Images.LoggedOut);
            creator.AddCommand(ReportPaneCommands.LogIn, Strings.MI_Project_Login, Strings.TI_Project_Login, Images.LoggedIn);
            creator.AddCommand(ReportPaneCommands.LogInWithOptions, Strings.MI_Project_LoginWithOptions, Strings.TI_Project_LoginWithOptions, Images.LoginOptions);
            creator.AddCommand(ReportPaneCommands.New, Strings.MI_New);

            creator.AddCommand(ReportPaneCommands.NewFolder, Strings.MI_NewFolder, Strings.TI_NewFolder, Images.Folder);
            creator.AddCommand(ReportPaneCommands.NewFormulaReport, Strings.MI_RP_Folder_NewExcelReport,
                Strings.TI_RP_Folder_NewExcelReport, Images.Reports );

            creator.AddCommand(ReportPaneCommands.Open, Strings.MI_Open, Strings.TI_Open, Images.OpenReport);
            creator.AddCommand(ReportPaneCommands.Save, Strings.MI_Save, Strings.TI_Save, Images.SaveReport);
            
            creator.AddCommand(ReportPaneCommands.Export, Strings.MI_Export);
            creator.AddCommand(ReportPaneCommands.Import, Strings.MI_Import);
            creator.AddCommand(ReportPaneCommands.Rename, Strings.MI_Rename);
            creator.AddCommand(ReportPaneCommands.Delete, Strings.MI_Delete, Images.DeleteObject, Keys.Delete);
            creator.AddCommand(ReportPaneCommands.ManagePermissions, Strings.MI_ManagePermissions);
            creator.AddCommand(ReportPaneCommands.Properties, Strings.MI_Properties, Strings.TI_Properties, Images.Properties);
            creator.AddCommand(ReportPaneCommands.Refresh, Strings.MI_Refresh, Strings.TI_Refresh, Images.Refresh);
        }

        protected override void RegisterToolbarCommands(ICommandRegistrator<ReportPaneCommands> register)
        {
            
            // Only the edit-title command is put on the toolbar here.
            register.AddItem((ListViewCommands)ListControlsMessage.MIEditTitle);
        }

        protected override bool UpdateCommand(ListViewCommands command)
        {
            // Answers true only for the edit-title command registered above; every other list
            // command gets false.
            switch (command)
            {
                case (ListViewCommands)ListControlsMessage.MIEditTitle:
                    return true;
                default:
                    return false;
            }
        }

        #endregion

        public override void OnHelp()
        {
            ApplicationContext.ApplicationHelp.Open(HelpIDs.LP_ReportCatalog);
        }

        public IApplicationContext ApplicationContext
        {
            get
            {
                // Direct cast, so this throws if the pane is not a ReportPane, whereas the
                // ReportPane property below uses as and yields null.
                return ((ReportPane)pane).ApplicationContext;
            }

        }

        #region propties
        
        public ReportPane ReportPane
        {
            get { return pane as ReportPane; }
        }

        public IApplicationConnection ApplicationConnection
        {
            get { return _connection; }
            set { _connection = value; }
        }
        #endregion
        /// <summary>
        /// metoda pro ziskani root nody
        /// </summary>
        /// <returns></returns>
        public INode getRoot()
        {
            // Same node whose provider Refresh() casts to ReportCatalog.
            return RootNode[0];
        }
    }
}
