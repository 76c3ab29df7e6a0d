/*
 * Lets a user manage the languages of a project and translate its shared strings, using one tab
 * that lists the project languages and a second tab that hosts a StringsControl. After
 * construction, Initialize must be called: it stores the project and message sink, picks a current
 * culture, builds the toolbar, list view and strings control, and then shows or hides the
 * translate tab. Adding a language goes through a selection dialog, creates a ProjectLanguage,
 * checks it in and shows it in the strings control. Removing a bold row, meaning a language that
 * shared strings name as their creator, first asks for a replacement language and reassigns those
 * strings inside a transaction, then deletes the language recursively. Each list row keeps its
 * DWCoreCultureInfo in Tag, and m_CurrentCulture decides which row is preselected and which
 * language the strings control shows.
 */
using System;
using ZalneZa.Common.Extenders;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using QuateTo.Controls;
using QuateTo.Resources;
using QuateTo.Tools;
using QuateTo.Tools.GUI;
using AlnoLix.Controls;
using AlnoLix.Resource;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tree;
using QuaneRaControls;
using SortOrder = System.Windows.Forms.SortOrder;

namespace AlnoLix.Controls
{
    /// <summary>
    /// Summary description for uscManageLanguages.
    /// </summary>
    public class uscManageLanguages : UserControl
    {
        #region Component Designer generated code

