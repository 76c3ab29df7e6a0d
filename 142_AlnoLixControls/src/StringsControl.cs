using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using QuateTo.Controls;
using AlnoLix.Resource;
using AlnoLix.Tree;
using QuaneRaControls;
using System.Text.RegularExpressions;
using AlnoLix.Tools;

namespace AlnoLix.Controls
{
    /// <summary>
    /// A control for editing and viewing project shared strings.
    /// </summary>
    public class StringsControl : UserControl
    {
        #region Fields (7) 

        /// <summary>
        /// The event raised when the help is clicked.
        /// </summary>
        public event EventHandler<EventArgs> HelpClicked;
        /// <summary>
        /// The event handled when an item is selected in the tree view.
        /// </summary>
        public event EventHandler<ProjectSharedStringEventArgs> SelectionChanged;
        /// <summary>
        /// The event raised when an item is double-clicked.
        /// </summary>
        public event EventHandler<ProjectSharedStringEventArgs> DoubleClick;
        /// <summary>
        /// The event raised when a string is modified.
        /// </summary>
        public event EventHandler<ProjectSharedStringEventArgs> StringEdited;
        /// <summary>
        /// The event raised when a string is added.
        /// </summary>
        public event EventHandler<ProjectSharedStringEventArgs> StringAdded;
        /// <summary>
        /// The event raised when a string is removed.
        /// </summary>
        public event EventHandler<ProjectSharedStringEventArgs> StringRemoved;
        /// <summary>
        /// The document holding the strings shown in the control.
        /// </summary>
        private StringsControlTreeDocument stringsControlTreeDocument;
        /// <summary>
        /// This starts as true to match Admin, the view mode the designer sets on the tree view.
        /// </summary>
        private bool immediateUpdate = true;   // indicates whether the changes are immediately applied or not
        private IMessages messages;
        /// <summary>
        /// The project whose strings are shown.
        /// </summary>
        private Project project = null;
        /// <summary>
        /// Default type of user created text.
        /// </summary>
        private EProjectSharedStringType newStringType = EProjectSharedStringType.Unknown;
        /// <summary>
        /// Current language in the control. 
        /// </summary>
        private ProjectLanguage currentLanguage;
        /// <summary>
        /// Initial types of strings that should be displayed. 
        /// </summary>
        private StringType initialTypes;

        private System.ComponentModel.IContainer components;
        private StringsControlTreeView _stringsControlTreeView;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textboxSearchCriteria;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblStringType;
        private QuaneRaControls.ListViewBox listboxStringTypes;
        private System.Windows.Forms.Label lblDisplayLanguages;
        private System.Windows.Forms.Panel panelSearch;
        private QuaneRaControls.ListViewBox listViewLanguages;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnFilter;
        private QuaneRaControls.ListDocBox listDocLanguages;
        private QuaneRaControls.ListDocBox listDocStringTypes;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the <see cref="StringsControl"/> class.
        /// </summary>
        public StringsControl()
        {
            // The search panel starts collapsed, and OnSearch opens it. The string type list is
            // built here from the tree view's available actions as they are at construction, so it
            // is not rebuilt when actions change later.
            this.InitializeComponent();
            this.splitContainer.Panel2Collapsed = true;
            this.listViewLanguages.TreeLinesForRootItem = false;
            this.listboxStringTypes.TreeLinesForRootItem = false;

            FillStringTypes();
        }

        #endregion Constructors 

        #region Properties (39) 

        #region Public Properties (27) 

