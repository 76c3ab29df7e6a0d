using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using QuateTo.Controls;
using QuaneRa.Designers.Bis;
using QuaneRa.Designers.Helpers;
using QuaneRa.Designers.Resources;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Controls.DesignerCommon;
using Reporting = EltaNor;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using Permission = AlnoLix.ObjectModel.ObjectPermissionAccess;

namespace QuaneRa.Designers
{
    #region ListDesignerContainer

    /// <summary>
    /// Defines ListDesignerContainer.
    /// </summary>
    public sealed class ListDesignerContainer : UserControl
    {
        /// <summary>
        /// Defines what buttons to be available / visible in the container.
        /// </summary>
        [Flags]
        public enum Buttons
        {
            /// <summary>
            /// Apply is to be available / visible.
            /// </summary>
            Apply = 1,
            /// <summary>
            /// Discard is to be available / visible.
            /// </summary>
            Discard = 2,
            /// <summary>
            /// Preview is to be available / visible.
            /// </summary>
            Preview = 4,
            /// <summary>
            /// Help is to be available / visible.
            /// </summary>
            Help = 8,
            /// <summary>
            /// All are to be visible.
            /// </summary>
            All = Apply | Discard | Preview | Help
        }

        private enum CommandIDs
        {
            Apply,
            Discard,
            Preview,
            Help
        }

        private enum ListDesignerType
        {
            Server,
            String,
            Bis
        }

        #region Variables
        private readonly Dictionary<ListDesignerType, IListDesigner> _designers =
            new Dictionary<ListDesignerType, IListDesigner>();

        private readonly Dictionary<CommandIDs, ToolStripButton> _toolbarButtons =
            new Dictionary<CommandIDs, ToolStripButton>();

        private IListDesigner _activeDesigner;
        private IApplicationConnection _appConnection;
        private bool _autoSave;
        private bool _autoApply;
        private ToolStrip _toolbar;
        private IList _list;
        #endregion

        /// <summary>
        /// Initializes a new instance of QuaneRa.Designers.ListDesignerContainer class.
        /// </summary>
        /// <param name="connection"></param>
        public ListDesignerContainer(IApplicationConnection connection)
        {
            _appConnection = connection;
            _activeDesigner = null;
            _autoSave = false;
            _autoApply = false;

            var imageList = ImageManager.Singleton.ImageList;

            var tbb = new ToolbarBuilder();
            _toolbar = tbb.CreateToolbar(this, imageList, OnToolbarClick);
            _toolbar.Dock = DockStyle.Top;

            AddToolbarButton(tbb, CommandIDs.Apply, Reporting.Common.Images.Apply, Strings.TOOLBAR_TOOLTIP_DESIGNER_APPLY);
            AddToolbarButton(tbb, CommandIDs.Discard, Reporting.Common.Images.ResetListChanges,
                             Strings.TOOLBAR_TOOLTIP_DESIGNER_DISCARD);
            AddToolbarButton(tbb, CommandIDs.Preview, Reporting.Common.Images.Preview,
                             Strings.TOOLBAR_TOOLTIP_DESIGNER_PREVIEW);
            tbb.AddSeparator();
            AddToolbarButton(tbb, CommandIDs.Help, Reporting.Common.Images.Help, Strings.TOOLBAR_TOOLTIP_DESIGNER_HELP);

            UpdateToolbar();

            // Custom painting with double buffering avoids flicker in the empty-state frame drawn
            // in OnPaint.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
        }

        private void AddToolbarButton(ToolbarBuilder tb, CommandIDs cmd, Reporting.Common.Images img, string tooltip) {
            _toolbarButtons.Add(cmd, tb.AddButton(cmd, (int)img, tooltip));
        }

