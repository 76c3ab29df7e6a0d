/*
 * A user control that puts a header label and a toolbar above a panel hosting a
 * uscManageDatabaseAliases editor. The constructor builds the layout and fills in the header text
 * and toolbar buttons, but the editor is only created when Initialize is called with a Reporting
 * object. Toolbar clicks are dispatched on the enum value stored in each button's Tag inside a
 * busy/ready bracket, and afterwards the Save button's state is resynced from the editor's
 * HasValuesChanged flag. Help from the toolbar, from F1 on this control, or from the inner
 * editor's help button all end up raising HelpClicked.
 */
#region Usings

using System;
using System.Windows.Forms;
using QuateTo.Controls;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tree;
#endregion


namespace AlnoLix.Controls
{
    public partial class uscManageDatabaseAliasesContainer : UserControl
    {
        #region Delegates

        /// <summary>
        /// Signature of HelpClicked, which ShowHelp raises with this container as sender and an
        /// empty EventArgs.
        /// </summary>
        public delegate void OnButtonHelp(object sender, EventArgs e);

        #endregion

        #region Enums

        /// <summary>
        /// Each toolbar button's Tag holds one of these values, and tbarMain_ButtonClick casts the
        /// Tag back to this enum to pick the action.
        /// </summary>
        private enum ToolbarButtonAction
        {
            Save,
            Import,
            Export,
            Refresh,
            Help
        }

        #endregion
     
        #region Fields

        private string m_Title = String.Empty;

        /// <summary>
        /// Kept as a field, unlike the other buttons, because its Enabled state is changed later
        /// whenever the editor's modified status changes.
        /// </summary>
        private ToolBarButton m_SaveButton;

        private Reporting m_Reporting;
        /// <summary>
        /// Null until Initialize runs; the Save and Refresh branches check for null before using
        /// it.
        /// </summary>
        private uscManageDatabaseAliases m_ManageDatabaseAliases;

        #endregion
        #region Constructors

        public uscManageDatabaseAliasesContainer()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it sets properties on lblHeader and
            // tbarMain, which are created there.
            InitializeControls();
        }


        #endregion

        #region Properties

        /// <summary>
        /// Used as the caption of the critical message box shown when a toolbar action throws.
        /// </summary>
        public String Title
        {
            get
            {
                return m_Title;
            }

            set
            {
                m_Title = value;
            }
        }

        /// <summary>
        /// The editor receives this value only when Initialize creates it, so assigning a new
        /// object afterwards does not reach an editor that already exists.
        /// </summary>
        public Reporting Reporting
        {
            get
            {
                return m_Reporting;
            }

            set
            {
                m_Reporting = value;
            }
        }

        #endregion

        #region Methods

        private void InitializeControls()
        {
            lblHeader.Text = StringResource.Singleton.GetString("ManageDBAlias_Header");

            InitializeToolbar();
        }


        private void InitializeToolbar()
        {
            // The ImageIndex values set below index into this shared image list.
            tbarMain.ImageList = ImageManager.Singleton.ImageList;
            tbarMain.AutoSize = true;

            m_SaveButton = new ToolBarButton();
            m_SaveButton.ImageIndex = (int) Images.Save;
            m_SaveButton.ToolTipText = StringResource.Singleton.GetString("Tip_Save");
            m_SaveButton.Tag = ToolbarButtonAction.Save;
            // Starts disabled; it is enabled only once the editor reports changed values.
            m_SaveButton.Enabled = false;

            ToolBarButton btnImport = new ToolBarButton();
            btnImport.ImageIndex = (int)Images.Import;
            btnImport.ToolTipText = StringResource.Singleton.GetString("Tip_Import");
            btnImport.Tag = ToolbarButtonAction.Import;

            ToolBarButton btnExport = new ToolBarButton();
            btnExport.ImageIndex = (int)Images.Export;
            btnExport.ToolTipText = StringResource.Singleton.GetString("Tip_Export");
            btnExport.Tag = ToolbarButtonAction.Export;

            ToolBarButton btnRefresh = new ToolBarButton();
            btnRefresh.ImageIndex = (int)Images.Refresh;
            btnRefresh.ToolTipText = StringResource.Singleton.GetString("Cap_Refresh");
            btnRefresh.Tag = ToolbarButtonAction.Refresh;

            ToolBarButton btnHelp = new ToolBarButton();
            btnHelp.ImageIndex = (int)Images.HelpSmall;
            btnHelp.ToolTipText = StringResource.Singleton.GetString("Cap_Help");
            btnHelp.Tag = ToolbarButtonAction.Help;

            ToolBarButton btnSeparator1 = new ToolBarButton();
            btnSeparator1.Style = ToolBarButtonStyle.Separator;

            ToolBarButton btnSeparator2 = new ToolBarButton();
            btnSeparator2.Style = ToolBarButtonStyle.Separator;



            // The order of these Add calls is the on-screen order: Save, separator, Import,
            // Export, separator, Refresh, Help.
            tbarMain.Buttons.Add(m_SaveButton);
            tbarMain.Buttons.Add(btnSeparator1);
            tbarMain.Buttons.Add(btnImport);
            tbarMain.Buttons.Add(btnExport);
            tbarMain.Buttons.Add(btnSeparator2);
            tbarMain.Buttons.Add(btnRefresh);
            tbarMain.Buttons.Add(btnHelp);
        }