        /// <summary>
        /// Gets or sets the active control messages. This component uses an adapter system 
        /// (<see cref="IMessages"/>). This system provides the interface 
        /// between any WinForm class and a message transport class 
        /// such as <see cref="MessageBox"/> or <see cref="ToolTip"/> classes.
        /// </summary>
        /// <value>
        /// All the messages from this control are connected to the instance 
        /// given by the control.
        /// </value>
        /// <remarks>
        /// <para>
        /// Available adapters are below:
        /// </para>
        /// <table>
        /// <thead>
        /// <tr>
        /// <th>Adapter</th>
        /// <th>Description</th>
        /// </tr>
        /// <tr>
        /// <td><see cref="ConsoleMessages"/></td>
        /// <td>Sends messages to <see cref="Console"/>.</td>
        /// </tr>
        /// <tr>
        /// <td><see cref="MessageBoxMessages"/></td>
        /// <td>Displays dialog boxes.</td>
        /// </tr>
        /// <tr>
        /// <td><see cref="ToolTipMessages"/></td>
        /// <td>Displays bubble tooltips.</td>
        /// </tr>
        /// </thead>
        /// </table>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public IMessages Messages
        {
            get { return messages; }
            set
            {
                messages = value;
                _stringsControlTreeView.Messages = value;
                // Before the first Fill there is no document. Fill copies the current messages to
                // it when it is created.
                if (stringsControlTreeDocument != null)
                {
                    stringsControlTreeDocument.Messages = value;
                }
            }
        }
        /// <summary>
        /// Gets or sets the Project.
        /// </summary>
        /// <value>
        /// The Project.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Project Project
        {
            get { return project; }
            set { project = value; }
        }
        /// <summary>
        /// Gets or sets the selection mode of the strings view.
        /// </summary>
        /// <value>
        /// The selection mode.
        /// </value>
        public System.Windows.Forms.SelectionMode SelectionMode
        {
            get { return _stringsControlTreeView.SelectionMode; }
            set { _stringsControlTreeView.SelectionMode = value; }
        }
        /// <summary>
        /// Gets the tree view showing the strings.
        /// </summary>
        /// <value>
        /// The tree view.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public IListViewTree TreeView
        {
            get { return _stringsControlTreeView; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [immediate update].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [immediate update]; otherwise, <c>false</c>.
        /// </value>
        /// <exception cref="System.InvalidOperationException">Cannot set ImmediateUpdate to false in Admin view mode!</exception>
        private bool ImmediateUpdate
        {
            get { return immediateUpdate; }
            set
            {
                // Admin mode requires changes to be applied at once. This reads the view's current
                // mode, so the view mode must be changed before this is set.
                if (ViewMode == StringsControlViewMode.Admin && !value)
                {
                    throw new InvalidOperationException("Cannot set ImmediateUpdate to false in Admin view mode!");
                }
                else
                {
                    this.immediateUpdate = value;
                    // The value is kept in the field and handed to the document when Fill creates
                    // it.
                    if (stringsControlTreeDocument != null)
                    {
                        stringsControlTreeDocument.ImmediateUpdate = value;
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the current language shown in the control. 
        /// </summary>
        /// <value>
        /// The current language.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public ProjectLanguage CurrentLanguage
        {
            get { return currentLanguage; }
            set
            {
                // The value is stored so that Fill can pass it to a document created later.
                currentLanguage = value;
                if (stringsControlTreeDocument != null)
                {
                    stringsControlTreeDocument.CurrentLanguage = value;
                }
            }
        }
        /// <summary>
        /// Gets or sets the view mode of the control.
        /// </summary>
        /// <value>
        /// The view mode.
        /// </value>
        public StringsControlViewMode ViewMode
        {
            get { return _stringsControlTreeView.ViewMode; }
            set
            {
                try
                {
                    // The view mode is set first because the ImmediateUpdate setter checks
                    // ViewMode. Setting it the other way round would throw when leaving Admin
                    // mode.
                    _stringsControlTreeView.ViewMode = value;
                    
                    if (value == StringsControlViewMode.Admin)
                    {
                        ImmediateUpdate = true;
                    }
                    else
                    {
                        ImmediateUpdate = false;
                    }
                }
                catch (Exception ex)
                {
                    messages.Error(ex);
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [warn empty built in string].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [warn empty built in string]; otherwise, <c>false</c>.
        /// </value>
        public bool WarnEmptyBuiltInString
        {
            get
            {
                // This reads the document directly, so it can only be used after Fill.
                return stringsControlTreeDocument.WarnEmptyBuiltInString;
            }
            set
            {
                stringsControlTreeDocument.WarnEmptyBuiltInString = value;
            }

        }
        /// <summary>
        /// Gets or sets the edit on DOUBLE CLICK.
        /// </summary>
        /// <value>
        /// The edit on DOUBLE CLICK.
        /// </value>
        public bool EditOnDblClick
        {
            get { return _stringsControlTreeView.EditOnDblClick; }
            set
            {
                _stringsControlTreeView.EditOnDblClick = value;
            }
        }
        /// <summary>
        /// Gets or sets the selected string.
        /// </summary>
        /// <value>
        /// The selected string.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public ProjectSharedString SelectedString
        {
            get
            {
                // A failure is reported through Messages and read as "no selection".
                try
                {
                    return stringsControlTreeDocument.CurrentSelection;
                }
                catch (Exception ex)
                {
                    messages.Error(ex);
                    return null;
                }
            }
            set
            {
                try
                {
                    // After the selection changes, the toolbar state is refreshed and the tree
                    // scrolls to show the new selection.
                    stringsControlTreeDocument.CurrentSelection = value;
                    _stringsControlTreeView.UpdateToolbarButtons();
                    stringsControlTreeDocument.EnsureSelectionVisible();
                }
                catch (Exception ex)
                {
                    // The error is reported and then rethrown, so the caller still sees the
                    // failure.
                    messages.Error(ex);
                    throw;
                }
            }
        }
        /// <summary>
        /// Gets or sets the string type.
        /// </summary>
        /// <value>
        /// The string type.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public StringType StringType
        {
            get
            {
                try
                {
                    // On failure the error is reported and None is returned.
                    return stringsControlTreeDocument.StringType;
                }
                catch (Exception ex)
                {
                    messages.Error(ex);
                    return StringType.None;
                }
            }
            set
            {
                try
                {
                    // Changing the types refreshes the toolbar and redraws the whole control.
                    stringsControlTreeDocument.StringType = value;
                    _stringsControlTreeView.UpdateToolbarButtons();
                    this.Refresh();
                }
                catch (Exception ex)
                {
                    messages.Error(ex);
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Gets the selected strings.
        /// </summary>
        /// <value>
        /// The selected strings.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public List<ProjectSharedString> SelectedStrings
        {
            get
            {
                // A new list is built on each read. Entries are null for selected nodes that carry
                // no ProjectSharedString.
                List<ProjectSharedString> res = new List<ProjectSharedString>();
                ITreeNodeCollection coll = stringsControlTreeDocument.GetSelection();
                foreach (ITreeNodeExt2 node in coll)
                {
                    res.Add(node.UserData as ProjectSharedString);
                }
                return res;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [show toolbar].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show toolbar]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowToolbar
        {
            get { return _stringsControlTreeView.ViewToolbar; }
            set { _stringsControlTreeView.ViewToolbar = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [show name column].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show name column]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowNameColumn
        {
            get
            {
                return _stringsControlTreeView.ShowNameColumn;
            }
            set
            {
                _stringsControlTreeView.ShowNameColumn = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [show type column].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show type column]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowTypeColumn
        {
            get
            {
                return _stringsControlTreeView.ShowTypeColumn;
            }
            set
            {
                _stringsControlTreeView.ShowTypeColumn = value;
            }
        }
        /// <summary>
        /// Gets or sets the new type of the string.
        /// </summary>
        /// <value>
        /// The new type of the string.
        /// </value>
        public EProjectSharedStringType NewStringType
        {
            get { return newStringType; }
            set
            {
                // The value is stored so that Fill can pass it to a document created later. It
                // decides the type of strings created by AddNewString.
                newStringType = value;
                if (stringsControlTreeDocument != null)
                {
                    stringsControlTreeDocument.NewStringType = value;
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether all languages are shown in search mode.
        /// </summary>
        /// <value>
        /// <c>true</c> if all languages should be shown in search mode.
        /// </value>
        public bool ShowAllLanguages
        {
            get
            {
                return _stringsControlTreeView.ShowAllLanguages;
            }
            set
            {
                _stringsControlTreeView.ShowAllLanguages = value;
            }
        }
        #endregion Public Properties 
        #endregion Properties 

        #region Methods (63) 

        #region Public Methods (24) 

        public override void Refresh()
        {
            try
            {
                // The document is refreshed before the view so the view redraws from updated data.
                stringsControlTreeDocument.Refresh();
                _stringsControlTreeView.Refresh();
                base.Refresh();
            }
            catch (Exception ex)
            {
                messages.Error(ex);
            }
        }
        public void Refresh(ProjectSharedString str)
        {
            try
            {
                // Only the given string is refreshed in the document, then the view is redrawn.
                stringsControlTreeDocument.Refresh(str);
                _stringsControlTreeView.Refresh();
            }
            catch (Exception ex)
            {
                messages.Error(ex);
            }
        }
        /// <summary> 
        /// Indicates that the changes must be committed.
        /// </summary>
        public bool Commit()
        {
            try
            {
                // Any failure is reported and read as false.
                return stringsControlTreeDocument.Commit();
            }
            catch (Exception ex)
            {
                messages.Error(ex);
            }
            return false;
        }
        /// <summary> 
        /// Indicates that the changes must be undone.
        /// </summary>
        public bool Cancel()
        {
            try
            {
                // Any failure is reported and read as false.
                return stringsControlTreeDocument.Cancel();
            }
            catch (Exception ex)
            {
                messages.Error(ex);
            }
            return false;
        }
        /// <summary>
        /// Show language in the control.
        /// </summary>
        /// <param name="language">The language to add.</param>
        public void ShowLanguage(ProjectLanguage language)
        {
            // The language is shown in the tree, then the search panel's language list is rebuilt
            // to stay in step.
            _stringsControlTreeView.LanguageAdded(language);
            FillLanguages();
        }
        /// <summary>
        /// Hides the language.
        /// </summary>
        /// <param name="language">The language to remove.</param>
        public void HideLanguage(ProjectLanguage language)
        {
            // The language is hidden in the tree, then the search panel's language list is rebuilt
            // to stay in step.
            _stringsControlTreeView.LanguageRemoved(language);
            FillLanguages();
        }
        /// <summary>
        /// Adds a new string of the NewStringType type.
        /// </summary>
        public void AddNewString()
        {
            // The string type argument is None here because the new string takes its type from
            // NewStringType.
            this._stringsControlTreeView.OnCommand((int)StringsControlCommand.AddString, (int)StringType.None);
        }
        /// <summary>
        /// Removes the selected strings from the control and from the <see cref="Project"/>.
        /// </summary>
        public void RemoveString()
        {
            // The string type argument is None here. The command acts on the current selection.
            this._stringsControlTreeView.OnCommand((int)StringsControlCommand.RemoveString, (int)StringType.None);
        }
        /// <summary>
        /// Enables the action.
        /// </summary>
        /// <param name="cmd">The CMD.</param>
        public void EnableAction(StringsControlCommand cmd)
        {
            _stringsControlTreeView.EnableAction(cmd);
        }
        /// <summary>
        /// Disables the action.
        /// </summary>
        /// <param name="cmd">The CMD.</param>
        public void DisableAction(StringsControlCommand cmd)
        {
            _stringsControlTreeView.DisableAction(cmd);
            StringType st = _stringsControlTreeView.Convert(cmd);
            // Before Fill, only the cached types are narrowed. Afterwards, the disabled type is
            // removed from the document's current filter.
            if (stringsControlTreeDocument == null)
            {
                this.initialTypes = this.initialTypes & ~st;
            }
            else
            {
                stringsControlTreeDocument.StringType = stringsControlTreeDocument.StringType & ~st;
            }
        }
        /// <summary>
        /// Fills this StringsControl strings, according to the specified types.
        /// </summary>
        /// <param name="types"></param>
        public void Fill(StringType types)
        {
            // Only types whose command the tree view offers are kept. For example, asking for Text
            // and ReportName when only Texts is available filters on Text alone.
            List<StringsControlCommand> available = _stringsControlTreeView.AvailableActions;
            this.initialTypes = types;
            
            StringsControlCommand cmd;
            StringType realtypes = StringType.None;
            foreach (StringType val in Enum.GetValues(typeof(StringType)))
            {
                cmd = _stringsControlTreeView.Convert(val);
                if (types.HasFlag(val) && available.Contains(cmd)) realtypes = realtypes | val;
            }
            
            // Create StringsControlTreeDocument instance and make connexion with view 
            if (stringsControlTreeDocument == null)
            {
                if (project != null)
                {
                    stringsControlTreeDocument = new StringsControlTreeDocument(project);
                    InitializeDocument(stringsControlTreeDocument);
                    stringsControlTreeDocument.Initialize(project);
                    stringsControlTreeDocument.Messages = messages;
                }
                else
                {
                    throw new InvalidOperationException("Either Project or ProjectSharedString must be set. Cannot create _stringsControlTreeDocument.");
                }

                // Values set on this control before the first Fill were only cached in fields, so
                // they are copied into the new document here.
                stringsControlTreeDocument.CurrentLanguage = this.CurrentLanguage;
                stringsControlTreeDocument.NewStringType = this.NewStringType;
                stringsControlTreeDocument.ImmediateUpdate = this.ImmediateUpdate;
                
                // The view is bound to the document only after the document has all its settings.
                _stringsControlTreeView.Initialize(this, stringsControlTreeDocument);
            }
            
            stringsControlTreeDocument.StringType = realtypes;
            
            // The toolbar receives the requested types, while the document receives only the
            // available subset.
            _stringsControlTreeView.UpdateToolbarButtons(types);
            
            // Strings are loaded last, after the type filter is in place.
            stringsControlTreeDocument.FillStrings();
        }

        #endregion Public Methods 

        #region Internal Methods (3) 

        /// <summary>
        /// Called when [search].
        /// </summary>
        internal void OnSearch()
        {
            Cursor pointer = Cursor.Current;
            try
            {
                // The language list is rebuilt each time the panel opens, so languages shown or
                // hidden since the last opening appear. Closing the panel does no work.
                if (splitContainer.Panel2Collapsed == true)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    FillLanguages();
                }
                splitContainer.Panel2Collapsed = !splitContainer.Panel2Collapsed;
            }
            finally
            {
                // The cursor is restored even if filling the languages throws.
                Cursor.Current = pointer;
            }
        }

        /// <summary>
        /// Called when [help clicked].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void OnHelpClicked(object sender, EventArgs e)
        {
            // The sender from the view is passed on unchanged, not this control.
            if (HelpClicked != null)
            {
                this.HelpClicked(sender,e);
            }
        }

        #endregion Internal Methods 

        #region Private Methods (36) 

        /// <summary>
        /// Fills the string types.
        /// </summary>
        private void FillStringTypes()
        {
            listDocStringTypes.RootNode.RemoveChilds(true);

            listboxStringTypes.IconImageList = StringTypeImages.ImageList;
            ITreeNode node;
            
            List<StringsControlCommand> actions = this._stringsControlTreeView.AvailableActions;

            // A type row is added only when its command is available, so the search panel never
            // offers a type the tree view cannot show.
            if (actions.Contains(StringsControlCommand.Texts))
            {
                node = listDocStringTypes.RootNode.AddChild(Strings_Controls_StringsControl.Text, StringTypeImages.GetImageIndex(Images.DesignObjects_Text_vimg_standard), true, false, 0);
                // AddChild may return null, and in that case the row gets no type description and
                // Search ignores it.
                if (node != null) node.UserData = new StringTypeDescription(Strings_Controls_StringsControl.Text, StringType.Text);
            }
            if (actions.Contains(StringsControlCommand.ReportNames))
            {
                node = listDocStringTypes.RootNode.AddChild(Strings_Controls_StringsControl.ReportName, StringTypeImages.GetImageIndex(Images.Report_vimg_ReportPanelEditor), true, false, 0);
                if (node != null) node.UserData = new StringTypeDescription(Strings_Controls_StringsControl.ReportName, StringType.ReportName);
            }
            if (actions.Contains(StringsControlCommand.FolderNames))
            {
                node = listDocStringTypes.RootNode.AddChild(Strings_Controls_StringsControl.FolderName, StringTypeImages.GetImageIndex(Images.Folder_vimg_folder), true, false, 0);
                if (node != null) node.UserData = new StringTypeDescription(Strings_Controls_StringsControl.FolderName, StringType.FolderName);
            }
            if (actions.Contains(StringsControlCommand.PointOfViews))
            {
                node = listDocStringTypes.RootNode.AddChild(Strings_Controls_StringsControl.PointOfView, StringTypeImages.GetImageIndex(Images.DesignObjects_PointOfView_vimg_standard), true, false, 0);
                if (node != null) node.UserData = new StringTypeDescription(Strings_Controls_StringsControl.PointOfView, StringType.Pov);
            }
            if (actions.Contains(StringsControlCommand.VisualFrameworkString))
            {
                // These types have no icon, so a null image array is passed.
                node = listDocStringTypes.RootNode.AddChild(Strings_Controls_StringsControl.VisualFrameworkString, null, true, false, 0);
                if (node != null) node.UserData = new StringTypeDescription(Strings_Controls_StringsControl.VisualFrameworkString, StringType.VisualFrameworkString);
            }
            if (actions.Contains(StringsControlCommand.BookName))
            {
                node = listDocStringTypes.RootNode.AddChild(Strings_Controls_StringsControl.BookName, null, true, false, 0);
                if (node != null) node.UserData = new StringTypeDescription(Strings_Controls_StringsControl.BookName, StringType.BookName);
            }
            if (actions.Contains(StringsControlCommand.BookFolderName))
            {
                node = listDocStringTypes.RootNode.AddChild(Strings_Controls_StringsControl.BookFolderName, null, true, false, 0);
                if (node != null) node.UserData = new StringTypeDescription(Strings_Controls_StringsControl.BookFolderName, StringType.BookFolderName);
            }
            if (actions.Contains(StringsControlCommand.ScheduleName))
            {
                node = listDocStringTypes.RootNode.AddChild(Strings_Controls_StringsControl.ScheduleName, null, true, false, 0);
                if (node != null) node.UserData = new StringTypeDescription(Strings_Controls_StringsControl.ScheduleName, StringType.ScheduleName);
            }
            if (actions.Contains(StringsControlCommand.ObjectDescription))
            {
                node = listDocStringTypes.RootNode.AddChild(Strings_Controls_StringsControl.ObjectDescription, null, true, false, 0);
                if (node != null) node.UserData = new StringTypeDescription(Strings_Controls_StringsControl.ObjectDescription, StringType.ObjectDescription);
            }

            listboxStringTypes.UsedDocument = listDocStringTypes;
        }
        /// <summary>
        /// Fills the languages.
        /// </summary>
        private void FillLanguages()
        {
            if (listDocLanguages.RootNode.ChildCount > 0)
            {
                listDocLanguages.RootNode.RemoveChilds(true);
            }
            this.listViewLanguages.IconImageList = DWCoreCultureInfos.ImageList;
            ITreeNode node;
            // This needs Project to be set, and it lists every project language, not only the ones
            // shown in the tree.
            foreach (ProjectLanguage lang in project.ProjectLanguages)
            {
                node = listDocLanguages.RootNode.AddChild(lang.Name, GetLanguageImages(lang), true, false, 0);
                if (node != null) node.UserData = lang;
            }
            listViewLanguages.UsedDocument = listDocLanguages;
        }
        /// <summary>
        /// Gets the language images.
        /// </summary>
        /// <param name="lang">The lang.</param>
        /// <returns></returns>
        private int[] GetLanguageImages(ProjectLanguage lang)
        {
            int num = DWCoreCultureInfos.GetDWCoreCulterInfoImageIndex(lang.Culture);
            // The node takes four image indexes, and every entry uses the same culture image.
            return new int[] { num, num, num, num };
        }
        /// <summary>
        /// Filters.
        /// </summary>
        private void Search()
        {
            StringType sType = StringType.None;
            StringTypeDescription desc;
            foreach (ITreeNode node in listDocStringTypes.GetSelection())
            {
                desc = node.UserData as StringTypeDescription;
                if (desc != null) sType |= desc.StringType;
            }

            List<ProjectLanguage> langs = new List<ProjectLanguage>();
            ProjectLanguage lang;
            // Every selected node adds an entry. A node whose data is not a ProjectLanguage adds
            // null.
            foreach (ITreeNode node in listDocLanguages.GetSelection())
            {
                lang = node.UserData as ProjectLanguage;
                langs.Add(lang); 
            }
            
            List<string> regexs = GetRegularExpressions();
            // The visibility of the name column is passed to the document's filter along with the
            // criteria.
            bool hideName = _stringsControlTreeView.IsNameColumnVisible;

            stringsControlTreeDocument.Filter(sType, langs, regexs, hideName);
        }
        /// <summary>
        /// Resets the filter.
        /// </summary>
        private void Reset()
        {
            stringsControlTreeDocument.ResetFilter(true);
        }
        /// <summary>
        /// Gets the regular expressions.
        /// </summary>
        /// <returns></returns>
        private List<string> GetRegularExpressions()
        {
            string modifiedSearch;
            string moreModifiedSearch;
            string searchText = this.textboxSearchCriteria.Text;
            List<string> res = new List<string>();
            
            // Split search Terms an check them
            if (searchText != string.Empty)
            {
                string[] searchTerms = searchText.Split(';');
                foreach (string searchTerm in searchTerms)
                {
                    if (searchTerm.Trim() != string.Empty)
                    {
                        modifiedSearch = searchTerm.Trim();
                        
                        modifiedSearch = Regex.Escape(modifiedSearch);

                        // Regex.Escape turned '*' into "\*" and '|' into "\|". These replacements
                        // restore them as "any run of characters" and as alternation. Other regex
                        // symbols stay literal.
                        modifiedSearch = modifiedSearch.Replace(@"\*", @"(.)*");
                        modifiedSearch = modifiedSearch.Replace(@"\|", @"|");
                        moreModifiedSearch = "^(?:" + modifiedSearch + ")$";

                        res.Add(moreModifiedSearch); ;
                    }
                }
            }
            else
            {
                // An empty search box gives a single match-all pattern, so filtering by type and
                // language alone still returns every name.
                res.Add(@".*");
            }
            return res;
        }


        #region View events

        private void btnFilter_Click(object sender, EventArgs e)
        {
            try
            {
                Search();
            }
            catch (Exception ex)
            {
                messages.Error(ex);
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                Reset();
            }
            catch (Exception ex)
            {
                messages.Error(ex);
            }
        }
        /// <summary>
        /// Called when [node double clicked].
        /// </summary>
        /// <param name="e">The <see cref="ListControlEventArgs"/> instance containing the event data.</param>
        internal void OnNodeDoubleClicked(ListControlEventArgs e)
        {
            if (DoubleClick != null)
            {
                // The string is null when the clicked node does not hold a ProjectSharedString.
                // The argument object is only built when there is a subscriber.
                ProjectSharedString str = e.Node.UserData as ProjectSharedString;
                this.DoubleClick(this, new ProjectSharedStringEventArgs(str));
            }
        }
        /// <summary>
        /// Called when [selection changed].
        /// </summary>
        /// <param name="e">The <see cref="ListControlEventArgs"/> instance containing the event data.</param>
        internal void OnSelectionChanged(ListControlEventArgs e)
        {
            if (SelectionChanged != null)
            {
                // The string is null when the node does not hold a ProjectSharedString.
                ProjectSharedString str = e.Node.UserData as ProjectSharedString;
                this.SelectionChanged(this, new ProjectSharedStringEventArgs(str));
            }
        }
        /// <summary>
        /// Fired when a node has been edited manually.
        /// </summary>
        /// <param name="e">The <see cref="ListControlTreeEventArgs"/> instance containing the event data.</param>
        internal void OnNodeEdited(ListControlTreeEventArgs e)
        {
            if (StringEdited != null)
            {
                // The string is null when the edited node does not hold a ProjectSharedString.
                ProjectSharedString str = e.Node.UserData as ProjectSharedString;
                this.StringEdited(this, new ProjectSharedStringEventArgs(str));
            }
        }
        /// <summary>
        /// Called when [string removed].
        /// </summary>
        /// <param name="str">The string.</param>
        internal void OnStringRemoved(ProjectSharedString str)
        {
            // The event fires only when someone is subscribed.
            if (StringRemoved != null)
                StringRemoved(this, new ProjectSharedStringEventArgs(str));
        }
        /// <summary>
        /// Called when [string added].
        /// </summary>
        /// <param name="str">The string.</param>
        internal void OnStringAdded(ProjectSharedString str)
        {
            if (StringAdded != null)
                StringAdded(this, new ProjectSharedStringEventArgs(str));
        }

        #endregion

        #region Doc methods
        private void InitializeDocument(StringsControlTreeDocument document)
        {
            // This sets up the field, not the parameter, so it must be called after the field has
            // been assigned.
            stringsControlTreeDocument.AllowColumnEdit = true;
            stringsControlTreeDocument.AllowNodeEdit = true;
            stringsControlTreeDocument.AllowSubControls = true;
            stringsControlTreeDocument.NodeEditMode = EditMode.TextBox_EscapeQuits | EditMode.TextBox_ModeSwitch;
            stringsControlTreeDocument.ShowChildrensOfInvisibleNode = false;
            // Custom sorting leaves the order to the document's own comparison, in ascending
            // order.
            stringsControlTreeDocument.SortingMode = SortMode.Custom;
            stringsControlTreeDocument.SortingOrder = QuaneRaControls.SortOrder.Ascending;
        }


        #endregion
        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only designer components are disposed here. Child controls are disposed by the base
            // class.
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StringsControl));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this._stringsControlTreeView = new AlnoLix.Controls.StringsControlTreeView();
            this.panelSearch = new System.Windows.Forms.Panel();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnFilter = new System.Windows.Forms.Button();
            this.listViewLanguages = new QuaneRaControls.ListViewBox();
            this.label1 = new System.Windows.Forms.Label();
            this.listboxStringTypes = new QuaneRaControls.ListViewBox();
            this.lblStringType = new System.Windows.Forms.Label();
            this.lblDisplayLanguages = new System.Windows.Forms.Label();
            this.textboxSearchCriteria = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.listDocLanguages = new QuaneRaControls.ListDocBox();
            this.listDocStringTypes = new QuaneRaControls.ListDocBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.panelSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this._stringsControlTreeView);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.panelSearch);
            // 
            // _stringsControlTreeView
            // 
            resources.ApplyResources(this._stringsControlTreeView, "_stringsControlTreeView");
            this._stringsControlTreeView.Caption = false;
            this._stringsControlTreeView.EditOnDblClick = true;
            this._stringsControlTreeView.Header = true;
            this._stringsControlTreeView.Messages = null;
            this._stringsControlTreeView.Name = "_stringsControlTreeView";
            this._stringsControlTreeView.RowLinesMode = QuaneRaControls.RowLinesMode.Header | QuaneRaControls.RowLinesMode.Rows;
            this._stringsControlTreeView.ShowNameColumn = false;
            this._stringsControlTreeView.ShowNodeIcon = false;
            this._stringsControlTreeView.ShowTypeColumn = false;
            this._stringsControlTreeView.ViewMode = AlnoLix.Controls.StringsControlViewMode.Admin;
            // 
            // panelSearch
            // 
            resources.ApplyResources(this.panelSearch, "panelSearch");
            this.panelSearch.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelSearch.Controls.Add(this.btnReset);
            this.panelSearch.Controls.Add(this.btnFilter);
            this.panelSearch.Controls.Add(this.listViewLanguages);
            this.panelSearch.Controls.Add(this.label1);
            this.panelSearch.Controls.Add(this.listboxStringTypes);
            this.panelSearch.Controls.Add(this.lblStringType);
            this.panelSearch.Controls.Add(this.lblDisplayLanguages);
            this.panelSearch.Controls.Add(this.textboxSearchCriteria);
            this.panelSearch.Controls.Add(this.label2);
            this.panelSearch.Name = "panelSearch";
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.Name = "btnReset";
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnFilter
            // 
            resources.ApplyResources(this.btnFilter, "btnFilter");
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // listViewLanguages
            // 
            resources.ApplyResources(this.listViewLanguages, "listViewLanguages");
            this.listViewLanguages.Caption = false;
            this.listViewLanguages.CaptionText = "Languages";
            this.listViewLanguages.InitialIndent = 3;
            this.listViewLanguages.Name = "listViewLanguages";
            this.listViewLanguages.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // listboxStringTypes
            // 
            resources.ApplyResources(this.listboxStringTypes, "listboxStringTypes");
            this.listboxStringTypes.Caption = false;
            this.listboxStringTypes.CaptionText = "String Types";
            this.listboxStringTypes.InitialIndent = 3;
            this.listboxStringTypes.Name = "listboxStringTypes";
            this.listboxStringTypes.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            // 
            // lblStringType
            // 
            resources.ApplyResources(this.lblStringType, "lblStringType");
            this.lblStringType.Name = "lblStringType";
            // 
            // lblDisplayLanguages
            // 
            resources.ApplyResources(this.lblDisplayLanguages, "lblDisplayLanguages");
            this.lblDisplayLanguages.Name = "lblDisplayLanguages";
            // 
            // textboxSearchCriteria
            // 
            resources.ApplyResources(this.textboxSearchCriteria, "textboxSearchCriteria");
            this.textboxSearchCriteria.Name = "textboxSearchCriteria";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // listDocLanguages
            // 
            this.listDocLanguages.AllowNodeDraggingOut = false;
            this.listDocLanguages.DataBufferSize = -1;
            this.listDocLanguages.ShowChildrensOfInvisibleNode = false;
            this.listDocLanguages.SortingComparer = null;
            // 
            // listDocStringTypes
            // 
            this.listDocStringTypes.AllowNodeDraggingOut = false;
            this.listDocStringTypes.DataBufferSize = -1;
            this.listDocStringTypes.ShowChildrensOfInvisibleNode = false;
            this.listDocStringTypes.SortingComparer = null;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "StringsControl";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.panelSearch.ResumeLayout(false);
            this.panelSearch.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion Private Methods 

        #endregion Methods 
    }
}