        /// <summary>
        /// Releases all used resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The toolbar is disposed explicitly, since it may never have been added to Controls
            // if no designer was activated.
            if (disposing && (_toolbar != null))
            {
                _toolbar.Dispose();
                _toolbar = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets connection.
        /// </summary>
        public IApplicationConnection Connection
        {
            set
            {
                _appConnection = value;

                // Every already created designer, active or cached, gets the new connection.
                foreach (var designer in _designers.Values)
                {
                    designer.Connection = _appConnection;
                }
            }
        }

        /// <summary>
        /// Gets selected list in the container.
        /// </summary>
        public IList List
        {
            get { return _list; }
        }

        /// <summary>
        /// Gets or sets whether the list is auto applied.
        /// </summary>
        public bool AutoApply
        {
            get { return _autoApply; }
            set
            {
                _autoApply = value;
                // Apply and Discard are pointless when every valid change is saved at once.
                UpdateToolbar();
            }
        }

        /// <summary>
        /// Gets or sets whether the list is auto saved.
        /// </summary>
        public bool AutoSave
        {
            get
            {
                // For this application type, auto save applies only to working lists; other lists
                // always ask before saving even when auto save is on. This reads List, so it needs
                // a selected list for that type.
                if (_appConnection.Parent.ApplicationInfo.Type == ApplicationType.Bis)
                    return (_autoSave && (List.Type &
                        ListType.IsWorkingList) == ListType.IsWorkingList);
                else
                    return _autoSave;
            }
            set { _autoSave = value; }
        }

        /// <summary>
        /// Deselects list.
        /// </summary>
        /// <param name="discardChanges">True to discard changes, false to save changes.</param>
        /// <returns>False if changes are not saved correctly (errors in the list.)</returns>
        public bool DeselectList(bool discardChanges)
        {
            if (_list != null)
            {
                if (!discardChanges)
                {
                    // Passing !AutoSave means the user is asked only when auto save is off; a
                    // failed or cancelled save keeps the list selected and returns false.
                    if (!SaveList(!AutoSave))
                        return false;
                }

                // The designer is told first, while _list and its event handlers are still in
                // place.
                DeactivateListDesigner();
                UnregisterListEvents();

                InternalDeselectList();
                UpdateToolbar();
            }
            return true;
        }

        /// <summary>
        /// Selects list.
        /// </summary>
        /// <param name="list">The new list for edition.</param>
        /// <returns>False if there are changes in the previous list and can not be saved.</returns>
        public bool SelectList(IList list)
        {
            return SelectList(list, true);
        }

        /// <summary>
        /// Selects list.
        /// Same as the previous method, but with option checkListId.
        /// </summary>
        /// <param name="list">The new list for edition.</param>
        /// <param name="checkListId">If true, list will not be refreshed if a new list with the same id is selected.</param>
        /// <returns>False if there are changes in the previous list that cannot be saved.</returns>
        public bool SelectList(IList list, bool checkListId)
        {
            if (list == null)
            {
                return DeselectList(true);
            }

            if (_list != null)
            {
                // if loading of the same list, do not refresh

                if (checkListId && list.ID == _list.ID)
                {
                    return true;
                }

                // Pending edits on the old list are settled before switching; if the user cancels,
                // the old list stays selected.
                if (!SaveList(!AutoSave))
                {
                    return false;
                }

                // Handlers are removed before _list is replaced, since UnregisterListEvents works
                // on the current _list.
                UnregisterListEvents();
                InternalDeselectList();
            }

            // The designer must be active before InternalSelectList, which sets ReadOnly and
            // selects on _activeDesigner. An unsupported list type throws here, after the old list
            // has already been released.
            ActivateListDesigner(list.Type);
            InternalSelectList(list);
            // Registered only after _list holds the new list, so refresh, update and delete events
            // route to this list.
            RegisterListEvents();

            UpdateToolbar();
            return true;
        }

        /// <summary>
        /// Saves list.
        /// </summary>
        /// <returns>False if changes cannot be saved correctly.</returns>
        public bool SaveList()
        {
            // Unlike DeselectList and SelectList, this uses the field and not the AutoSave
            // property, so the working-list rule for the Bis application type does not apply here.
            return SaveList(!_autoSave);
        }

        /// <summary>
        /// Shows list panel.
        /// </summary>
        /// <param name="panel">The panel to be shown.</param>
        public void ShowPanel(int panel)
        {
            if (_activeDesigner != null)
            {
                _activeDesigner.ShowPanel(panel);
            }
        }
        #region Events

        /// <summary>
        /// Occurs when list changed.
        /// </summary>
        public event ListEventHandler ListChanged;

        /// <summary>
        /// Occurs when list saved.
        /// </summary>
        public event ListEventHandler ListSaved;

        /// <summary>
        /// Occurs when list needs preview.
        /// </summary>
        public event ListEventHandler PreviewList;

        /// <summary>
        /// Occurs when selected list requires custom data.
        /// </summary>
        public event CustomDataEventHandler NeedCustomData;

        #region Event handles

        /// <summary>
        /// Handles list changed event coming from the designer.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnDesignerListChanged(object sender, ListEventArgs args)
        {
            if (_activeDesigner != null)
            {
                // Outside events and auto apply run only for an error-free designer, so an invalid
                // list is never auto saved.
                if (!_activeDesigner.HasErrors)
                {
                    if (ListChanged != null)
                        ListChanged(this, args);
                    // In auto apply mode every valid change is saved straight away; the question
                    // is still asked when auto save is off.
                    if (_autoApply)
                        SaveList();
                }
                // If not on autoapply mode, show the apply button only
                // when there are no errors in the active designer.
                if (!_autoApply && _toolbar.Visible)
                {
                    _toolbarButtons[CommandIDs.Apply].Enabled = !_activeDesigner.HasErrors;
                }
            }
        }


        /// <summary>
        /// Handles Need custom data event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnNeedCustomData(object sender, CustomDataEventArgs args)
        {
            if (NeedCustomData != null)
            {
                NeedCustomData(this, args);
            }
        }

        /// <summary>
        /// Handles list deleted event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnListDeleted(object sender, EventArgs e)
        {
            // Deletion drops the list without saving, since there is nothing left to save to.
            DeselectList(true);
        }

        /// <summary>
        /// Handles list refreshed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnListRefreshed(object sender, EventArgs e)
        {
            // A refresh (also triggered by Discard and by reloads in SaveList) reselects the same
            // list so the designer shows the source data again and ReadOnly follows its current
            // permission.
            InternalSelectList(_list);
        }

        /// <summary>
        /// Handles list updated event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnListUpdated(object sender, EventArgs e)
        {
            InternalSelectList(_list);
        }

        /// <summary>
        /// Handles toolbar clicked event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnToolbarClick(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem is ToolStripButton)
            {
                switch ((CommandIDs)e.ClickedItem.Tag)
                {
                    case CommandIDs.Apply:
                        // Apply saves without asking, because the click is itself the
                        // confirmation.
                        SaveList(false);
                        break;

                    case CommandIDs.Discard:
                        ReloadList();
                        break;

                    case CommandIDs.Preview:
                        if (PreviewList != null)
                            PreviewList(this, new ListEventArgs(_list));
                        break;

                    case CommandIDs.Help:
                        if (_activeDesigner != null)
                            _activeDesigner.ShowHelp();
                        break;
                }
            }
        }
        #endregion

