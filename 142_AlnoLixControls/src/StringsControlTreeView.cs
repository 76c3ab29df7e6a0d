/*
 * Shows the translatable strings of a project as a grid, with one row per string and, besides the
 * name and type columns, one column per project language. It also builds the toolbar and context
 * menus that drive that grid. Almost every action goes through OnCommand, which changes the
 * StringsControlTreeDocument held as UsedDocument and then reloads or refreshes the view. The
 * string-type filter is kept in two places, the checked state of the text-type menu items and
 * Document.StringType, and the UpdateStringType overloads and UpdateToolbarButtons copy one into
 * the other. The _availableActions list, set by the view mode or by EnableAction and
 * DisableAction, decides which toolbar items, separators and header menu items are visible.
 * Selection, edit, delete, copy and paste events from the base ListViewTree are passed on to the
 * document and to the owning StringsControl.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Linq;

using QuateTo.Controls;
using QuaneRaControls;
using AlnoLix.Tools;
using AlnoLix.Resource;
using AlnoLix.Tree;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;

namespace AlnoLix.Controls
{
    /// <summary>
    /// Represents the string tree view
    /// </summary>
    internal class StringsControlTreeView : ListViewTree, IListViewToolbar, ITreeItemToolbar, IListViewLocalMenu, ITreeItemLocalMenu
    {
        /// <summary>
        /// Width in pixels given to the name column, the type column and every language column when
        /// the columns are created.
        /// </summary>
        private const int ColumnWidth = 120;

        /// <summary>
        /// True while every language column is visible. It is recomputed whenever language columns
        /// are shown or hidden, and CreateColumns applies it again after the columns are rebuilt.
        /// </summary>
        private bool _showAllLanguages;
        private StringsControlViewMode _viewMode;
        /// <summary>
        /// Commands whose toolbar items are visible. The language header menu also reads this list
        /// to decide whether to show its name and type entries, and the text-type commands change
        /// the filter only when their command is listed here.
        /// </summary>
        private List<StringsControlCommand> _availableActions;
        /// <summary>
        /// Wanted visibility of column 0. It is kept here so that CreateColumns can apply it even
        /// when it was set before any column existed.
        /// </summary>
        private bool _showNameColumn;
        private bool _showTypeColumn;
        /// <summary>
        /// Owning control that receives search, help, selection, edit, add and remove
        /// notifications. It is assigned only in Initialize.
        /// </summary>
        private StringsControl _stringsControl;

        // tool bar controls
        private ToolStripSeparator _toolbarTextTypeSeparator;
        /// <summary>
        /// Separators that end each toolbar group. UpdateSeparators hides each one when none of its
        /// group's commands is available.
        /// </summary>
        private ToolStripSeparator _toolbarAddRemoveSeparator;
        private ToolStripSeparator _toolbarShowMissingTranslationsSeparator;
        private ToolStripSeparator _toolbarImportExportSeparator;
        private ToolStripSeparator _tooblarSearchSeparator;

        /// <summary>
        /// Drop-down that holds the text-type filter items. It is hidden together with its
        /// separator when no text-type command is available.
        /// </summary>
        private ToolStripDropDownButton _dropDownTexts;
        /// <summary>
        /// Drop-down listing the visible columns. It is created empty, and its items are rebuilt
        /// from GenerateLanguageMenuItems each time column visibility changes.
        /// </summary>
        private ToolStripDropDownButton _dropDownLanguages;

        /// <summary>
        /// Item list handed to the toolbar. It stays null until the toolbar enumerator first runs,
        /// and UpdateSeparators uses that null as its "not built yet" test.
        /// </summary>
        private List<ToolStripItem> _toolbarItems;
        /// <summary>
        /// Maps each command to its toolbar or menu item, so that visibility, check state and
        /// enabled state can be set by command. It is null until the toolbar has been built.
        /// </summary>
        private Dictionary<StringsControlCommand, ToolStripItem> _toolStripItems;
        /// <summary>
        /// Part of the control the context menu is being built for. It selects which menu the
        /// local-menu enumerator returns.
        /// </summary>
        private ControlPart _controlPart;
        
        /// <summary>
        /// Languages in display order: the current language first, then the rest by name. The
        /// header menu lists languages in this order.
        /// </summary>
        private List<ProjectLanguage> _projectLangSorted;
        /// <summary>
        /// Set by a double click and cleared by the next edit attempt. It lets OnNodeEditing block
        /// an edit that a double click started.
        /// </summary>
        private bool dblClicked;
        /// <summary>
        /// Cached result of IsSelectionDeletable for the current selection. The Cut menu item and
        /// OnNodeDeleting read it, so it must be refreshed through OnNodeSelected whenever the
        /// selection or its contents change.
        /// </summary>
        private bool isSelectionDeletable;

        /// <summary>
        /// Generated whenever a strings is added
        /// </summary>
        public event EventHandler<ProjectSharedStringEventArgs> StringAdded;

        /// <summary>
        /// Generated whenever a string is removed
        /// </summary>
        public event EventHandler<ProjectSharedStringEventArgs> StringRemoved;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public StringsControlTreeView()
        {
            // Name and type columns start hidden and all language columns start shown.
            // CreateColumns applies these values when the columns are built.
            _showNameColumn = false;
            _showTypeColumn = false;
            _showAllLanguages = true;
            _projectLangSorted = new List<ProjectLanguage>();
            _availableActions = new List<StringsControlCommand>();
            EditOnDblClick = true;
        }

        /// <summary>
        /// Initialize the control with a document
        /// </summary>
        /// <param name="document">The document to use</param>
        public void Initialize(StringsControl stringsControl, StringsControlTreeDocument document)
        {
            // The document must be assigned before CreateColumns runs, because column creation
            // reads the languages and the type column ID from Document.
            _stringsControl = stringsControl;
            this.UsedDocument = document;

            TreeLinesForRootItem = false;
            TreeLines = false;

            this.AllowSubColumns = true;
            this.IconImageList = ImageManager.Singleton.ImageList;
            this.MenuToolbarImageList = ImageManager.Singleton.ImageList;

            // CreateColumns below fills _dropDownLanguages, which only the toolbar enumerator
            // creates, so the toolbar has to be attached before the columns are built.
            this.AttachToolbar(this);
            this.ToolbarVisible = true;

            this.AttachContextMenu(this);
            this.ColumnImageList = DWCoreCultureInfos.ImageList;

            // These flags allow adding and deleting rows in the base control. The add and delete
            // requests then come back as NewNodeAdding and NodeDeleting events, which are handled
            // in this class.
            document.AllowNodeDeleting = true;
            document.AllowNodeAdding = true;
            document.AddNodeAndEdit = true;
            document.AddNodeExternal = true;

            // Columns are created before the handlers are registered, so building the columns
            // raises no handled selection events.
            CreateColumns();
            RegisterHandlers();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the messages handler
        /// </summary>
        public IMessages Messages { get; set; }

        /// <summary>
        /// Gets the document
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public StringsControlTreeDocument Document
        {
            // Returns null until Initialize has run, or when UsedDocument holds another document
            // type. Several members test for that null before touching the document.
            get { return this.UsedDocument as StringsControlTreeDocument; }
        }

        /// <summary>
        /// Determines whether to show all languages or only one column
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(true)]
        public bool ShowAllLanguages
        {
            get
            {
                return _showAllLanguages;
            }
            set
            {
                 _showAllLanguages = value;
                // Before Initialize the value is only stored. CreateColumns applies it later
                // through OnShowAllLanguages.
                if (Document != null)
                {
                    OnShowAllLanguages(_showAllLanguages);
                }
            }
        }

        /// <summary>
        /// View mode for tree view
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(StringsControlViewMode.Admin)]
        public StringsControlViewMode ViewMode
        {
            get
            {
                return _viewMode;
            }
            set
            {
                _viewMode = value;

                // Replaces the set of visible commands and then rebuilds the string-type filter
                // from the text-type menu checks. When a document is set, the toolbar items must
                // already exist, because UpdateStringType casts them from _toolStripItems.
                UpdateViewMode();
            }
        }

        /// <summary>
        /// Determines whether the name column is visible or not
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsNameColumnVisible
        {
            get
            {
                // Reads column 0 directly, which CreateColumns sets up as the name column.
                return this.Columns[0].Visible;
            }
        }

        /// <summary>
        /// Determines whether the toolbar is visible or not
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        public bool ViewToolbar
        {
            get
            {
                return this.ToolbarVisible;
            }
            set
            {
                this.ToolbarVisible = value;
            }
        }
        
        /// <summary>
        /// Gets the languages whose columns are displayed
        /// </summary>
        private List<ProjectLanguage> DisplayedLanguages
        {
            get
            {
                // Collects the languages whose columns are visible, in document order. Import and
                // export use this list, so hidden languages are neither imported nor exported.
                List<ProjectLanguage> languages = new List<ProjectLanguage>();

                foreach (ProjectLanguage lang in Document.Languages)
                {
                    if (Columns.GetColumn(Document.GetColumnID(lang)).Visible)
                    {
                        languages.Add(lang);
                    }
                }

                return languages;
            }
        }

        /// <summary>
        /// Same list instance as _availableActions, so callers see later changes to it.
        /// </summary>
        internal List<StringsControlCommand> AvailableActions
        {
            get
            {
                return _availableActions;
            }
        }

        #endregion

        #region Interface implementations

        /// <summary>
        /// Returns the enumerator
        /// </summary>
        /// <returns></returns>
        IEnumerator ITreeItemToolbar.GetEnumerator()
        {
            // The toolbar is built once, on the first enumeration. Later calls return the same
            // cached items, so state set on them, such as check marks and visibility, is kept.
            if (_toolbarItems == null)
            {
                ToolbarBuilder toolbarBuilder = new ToolbarBuilder();

                _toolbarItems = toolbarBuilder.CreateContainer();
                // Each text-type menu item is created unchecked. UpdateToolbarButtons sets their
                // check marks from Document.StringType.
                _toolStripItems = new Dictionary<StringsControlCommand, ToolStripItem>();

                MenuBuilder textMenuBuilder = new MenuBuilder();
                ArrayList textContainer = textMenuBuilder.CreateContainer();

                // The text-type items go into a separate container that becomes the dropdown of
                // the texts button below. They are not added to the top-level toolbar.
                ToolStripItem tsItem = textMenuBuilder.AddItem(Strings_Controls_StringsControl.Text, StringsControlCommand.Texts, (int)Images.TiText, false);
                _toolStripItems.Add(StringsControlCommand.Texts, tsItem);

                tsItem = textMenuBuilder.AddItem(Strings_Controls_StringsControl.FolderName, StringsControlCommand.FolderNames, (int)Images.TiStringFolderName, false);
                _toolStripItems.Add(StringsControlCommand.FolderNames, tsItem);

                tsItem = textMenuBuilder.AddItem(Strings_Controls_StringsControl.ReportName, StringsControlCommand.ReportNames, (int)Images.TiStringReportName, false);
                _toolStripItems.Add(StringsControlCommand.ReportNames, tsItem);

                tsItem = textMenuBuilder.AddItem(Strings_Controls_StringsControl.PointOfView, StringsControlCommand.PointOfViews, (int)Images.TiStringPointOfView, false);
                _toolStripItems.Add(StringsControlCommand.PointOfViews, tsItem);

                tsItem = textMenuBuilder.AddItem(Strings_Controls_StringsControl.VisualFrameworkString, StringsControlCommand.VisualFrameworkString, false);
                _toolStripItems.Add(StringsControlCommand.VisualFrameworkString, tsItem);

                tsItem = textMenuBuilder.AddItem(Strings_Controls_StringsControl.BookName, StringsControlCommand.BookName, false);
                _toolStripItems.Add(StringsControlCommand.BookName, tsItem);

                tsItem = textMenuBuilder.AddItem(Strings_Controls_StringsControl.BookFolderName, StringsControlCommand.BookFolderName, false);
                _toolStripItems.Add(StringsControlCommand.BookFolderName, tsItem);

                tsItem = textMenuBuilder.AddItem(Strings_Controls_StringsControl.ScheduleName, StringsControlCommand.ScheduleName, false);
                _toolStripItems.Add(StringsControlCommand.ScheduleName, tsItem);

                tsItem = textMenuBuilder.AddItem(Strings_Controls_StringsControl.ObjectDescription, StringsControlCommand.ObjectDescription, false);
                _toolStripItems.Add(StringsControlCommand.ObjectDescription, tsItem);

                // Show all and hide all are set apart from the individual type items. They act
                // only on types whose command is available (see ShowAllTextTypes).
                textMenuBuilder.AddSeparator();

                tsItem = textMenuBuilder.AddItem(Strings_Controls_StringsControl.ShowAll, StringsControlCommand.ShowAllTextTypes);
                _toolStripItems.Add(StringsControlCommand.ShowAllTextTypes, tsItem);

                tsItem = textMenuBuilder.AddItem(Strings_Controls_StringsControl.HideAll, StringsControlCommand.HideAllTextTypes);
                _toolStripItems.Add(StringsControlCommand.HideAllTextTypes, tsItem);

                // The dropdown button itself has no command of its own. Its items carry the type
                // commands, and UpdateSeparators controls its visibility.
                _dropDownTexts = toolbarBuilder.AddButton(StringsControlCommand.NotSpecified, (int)Images.TiText, Strings_Controls_StringsControl.TI_Texts, (ToolStripItem[])textContainer.ToArray(typeof(ToolStripItem)));
                _toolbarTextTypeSeparator = toolbarBuilder.AddSeparator();

                ToolStripButton tsButton = toolbarBuilder.AddButton(StringsControlCommand.NewText, (int)Images.TiAddTranslation, Strings_Controls_StringsControl.TI_NewText);
                _toolStripItems.Add(StringsControlCommand.NewText, tsButton);

                tsButton = toolbarBuilder.AddButton(StringsControlCommand.DeleteText, (int)Images.TiRemove, Strings_Controls_StringsControl.TI_DeleteText);
                _toolStripItems.Add(StringsControlCommand.DeleteText, tsButton);
                _toolbarAddRemoveSeparator = toolbarBuilder.AddSeparator();

                // Starts with the Hide image and the hide tooltip. UpdateToolStripButton swaps
                // image and tooltip each time the untranslated filter is toggled.
                tsButton = toolbarBuilder.AddButton(StringsControlCommand.ShowElementsWithMissingTranslations, (int)Images.Hide, Strings_Controls_StringsControl.TI_HideElementsWithMissingTranslations, false);
                _toolStripItems.Add(StringsControlCommand.ShowElementsWithMissingTranslations, tsButton);
                _toolbarShowMissingTranslationsSeparator = toolbarBuilder.AddSeparator();

                tsButton = toolbarBuilder.AddButton(StringsControlCommand.Import, (int)Images.TiImport, Strings_Controls_StringsControl.TI_Import);
                _toolStripItems.Add(StringsControlCommand.Import, tsButton);

                tsButton = toolbarBuilder.AddButton(StringsControlCommand.Export, (int)Images.TiExport, Strings_Controls_StringsControl.TI_Export);
                _toolStripItems.Add(StringsControlCommand.Export, tsButton);
                _toolbarImportExportSeparator = toolbarBuilder.AddSeparator();

                tsButton = toolbarBuilder.AddButton(StringsControlCommand.Search,
                                                    (int)Images.TiSearch,
                                                    Strings_Controls_StringsControl.TI_Search,
                                                    false);
                _toolStripItems.Add(StringsControlCommand.Search, tsButton);

                tsButton = toolbarBuilder.AddButton(StringsControlCommand.RefreshAll, (int)Images.TiRefreshAll, Strings_Controls_StringsControl.TI_RefreshAll);
                _toolStripItems.Add(StringsControlCommand.RefreshAll, tsButton);

                tsButton = toolbarBuilder.AddButton(StringsControlCommand.Refresh, (int)Images.TiRefresh, Strings_Controls_StringsControl.TI_Refresh);
                _toolStripItems.Add(StringsControlCommand.Refresh, tsButton);

                tsButton = toolbarBuilder.AddButton(StringsControlCommand.Help, (int)Images.TiHelp, Strings_Controls_StringsControl.TI_Help);
                _toolStripItems.Add(StringsControlCommand.Help, tsButton);          
                _tooblarSearchSeparator = toolbarBuilder.AddSeparator();

                // Created with no items. CreateColumns, OnShowAllLanguages and OnHideColumn fill
                // it with the column list.
                _dropDownLanguages = toolbarBuilder.AddButton(StringsControlCommand.NotSpecified, (int)Images.TiLanguages, Strings_Controls_StringsControl.TI_VisibleColumns, new ToolStripItem[0]);
                // The languages dropdown is registered under ShowAllLanguages, so its visibility
                // follows whether that command is available.
                _toolStripItems.Add(StringsControlCommand.ShowAllLanguages, _dropDownLanguages);

                // Commands enabled before the toolbar existed were only recorded. Calling this now
                // applies their visibility to the newly built items.
                EnableActions(_availableActions);
            }

            return _toolbarItems.GetEnumerator();
        }

        /// <summary>
        /// Returns the enumerator
        /// </summary>
        /// <returns></returns>
        IEnumerator ITreeItemLocalMenu.GetEnumerator()
        {
            // tree
            if (_controlPart == ControlPart.Tree)
            {
                // The tree menu is built fresh on every call, so its enabled states always match
                // the current selection and clipboard.
                ArrayList lstItems = null;

                MenuBuilder menuBuilder = new MenuBuilder();
                lstItems = menuBuilder.CreateContainer();

                ToolStripMenuItem cut = menuBuilder.AddItem(Strings_Controls_StringsControl.MI_Cut, ListViewCommands.Cut, Keys.Control | Keys.X);
                ToolStripMenuItem copy = menuBuilder.AddItem(Strings_Controls_StringsControl.MI_Copy, ListViewCommands.Copy, Keys.Control | Keys.C);
                ToolStripMenuItem paste = menuBuilder.AddItem(Strings_Controls_StringsControl.MI_Paste, ListViewCommands.Paste, Keys.Control | Keys.V);

                // Copy needs at least one selected row.
                if (Document.GetSelection().Count == 0)
                {
                    copy.Enabled = false;
                }
                // Cut uses the cached deletable flag, because it removes the rows it copies.
                cut.Enabled = isSelectionDeletable;

                // Paste is enabled only when the clipboard holds data in the format OnNodeCopying
                // writes, which is keyed by the full name of the serialize helper type. When no
                // data object is returned at all, Paste stays enabled.
                var iData = Clipboard.GetDataObject();
                if (iData != null)
                {
                    string[] formats = iData.GetFormats();

                    if (!formats.Contains(typeof(ProjectSharedStringSerializeHelper).ToString()))
                    {
                        paste.Enabled = false;
                    }
                }
                return lstItems.GetEnumerator();
            }

            // header
            if (_controlPart == ControlPart.Header)
            {
                // Header right-click shows the same column list as the languages toolbar dropdown,
                // built fresh from current column visibility.
                return GenerateLanguageMenuItems().GetEnumerator();
            }

            // Any other part of the control gets an empty menu.
            return new ArrayList().GetEnumerator();
        }

        /// <summary>
        /// Sets the control part
        /// </summary>
        public ControlPart ControlPart
        {
            set
            {
                // Write-only. The caller sets it before asking for the local menu, and the menu
                // enumerator reads it to pick the tree or header menu.
                _controlPart = value;
            }
        }

        /// <summary>
        /// Handles the commands for the toolbars and context menus
        /// </summary>
        /// <param name="itemCmd"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        public bool OnCommand(int itemCmd, int position)
        {
            // Returns true when the command was handled. It returns false for unknown commands and
            // for commands that threw.
            try
            {
                // The integer comes from toolbar and menu items built with StringsControlCommand
                // values, so it is cast back to that enum.
                StringsControlCommand cmd = (StringsControlCommand)itemCmd;

                switch (cmd)
                {
                    // Each text-type command toggles its flag in Document.StringType and then
                    // refills the rows. For example, with filter Text|Pov, FolderNames gives
                    // Text|Pov|FolderName, and clicking FolderNames again returns to Text|Pov.
                    case StringsControlCommand.Texts:
                    case StringsControlCommand.FolderNames:
                    case StringsControlCommand.ReportNames:
                    case StringsControlCommand.PointOfViews:
                    case StringsControlCommand.VisualFrameworkString:
                    case StringsControlCommand.BookName:
                    case StringsControlCommand.BookFolderName:
                    case StringsControlCommand.ScheduleName:
                    case StringsControlCommand.ObjectDescription:
                        UpdateStringType(cmd);
                        ReloadStrings();
                        return true;
                    // Show and hide all change the document filter directly, so the menu check
                    // marks are synced afterwards with UpdateToolbarButtons.
                    case StringsControlCommand.ShowAllTextTypes:
                        ShowAllTextTypes(true);
                        UpdateToolbarButtons();
                        ReloadStrings();
                        return true;
                    case StringsControlCommand.HideAllTextTypes:
                        ShowAllTextTypes(false);
                        UpdateToolbarButtons();
                        ReloadStrings();
                        return true;
                    case StringsControlCommand.ShowAllLanguages:
                        OnShowAllLanguages(true);
                        return true;
                    case StringsControlCommand.ShowCurrentLanguage:
                        OnShowAllLanguages(false);
                        return true;
                    // The position is the index of the clicked header-menu item, which
                    // OnHideColumn uses as a column index.
                    case StringsControlCommand.HideColumn:
                        OnHideColumn(position);
                        return true;
                    // Refresh reloads only the selected rows. RefreshAll reloads the whole
                    // document and then redraws the control.
                    case StringsControlCommand.Refresh:
                        OnRefresh();
                        return true;
                    case StringsControlCommand.RefreshAll:
                        Document.Refresh();
                        this.Refresh();
                        return true;
                    case StringsControlCommand.Import:
                        OnImport();
                        return true;
                    case StringsControlCommand.Export:
                        OnExport();
                        return true;
                    case StringsControlCommand.Search:
                        OnSearch();
                        return true;
                    case StringsControlCommand.ShowElementsWithMissingTranslations:
                        OnShowUntranslatedElements();
                        return true;
                    case StringsControlCommand.Help:
                        OnHelp();
                    return true;
                    case StringsControlCommand.NewText:
                        OnNewText();
                        return true;
                    case StringsControlCommand.DeleteText:
                        // Deletion goes through the base control's delete command, so each node
                        // passes through OnNodeDeleting, with its confirmation and error
                        // collection.
                        ExecuteCommand(ListViewCommands.DeleteNode);
                        return true;
                }
            }
            catch (DWCoreManageLanguagesImportWrongProjectException)
            {
            }
            catch (Exception ex)
            {
                // Every other exception is pushed onto the message stack and shown at once, and
                // the method then returns false. The wrong-project import exception above is
                // swallowed without any message.
                Messages.Stack.Add(ex);
                Messages.ShowStack();
            }

            // Reached for commands with no case and after a caught exception.
            return false;
        }


        /// <summary>
        /// Updates the string type buttons (called when the current string type is changed in the menu)
        /// </summary>
        public void UpdateToolbarButtons()
        {
            // Without a document there is no filter to read from, so the buttons are left as they
            // are.
            if (Document == null)
            {
                return;
            }
            
            // Reads the current filter so that the menu check marks can be set from it.
            StringType type = Document.StringType;
            UpdateToolbarButtons(type);
        }

        /// <summary>
        /// Updates the string type buttons (called when the current string type is changed in the menu)
        /// </summary>
        public void UpdateToolbarButtons(StringType stringType)
        {
            // Does nothing until the toolbar enumerator has built the items.
            if ((_toolStripItems == null) || (_toolStripItems.Count == 0))
            {
                return;
            }

            ((ToolStripMenuItem)_toolStripItems[StringsControlCommand.Texts]).Checked = ((stringType & StringType.Text) == StringType.Text);
            ((ToolStripMenuItem)_toolStripItems[StringsControlCommand.ReportNames]).Checked = ((stringType & StringType.ReportName) == StringType.ReportName);
            ((ToolStripMenuItem)_toolStripItems[StringsControlCommand.FolderNames]).Checked = ((stringType & StringType.FolderName) == StringType.FolderName);
            ((ToolStripMenuItem)_toolStripItems[StringsControlCommand.PointOfViews]).Checked = ((stringType & StringType.Pov) == StringType.Pov);
            ((ToolStripMenuItem)_toolStripItems[StringsControlCommand.VisualFrameworkString]).Checked = ((stringType & StringType.VisualFrameworkString) == StringType.VisualFrameworkString);
            ((ToolStripMenuItem)_toolStripItems[StringsControlCommand.BookName]).Checked = ((stringType & StringType.BookName) == StringType.BookName);
            ((ToolStripMenuItem)_toolStripItems[StringsControlCommand.BookFolderName]).Checked = ((stringType & StringType.BookFolderName) == StringType.BookFolderName);
            ((ToolStripMenuItem)_toolStripItems[StringsControlCommand.ScheduleName]).Checked = ((stringType & StringType.ScheduleName) == StringType.ScheduleName);
            ((ToolStripMenuItem)_toolStripItems[StringsControlCommand.ObjectDescription]).Checked = ((stringType & StringType.ObjectDescription) == StringType.ObjectDescription);


            // Round trip: the check marks were just set from stringType, and this rebuilds
            // Document.StringType from them, so only flags that have a menu item survive. For
            // example, Text|Pov checks Texts and PointOfViews, and the filter becomes Text|Pov
            // again.
            UpdateStringType();
            // The filter change can enable or disable New, and the Delete button is re-evaluated
            // with it.
            OnNodeSelected(null);
        }

        /// <summary>
        /// Displays only the specified languages (never refreshed)
        /// </summary>
        /// <param name="languages"></param>
        public void DisplayLanguageColumns(ICollection<ProjectLanguage> languages)
        {
            // Starts from "all shown" and clears the flag as soon as one language is not in the
            // given set. Name and type columns are not touched, and the languages dropdown is not
            // rebuilt here.
            _showAllLanguages = true;
            foreach (ProjectLanguage lang in Document.Languages)
            {
                int id = Document.GetColumnID(lang);
                IColumnNode col = Columns.GetColumn(id);

                // Membership uses the collection's Contains, so the set must hold the same
                // ProjectLanguage instances or instances that compare equal.
                if (languages.Contains(lang))
                {
                    col.Visible = true;
                }
                else
                {
                    col.Visible = false;
                    _showAllLanguages = false;
                }
            }
        }
        
        /// <summary>
        /// Add the specified language to the displayed columns
        /// </summary>
        /// <param name="language"></param>
        public void LanguageAdded(ProjectLanguage language)
        {
            // The document learns about the language first, because CreateColumns reads
            // Document.Languages and the column IDs it hands out.
            Document.LanguageAdded(language);

            // Recreate columns
            this.RemoveAllColumns();
            // Rebuilding all columns re-sorts the languages and reapplies the stored name, type
            // and language visibility.
            CreateColumns();
        }

        /// <summary>
        /// Removes the language from the columns
        /// </summary>
        /// <param name="language"></param>
        public void LanguageRemoved(ProjectLanguage language)
        {
            // Document updates are switched off while the columns are torn down and rebuilt. The
            // finally block turns them back on even if removal throws.
            Document.Update = false;
            try
            {
                Document.LanguageRemoved(language);

                this.RemoveAllColumns();
                CreateColumns();
            }
            finally
            {
                Document.Update = true;
            }
        }

        /// <summary>
        /// Refreshes the tree
        /// </summary>
        public override void Refresh()
        {
            // After the base redraw, New and Delete are re-evaluated, because the rows under the
            // selection may have changed.
            base.Refresh();
            OnNodeSelected(null);
        }       

        /// <summary>
        /// Enable an action
        /// </summary>
        /// <param name="cmd"></param>
        public void EnableAction(StringsControlCommand cmd)
        {
            // The command is appended without a duplicate check. If it is added twice, one
            // DisableAction removes only one copy, and the item stays visible.
            _availableActions.Add(cmd);
            EnableActions(_availableActions);
        }
        
        /// <summary>
        /// Disable an action
        /// </summary>
        /// <param name="cmd"></param>
        public void DisableAction(StringsControlCommand cmd)
        {
            // List.Remove removes the first matching entry, and a command that is not listed is
            // ignored.
            _availableActions.Remove(cmd);
            EnableActions(_availableActions);
        }

        /// <summary>
        /// Gets/sets the name column is visible or not
        /// </summary>
        public bool ShowNameColumn
        {
            get
            {
                return _showNameColumn;
            }
            set
            {
                // Before any column exists the value is only stored, and CreateColumns applies it.
                // Errors while setting visibility are swallowed.
                _showNameColumn = value;

                // ChildCount is checked so that the column indexer is not used before
                // CreateColumns has run.
                if (Columns.ChildCount > 0)
                {
                    try
                    {
                        this.Columns[0].Visible = _showNameColumn;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the type column is visible or not
        /// </summary>
        public bool ShowTypeColumn
        {
            get
            {
                return _showTypeColumn;
            }
            set
            {
                _showTypeColumn = value;

                // The type column is found by the document's TypeColumnID, so a document is
                // required as well as existing columns.
                if ((Columns.ChildCount > 0) && (Document != null))
                {
                    try
                    {
                        this.Columns[Document.TypeColumnID].Visible = _showTypeColumn;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets whether a double click starts editing a node
        /// </summary>
        public bool EditOnDblClick { get; set; }
        #endregion
 
        /// <summary>
        /// Creates items for the language dropdown menu
        /// </summary>
        /// <returns></returns>
        private ArrayList GenerateLanguageMenuItems()
        {
            // Builds one menu item per column: name, type, then each language in
            // _projectLangSorted. All of them share the HideColumn command and are told apart by
            // their position.
            MenuBuilder langMenuBuilder = new MenuBuilder();
            ArrayList langContainer = langMenuBuilder.CreateContainer();

            // Name and Type column
            langMenuBuilder.AddItem(Strings_Controls_StringsControl.Name, StringsControlCommand.HideColumn);
            // The type entry is always item 1, which OnHideColumn then receives as position 1.
            langMenuBuilder.AddItem(Strings_Controls_StringsControl.StringTypeName, StringsControlCommand.HideColumn);

            // Sorted languages
            foreach (ProjectLanguage lang in _projectLangSorted)
            {
                langMenuBuilder.AddItem(lang.Name, StringsControlCommand.HideColumn);
            }

            // Show all and show current come after the separator, so they do not disturb the
            // column positions of the items above.
            langMenuBuilder.AddSeparator();
            langMenuBuilder.AddItem(Strings_Controls_StringsControl.ShowAllLanguages, StringsControlCommand.ShowAllLanguages);
            langMenuBuilder.AddItem(Strings_Controls_StringsControl.ShowCurrentLanguage, StringsControlCommand.ShowCurrentLanguage);

            // Items 0 and 1 are the name and type entries. Their check marks mirror column
            // visibility, and they are visible only when the matching show-column command is
            // available.
            ToolStripMenuItem tsItem = langContainer[0] as ToolStripMenuItem;
            tsItem.Checked = Columns[0].Visible;
            tsItem.Visible = _availableActions.Contains(StringsControlCommand.ShowNameColumn);

            tsItem = langContainer[1] as ToolStripMenuItem;
            tsItem.Checked = Columns[Document.TypeColumnID].Visible;
            tsItem.Visible = _availableActions.Contains(StringsControlCommand.ShowTypeColumn);

            // Language items follow the type item. The loop reads the check mark for each one from
            // the column at the same index.
            for (int i = 0; i < Document.Languages.Count; i++)
            {
                // For example, with TypeColumnID 1 the first language gives index 2, which is used
                // as both the menu index and the column index.
                int index = i + Document.TypeColumnID + 1;

                tsItem = langContainer[index] as ToolStripMenuItem;
                tsItem.Checked = Columns[index].Visible;
            }

            return langContainer;
        }

        /// <summary>
        /// Sorts the project language: supported lagunages first, others alphabetically order
        /// </summary>
        /// <param name="languages"></param>
        private List<ProjectLanguage> SortProjectLanguages(ProjectLanguages languages)
        {
            // The current language is passed in so that it sorts first. When CurrentLanguage is
            // null, the order is by name only.
            IComparer<ProjectLanguage> comparison = new LanguagesComparer(Document.CurrentLanguage);

            // The languages are copied into a list so that LINQ can sort them. OrderBy is stable,
            // so languages the comparer rates equal keep their document order.
            List <ProjectLanguage> sortedColumns = new List<ProjectLanguage>();
            foreach (ProjectLanguage language in languages)
            {
                sortedColumns.Add(language);
            }

            // For example, current language "C" among "A", "B" and "C" gives the order C, A, B.
            return sortedColumns.OrderBy(i => i, comparison).ToList();
        }
        /// <summary>
        /// Initiailze the language columns
        /// </summary>
        private void CreateColumns()
        {
            // Column 0 already exists in the base control. It is reused as the name column instead
            // of being added.
            IColumnNode column = Columns.GetColumn(0);

            column.HeaderText = Strings_Controls_StringsControl.Name;
            column.Width = ColumnWidth;
            column.IsSortable = true;
            column.Visible = _showNameColumn;

            // The type column is added under the document's TypeColumnID, the same ID
            // ShowTypeColumn and the header menu use to find it.
            column = Columns.AddColumn(Document.TypeColumnID, Strings_Controls_StringsControl.StringTypeName);
            column.Width = ColumnWidth;
            column.IsSortable = true;
            column.Visible = _showTypeColumn;

            // With no languages, the visibility update, the sort column and the languages dropdown
            // are all skipped. An empty _projectLangSorted would make the sort column line below
            // fail.
            if (Document.Languages.Count > 0)
            {
                // The sorted order is stored, because the header menu later lists languages in
                // this same order.
                _projectLangSorted = SortProjectLanguages(Document.Languages);

                foreach (ProjectLanguage lang in _projectLangSorted)
                {
                    AddColumn(lang);
                }

                // update column visibility
                OnShowAllLanguages(_showAllLanguages);

                // Columns are rebuilt before the selection is scrolled into view, because the
                // rebuild can move it out of sight.
                Document.EnsureSelectionVisible();

                // Sorts by the first language column, which is the current language whenever the
                // document has one.
                Document.SortColumnID = Document.GetColumnID(_projectLangSorted[0]);
              
                // _dropDownLanguages must exist at this point, and it is only created in the
                // toolbar enumerator.
                _dropDownLanguages.DropDown.Items.Clear();
                foreach (ToolStripItem item in GenerateLanguageMenuItems())
                {
                    _dropDownLanguages.DropDown.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Add a column
        /// </summary>
        /// <param name="lang"></param>
        private void AddColumn(ProjectLanguage lang)
        {           
            // The column ID comes from the document, so show, hide and sort lookups elsewhere can
            // find the column by language.
            IColumnNode column = this.Columns.AddColumn(Document.GetColumnID(lang), lang.Name);
            column.Width = ColumnWidth;
            column.IsSortable = true;

            // The header icon is the culture image from the image list assigned to ColumnImageList
            // in Initialize.
            column.HeaderIcon = DWCoreCultureInfos.GetDWCoreCulterInfoImageIndex(lang.Culture);
        }

        /// <summary>
        /// Updates the visibility of the separators of the toolbar
        /// </summary>
        private void UpdateSeparators()
        {
            // not initialized yet
            if (_toolbarItems == null)
            {
                return;
            }
        
            // Each group's separator is visible when at least one command of that group is
            // available. The text-type group shares its flag with the texts dropdown.
            bool visible = false;

            if (_availableActions.Contains(StringsControlCommand.Texts))
            {
                visible = true;
            }

            if (_availableActions.Contains(StringsControlCommand.FolderNames))
            {
                visible = true;
            }

            if (_availableActions.Contains(StringsControlCommand.ReportNames))
            {
                visible = true;
            }

            if (_availableActions.Contains(StringsControlCommand.PointOfViews))
            {
                visible = true;
            }

            if (_availableActions.Contains(StringsControlCommand.VisualFrameworkString))
            {
                visible = true;
            }

            if (_availableActions.Contains(StringsControlCommand.BookName))
            {
                visible = true;
            }

            if (_availableActions.Contains(StringsControlCommand.BookFolderName))
            {
                visible = true;
            }

            if (_availableActions.Contains(StringsControlCommand.ScheduleName))
            {
                visible = true;
            }

            if (_availableActions.Contains(StringsControlCommand.ObjectDescription))
            {
                visible = true;
            }

            // Show-all and hide-all are not checked here. With only those two commands available,
            // the texts dropdown that holds them stays hidden.
            _dropDownTexts.Visible = visible;
            _toolbarTextTypeSeparator.Visible = visible;

            // The flag is reset before each group, so one group's result does not carry over to
            // the next.
            visible = false;

            if (_availableActions.Contains(StringsControlCommand.NewText))
            {
                visible = true;
            }

            if (_availableActions.Contains(StringsControlCommand.DeleteText))
            {
                visible = true;
            }

            _toolbarAddRemoveSeparator.Visible = visible;

            // The untranslated filter is a group of one button, so its separator simply follows
            // that command.
            _toolbarShowMissingTranslationsSeparator.Visible = _availableActions.Contains(StringsControlCommand.ShowElementsWithMissingTranslations);

            // import export separator
            visible = false;

            if (_availableActions.Contains(StringsControlCommand.Import))
            {
                visible = true;
            }

            if (_availableActions.Contains(StringsControlCommand.Export))
            {
                visible = true;
            }
            _toolbarImportExportSeparator.Visible = visible;

            // search refresh help separator
            visible = false;

            if (_availableActions.Contains(StringsControlCommand.Search))
            {
                visible = true;
            }
            if (_availableActions.Contains(StringsControlCommand.RefreshAll))
            {
                visible = true;
            }
            if (_availableActions.Contains(StringsControlCommand.Refresh))
            {
                visible = true;
            }
            if (_availableActions.Contains(StringsControlCommand.Help))
            {
                visible = true;
            }

            // Separator after the search, refresh and help buttons, placed before the languages
            // dropdown.
            _tooblarSearchSeparator.Visible = visible;
        }

        /// <summary>
        /// Shows or hides all available text types
        /// </summary>
        /// <param name="show"></param>
        private void ShowAllTextTypes(bool show)
        {
            // The document filter is reset before the string-type flags change.
            Document.ResetFilter(false);

            // Every StringType value is visited. Only single-type values map to a command (see
            // Convert), so None and combined values match nothing in the list and are skipped.
            foreach (StringType type in Enum.GetValues(typeof(StringType)))
            {
                // Types whose command is not available keep their current flag, so "hide all" can
                // leave hidden-command types still filtered in.
                if (AvailableActions.Contains(Convert(type)))
                {
                    if (show)
                    {
                        Document.StringType |= type;
                    }
                    else
                    {
                        Document.StringType &= ~type;
                    }
                }
            }
        }
        /// <summary>
        /// Sets the current string type
        /// </summary>
        /// <param name="stringType"></param>
        private void SetStringType(StringType stringType, bool enable)
        {
            // No document means no filter to change.
            if (Document == null)
            {
                return;
            }
            // For example, type Text|Pov with stringType Pov and enable false gives Text.
            StringType type = Document.StringType;
            if (enable)
            {
                type |= stringType;
            }
            else
            {
                type &= ~stringType;
            }
            Document.StringType = type;
            // Setting the filter can exclude the type new strings are created as, so the New
            // button is updated right away.
            UpdateNewStringButton();
        }

        /// <summary>
        /// Updates the current string type of tree view
        /// </summary>
        /// <param name="cmd"></param>
        private void UpdateStringType(StringsControlCommand cmd)
        {
            // Without a document the command is ignored.
            if (Document == null)
            {
                return;
            }

            // The filter is reset before the type flag is toggled, as in ShowAllTextTypes.
            Document.ResetFilter(false);
            // Commands that are not text types convert to None.
            StringType type = Convert(cmd);
            StringType old = Document.StringType;

            // An unavailable type command leaves the filter unchanged.
            if (AvailableActions.Contains(cmd))
            {
                // Enables the flag when it is not fully set yet, and clears it otherwise, so each
                // call toggles it.
                SetStringType(type, !((old & type) == type));
            }
        }

        /// <summary>
        /// Updates the current string according to active menus
        /// </summary>
        private void UpdateStringType()
        {
            // Reads the text-type check marks through _toolStripItems, so the toolbar must have
            // been built whenever a document is present.
            if (Document == null)
            {
                return;
            }

            // Built up from None, so a type whose item is unchecked is always left out of the
            // filter.
            StringType stringType = StringType.None;

            if (((ToolStripMenuItem)_toolStripItems[StringsControlCommand.Texts]).Checked)
            {
                stringType = stringType | StringType.Text;
            }

            if (((ToolStripMenuItem)_toolStripItems[StringsControlCommand.ReportNames]).Checked)
            {
                stringType = stringType | StringType.ReportName;                
            }
            if (((ToolStripMenuItem)_toolStripItems[StringsControlCommand.FolderNames]).Checked)
            {
                stringType = stringType | StringType.FolderName;
            }
            if (((ToolStripMenuItem)_toolStripItems[StringsControlCommand.PointOfViews]).Checked)
            {
                stringType = stringType | StringType.Pov;
            }
            if (((ToolStripMenuItem)_toolStripItems[StringsControlCommand.VisualFrameworkString]).Checked)
            {
                stringType = stringType | StringType.VisualFrameworkString;
            }
            if (((ToolStripMenuItem)_toolStripItems[StringsControlCommand.BookName]).Checked)
            {
                stringType = stringType | StringType.BookName;
            }
            if (((ToolStripMenuItem)_toolStripItems[StringsControlCommand.BookFolderName]).Checked)
            {
                stringType = stringType | StringType.BookFolderName;
            }
            if (((ToolStripMenuItem)_toolStripItems[StringsControlCommand.ScheduleName]).Checked)
            {
                stringType = stringType | StringType.ScheduleName;
            }
            if (((ToolStripMenuItem)_toolStripItems[StringsControlCommand.ObjectDescription]).Checked)
            {
                stringType = stringType | StringType.ObjectDescription;
            }

            // This overwrites the whole filter, so flags with no menu item are dropped.
            Document.StringType = stringType;
            // The New button depends on the filter (see UpdateNewStringButton).
            UpdateNewStringButton();
        }

        /// <summary>
        /// Converts a string type to a command
        /// </summary>
        /// <param name="stringType"></param>
        /// <returns></returns>
        internal StringsControlCommand Convert(StringType stringType)
        {
            // Maps only single StringType flags. Combined values such as Text|Pov fall to
            // NotSpecified.
            switch (stringType)
            {
                case StringType.Text:
                    return StringsControlCommand.Texts;
                case StringType.FolderName:
                    return StringsControlCommand.FolderNames;
                case StringType.ReportName:
                    return StringsControlCommand.ReportNames;
                case StringType.Pov:
                    return StringsControlCommand.PointOfViews;
                case StringType.VisualFrameworkString:
                    return StringsControlCommand.VisualFrameworkString;
                case StringType.BookName:
                    return StringsControlCommand.BookName;
                case StringType.BookFolderName:
                    return StringsControlCommand.BookFolderName;
                case StringType.ScheduleName:
                    return StringsControlCommand.ScheduleName;
                case StringType.ObjectDescription:
                    return StringsControlCommand.ObjectDescription;
                // No text-type toolbar item is registered under NotSpecified, so the callers treat
                // it as "no matching command".
                default:
                    return StringsControlCommand.NotSpecified;
            }
        }

        /// <summary>
        /// Converts a command to a string type
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        internal StringType Convert(StringsControlCommand index)
        {
            // Inverse of the other Convert for the nine text-type commands.
            switch (index)
            {
                case StringsControlCommand.Texts:
                    return StringType.Text;
                case StringsControlCommand.FolderNames:
                    return StringType.FolderName;
                case StringsControlCommand.ReportNames:
                    return StringType.ReportName;
                case StringsControlCommand.PointOfViews:
                    return StringType.Pov;
                case StringsControlCommand.VisualFrameworkString:
                    return StringType.VisualFrameworkString;
                case StringsControlCommand.BookName:
                    return StringType.BookName;
                case StringsControlCommand.BookFolderName:
                    return StringType.BookFolderName;
                case StringsControlCommand.ScheduleName:
                    return StringType.ScheduleName;
                case StringsControlCommand.ObjectDescription:
                    return StringType.ObjectDescription;
                // Non-type commands give None. None ORed into a filter changes nothing, and
                // clearing it with &= ~None also leaves the filter as it is.
                default:
                    return StringType.None;
            }
        }

        /// <summary>
        /// Reloads the strings
        /// </summary>
        private void ReloadStrings()
        {
            // Refills the rows from the current filter, redraws, and then re-evaluates New and
            // Delete for the new rows.
            if (Document != null)
            {
                Document.FillStrings();
                // Refresh the display
                this.Refresh();
                OnNodeSelected(null);
            }
        }

        /// <summary>
        /// Shows / hides untranslated elements
        /// </summary>
        private void OnShowUntranslatedElements()
        {
            // Update the toolbar button
            ToolStripButton button = (ToolStripButton)_toolStripItems[StringsControlCommand.ShowElementsWithMissingTranslations];

            // The button image and tooltip are chosen from the button's Checked state at the time
            // of the call, using Translate or Hide.
            UpdateToolStripButton(button, Images.Translate, Images.Hide, Strings_Controls_StringsControl.TI_HideElementsWithMissingTranslations, Strings_Controls_StringsControl.TI_ShowElementsWithMissingTranslations);

            // The flag is flipped and the document refreshed so that rows are shown or filtered by
            // their translation state.
            Document.ShowUntranslatedTexts = !Document.ShowUntranslatedTexts;
            Document.Refresh();
        }

        /// <summary>
        /// Fills the visibility of the columns for all languages
        /// </summary>
        /// <param name="show"></param>
        private void OnShowAllLanguages(bool show)
        {
            // Update columns visibility
            foreach (ProjectLanguage lang in Document.Languages)
            {
                // Only language columns are touched. Name and type visibility is left as it is.
                IColumnNode column = this.Columns.GetColumn(Document.GetColumnID(lang));

                // When there is a current language, its column stays visible even when show is
                // false. Languages are matched by Culture, not by instance. For example, show
                // false with current language X leaves only X's column visible among the
                // languages.
                if (Document.CurrentLanguage != null)
                {
                    if (lang.Culture == Document.CurrentLanguage.Culture)
                    {
                        column.Visible = true;
                    }
                    else
                    {
                        column.Visible = show;
                    }
                }
                else
                {
                    column.Visible = show;
                }
            }

            // Stored after the columns are updated. Because the current language stays shown,
            // false means "only the current language".
            _showAllLanguages = show;

            // The dropdown's check marks are rebuilt so they match the new column visibility.
            _dropDownLanguages.DropDown.Items.Clear();
            foreach (ToolStripItem item in GenerateLanguageMenuItems())
            {
                _dropDownLanguages.DropDown.Items.Add(item);
            }
        }

        /// <summary>
        /// Launches the search (called by toolbar when clicking on search button)
        /// </summary>
        private void OnSearch()
        {
            // Search is handled by the owning control.
            _stringsControl.OnSearch();
        }

        /// <summary>
        /// Launches the import function
        /// </summary>
        private void OnImport()
        {
            // The finally block only restores the cursor. Exceptions from the import still reach
            // OnCommand, which reports them.
            try
            {
                // dic and originals are filled by Import. They stay null when the user cancels or
                // nothing is read.
                StringsControlImportExport stringsControlImportExport = new StringsControlImportExport(Document);
                Dictionary<string, Dictionary<ProjectLanguage, string>> dic = null;
                Dictionary<string, string> originals = null;

                // Only the visible languages are offered for import.
                if (stringsControlImportExport.Import(DisplayedLanguages, ref dic, ref originals))
                {
                    // A successful import with no entries only shows a warning, and the document
                    // is left unchanged.
                    if ((dic == null) || (dic.Count == 0))
                    {
                        Messages.Warning(Strings_Controls_StringsControl.Warning_NoStringImported);
                    }
                    else
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        // The last argument is true when the file does not belong to this project.
                        Document.ImportStrings(dic, originals, !stringsControlImportExport.ImportFileBelongsToProject);
                        Document.Refresh();

                        this.Refresh();
                    }
                }
            }
            finally
            {
                // Runs whether the import succeeded, was cancelled or threw.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Launches the export function
        /// </summary>
        private void OnExport()
        {
            // Exports only the rows currently displayed and only the visible languages, so filters
            // and hidden columns limit the output.
            StringsControlImportExport stringsControlImportExport = new StringsControlImportExport(Document);
            stringsControlImportExport.Export(Document.DisplayedStrings, DisplayedLanguages);
        }

        /// <summary>
        /// Called when clicking on refresh
        /// </summary>
        private void OnRefresh()
        {
            // The wait cursor covers the reload of the selected rows. The finally block restores
            // it even if the reload throws.
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                Document.RefreshSelectedNodes();
                this.Refresh();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Called whenever the node selection changes
        /// </summary>
        /// <param name="node"></param>
        private void OnNodeSelected(ITreeNodeExt2 node)
        {
            // The node argument is not read. The New and Delete states are worked out from the
            // document filter and the whole selection.
            UpdateNewStringButton();

            ToolStripButton button = _toolStripItems[StringsControlCommand.DeleteText] as ToolStripButton;

            // The result is cached for Cut in the context menu and for OnNodeDeleting, which read
            // it without recomputing.
            isSelectionDeletable = IsSelectionDeletable();
            button.Enabled = isSelectionDeletable;
        }

        /// <summary>
        /// Updates the new string button
        /// </summary>
        private void UpdateNewStringButton()
        {
            // New is enabled only when the filter contains the flag for the type new strings are
            // created as. For example, with new strings of type Text and filter FolderName only,
            // New is disabled.
            StringType newType = Document.Convert(Document.NewStringType);

            bool enable = (Document.StringType & newType) == newType;

            // Update the toolbar button
            ToolStripButton button = _toolStripItems[StringsControlCommand.NewText] as ToolStripButton;
            button.Enabled = enable;
        }

        /// <summary>
        /// Front-end for the delete button (called by toolbar)
        /// </summary>
        private bool OnDeleteText(ITreeNode node)
        {
            // The string is taken before removal, because the node is gone afterwards but the
            // StringRemoved event still needs it.
            ProjectSharedString str = node.UserData as ProjectSharedString;

            // StringType.All lets the document remove the node whatever its type. The returned
            // flag tells OnNodeDeleting whether to let the base delete go ahead.
            bool deleted = Document.RemoveNode(node, StringType.All);

            this.Refresh();

            // StringRemoved is raised here, and the owning control is told separately in
            // OnNodeDeleted.
            OnStringRemoved(str);
            Document.EnsureSelectionVisible();
            return deleted;
        }

        /// <summary>
        /// Adds a new text to the tree view
        /// </summary>
        private void OnNewText()
        {
            // The document creates the new row.
            ITreeNodeExt2 node = Document.AddNewNode();
            // The new row is selected in the current language's column, so editing starts on its
            // text in that language.
            Document.SelectNode(node.ID, true, Document.GetColumnID(Document.CurrentLanguage));
            // The new string is taken from the node's UserData and passed to StringAdded
            // subscribers.
            OnStringAdded(node.UserData as ProjectSharedString);
            Document.EnsureSelectionVisible();
        }

        /// <summary>
        /// Hides/shows a column (called by menu)
        /// </summary>
        /// <param name="position"></param>
        private void OnHideColumn(int position)
        {
            // column cannot be hidden
            if ((VisibleColumnCount <= 1) && this.Columns[position].Visible)
            {
                // Hiding the last visible column is refused. Showing a column is always allowed.
                return;
            }

            // Name or type column
            this.Columns[position].Visible = !this.Columns[position].Visible;

            // Position 0 is the name column, which does not affect the all-languages flag. Any
            // other position recomputes it.
            if (position != 0)
            {
                _showAllLanguages = true;

                // Hiding any non-name column clears the flag. Showing one sets it again only if no
                // language column is still hidden.
                if (!this.Columns[position].Visible)
                {
                    _showAllLanguages = false;
                }
                else
                {
                    // Try to find a non visible column
                    foreach (ProjectLanguage lang in Document.Languages)
                    {
                        // Columns are looked up by language ID here, not by position, so the name
                        // and type columns are not counted.
                        if (!Columns.GetColumn(Document.GetColumnID(lang)).Visible)
                        {
                            _showAllLanguages = false;
                            break;
                        }
                    }
                }
            }
            
            // The dropdown is rebuilt so that its check marks match the toggled column.
            _dropDownLanguages.DropDown.Items.Clear();
            foreach (ToolStripItem item in GenerateLanguageMenuItems())
            {
                _dropDownLanguages.DropDown.Items.Add(item);
            }
        }

        /// <summary>
        /// Updates the view mode
        /// </summary>
        private void UpdateViewMode()
        {
            // Only the two known modes change the commands. Any other value leaves the current
            // commands as they are.
            switch (_viewMode)
            {
                case StringsControlViewMode.Admin:
                    OnAdminViewMode();
                    break;
                case StringsControlViewMode.Normal:
                    OnNormalViewMode();
                    break;
            }
        }

        /// <summary>
        /// Sets admin view mode
        /// </summary>
        private void OnAdminViewMode()
        {
            // Admin mode makes every toolbar and menu command available, including import and
            // export.
            List<StringsControlCommand> commands = new List<StringsControlCommand>();
            commands.Add(StringsControlCommand.ReportNames);
            commands.Add(StringsControlCommand.FolderNames);
            commands.Add(StringsControlCommand.Texts);
            commands.Add(StringsControlCommand.PointOfViews);
            commands.Add(StringsControlCommand.VisualFrameworkString);
            commands.Add(StringsControlCommand.BookName);
            commands.Add(StringsControlCommand.BookFolderName);
            commands.Add(StringsControlCommand.ScheduleName);
            commands.Add(StringsControlCommand.ObjectDescription);
            commands.Add(StringsControlCommand.ShowAllTextTypes);
            commands.Add(StringsControlCommand.HideAllTextTypes);
            commands.Add(StringsControlCommand.ShowElementsWithMissingTranslations);
            commands.Add(StringsControlCommand.NewText);
            commands.Add(StringsControlCommand.DeleteText);
            commands.Add(StringsControlCommand.Import);
            commands.Add(StringsControlCommand.Export);
            commands.Add(StringsControlCommand.Search);
            commands.Add(StringsControlCommand.RefreshAll);
            commands.Add(StringsControlCommand.Refresh);
            commands.Add(StringsControlCommand.Help);
            commands.Add(StringsControlCommand.ShowAllLanguages);
            commands.Add(StringsControlCommand.ShowCurrentLanguage);
            commands.Add(StringsControlCommand.ShowNameColumn);
            commands.Add(StringsControlCommand.ShowTypeColumn);

            // The visible commands are replaced first, and then the filter is rebuilt from the
            // text-type check marks.
            EnableActions(commands);

            // update string type
            UpdateStringType();
        }

        /// <summary>
        /// Sets normal view mode
        /// </summary>
        private void OnNormalViewMode()
        {
            // Same as admin mode except that Import and Export are left out, so their buttons and
            // separator are hidden.
            List<StringsControlCommand> commands = new List<StringsControlCommand>();
            commands.Add(StringsControlCommand.ReportNames);
            commands.Add(StringsControlCommand.FolderNames);
            commands.Add(StringsControlCommand.Texts);
            commands.Add(StringsControlCommand.PointOfViews);
            commands.Add(StringsControlCommand.VisualFrameworkString);
            commands.Add(StringsControlCommand.BookName);
            commands.Add(StringsControlCommand.BookFolderName);
            commands.Add(StringsControlCommand.ScheduleName);
            commands.Add(StringsControlCommand.ObjectDescription);
            commands.Add(StringsControlCommand.ShowAllTextTypes);
            commands.Add(StringsControlCommand.HideAllTextTypes);
            commands.Add(StringsControlCommand.ShowElementsWithMissingTranslations);
            commands.Add(StringsControlCommand.NewText);
            commands.Add(StringsControlCommand.DeleteText);
            commands.Add(StringsControlCommand.Search);
            commands.Add(StringsControlCommand.RefreshAll);
            commands.Add(StringsControlCommand.Refresh);
            commands.Add(StringsControlCommand.Help);
            commands.Add(StringsControlCommand.ShowAllLanguages);
            commands.Add(StringsControlCommand.ShowCurrentLanguage);
            commands.Add(StringsControlCommand.ShowNameColumn);
            commands.Add(StringsControlCommand.ShowTypeColumn);

            // Applies the normal command set, then rebuilds the filter from the check marks as
            // admin mode does.
            EnableActions(commands);

            // update string type
            UpdateStringType();
        }

        /// <summary>
        /// Updates the toolstrip button corresponding to a boolean
        /// </summary>
        private void UpdateToolStripButton(ToolStripButton button, Images uncheckedImage, Images checkedImage)
        {
            if (button == null)
            {
                return;
            }

            UpdateToolStripButton(button, uncheckedImage, checkedImage, button.ToolTipText, button.ToolTipText);
        }

        /// <summary>
        /// Updates the toolstrip button corresponding to a boolean
        /// </summary>
        private void UpdateToolStripButton(ToolStripButton button, Images uncheckedImage, Images checkedImage, string uncheckedText, string checkedText)
        {
            if (button == null)
            {
                return;
            }

            // An unchecked button gets the first image and the checked tooltip. A checked button
            // gets the second image and the unchecked tooltip.
            if (!button.Checked)
            {
                button.ImageIndex = (int)uncheckedImage;
                button.ToolTipText = checkedText;
            }
            else
            {
                button.ImageIndex = (int)checkedImage;
                button.ToolTipText = uncheckedText;
            }
            button.Invalidate();
        }

        /// <summary>
        /// Enable actions
        /// </summary>
        /// <param name="actions"></param>
        private void EnableActions(ICollection<StringsControlCommand> actions)
        {
            // When the list passed in is _availableActions itself, it is not cleared. Clearing it
            // would empty the collection before it is read.
            if (actions != _availableActions)
            {
                _availableActions.Clear();
            }
            // Each enum command that has a registered item is shown or hidden. Commands without an
            // item are only recorded in the list.
            foreach (StringsControlCommand cmd in Enum.GetValues(typeof(StringsControlCommand)))
            {
                if (_toolStripItems != null && _toolStripItems.ContainsKey(cmd))
                {
                    _toolStripItems[cmd].Visible = actions.Contains(cmd);
                }
            }
            // The new list is copied in after the items are updated, so _availableActions always
            // ends up equal to actions.
            if (actions != _availableActions)
            {
                _availableActions.AddRange(actions);
            }

            // update separators
            UpdateSeparators();
        }

        /// <summary>
        /// Display help
        /// </summary>
        private void OnHelp()
        {
            // Help is handled by the owning control and needs it to be set.
            if (_stringsControl != null)
            {
                _stringsControl.OnHelpClicked(this, new EventArgs());
            }
        }

        /// <summary>
        /// Fire StringAdded event
        /// </summary>
        /// <param name="str"></param>
        private void OnStringAdded(ProjectSharedString str)
        {
            // The event is raised on the calling thread.
            if (StringAdded != null)
            {
                StringAdded(this, new ProjectSharedStringEventArgs(str));
            }
        }

        /// <summary>
        /// Fire StringRemoved event
        /// </summary>
        /// <param name="str"></param>
        private void OnStringRemoved(ProjectSharedString str)
        {
            // The removed string passed in can be null when the node carried no
            // ProjectSharedString.
            if (StringRemoved != null)
            {
                StringRemoved(this, new ProjectSharedStringEventArgs(str));
            }
        }

        /// <summary>
        /// Determines if the selected Strings is Deletable
        /// If one is not, returns false
        /// </summary>
        /// <returns></returns>
        private bool IsSelectionDeletable()
        {
            // Returns true only when every selected row may be deleted, and false for an empty
            // selection.
            ITreeNodeCollection selectedStrs = Document.GetSelection();

            if (selectedStrs.Count == 0)
            {
                return false;
            }

            foreach (ITreeNode node in selectedStrs)
            {
                // Each selected node's UserData is treated as a ProjectSharedString.
                EProjectSharedStringType projectSharedStringTypeEnum = (node.UserData as ProjectSharedString).ProjectSharedStringTypeEnum;
                StringType projectSharedStringTypeEnumBitFlag = Document.Convert(projectSharedStringTypeEnum);

                // A row may be deleted when it has the type new strings get, or when it is a Text
                // or VisualFrameworkString. For example, a ReportName row blocks deletion of the
                // whole selection unless ReportName is the new-string type.
                if ((projectSharedStringTypeEnum != Document.NewStringType) &&
                    (projectSharedStringTypeEnumBitFlag != StringType.Text) &&
                    (projectSharedStringTypeEnumBitFlag != StringType.VisualFrameworkString))
                {
                    return false;                
                }
            }

            return true;
        }

        /// <summary>
        /// True : Assignment can be deleted
        /// False : Assignment can't be deleted
        /// </summary>
        private bool canDelete = true;

        /// <summary>
        /// The question is asked only on the first node of a delete. The answer is kept in
        /// canDelete and reused for the remaining nodes of the same delete.
        /// </summary>
        private bool CanDeleteTexts(bool isFirst)
        {
            // When the document does not update immediately, deletion is allowed without asking.
            if (!Document.ImmediateUpdate)
            {
                return true;
            }

            // For later nodes, the answer stored for the first node is returned.
            if (isFirst)
            {                
                canDelete = Messages.Question(Strings_Controls_StringsControl.Question_DeleteStrings) == QuestionResult.Yes;
            }

            return canDelete;
        }

        #region ListView events handling

        /// <summary>
        /// Registers handlers of list control events
        /// </summary>
        private void RegisterHandlers()
        {
            // Registered once from Initialize. These handlers route base control events to the
            // document and to the owning control.
            base.SelectionChanged += OnSelectionChanged;
            base.NodeDoubleClicked += OnNodeDoubleClicked;
            base.ValidateNodeChange += OnValidateNodeChange;
            base.NodeEdited += OnNodeEdited;
            base.NodeDeleting += OnNodeDeleting;
            base.NodeDeleted += OnNodeDeleted;
            base.NewNodeAdding += OnNewNodeAdding;
            base.NewNodeAdded += OnNewNodeAdded;
            base.NodeCopying += OnNodeCopying;
            base.DataPasting += OnDataPasting;
            base.NodeEditing += OnNodeEditing;
        }

        /// <summary>
        /// Updates New and Delete first, then notifies the owning control.
        /// </summary>
        private void OnSelectionChanged(object sender, ListControlEventArgs e)
        {
            ITreeNodeExt2 selectedNode = e.Node as ITreeNodeExt2;
            OnNodeSelected(selectedNode);
            // The owning control is notified after the button states and the cached deletable flag
            // are up to date.
            _stringsControl.OnSelectionChanged(e);
        }

        /// <summary>
        /// The flag is consumed by OnNodeEditing so that an edit a double click starts can be
        /// cancelled.
        /// </summary>
        private void OnNodeDoubleClicked(object sender, ListControlEventArgs e)
        {
            this.dblClicked = true;
            _stringsControl.OnNodeDoubleClicked(e);
        }

        /// <summary>
        /// A base request to add a row is answered by creating the row through OnNewText.
        /// </summary>
        private void OnNewNodeAdding(object sender, ListControlAddingEventArgs e)
        {
            OnNewText();
        }

        /// <summary>
        /// Tells the owning control about the added string. StringAdded is raised separately in
        /// OnNewText.
        /// </summary>
        private void OnNewNodeAdded(object sender, ListControlEventArgs e)
        {
            _stringsControl.OnStringAdded(e.Node.UserData as ProjectSharedString);
        }

        /// <summary>
        /// Called once per node being deleted. IsFirst and IsLast mark the first and last node of a
        /// single delete action.
        /// </summary>
        private void OnNodeDeleting(object sender, ListControlDeletingEventArgs e)
        {
            // Cancelled by default. Only a successful OnDeleteText lets the base control remove
            // the node.
            e.CancelAction = true;

            // Errors are collected over the whole delete, so the stack is cleared at its first
            // node.
            if (e.IsFirst)
            {
                Messages.Stack.Clear();
            }

            // When the selection is not deletable, every node is cancelled without a message.
            if (isSelectionDeletable)
            {
                try
                {
                    if (CanDeleteTexts(e.IsFirst))
                    {
                        if (OnDeleteText(e.Node))
                        {
                            e.CancelAction = false;            
                        }                    
                    }
                }
                catch (System.Exception ex)
                {
                    Messages.Stack.Add(ex);
                }
                // After the last node, one error is shown in full. Several errors are summed up in
                // a single generic message.
                if (e.IsLast && Messages.Stack.Count > 0)
                {
                    if (Messages.Stack.Count == 1)
                    {
                        Messages.ShowStack();
                    }
                    else
                    {
                        Messages.Error(Strings_Controls_StringsControl.Error_DeleteStrings);
                    }
                }
            }
        }


        /// <summary>
        /// Notifies the owning control of the removed string, then re-evaluates New and Delete for
        /// the remaining selection.
        /// </summary>
        private void OnNodeDeleted(object sender, ListControlEventArgs e)
        {
            _stringsControl.OnStringRemoved(e.Node.UserData as ProjectSharedString);
            OnNodeSelected(null);
        }

        /// <summary>
        /// The copied data is keyed by the serialize helper's full type name, the same key that
        /// Paste and the context menu check for.
        /// </summary>
        private void OnNodeCopying(object sender, ListControlCopyEventArgs e)
        {
            ITreeNode node = e.Node;

            if (node == null)
            {
                return;
            }

            ProjectSharedString pSharedString = node.UserData as ProjectSharedString;
            // The helper is created before the null test. When UserData is not a
            // ProjectSharedString, no data is set, and the base control's default copy data stays
            // in place.
            ProjectSharedStringSerializeHelper item = new ProjectSharedStringSerializeHelper(pSharedString);

            if (pSharedString != null)
            {
                e.NodeData = new DataObject(item.GetType().ToString(), item);
            }
        }

        /// <summary>
        /// Reads the helper under the same format key written by OnNodeCopying. Any failure is
        /// added to the message stack and reported with a paste error message.
        /// </summary>
        private void OnDataPasting(object sender, ListControlPasteEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The "as" cast yields null when the clipboard holds another type under that key,
                // and that null is passed on to the document.
                ProjectSharedStringSerializeHelper valueToPaste = e.ClipboardData.GetData(typeof(ProjectSharedStringSerializeHelper).ToString()) as ProjectSharedStringSerializeHelper;
                Document.NodePasted(valueToPaste);

                Document.EnsureSelectionVisible();
            }
            catch (Exception ex)
            {
                Messages.Stack.Add(ex);
                Messages.Error(Strings_Controls_StringsControl.Error_CannotPasteClipboardContent);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// The edit is cancelled when the document rejects the new text for that row and column.
        /// </summary>
        private void OnValidateNodeChange(object sender, ListControlValidateEventArgs e)
        {
            int columnID = e.CurrentColumnID;
            ITreeNodeExt2 node = e.Node as ITreeNodeExt2;

            // The new value is turned into a string here, so the document always validates text.
            e.CancelAction = !Document.ValidateNodeEdit(node, columnID, e.NewObject.ToString());
        }

        /// <summary>
        /// Hands the edited row and column to the document, scrolls the selection back into view,
        /// and then notifies the owning control.
        /// </summary>
        private void OnNodeEdited(object sender, ListControlTreeEventArgs e)
        {
            int columnID = e.CurrentColumnID;
            ITreeNodeExt2 node = e.Node as ITreeNodeExt2;
            Document.NodeEdited(node, columnID);
            Document.EnsureSelectionVisible();

            _stringsControl.OnNodeEdited(e);
        }

        /// <summary>
        /// When EditOnDblClick is false, an edit started by a double click is cancelled.
        /// </summary>
        private void OnNodeEditing(object sender, ListControlTreeCancelEventArgs e)
        {
            if (!EditOnDblClick && dblClicked)
            {
                e.CancelAction = true;
            }
            // The flag is cleared on every edit attempt, so it affects only the first edit after a
            // double click.
            dblClicked = false;
        }
        #endregion

        #region unused interface implementations

        /// <summary>
        /// Unused
        /// </summary>
        public int ColumnID
        {
            set { }
        }
        /// <summary>
        /// Unused
        /// </summary>
        public bool RouteCommand
        {
            get { return false; }
        }
        /// <summary>
        /// Unused
        /// </summary>
        public ITreeNodeCollection Nodes
        {
            set { }
        }
        #endregion

        /// <summary>
        /// Orders languages for the columns and menus: the default language first, then the rest by
        /// Name.
        /// </summary>
        private class LanguagesComparer : IComparer<ProjectLanguage>
        {
            private ProjectLanguage _defaultLanguage;

            public LanguagesComparer(ProjectLanguage defaultLanguage)
            {
                _defaultLanguage = defaultLanguage;
            }

            public int Compare(ProjectLanguage x, ProjectLanguage y)
            {
                // With no default language, every pair is compared by name only.
                if (_defaultLanguage != null)
                {
                    // Two languages with the same culture are equal, so OrderBy keeps their
                    // original order.
                    if (x.Culture == y.Culture)
                    {
                        return 0;
                    }

                    if (_defaultLanguage.Culture == x.Culture)
                    {
                        return -1;
                    }

                    if (_defaultLanguage.Culture == y.Culture)
                    {
                        return 1;
                    }
                }

                // Name comparison uses string.CompareTo, which is culture-sensitive.
                return x.Name.CompareTo(y.Name);
            }
        }
    }
}