        /// <summary>
        /// Creates the editor in Administration mode, subscribes to its events, populates it and
        /// docks it into pnlMain. Each call of Initialize runs this again, creating and adding
        /// another editor and subscribing the click handlers again.
        /// </summary>
        private void InitializeManageDatabaseAliases()
        {
            m_ManageDatabaseAliases = new uscManageDatabaseAliases(ManageDatabaseAliasesMode.Administration, Reporting, null);
            m_ManageDatabaseAliases.Dock = DockStyle.Fill;

            m_ManageDatabaseAliases.OnModifiedStatusChanged += new OnModifiedStatusChangedDelegate(m_ManageDatabaseAliases_OnModifiedStatusChanged);

            //Repaint this container when the aliases editor is invalidated
            m_ManageDatabaseAliases.Invalidated += new InvalidateEventHandler(m_ManageDatabaseAliases_Invalidated);

            //Repaint this container when the aliases editor gets the focus
            m_ManageDatabaseAliases.GotFocus += new EventHandler(m_ManageDatabaseAliases_GotFocus);

            m_ManageDatabaseAliases.HelpClicked += new uscManageDatabaseAliases.OnButtonHelp(uscManageDatabaseAliases_OnButtonHelp);

            m_ManageDatabaseAliases.Populate();


            //Focus this control when it is clicked e.g. on the right side of the editor
            //Otherwise the resource tree will still have the focus e.g. when user uses shortcuts for editing
            MouseClick += new MouseEventHandler(this.uscManageDatabaseAliasesContainer_MouseClick);
            // The toolbar and header clicks take the focus to this container for the same reason
            // as clicks on the control itself.
            tbarMain.MouseClick += new MouseEventHandler(this.tbarMain_MouseClick);
            lblHeader.MouseClick += new MouseEventHandler(this.lblHeader_MouseClick);



            pnlMain.Controls.Add(m_ManageDatabaseAliases);
        }

        /// <summary>
        /// Does nothing when Initialize has not created the editor yet or when nothing has changed;
        /// otherwise it hands over to the editor's SaveWithQuestion.
        /// </summary>
        public void SaveIfValuesHasChanged()
        {
            if (this.m_ManageDatabaseAliases != null && this.m_ManageDatabaseAliases.HasValuesChanged)
            {
                this.m_ManageDatabaseAliases.SaveWithQuestion();
            }
        }



        public void Initialize(Reporting oReporting)
        {
            // Stored before the editor is built, because InitializeManageDatabaseAliases passes
            // the Reporting property to the editor's constructor.
            m_Reporting = oReporting;
            InitializeManageDatabaseAliases();
            
        }
        #endregion

        #region Events

        private void uscManageDatabaseAliasesContainer_MouseClick(object sender, MouseEventArgs e)
        {
            this.Focus();
        }
        
        private void tbarMain_MouseClick(object sender, MouseEventArgs e)
        {
            this.Focus();
        }

        private void lblHeader_MouseClick(object sender, MouseEventArgs e)
        {
            this.Focus();
        }