        #endregion

        #region Control paint & size event handler
        /// <summary>
        /// Handles resize event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (_activeDesigner != null)
            {
                var c = _activeDesigner as Control;

                if (c != null)
                {
                    c.Invalidate(true);
                }
            }
            else
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Handles paint event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_activeDesigner == null)
            {
                // With no designer, an empty framed area is drawn below the toolbar. For example,
                // with a toolbar 25 high at the top and a panel 200 by 100, the rectangle starts
                // at y 27 and is 199 by 72.
                var rect = new Rectangle(0, _toolbar.Bottom + 2, Width - 1, Height - _toolbar.Height - 3);
                e.Graphics.FillRectangle(SystemBrushes.ControlLight, rect);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, rect);
            }
            else
            {
                base.OnPaint(e);
            }
        }

        #endregion

        #region Private methods
        private void InternalDeselectList()
        {
            _list = null;
        }

        /// <summary>
        /// Unhook list required event handlers.
        /// </summary>
        private void UnregisterListEvents()
        {
            _list.Refreshed -= OnListRefreshed;
            _list.Updated -= OnListUpdated;

            var sl = _list as IGlobalList;
            if (sl != null)
                sl.Deleted -= OnListDeleted;
        }

        /// <summary>
        /// Hook up list required event handlers.
        /// </summary>
        private void RegisterListEvents()
        {
            _list.Refreshed += OnListRefreshed;
            _list.Updated += OnListUpdated;

            var sl = _list as IGlobalList;
            if (sl != null)
                sl.Deleted += OnListDeleted;
        }

        /// <summary>
        /// Activates list designer.
        /// </summary>
        /// <param name="listType"></param>
        private void ActivateListDesigner(ListType listType)
        {
            IListDesigner listDesigner;

            var listDesignerType = GetListDesignerType(listType);
            // Each designer kind is created once and cached in _designers by CreateListDesigner,
            // so its event handlers are attached only on first creation and never twice.
            if (!_designers.ContainsKey(listDesignerType))
            {
                listDesigner = CreateListDesigner(listDesignerType);
                listDesigner.ListChanged += OnDesignerListChanged;
                listDesigner.NeedCustomData += OnNeedCustomData;
            }
            else
            {
                listDesigner = _designers[listDesignerType];
            }
            // Covers a designer type that maps to no created instance.
            if (listDesigner == null)
                throw new InvalidListDesignerException();

            // The control is swapped only when the kind changes; reusing the same designer keeps
            // it in place with no flicker.
            if (listDesigner != _activeDesigner)
            {
                ActivateListDesignerControl(listDesigner as Control);
            }

            // Set after ActivateListDesignerControl, which still needs the previous designer to
            // remove it.
            _activeDesigner = listDesigner;
        }

        /// <summary>
        /// Activates list designer user control.
        /// </summary>
        /// <param name="designer"></param>
        private void ActivateListDesignerControl(Control designer)
        {
            if (_activeDesigner != null)
            {
                // Only the previous designer is removed; cached designers stay alive in _designers
                // for reuse.
                Controls.Remove((Control)_activeDesigner);
            }

            Controls.Add(designer);
            // The toolbar is added after the first designer so both dock correctly; BringToFront
            // below lets the Fill designer take the space left under the Top toolbar.
            if (!Controls.Contains(_toolbar))
            {
                Controls.Add(_toolbar);
            }
            designer.Dock = DockStyle.Fill;
            designer.BringToFront();

            // Visibility comes from what the designer supports; enabled state is handled
            // separately by UpdateToolbar and AutoApply.
            Buttons buttons = ((IListDesigner)designer).Buttons;
            _toolbarButtons[CommandIDs.Apply].Visible = ((buttons & Buttons.Apply) == 0) ? false : true;
            _toolbarButtons[CommandIDs.Discard].Visible = ((buttons & Buttons.Discard) == 0) ? false : true;
            _toolbarButtons[CommandIDs.Preview].Visible = ((buttons & Buttons.Preview) == 0) ? false : true;
            _toolbarButtons[CommandIDs.Help].Visible = ((buttons & Buttons.Help) == 0) ? false : true;
        }

        /// <summary>
        /// Deactivates list designer.
        /// </summary>
        private void DeactivateListDesigner()
        {
            _activeDesigner.DeselectList();
        }

        /// <summary>
        /// Creates list designer.
        /// </summary>
        /// <param name="designerType"></param>
        /// <returns></returns>
        private IListDesigner CreateListDesigner(ListDesignerType designerType)
        {
            IListDesigner newListDesigner;

            switch (designerType)
            {
                case ListDesignerType.Server:
                    newListDesigner = new ServerListDesigner(_appConnection);
                    _designers.Add(ListDesignerType.Server, newListDesigner);
                    break;

                case ListDesignerType.String:
                    newListDesigner = new StringListDesigner(_appConnection);
                    _designers.Add(ListDesignerType.String, newListDesigner);
                    break;

                case ListDesignerType.Bis:
                    newListDesigner = new ListDesigner(_appConnection);
                    _designers.Add(ListDesignerType.Bis, newListDesigner);
                    break;

                default:
                    throw new InvalidListDesignerException();
            }

            return newListDesigner;
        }

        /// <summary>
        /// Gets list designer type.
        /// </summary>
        /// <param name="listType"></param>
        /// <returns></returns>
        private static ListDesignerType GetListDesignerType(ListType listType)
        {
            // Checked in this order, so a type with several of these flags gets the Server
            // designer first, then String, then Bis.
            if ((listType & ListType.Server) == ListType.Server)
            {
                return ListDesignerType.Server;
            }
            if ((listType & ListType.String) == ListType.String)
            {
                return ListDesignerType.String;
            }
            if ((listType & ListType.BisList) == ListType.BisList)
            {
                return ListDesignerType.Bis;
            }

            throw new InvalidListDesignerException();
        }
        /// <summary>
        /// Selects list.
        /// </summary>
        /// <param name="list"></param>
        private void InternalSelectList(IList list)
        {
            _list = list;
            if (_list != null)
                _activeDesigner.ReadOnly = ((_list.Permission & Permission.Modify) == Permission.Modify) ? false : true;

            _activeDesigner.SelectList(_list);
        }

        /// <summary>
        /// Saves list.
        /// </summary>
        /// <returns></returns>
        private bool SaveList(bool askToSaveIfChanged)
        {
            // The public overloads reach this only with a list selected; a null list or designer
            // here is treated as a caller error, not an empty save.
            if (_list == null || _activeDesigner == null)
            {
                throw new NullReferenceException();
            }

            // Nothing changed since the last save or reload, so no question is asked and the
            // caller may proceed.
            if (!_activeDesigner.Dirty)
            {
                return true;
            }

            QuestionResult result;

            // A list with errors is never saved. Answering Yes drops the edits by reloading from
            // the source and lets the caller continue; any other answer keeps the current list and
            // edits in place.
            if (_activeDesigner.HasErrors)
            {
                result = _appConnection.Parent.Messages.Question(Strings.QuestionSavingInvalidList);
                if (result == QuestionResult.Yes)
                {
                    ReloadList();
                }

                return (result == QuestionResult.Yes);
            }

            var ok = true;
            var saved = false;

            if (askToSaveIfChanged)
            {
                result = _appConnection.Parent.Messages.Question(
                    QuestionButtons.YesNoCancel, Strings.QUESTION_APPLYCHANGES);

                switch (result)
                {
                    // No discards the edits by reloading, then reports success through saved so
                    // that selection or deselection can go on, while ok stops the designer save
                    // below.
                    case QuestionResult.No:
                        ReloadList();
                        ok = false;
                        saved = true;
                        break;
                    // Cancel leaves ok and saved false, so the caller keeps the current list
                    // selected.
                    case QuestionResult.Cancel:
                        ok = false;
                        break;
                }
            }

            if (ok && _activeDesigner.SaveList())
            {
                FireListSaved(_list);
                saved = true;
            }

            UpdateToolbar();
            // False only when the user cancelled, the designer refused to save, or it was asked to
            // drop an invalid list and declined.
            return saved;
        }

        /// <summary>
        /// Select list again from data source.
        /// </summary>
        private void ReloadList()
        {
            _list.Refresh();
        }

        /// <summary>
        /// Fires list saved event to indicate that a list has been saved.
        /// </summary>
        /// <param name="list">The list saved.</param>
        private void FireListSaved(IList list)
        {
            if (ListSaved != null)
            {
                ListSaved(this, new ListEventArgs(list));
            }
        }

        /// <summary>
        /// Updates toolbar buttons.
        /// </summary>
        private void UpdateToolbar()
        {
            // Help stays enabled always; Apply and Discard need a list, a writable designer and
            // manual apply mode.
            var readOnly = ((_activeDesigner != null) && _activeDesigner.ReadOnly);
            var noListOrDesigner = ((_activeDesigner == null) || (_list == null));

            _toolbarButtons[CommandIDs.Help].Enabled = true;
            _toolbarButtons[CommandIDs.Preview].Enabled = (!noListOrDesigner);
            _toolbarButtons[CommandIDs.Apply].Enabled = (!noListOrDesigner) && !readOnly && (!_autoApply);
            _toolbarButtons[CommandIDs.Discard].Enabled = (!noListOrDesigner) && !readOnly && (!_autoApply);
        }

        #endregion
    }
    #endregion

    #region DatabaseMemberProperty

    /// <summary>
    /// Defines DatabaseMemberProperty
    /// </summary>
    internal class DatabaseMemberProperty
    {
        private readonly string _uniqueName;

        /// <summary>
        /// Initializes a new instance of QuaneRa.Designers.DatabaseMemberProperty class.
        /// </summary>
        /// <param name="uniqueName">The unique name of the property.</param>
        /// <param name="caption"></param>
        /// <param name="dataType"></param>
        /// <param name="propertyType"></param>
        public DatabaseMemberProperty(string uniqueName, string caption, Type dataType,
                                      Reporting.DatabaseObjectModel.Olap.MemberPropertyType propertyType)
        {
            _uniqueName = uniqueName;
            Caption = caption;
            DataType = dataType;
            PropertyType = propertyType;
        }

        /// <summary>
        /// Gets or sets data type.
        /// </summary>
        public Type DataType { get; set; }

        /// <summary>
        /// Gets unique name.
        /// </summary>
        public string UniqueName
        {
            get { return _uniqueName; }
        }

        /// <summary>
        /// Gets or sets caption.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Gets or sets property type.
        /// </summary>
        public Reporting.DatabaseObjectModel.Olap.MemberPropertyType PropertyType { get; set; }
    }

    #endregion

    #region ErrorEventArgs

    /// <summary>
    /// Defines ErrorEventArgs.
    /// </summary>
    internal class ErrorEventArgs
    {
        private readonly Exception _exception;

        public ErrorEventArgs(Exception someException)
        {
            _exception = someException;
        }

        public ErrorEventArgs(string message)
        {
            _exception = new Exception(message);
        }

        public Exception Exception
        {
            get { return _exception; }
        }
    }

    #endregion ErrorEventArgs
}