        /// <summary>
        /// InitializeComponent never assigns this container, so Dispose checks for null before
        /// disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tpManageLanguages;
        private System.Windows.Forms.TabPage tpTranslate;
        private System.Windows.Forms.ListView lvAvailableLanguages;
        private System.Windows.Forms.Panel plnToolBarLanguages;
        private System.Windows.Forms.ToolBar tbarLanguages;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        /// <summary>
        /// Hosted on the translate tab and set up by InitializeStringsControl once a project is
        /// known.
        /// </summary>
        private StringsControl m_StringsControl;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on the explicit Dispose path (disposing true),
            // not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two tab pages and the status strip, applying sizes and texts from the
        /// resource manager while layout is suspended. It wires every event handler except the
        /// toolbar's ButtonClick, which InitializeAvailableLanguagesToolBar attaches later.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uscManageLanguages));
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tpManageLanguages = new System.Windows.Forms.TabPage();
            this.plnToolBarLanguages = new System.Windows.Forms.Panel();
            this.tbarLanguages = new System.Windows.Forms.ToolBar();
            this.lvAvailableLanguages = new System.Windows.Forms.ListView();
            this.tpTranslate = new System.Windows.Forms.TabPage();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.m_StringsControl = new StringsControl();
            this.tabMain.SuspendLayout();
            this.tpManageLanguages.SuspendLayout();
            this.plnToolBarLanguages.SuspendLayout();
            this.tpTranslate.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabMain
            // 
            resources.ApplyResources(this.tabMain, "tabMain");
            this.tabMain.Controls.Add(this.tpManageLanguages);
            this.tabMain.Controls.Add(this.tpTranslate);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Enter += new System.EventHandler(this.tabMain_Enter);
            // 
            // tpManageLanguages
            // 
            this.tpManageLanguages.Controls.Add(this.plnToolBarLanguages);
            this.tpManageLanguages.Controls.Add(this.lvAvailableLanguages);
            resources.ApplyResources(this.tpManageLanguages, "tpManageLanguages");
            this.tpManageLanguages.Name = "tpManageLanguages";
            this.tpManageLanguages.UseVisualStyleBackColor = true;
            this.tpManageLanguages.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.tpManageLanguages_HelpRequested);
            // 
            // plnToolBarLanguages
            // 
            this.plnToolBarLanguages.Controls.Add(this.tbarLanguages);
            resources.ApplyResources(this.plnToolBarLanguages, "plnToolBarLanguages");
            this.plnToolBarLanguages.Name = "plnToolBarLanguages";
            // 
            // tbarLanguages
            // 
            resources.ApplyResources(this.tbarLanguages, "tbarLanguages");
            this.tbarLanguages.Divider = false;
            this.tbarLanguages.Name = "tbarLanguages";
            // 
            // lvAvailableLanguages
            // 
            resources.ApplyResources(this.lvAvailableLanguages, "lvAvailableLanguages");
            this.lvAvailableLanguages.FullRowSelect = true;
            this.lvAvailableLanguages.MultiSelect = false;
            this.lvAvailableLanguages.Name = "lvAvailableLanguages";
            this.lvAvailableLanguages.UseCompatibleStateImageBehavior = false;
            this.lvAvailableLanguages.View = System.Windows.Forms.View.Details;
            this.lvAvailableLanguages.SelectedIndexChanged += new System.EventHandler(this.lvAvailableLanguages_SelectedIndexChanged);
            this.lvAvailableLanguages.DoubleClick += new System.EventHandler(this.lvAvailableLanguages_DoubleClick);
            this.lvAvailableLanguages.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvAvailableLanguages_KeyDown);
            // 
            // tpTranslate
            // 
            this.tpTranslate.Controls.Add(this.m_StringsControl);
            resources.ApplyResources(this.tpTranslate, "tpTranslate");
            this.tpTranslate.Name = "tpTranslate";
            this.tpTranslate.UseVisualStyleBackColor = true;
            this.tpTranslate.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.tpTranslate_HelpRequested);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.SizingGrip = false;
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            // 
            // m_StringsControl
            // 
            resources.ApplyResources(this.m_StringsControl, "m_StringsControl");
            this.m_StringsControl.Name = "m_StringsControl";
            this.m_StringsControl.ViewMode = StringsControlViewMode.Admin;
            this.m_StringsControl.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            // 
            // uscManageLanguages
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.tabMain);
            resources.ApplyResources(this, "$this");
            this.MinimumSize = new System.Drawing.Size(443, 564);
            this.Name = "uscManageLanguages2";
            this.SizeChanged += new System.EventHandler(this.uscManageLanguages_SizeChanged);
            this.tabMain.ResumeLayout(false);
            this.tpManageLanguages.ResumeLayout(false);
            this.plnToolBarLanguages.ResumeLayout(false);
            this.plnToolBarLanguages.PerformLayout();
            this.tpTranslate.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Public methods and properties

        #region Constructor

        /// <summary>
        /// Only builds the child controls; no project data is loaded until Initialize runs.
        /// </summary>
        public uscManageLanguages()
        {
            InitializeComponent();
        }

        #endregion

        #region Project variable property

        /// <summary>
        /// These wrappers read m_Project directly, so using them before Initialize throws a
        /// NullReferenceException.
        /// </summary>
        private AlnoLix.Tree.ProjectLanguages ProjectLanguages
        {
            get { return m_Project.ProjectLanguages; }
        }

        private AlnoLix.Tree.ProjectVariables ProjectVariables
        {
            get { return m_Project.ProjectVariables; }
        }

        private AlnoLix.Tree.Project Project
        {
            get { return m_Project; }
        }

        #endregion

        #region Has Edit Permission

        /// <summary>
        /// Read again on every access rather than cached, so each click or selection checks the
        /// project's inherited Edit permission as it is at that moment.
        /// </summary>
        private bool HasEditPermission
        {
            get
            {
                return Project.GetInheritedPermission(AlnoLix.Tree.PermissionID.ObjectPermission.Edit);
            }
        }

        #endregion

        #region Is Initialized

        /// <summary>
        /// True once Initialize has stored the project, and reset to false if any setup step
        /// throws; the selection handler does nothing while it is false.
        /// </summary>
        public bool IsInitialized
        {
            get { return m_IsInitialized; }
        }

        #endregion

        #region Property DialogTitle

        private string m_Title = string.Empty;

        public string Title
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

        #endregion

        #region Initialize

        /// <summary>
        /// Order matters here: the project and messages are stored first because every later step
        /// reads them. The flag is set before the controls are built so that the selection handler
        /// is already active while the list view is being filled.
        /// </summary>
        public void Initialize(IMessages messages, AlnoLix.Tree.Project project)
        {
            try
            {
                m_Project = project;
                this.messages = messages;
                m_IsInitialized = true;

                InitializeCurrentLanguage();
                InitializeControls();

                UpdateStringsTab();
            }
            catch (Exception e)
            {
                // Leaves the control marked as not initialized before passing the exception on to
                // the caller.
                m_IsInitialized = false;
                throw e;
            }
        }

        #endregion

        #endregion

        #region Private, protected, internal methods and properties

        #region Private attributes

        private const string m_CURRENTLANGUAGE = "_CurrentLanguage";
        private const string m_REPORTINGLANGUAGESETTINGNAME = "Reporting_LanguageVariable";

        /// <summary>
        /// Kept as fields because the selection handler toggles their Enabled state, and the
        /// Delete-key handler uses the delete button's Enabled state as its gate.
        /// </summary>
        private System.Windows.Forms.ToolBarButton m_DeleteAvailableLanguagesButton;
        private System.Windows.Forms.ToolBarButton m_PropertiesAvailableLanguagesButton;
        /// <summary>
        /// Row image indexes come from a culture's position in
        /// DWCoreCultureInfos.GetDWCoreCultureInfos(), so the flag shown depends on that collection
        /// and this image list having the same order.
        /// </summary>
        private System.Windows.Forms.ImageList m_ImageList;
        private AlnoLix.Tree.Project m_Project;
        /// <summary>
        /// Cache filled lazily by RetrieveFlatRoot.
        /// </summary>
        private IDWCoreDataObject m_FlatRoot;
        private bool m_IsInitialized;
        /// <summary>
        /// A culture name such as "de-DE". It comes from the project's SharedStringCulture, from
        /// the UI-culture match, or from the fallback in SetFirstAvailableCurrentLanguage.
        /// </summary>
        private string m_CurrentCulture;
        private IMessages messages;

        /// <summary>
        /// Holds display names, not culture objects; LoadDisplayLanguageListView reselects entries
        /// by comparing their text with these names.
        /// </summary>
        private ArrayList m_SelectedDisplayLanguages = new ArrayList();
        private ImageComboBox m_ImageComboBox = new ImageComboBox();
        /// <summary>
        /// Filled by LoadDisplayLanguageListView; StoreSelectedDisplayLanguages saves its
        /// selection.
        /// </summary>
        private ImageListBox m_ImageListBox = new ImageListBox();

        private enum FilterToolbarButtonAction
        {
            ShowEmptyRows, ShowNameColumn, Add, Delete, Export, Import, ShowFilter, RefreshAll, Refresh, Help
        } ;

        /// <summary>
        /// Each toolbar button's Tag holds one of these values, and tbarLanguages_ButtonClick casts
        /// Tag back to this type, so any clickable button added to the toolbar needs one as its
        /// Tag.
        /// </summary>
        private enum LanguageToolbarButtonAction
        {
            Add, Remove, Property, Help
        } ;
        #endregion

        #region Private/protected/internal methods

        #region InitializeControls

        /// <summary>
        /// The toolbar is built before the list view so the delete and properties buttons exist
        /// before any selection event can reach the handler. The image list is fetched first
        /// because the list view setup assigns it.
        /// </summary>
        private void InitializeControls()
        {

            // Init variables
            Dock = DockStyle.Fill;
            m_ImageList = DWCoreCultureInfos.ImageList;
            // SetStatusStripMessage changes only the label text, not whether the strip is shown.
            statusStrip.Visible = false;
            InitializeAvailableLanguagesToolBar();
            InitializeAvailableLanguagesListView();
            InitializeStringsControl();
        }

        #region Culture handling

        /// <summary>
        /// Uses the project's SharedStringCulture when it is set. Otherwise it compares the part of
        /// the thread UI culture before the first '-' with the same part of each project language's
        /// culture, and the first match wins. Example: UI culture "de-AT" against languages "en-US"
        /// and "de-DE" gives "de" = "de", so "de-DE" is chosen. With no match the value stays
        /// empty, and InitializeStringsControlCurrentLanguage later falls back to
        /// SetFirstAvailableCurrentLanguage.
        /// </summary>
        private void InitializeCurrentLanguage()
        {
            m_CurrentCulture = m_Project.SharedStringCulture;
            if (string.IsNullOrEmpty(m_CurrentCulture))
            {
                // Any exception here, for example from a language whose Culture is null, is
                // swallowed and leaves m_CurrentCulture as it was.
                try
                {
                    // Format is [af-ZA], [en-US] or [zh-Hant]
                    string currentUICulture = Thread.CurrentThread.CurrentUICulture.Name.Split('-')[0];
                    foreach (AlnoLix.Tree.ProjectLanguage oProjectLanguage in ProjectLanguages)
                    {
                        if (currentUICulture.Equals(oProjectLanguage.Culture.Split('-')[0]))
                        {
                            m_CurrentCulture = oProjectLanguage.Culture;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    // Use current environment user interface culture info instead
                }
            }

        }

        #endregion

        #region AvailableLanguages - Toolbar
        /// <summary>
        /// Setup toobar for language handling
        /// Note: The toolbar will only contain the buttons for possible actions, the filter configuration does not belong here
        /// </summary>
        private void InitializeAvailableLanguagesToolBar()
        {
            // Create events
            tbarLanguages.ButtonClick += new ToolBarButtonClickEventHandler(this.tbarLanguages_ButtonClick);

            // Initialize images
            tbarLanguages.ImageList = ImageManager.Singleton.ImageList;

           


            // create buttons:
            ToolBarButton oAddAvailableLanguagesButton = new ToolBarButton();
            // Image indexes point into ImageManager.Singleton.ImageList, which the toolbar uses.
            oAddAvailableLanguagesButton.ImageIndex = 61;
            oAddAvailableLanguagesButton.ToolTipText = StringResource.Singleton.GetString("Tip_AddLanguage");
            oAddAvailableLanguagesButton.Tag = LanguageToolbarButtonAction.Add;
            // The Add button's enabled state is read once here from the inherited Edit permission
            // and is not updated afterwards.
            oAddAvailableLanguagesButton.Enabled = m_Project.GetInheritedPermission(PermissionID.ObjectPermission.Edit);

            m_DeleteAvailableLanguagesButton = new ToolBarButton();
            m_DeleteAvailableLanguagesButton.ImageIndex = 104;
            m_DeleteAvailableLanguagesButton.ToolTipText = StringResource.Singleton.GetString("Tip_RemoveLanguage");
            m_DeleteAvailableLanguagesButton.Tag = LanguageToolbarButtonAction.Remove;
            // Delete and Properties start disabled; lvAvailableLanguages_SelectedIndexChanged
            // enables them once a single row is selected.
            m_DeleteAvailableLanguagesButton.Enabled = false;


            m_PropertiesAvailableLanguagesButton = new ToolBarButton();
            m_PropertiesAvailableLanguagesButton.ImageIndex = 100;
            m_PropertiesAvailableLanguagesButton.ToolTipText = StringResource.Singleton.GetString("Tip_LanguageProperties");
            m_PropertiesAvailableLanguagesButton.Tag = LanguageToolbarButtonAction.Property;
            m_PropertiesAvailableLanguagesButton.Enabled = false;

            ToolBarButton oHelpAvailableLanguagesButton = new ToolBarButton();
            oHelpAvailableLanguagesButton.ImageIndex = 83;
            oHelpAvailableLanguagesButton.ToolTipText = StringResource.Singleton.GetString("Cap_Help");
            oHelpAvailableLanguagesButton.Tag = LanguageToolbarButtonAction.Help;

            ToolBarButton oSeparator = new ToolBarButton();
            oSeparator.Style = ToolBarButtonStyle.Separator;

            // Initialize toolbar
            tbarLanguages.Buttons.Add(oAddAvailableLanguagesButton);
            // Buttons appear in insertion order: add, remove, properties, a separator, then help.
            tbarLanguages.Buttons.Add(m_DeleteAvailableLanguagesButton);
            tbarLanguages.Buttons.Add(m_PropertiesAvailableLanguagesButton);
            tbarLanguages.Buttons.Add(oSeparator);
            tbarLanguages.Buttons.Add(oHelpAvailableLanguagesButton);

        }








        #endregion

        #region AvailableLanguages - ListView

        /// <summary>
        /// Setup fixed listview columns
        /// </summary>
        private void InitializeAvailableLanguagesListView()
        {
            // The width of 10 is temporary; LoadAvailableLanguagesListView calls AdjustColumnWidth
            // after filling the list, and so does the SizeChanged handler.
            ColumnHeader colHeaderLanguage = new ColumnHeader();
            colHeaderLanguage.Text = StringResource.Singleton.GetString("ManageLanguages_Language");
            colHeaderLanguage.Width = 10; // currently used with header size only

            ColumnHeader colHeaderLanguageValue = new ColumnHeader();
            colHeaderLanguageValue.Text = StringResource.Singleton.GetString("ManageLanguages_ValueofLanguageVariable");
            colHeaderLanguageValue.Width = 10; // currently used with header size only


            // Column order is fixed: the first column is the row's Text (the culture display
            // name), and the second is SubItems[1], which ShowLanguageProperty overwrites with the
            // language variable value.
            lvAvailableLanguages.Columns.Add(colHeaderLanguage);
            lvAvailableLanguages.Columns.Add(colHeaderLanguageValue);

            // Assign imagelist


            lvAvailableLanguages.SmallImageList = m_ImageList;
            // Assigned before loading so each row's ImageIndex resolves against the culture image
            // list.
            lvAvailableLanguages.LargeImageList = m_ImageList;

            LoadAvailableLanguagesListView();
        }

        #endregion


        #region Translate Shared Strings

        /// <summary>
        /// The current-language step runs twice. The first call sets CurrentLanguage before the
        /// Project assignment refreshes the control, and the second applies it again after that
        /// refresh. Either call can fall back to SetFirstAvailableCurrentLanguage, which also
        /// rewrites m_CurrentCulture.
        /// </summary>
        private void InitializeStringsControl()
        {
            m_StringsControl.Messages = messages;

            // Set current culture
            InitializeStringsControlCurrentLanguage();

            // Assign project (implicitly triggers refresh/handle projectvariables)
            m_StringsControl.Project = Project;

            // Select language in combobox
            InitializeStringsControlCurrentLanguage();

            // Set view mode
            m_StringsControl.ViewMode = StringsControlViewMode.Admin;

            // Register events
            m_StringsControl.HelpClicked += new System.EventHandler<System.EventArgs>(m_StringsControl_HelpClicked);

            // Loads strings of every StringType into the control.
            m_StringsControl.Fill(StringType.All);
        }


        /// <summary>
        /// Turns m_CurrentCulture into a DWCoreCultureInfo and looks up the project language by
        /// that culture's DisplayName. Only a successful lookup returns early; an empty culture or
        /// any exception on the way goes to SetFirstAvailableCurrentLanguage.
        /// </summary>
        private void InitializeStringsControlCurrentLanguage()
        {
            if (!string.IsNullOrEmpty(m_CurrentCulture))
            {
                try
                {
                    DWCoreCultureInfo oDWCoreCultureInfo = DWCoreCultureInfos.GetDWCoreCultureInfo(m_CurrentCulture);
                    m_StringsControl.CurrentLanguage = Project.ProjectLanguages[oDWCoreCultureInfo.CultureInfo.DisplayName];
                    return;
                }
                catch (Exception)
                {
                    // Set default
                }
            }
            
            SetFirstAvailableCurrentLanguage();
        }

        /// <summary>
        /// Sets the first available language in the current language combobox
        /// The current project language (en-US) is preferred
        /// </summary>
        private void SetFirstAvailableCurrentLanguage()
        {
            // Collects each project language whose culture string contains "en". The test is a
            // substring match, not a prefix check, and when several match (for example "en-US" and
            // "en-GB"), the first in project order is used.
            List<ProjectLanguage> liProjectLanguage = new List<ProjectLanguage>();

            // Get the en-US language of the Project
            foreach (ProjectLanguage oProjectLanguage in Project.ProjectLanguages)
            {
                if (oProjectLanguage.Culture.ToString().Contains("en"))
                {
                    liProjectLanguage.Add(oProjectLanguage);
                }
            }

            // Set en-US as current language
            if (liProjectLanguage.Count > 0)
            {
                // Updates both the strings control and m_CurrentCulture so later list loads
                // preselect the same row. With no project languages at all, neither is changed.
                m_StringsControl.CurrentLanguage = liProjectLanguage.ToArray()[0];
                m_CurrentCulture = liProjectLanguage.ToArray()[0].Culture;
            }
            else
            {
                // Set the first language available as current language
                if (Project.ProjectLanguages.Count > 0)
                {
                    m_StringsControl.CurrentLanguage = Project.ProjectLanguages[0];
                    m_CurrentCulture = Project.ProjectLanguages[0].Culture;
                }
            }
        }

        #endregion

        #region Listview functions
        /// <summary>
        /// When bAdd is false, a row is drawn bold if some shared string names this language as its
        /// CreatorLanguage. RemoveDWCoreCultureInfos treats that bold font as the sign that a
        /// replacement language must be chosen before deletion.
        /// </summary>
        private ListViewItem CreateListViewItem(DWCoreCultureInfo obj, bool bSelected, bool bAdd)
        {
            ListViewItem oNewItem = new ListViewItem();

            if (!bAdd && !IsLanguageDeletable(obj))
            {
                oNewItem.Font = new Font(lvAvailableLanguages.Font, FontStyle.Bold);
            }
          

            oNewItem.Text = obj.CultureInfo.DisplayName;
            // Tag carries the culture object that GetProjectLanguage, MarkLanguageAsReferenced and
            // the removal code read back.
            oNewItem.Tag = obj;
            oNewItem.Selected = bSelected;
            oNewItem.ImageIndex = DWCoreCultureInfos.GetDWCoreCultureInfos().IndexOf(obj);
    
            ListViewItem.ListViewSubItem databaseID = new ListViewItem.ListViewSubItem();

            // GetProjectLanguage reads Tag, so Tag must be set before this call.
            AlnoLix.Tree.ProjectLanguage proLanguage = GetProjectLanguage(oNewItem);

            // Shows the matching project language's Value, or the display name when no
            // ProjectLanguage has this culture yet. That is the case for rows created by
            // AddDWCoreCultureInfos, which adds the row before creating the ProjectLanguage.
            databaseID.Text = proLanguage != null ? GetProjectLanguage(oNewItem).Value : obj.CultureInfo.DisplayName;
            oNewItem.SubItems.Add(databaseID);
            


            return oNewItem;
        }

        #endregion

        /// <summary>
        /// Searches ProjectLanguages linearly for the entry whose Culture equals the Tag's
        /// CultureInfo.Name (for example "fr-FR"). Returns null when Tag is not a DWCoreCultureInfo
        /// or when no language matches.
        /// </summary>
        private AlnoLix.Tree.ProjectLanguage GetProjectLanguage(ListViewItem languageItem)
        {
            DWCoreCultureInfo info = languageItem.Tag as DWCoreCultureInfo;

            if (info != null)
            {
                foreach (AlnoLix.Tree.ProjectLanguage proLanguage in ProjectLanguages)
                {
                    if (proLanguage.Culture == info.CultureInfo.Name)
                        return proLanguage;
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the non-public instance property "Data" of the project root through reflection and
        /// caches the result. If the property is missing or its value is not an IDWCoreDataObject,
        /// the cache stays null and the lookup is repeated on the next call.
        /// </summary>
        private IDWCoreDataObject RetrieveFlatRoot()
        {
            if (m_FlatRoot == null)
            {
                AlnoLix.Tree.Root root = m_Project.Root();
                PropertyInfo dataProperty = root.GetType().GetProperty("Data", BindingFlags.NonPublic | BindingFlags.Instance);
                if (dataProperty != null)
                {
                    MethodInfo dataGetter = dataProperty.GetGetMethod(true);
                    m_FlatRoot = dataGetter.Invoke(root, null) as IDWCoreDataObject;
                }
                else
                {
                    m_FlatRoot = null;
                }
            }
            return m_FlatRoot;
        }

        #endregion

        /// <summary>
        /// The translate tab is present only while the project has at least one language. When it
        /// is shown, the current language is applied to the strings control again.
        /// </summary>
        private void UpdateStringsTab()
        {
            if (m_Project.ProjectLanguages.Count > 0)
            {                   
                TranslateTapPageVisible(true);
                InitializeStringsControlCurrentLanguage();
            }
            else
            {             
                    TranslateTapPageVisible(false);
            }
        }

        /// <summary>
        /// Bolds the first row whose Tag equals the given culture under == and stops there, marking
        /// that language as a creator language in the list.
        /// </summary>
        private void MarkLanguageAsReferenced(DWCoreCultureInfo oLanguage)
        {
            foreach (ListViewItem oItem in lvAvailableLanguages.Items)
            {
                DWCoreCultureInfo info = oItem.Tag as DWCoreCultureInfo;

                if (info == oLanguage)
                {
                    oItem.Font = new Font(lvAvailableLanguages.Font, FontStyle.Bold);
                    break;
                }
            }
        }

        #region ImageListBox

        /// <summary>
        /// The final text is the display name followed by an asterisk, for example "German
        /// (Germany)*"; the image index follows the same rule as the list rows.
        /// </summary>
        private ImageComboBoxItem CreateImageComboBoxItem(DWCoreCultureInfo obj)
        {
            ImageComboBoxItem oNewItem = new ImageComboBoxItem();
            oNewItem.Text = obj.CultureInfo.DisplayName;
            oNewItem.Text = obj.CultureInfo.DisplayName + "*";
            oNewItem.Tag = obj;
            oNewItem.ImageIndex = DWCoreCultureInfos.GetDWCoreCultureInfos().IndexOf(obj);

            return oNewItem;
        }

        #endregion

        #region Control events (add, remove, properties)

        /// <summary>
        /// Load form for adding languages
        /// </summary>
        private void AddLanguage()
        {
            try
            {
                // Create dialog and subscribe to help event 
                frmSelectLanguage oForm = new frmSelectLanguage(ProjectLanguages, SelectLanguageDialogMode.Add);
                // Help requests from the dialog are routed to the languages help topic.
                oForm.HelpClicked += new frmSelectLanguage.OnButtonHelp(this.frmSelectLanguage_OnButtonHelp);
                // Languages are added only when the dialog closes with OK.
                if (oForm.ShowDialog() == DialogResult.OK)
                {
                                        
                    AddDWCoreCultureInfos(oForm.DWCoreCultureInfoCollection);
                                        
                }
            }
            catch (Exception ex)
            {
                // The exception goes onto the message stack for details, and the user sees a
                // generic add-language error.
                messages.Stack.Add(ex);
                messages.Error(Strings_Controls.Error_AddLanguage);

            }
        }

        /// <summary>
        /// Removes the currently selected language and all its strings
        /// </summary>
        private void RemoveLanguage()
        {
            try
            {
                // The busy state is cleared in finally, even when removal throws.
                DWFormsUtilities.SetClientBusy();
                
                // Ask user to confirm deletion
                if (lvAvailableLanguages.SelectedItems.Count > 0 && messages.Question(Strings_Controls.Question_DeleteLanguage) == QuestionResult.Yes)
                {
                    // Reached only with a selected row and a Yes answer; because of the && order,
                    // the question is never asked when nothing is selected. UpdateStringsTab runs
                    // in either case.
                    RemoveDWCoreCultureInfos();
                }

                // Update user interface
                UpdateStringsTab();
            }
            catch (Exception ex)
            {
                messages.Stack.Add(ex);
                messages.Error(Strings_Controls.Error_DeleteLanguage);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        #endregion

        /// <summary>
        /// AddDWCoreCultureInfos
        /// </summary>
        /// <param name="oDWCoreCultureInfoCollection">oDWCoreCultureInfoCollection</param>
        private void AddDWCoreCultureInfos(ArrayList oDWCoreCultureInfoCollection)
        {
            // For each chosen culture, the row is added first and a ProjectLanguage is created
            // after it. The new language gets Culture = CultureInfo.Name, Description =
            // DisplayName, and EnglishName as both its Name and Value; it is checked in, and then
            // the strings control shows it.
            lvAvailableLanguages.BeginUpdate();
            foreach (DWCoreCultureInfo oInfo in oDWCoreCultureInfoCollection)
            {



                lvAvailableLanguages.Items.Add(CreateListViewItem(oInfo, false, true));
                ProjectLanguage oProjectLanguage = ProjectLanguages.Add();
                oProjectLanguage.Culture = oInfo.CultureInfo.Name;
                oProjectLanguage.Description = oInfo.CultureInfo.DisplayName;
                oProjectLanguage.Name = oInfo.CultureInfo.EnglishName;
                oProjectLanguage.Value = oInfo.CultureInfo.EnglishName;
                
                // Checkin stores the new language before the current culture is worked out again.
                oProjectLanguage.Checkin();
                // Recomputed per added language, because a newly added language may be the first
                // one to match the UI culture. UpdateStringsTab then brings back the translate tab
                // once the count goes above zero.
                InitializeCurrentLanguage();
                UpdateStringsTab();
                m_StringsControl.ShowLanguage(oProjectLanguage);
            }

            // The language collection is refreshed once after the loop, not per item.
            ProjectLanguages.Refresh();
            lvAvailableLanguages.EndUpdate();
            Refresh();
            m_StringsControl.Refresh();
        }

        /// <summary>
        /// RemoveDWCoreCultureInfos
        /// </summary>
        private void RemoveDWCoreCultureInfos()
        {
            // Updates are suspended so the row removals below repaint only once.
            lvAvailableLanguages.BeginUpdate();

            // get all available languages so that we can pass them over to the replace language dialog
            ArrayList allLanguages = new ArrayList();
            // Collects the Tags of every row to offer as replacements in the dialog.
            foreach (ListViewItem item in lvAvailableLanguages.Items)
            {
                allLanguages.Add(item.Tag as DWCoreCultureInfo);
            }

            // Remove from display and select to be removed from database
            foreach (ListViewItem oItem in lvAvailableLanguages.SelectedItems)
            {
                // MultiSelect is false, so this loop sees at most one row.
                bool bRemoveLanguage = true;
                // check if default language has been changed.
                if (oItem.Font.Style == FontStyle.Bold)
                {
                    // Every bold row removed here is also taken out of allLanguages, so a language
                    // already chosen for deletion is not offered as a replacement for a later one.
                    DWCoreCultureInfo oLanguage = oItem.Tag as DWCoreCultureInfo;
                    // remove the current language from the collection of available languages since it's being deleted
                    if (allLanguages.Contains(oLanguage))
                        allLanguages.Remove(oLanguage); // do not pass reference by ref since we have to do the same with all deleted items.

                    // show the dialog
                    frmSelectLanguage userSelectionForm = new frmSelectLanguage(allLanguages, SelectLanguageDialogMode.Delete);
                    // The description text gets the display name of the language being deleted
                    // substituted in.
                    userSelectionForm.Title = StringResource.Singleton.GetString("ManageLanguages_SelectDefaultLanguageDialogTitle");
                    userSelectionForm.Description = StringResource.Singleton.GetStringWithReplace("ManageLanguages_SelectDefaultLanguageDialogDescription", new string[] { oLanguage.CultureInfo.DisplayName });

                    // A non-OK result clears bRemoveLanguage. However, the check below still runs,
                    // and when the dialog's collection is not empty it overwrites bRemoveLanguage
                    // whatever the dialog result was.
                    if (userSelectionForm.ShowDialog() != DialogResult.OK)
                    {
                        bRemoveLanguage = false;
                    }

                    if (userSelectionForm.DWCoreCultureInfoCollection.Count > 0)
                    {
                        // Set new default culture                        
                        DWFormsUtilities.SetClientBusy();
                        // Only the first selected entry is used as the replacement.
                        DWCoreCultureInfo oReplacementLanguage = userSelectionForm.DWCoreCultureInfoCollection[0] as DWCoreCultureInfo;
                        // Removal proceeds only if every shared string has non-empty content in
                        // the replacement culture. Example: with 10 strings and one of them empty
                        // in "fr-FR", this returns false, a warning is shown, and the language is
                        // kept.
                        bRemoveLanguage = HasAllStringsLanguageValue(oReplacementLanguage);
                        if (!bRemoveLanguage)
                        {
                            // not all strings have a value in the replacement language, warn the user
                            messages.Warning(Strings_Controls.Warning_ReplaceDefaultLanguage.RTranslate(), oLanguage.CultureInfo.DisplayName, oReplacementLanguage.CultureInfo.DisplayName); 
                        }
                        else
                        {
                            // Each shared string is checked out, given the replacement as
                            // CreatorLanguage, and checked in again only if it was not checked out
                            // beforehand, so an existing checkout stays open. On any error the
                            // transaction is rolled back and the exception rethrown to
                            // RemoveLanguage, whose finally clears the busy state.
                            try
                            {
                                // Run all changes in a transaction, this will prevent a partially committed change
                                m_Project.Root().BeginTransaction();

                                // Update all of our shared string(s)
                                foreach (ProjectSharedString oProjectSharedString in Project.ProjectSharedStrings)
                                {
                                    bool bIsCheckedoutOriginal = oProjectSharedString.IsCheckedout;
                                    oProjectSharedString.Checkout(true);
                                    // ProjectLanguages is indexed here by the culture's
                                    // DisplayName.
                                    oProjectSharedString.CreatorLanguage = ProjectLanguages[oReplacementLanguage.CultureInfo.DisplayName];
                                    if (!bIsCheckedoutOriginal)
                                        oProjectSharedString.Checkin(true);
                                }

                                // this will commit the transaction, the recursive updates from above have been put into the the transaction log
                                m_Project.Root().CommitTransaction();
                            }
                            catch (Exception)
                            {
                                m_Project.Root().RollbackTransaction();
                                throw;
                            }


                            // Update listview
                            MarkLanguageAsReferenced(oReplacementLanguage);
                        }
                        // Clears the busy state set above, on the non-exception path.
                        DWFormsUtilities.SetClientReady();
                    }
                }

                if (bRemoveLanguage)
                {
                    DWCoreCultureInfo oCultureInfo = oItem.Tag as DWCoreCultureInfo;
                    // The ProjectLanguage is looked up by display name, the same way as the
                    // replacement language above.
                    ProjectLanguage lang = ProjectLanguages[oCultureInfo.CultureInfo.DisplayName];

                    // If any shared string still has content in this culture, the user must
                    // confirm once more, with the language named in the question.
                    if (IsLanguageReferenced(oCultureInfo))
                    {
                        if (messages.Question(Strings_Controls.Question_DeleteLanguageInUse, oCultureInfo.CultureInfo.DisplayName) == QuestionResult.Yes)
                        {
                            // The row is removed only when the database delete succeeds.
                            // Afterwards the current culture is recomputed, since the deleted
                            // language may have been current, the tab visibility is updated, and
                            // the strings control hides the language.
                            if (RemoveDWCoreCultureInfosFromDB(lang))
                            {
                                lvAvailableLanguages.Items.Remove(oItem);
                                InitializeCurrentLanguage();
                                UpdateStringsTab();
                                m_StringsControl.HideLanguage(lang);
                            }
                        }
                    }
                    else if (RemoveDWCoreCultureInfosFromDB(lang))
                    {
                        lvAvailableLanguages.Items.Remove(oItem);
                        InitializeCurrentLanguage();
                        UpdateStringsTab();
                        m_StringsControl.HideLanguage(lang);
                    }

                }
            }

            // Updates resume and the list and strings control repaint after all removals.
            lvAvailableLanguages.EndUpdate();
            Refresh();
            lvAvailableLanguages.Refresh();
            m_StringsControl.Refresh();
        }

        /// <summary>
        /// Checks out the language tree if needed, deletes it recursively and checks the deletion
        /// in. On failure it undoes the checkout, logs the exception, shows an error naming the
        /// language and returns false, so the caller keeps the row.
        /// </summary>
        private bool RemoveDWCoreCultureInfosFromDB(ProjectLanguage lang)
        {
            try
            {
                if (!lang.IsCheckedout)
                    lang.CheckoutRecursive(true, true);

                lang.DeleteRecursive(true);
                lang.CheckinRecursive(true);
            }
            catch (Exception oException)
            {
                lang.UndoCheckoutRecursive();
                messages.Stack.Add(oException);
                messages.Error(Strings_Controls.Error_DeleteLanguageReferences, lang.Name);

                return false;
            }

            return true;
        }

        /// <summary>
        /// True only if every shared string has a non-null, non-empty value for the culture name,
        /// and any lookup exception counts as missing. With no shared strings at all, it returns
        /// true.
        /// </summary>
        private bool HasAllStringsLanguageValue(DWCoreCultureInfo langCulture)
        {

            foreach (ProjectSharedString oProjectSharedString in Project.ProjectSharedStrings)
            {
                try
                {
                    ProjectSharedStringValue value = oProjectSharedString.ProjectSharedStringValues[langCulture.CultureInfo.Name];

                    if (value == null || string.IsNullOrEmpty(value.Content))
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True as soon as one shared string has non-empty content for the culture. Lookup
        /// exceptions for a single string are ignored and the loop goes on; with no shared strings
        /// it returns false.
        /// </summary>
        private bool IsLanguageReferenced(DWCoreCultureInfo langCulture)
        {
            foreach (ProjectSharedString oProjectSharedString in Project.ProjectSharedStrings)
            {
                try
                {
                    ProjectSharedStringValue value = oProjectSharedString.ProjectSharedStringValues[langCulture.CultureInfo.Name];

                    if (value != null && !string.IsNullOrEmpty(value.Content))
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                }
            }

            return false;
        }

        /// <summary>
        /// If there is a shared string created in the given language, the language cannot be deleted
        /// </summary>
        private bool IsLanguageDeletable(DWCoreCultureInfo langCulture)
        {
            // Compares each string's CreatorLanguage.Culture with the culture name; a single match
            // makes the language non-deletable, which shows as a bold row.
            foreach (ProjectSharedString oProjectSharedString in Project.ProjectSharedStrings)
            {
                if (oProjectSharedString.CreatorLanguage.Culture == langCulture.CultureInfo.Name)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// LoadAvailableLanguagesListView
        /// </summary>
        private void LoadAvailableLanguagesListView()
        {
            // The list is cleared and Sorting is set to Ascending before filling, so rows are
            // inserted in order of their display text. The row whose culture equals
            // m_CurrentCulture is created selected.
            lvAvailableLanguages.BeginUpdate();
            lvAvailableLanguages.Items.Clear();
            lvAvailableLanguages.Sorting = SortOrder.Ascending;
            lvAvailableLanguages.Sort();

            foreach (ProjectLanguage language in ProjectLanguages)
            {
                if (language.Culture == m_CurrentCulture)
                {
                    lvAvailableLanguages.Items.Add(CreateListViewItem(DWCoreCultureInfos.GetDWCoreCultureInfo(language.Culture), true, false));
                }
                else
                {
                    lvAvailableLanguages.Items.Add(CreateListViewItem(DWCoreCultureInfos.GetDWCoreCultureInfo(language.Culture), false, false));
                }
            }
            lvAvailableLanguages.AdjustColumnWidth();
            lvAvailableLanguages.EndUpdate();
        }

        /// <summary>
        /// The tab page object stays alive while removed, so it can be added back; the Contains
        /// checks stop duplicate adds and removals of a page that is not there. A re-added page
        /// goes at the end of the tab strip.
        /// </summary>
        public void TranslateTapPageVisible(bool bVisible)
        {
            if (bVisible)
            {
                if (!tabMain.TabPages.Contains(tpTranslate))
                {
                    tabMain.TabPages.Add(tpTranslate);
                }
            }
            else
            {
                if (tabMain.TabPages.Contains(tpTranslate))
                {
                    tabMain.TabPages.Remove(tpTranslate);
                }
            }
        }
        /// <summary>
        /// LoadDisplayLanguageListView
        /// </summary>
        public void LoadDisplayLanguageListView()
        {
            // Rebuilds the list box from the project languages and reselects entries whose display
            // name is in m_SelectedDisplayLanguages. Call StoreSelectedDisplayLanguages before
            // rebuilding, or the previous selection is lost.
            m_ImageListBox.BeginUpdate();
            m_ImageListBox.Items.Clear();
            foreach (ProjectLanguage oProjectLanguage in ProjectLanguages)
            {
                ImageListBoxItem oImageListBoxItem = new ImageListBoxItem();
                DWCoreCultureInfo oDWCoreCultureInfo = DWCoreCultureInfos.GetDWCoreCultureInfo(oProjectLanguage.Culture);
                oImageListBoxItem.Text = oDWCoreCultureInfo.CultureInfo.DisplayName;
                oImageListBoxItem.Icon = oDWCoreCultureInfo.CultureFlag;
                oImageListBoxItem.Tag = oDWCoreCultureInfo;
                m_ImageListBox.Items.Add(oImageListBoxItem);

                // select the items that are already selected...
                if (m_SelectedDisplayLanguages.Contains(oDWCoreCultureInfo.CultureInfo.DisplayName))
                    m_ImageListBox.SetSelected(m_ImageListBox.Items.IndexOf(oImageListBoxItem), true);
            }
            m_ImageListBox.EndUpdate();
        }

        private void StoreSelectedDisplayLanguages()
        {
            // Replaces the stored list with the texts of the entries selected right now.
            m_SelectedDisplayLanguages = new ArrayList();

            foreach (ImageListBoxItem oItem in m_ImageListBox.SelectedItems)
            {
                m_SelectedDisplayLanguages.Add(oItem.Text);
            }

        }

        /// <summary>
        /// Show the language property dialog
        /// </summary>
        /// <param name="oItem">oItem</param>
        private void ShowLanguageProperty(ListViewItem oItem)
        {
            DWCoreCultureInfo oInfo = oItem.Tag as DWCoreCultureInfo;
            string sVariableValue = string.Empty;

            sVariableValue = ShowLanguagePropertyDialog(oItem);

            // An empty result means the dialog was cancelled, nothing changed, or the row has no
            // project language; in those cases the second column is left as it is.
            if (sVariableValue.Length > 0)
            {
                oItem.SubItems[1].Text = sVariableValue;
            }
        }

        private string ShowLanguagePropertyDialog(ListViewItem languageItem)
        {
            string sVariableValue = string.Empty;

            AlnoLix.Tree.ProjectLanguage oProjectLanguage = GetProjectLanguage(languageItem);

            if (oProjectLanguage != null)
            {
                frmLanguageProperty oForm = new frmLanguageProperty(oProjectLanguage);
                // The old value is captured before the dialog, because the dialog may change it
                // and it is needed to find matching reporting values.
                string oldValue = oProjectLanguage.Value;

                if (oForm.ShowDialog() == DialogResult.OK && oForm.ProjectLanguageVariableChanged)
                {
                    // Refresh reloads the language, so Value holds what the dialog saved.
                    oProjectLanguage.Refresh();
                    sVariableValue = oProjectLanguage.Value;
                    SynchronizeVariableValues(oldValue, oProjectLanguage.Value); // Set all reporting language setting values to the newly created value
                }
            }

            return sVariableValue;
        }

        /// <summary>
        /// Sets all reporting language setting values 
        /// when the Variable Value for a language has been changed
        /// </summary>
        private void SynchronizeVariableValues(string old_value, string new_value)
        {
            // For each reporting, finds its first user setting with the Reporting_LanguageVariable
            // ID and reads that setting's Value as the Guid of a project variable. Every value of
            // that variable whose Content equals the old value gets the new one; for example, each
            // "English" becomes "EN". A failure on a single value is skipped, but a malformed Guid
            // reaches the outer catch and ends processing for all remaining reportings.
            try
            {
                for (int indexReporting = 0; indexReporting < Project.Reportings.Count; indexReporting++)
                {
                    for (int indexSetting = 0; indexSetting < Project.Reportings[indexReporting].ReportingUserSettings.Count; indexSetting++)
                    {
                        if (Project.Reportings[indexReporting].ReportingUserSettings[indexSetting].SettingID == AlnoLix.Tree.SettingID.Reporting.Reporting_LanguageVariable)
                        {
                            // Has Language Variable as defined setting
                            Guid id = new Guid(Project.Reportings[indexReporting].ReportingUserSettings[indexSetting].Value);

                            AlnoLix.Tree.ProjectVariable variable = Project.ProjectVariables[id];

                            for (int indexValue = 0; indexValue < variable.ProjectVariableValues.Count; indexValue++)
                            {
                                AlnoLix.Tree.ProjectVariableValue variableValue = variable.ProjectVariableValues[indexValue];

                                if (variableValue.Content == old_value)
                                {
                                    try
                                    {
                                        // Found language variable value for current language
                                        variableValue.Checkout();
                                        variableValue.Content = new_value;
                                        variableValue.Checkin();
                                    }
                                    catch (Exception)
                                    {
                                        // ignore, don't stop processing, as this is only our own handling of synchronization
                                    }
                                }
                            }

                            // Only the first matching setting per reporting is processed.
                            break; // Found language variable setting
                        }

                    }
                }
            }
            catch (Exception)
            {
                //  ignore, don't stop processing, as this is only our own handling of synchronization
            }
        }

        #region Show Help

        /// <summary>
        /// The strings help topic is ManageLanguages_Strings; ShowLanguagesHelp below uses
        /// TranslateStrings_Languages.
        /// </summary>
        private void ShowStringsHelp()
        {
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.ManageLanguages_Strings);
        }

        private void ShowLanguagesHelp()
        {
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.TranslateStrings_Languages);
        }
        #endregion

        /// <summary>
        /// Refresh repaints the strip at once, so the text appears even during long work on the UI
        /// thread.
        /// </summary>
        private void SetStatusStripMessage(string sMsg)
        {
            toolStripStatusLabel.Text = sMsg;
            statusStrip.Refresh();
        }

        #endregion

        #endregion

        #region Event handlers

        private void frmSelectLanguage_OnButtonHelp(object sender, System.EventArgs args)
        {
            this.ShowLanguagesHelp();
        }

        /// <summary>
        /// The busy state is set for every action. RemoveLanguage also sets and clears it itself,
        /// and this finally clears it once more. Properties acts only with exactly one selected
        /// row; any exception is reported through messages.
        /// </summary>
        private void tbarLanguages_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                switch ((LanguageToolbarButtonAction)e.Button.Tag)
                {
                    case LanguageToolbarButtonAction.Add:
                        AddLanguage();
                        break;

                    case LanguageToolbarButtonAction.Remove:
                        RemoveLanguage();
                        break;

                    case LanguageToolbarButtonAction.Property:
                        if (lvAvailableLanguages.SelectedItems.Count == 1)
                        {
                            ShowLanguageProperty(lvAvailableLanguages.SelectedItems[0]);
                        }
                        break;

                    case LanguageToolbarButtonAction.Help:
                        ShowLanguagesHelp();
                        break;
                }
            }
            catch (Exception ex)
            {
                messages.Error(ex);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Unlike the toolbar path, which relies on the button being enabled, this path checks the
        /// edit permission directly.
        /// </summary>
        private void lvAvailableLanguages_DoubleClick(object sender, System.EventArgs e)
        {
            // Show property window on double click
            if (lvAvailableLanguages.SelectedItems.Count == 1)
            {
                if (HasEditPermission)
                    ShowLanguageProperty(lvAvailableLanguages.SelectedItems[0]);
            }
        }

        /// <summary>
        /// Gated by the delete button's state, so the Delete key follows the same rules as the
        /// toolbar. KeyData must equal Delete exactly, so Delete pressed with a modifier does
        /// nothing.
        /// </summary>
        private void lvAvailableLanguages_KeyDown(object sender, KeyEventArgs e)
        {
            // Remove language on delete key
            if (e.KeyData == Keys.Delete && m_DeleteAvailableLanguagesButton.Enabled)
            {
                RemoveLanguage();
            }
        }

        /// <summary>
        /// lvAvailableLanguages_SelectedIndexChanged
        /// </summary>
        private void lvAvailableLanguages_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Delete is enabled only when exactly one row is selected, the project has more than
            // one language, and the user has edit permission; Properties needs one selected row
            // and the permission. Without the permission, this handler never enables either
            // button, and Delete keeps its last state. Example: a single-language project with its
            // row selected turns Properties on and Delete off.
            if (m_IsInitialized)
            {
                bool bDeleteState = true;

                if (ProjectLanguages.Count <= 1)
                {
                    // we need guaranteed one language as the application is not able to display without letting the user specify one!
                    bDeleteState = false;
                }

                if (lvAvailableLanguages.SelectedItems.Count == 1)
                {
                    // Properties
                    if (HasEditPermission)
                        m_PropertiesAvailableLanguagesButton.Enabled = true;
                }
                else
                {
                    m_PropertiesAvailableLanguagesButton.Enabled = false;
                    bDeleteState = false;
                }

                if (HasEditPermission)
                    m_DeleteAvailableLanguagesButton.Enabled = bDeleteState;
            }
        }



        /// <summary>
        /// Reloads the list so bold markers and values reflect the edited shared strings.
        /// </summary>
        private void oDisplayControl_SharedStringCollectionEdited(object sender, System.EventArgs e)
        {
            LoadAvailableLanguagesListView();
        }

        /// <summary>
        /// Recomputes the list view column widths for the new size.
        /// </summary>
        private void uscManageLanguages_SizeChanged(object sender, EventArgs e)
        {
            lvAvailableLanguages.AdjustColumnWidth();
        }

        private void tabMain_Enter(object sender, EventArgs e)
        {
            lvAvailableLanguages.Refresh();
            Refresh();
        }

        /// <summary>
        /// Shows the same topic as ShowLanguagesHelp.
        /// </summary>
        private void tpManageLanguages_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.TranslateStrings_Languages);
        }

        private void tpTranslate_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowStringsHelp();
        }

        private void m_refManageLanguages_OnTextElementsHelpEvent(object sender, System.EventArgs e)
        {
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.ManageLanguages_Strings);
        }

        /// <summary>
        /// Shows the same topic as ShowStringsHelp.
        /// </summary>
        void m_StringsControl_HelpClicked(object sender, EventArgs e)
        {
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.ManageLanguages_Strings);
        }

        #endregion

    }
}