        void m_ManageDatabaseAliases_GotFocus(object sender, EventArgs e)
        {
            // Invalidate followed by Update repaints the container immediately instead of waiting
            // for the next paint message.
            this.Invalidate();
            this.Update();
        }

        void m_ManageDatabaseAliases_Invalidated(object sender, InvalidateEventArgs e)
        {
            this.Invalidate();
            this.Update();
        }

        private void m_ManageDatabaseAliases_OnModifiedStatusChanged(object sender, EventArgs args)
        {
            // The Save button mirrors the editor's HasValuesChanged flag, so it is enabled exactly
            // while there are unsaved changes.
            m_SaveButton.Enabled = m_ManageDatabaseAliases.HasValuesChanged;
        }

        private void tbarMain_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            try
            {
                // Paired with SetClientReady in the finally block, so the ready state comes back
                // even when an action throws.
                DWFormsUtilities.SetClientBusy();
                switch ((ToolbarButtonAction)e.Button.Tag)
                {
                    case (ToolbarButtonAction.Save):
                        if (m_ManageDatabaseAliases != null)
                        {
                            m_ManageDatabaseAliases.Save();
                        }
                        break;

                    case (ToolbarButtonAction.Refresh):
                        if (m_ManageDatabaseAliases != null)
                        {
                            m_ManageDatabaseAliases.Reload(true);
                        }
                        break;

                    case (ToolbarButtonAction.Import):
                        // Only the default extension is set, so no file filter is applied when
                        // importing.
                        OpenFileDialog importFileDialog = new OpenFileDialog();
                        importFileDialog.DefaultExt = "xml";
                        if (importFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            m_ManageDatabaseAliases.Import(importFileDialog.FileName);
                        }
                        break;

                    case (ToolbarButtonAction.Export):
                        SaveFileDialog exportFileDialog = new SaveFileDialog();
                        exportFileDialog.DefaultExt = "xml";
                        exportFileDialog.AddExtension = true;
                        // The filter text comes from the string resources, so it can be localized
                        // with the rest of the UI.
                        exportFileDialog.Filter = StringResource.Singleton.GetString("ManageDBAlias_ImportExportFilter");

                        // The target may be a new file, so it need not exist; if it does exist,
                        // OverwritePrompt asks before replacing it.
                        exportFileDialog.CheckFileExists = false;
                        exportFileDialog.CheckPathExists = true;
                        exportFileDialog.OverwritePrompt = true;
                        exportFileDialog.ValidateNames = true;

                        if (exportFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            m_ManageDatabaseAliases.Export(exportFileDialog.FileName);
                        }
                        break;

                    case (ToolbarButtonAction.Help):
                        ShowHelp();
                        break;
                }

                // Run after every action, because Save, Refresh and Import can all change the
                // modified state; the handler ignores its arguments, so nulls are passed.
                m_ManageDatabaseAliases_OnModifiedStatusChanged(null, null);

            }
            catch (Exception ex)
            {
                // Any failure is reported in a critical box captioned with Title and is not
                // rethrown, so the click handler always returns normally.
                CommonBox.ShowCritical(this.Title, ex.Message, null);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }


        #endregion

        private void uscManageDatabaseAliasesContainer_Enter(object sender, EventArgs e)
        {
            // Repaints right away when the container gains focus, in the same way as the editor's
            // GotFocus handler.
            this.Invalidate();
            this.Update();
        }
        #region HelpRequested Event

        /// <summary>
        /// Handle event to info parent about help button was clicked
        /// </summary>
        public event OnButtonHelp HelpClicked;

        private void ShowHelp()
        {
            // The event is raised only when a subscriber exists; without one, a help request does
            // nothing.
            if (this.HelpClicked != null)
            {
                this.HelpClicked(this, new EventArgs());
            }
        }

        private void uscManageDatabaseAliasesContainer_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Raised when the user presses F1 on this control, so that keyboard help goes the same
            // way as the toolbar button.
            this.ShowHelp();
        }

        /// <summary>
        /// Info parent about help button was clicked by widget
        /// </summary>
        private void uscManageDatabaseAliases_OnButtonHelp(object sender, EventArgs args)
        {
            // Forwards the inner editor's own help button to this container's subscribers, so the
            // parent only needs to handle one event.
            this.ShowHelp();
        }



        #endregion
    }

}
