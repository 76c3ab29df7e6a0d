/*
 * Base class for an object editor that keeps a list of pages and shows them either as tabs of one
 * TabControl or as a single page. It routes the application's load, save, clear, discard,
 * clipboard, undo and help commands to the pages and to abstract hooks of the subclass. A subclass
 * adds pages with AddPage, implements LoadInternal, SaveInternal, ClearInternal and
 * DiscardInternal, and can call AssignObject to hand every page the edited object. AddPage appends
 * to Pages and to the tabs together, so tab index equals page index, and ActivePage, Save and tab
 * selection rely on that.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuateTo.Controls;
using QuateTo.Tools;
using EvroLix.Application;
using EvroLix.Forms.Resources;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Forms;

namespace EvroLix.Forms
{
    public abstract class Editor : Control, IEditor
    {
        #region Fields

        /// <summary>
        /// Used for the error messages in Save and for opening help.
        /// </summary>
        IApplicationContext _context;
        /// <summary>
        /// Null unless the editor was built with multiPage.
        /// </summary>
        TabControl _tabControl;
        bool _readOnly;

        #endregion

        #region Events

        public event EventHandler<EventArgs> GotDirty;

        #endregion

        #region Constructors

        /// <summary>
        /// Without multiPage there is no TabControl, so AddPage cannot be used and Save selects no
        /// error tab.
        /// </summary>
        protected Editor(IApplicationContext context, bool multiPage, bool helpButton)
        {
            Pages = new List<IEditorPage>();
            _context = context;

            Size = new Size(100, 100);

            if (multiPage)
            {
                _tabControl = new TabControl();
                _tabControl.Dock = DockStyle.Fill;
                _tabControl.Selecting += new TabControlCancelEventHandler(OnSelectingTabPage);
                Controls.Add(_tabControl);
            }
            if (helpButton)
            {
                Button button = new Button();
                button.Anchor = AnchorStyles.Right | AnchorStyles.Top;
                button.BackgroundImage = ImageManager.Singleton.GetImage(Images.HelpInverse);
                button.BackgroundImageLayout = ImageLayout.Center;
                // With the initial 100 by 100 size this puts the 16 pixel button 6 pixels from the
                // right edge, and the right/top anchor keeps that gap when the editor is resized.
                button.Location = new Point(78, 2);
                button.Size = new Size(16, 16);
                button.FlatStyle = FlatStyle.Flat;
                button.FlatAppearance.BorderSize = 0;
                button.Click += (a, b) => OnHelp();

                Controls.Add(button);
                // Brought to the front so the TabControl that fills the editor does not cover it.
                button.BringToFront();
            }
        }

        #endregion

        #region Public Properties

        public Control Control
        {
            get { return this; }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }

            set
            {
                _readOnly = value;

                // Only pages already in Pages are updated; a page added later keeps its own
                // setting.
                foreach (IEditorPage page in Pages)
                {
                    page.ReadOnly = _readOnly;
                }
            }
        }

        public bool IsDirty
        {
            get { return Pages.Any(page => page.IsDirty); }
        }

        public IEditorObject Object { get; protected set; }

        #endregion

        /// <summary>
        /// initValue is ignored, and the result is whatever LoadInternal returns.
        /// </summary>
        public bool Load(IEditorObject o, object initValue = null)
        {
            return LoadInternal(o);
        }

        public ActionResult Save(bool explicitSave)
        {
            int errorIx = -1;

            // Every page is validated even after a failure, so each page can mark its own errors,
            // while errorIx keeps the first failing index, which is also its tab index.
            for (int i = 0; i < Pages.Count; i++)
            {
                if (!Pages[i].ValidateData() && errorIx < 0)
                {
                    errorIx = i;
                }
            }

            if (errorIx >= 0)
            {
                if (_tabControl != null)
                {
                    _tabControl.SelectedIndex = errorIx;
                }
                return ActionResult.Error;
            }

            // Pages save in list order before SaveInternal runs. A false result or any exception
            // yields Error, and the exception is pushed on the message stack with a generic error
            // message.
            try
            {
                foreach (IEditorPage page in Pages)
                {
                    page.Save();
                }

                if (SaveInternal())
                {
                    return ActionResult.OK;
                }
            }
            catch (Exception ex)
            {
                _context.Messages.Stack.Add(ex);
                _context.Messages.Error(Strings.Error_CannotEditObject);
            }

            return ActionResult.Error;
        }

        public void Clear()
        {
            foreach (IEditorPage page in Pages)
            {
                page.Clear();
            }
            ClearInternal();
        }

        public void Discard()
        {
            try
            {
                // Any exception from the subclass is swallowed, so Discard never fails for the
                // caller.
                DiscardInternal();
            }
            catch { }
        }

        public void Copy()
        {
            // The clipboard and undo commands act only on the focused TextBox found by
            // ActiveTextBox and do nothing otherwise.
            TextBox box = ActiveTextBox;
            if (box != null)
            {
                box.Copy();
            }
        }

        public void Cut()
        {
            TextBox box = ActiveTextBox;
            if (box != null)
            {
                box.Cut();
            }
        }

        public void Paste()
        {
            TextBox box = ActiveTextBox;
            if (box != null)
            {
                box.Paste();
            }
        }

        public void Undo()
        {
            TextBox box = ActiveTextBox;
            if (box != null)
            {
                box.Undo();
            }
        }

        /// <summary>
        /// Redo is not supported, and UpdateRedo keeps the command disabled.
        /// </summary>
        public void Redo()
        {
        }

        public void UpdateCopy(IUpdateCommandHandler handler)
        {
            TextBox box = ActiveTextBox;
            // When no TextBox has focus the handler is not called, so the command keeps whatever
            // state it had.
            if (box != null)
            {
                handler.SetEnable(box.SelectionLength > 0);
            }
        }

        public void UpdateCut(IUpdateCommandHandler handler)
        {
            TextBox box = ActiveTextBox;
            if (box != null)
            {
                handler.SetEnable(box.SelectionLength > 0);
            }
        }

        public void UpdatePaste(IUpdateCommandHandler handler)
        {
            // Unlike the other update methods this one always sets the state: enabled only when a
            // TextBox has focus and the clipboard holds text.
            handler.SetEnable((ActiveTextBox != null) && Clipboard.ContainsText());
        }

        public void UpdateUndo(IUpdateCommandHandler handler)
        {
            TextBox box = ActiveTextBox;
            if (box != null)
            {
                handler.SetEnable(box.CanUndo);
            }
        }

        public void UpdateRedo(IUpdateCommandHandler handler)
        {
            handler.SetEnable(false);
        }

        public void OnHelp()
        {
            IEditorPage editor = ActivePage;
            if (editor != null)
            {
                _context.ApplicationHelp.Open(editor.HelpId);
            }
        }

        public void OnObjectPropertyChanged(string property, object value)
        {
            foreach (IEditorPage page in Pages)
            {
                page.OnObjectPropertyChanged(property, value);
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            if (Pages.Count == 0)
            {
                return Size.Empty;
            }

            if (_tabControl != null)
            {
                // Takes the largest width and height over all pages' display rectangles and adds a
                // fixed margin: pages of 300 by 200 and 250 by 260 give 310 by 290.
                int maxHeight = 0, maxWidth = 0;

                foreach (IEditorPage page in Pages)
                {
                    Rectangle r = (page as Control).DisplayRectangle;
                    maxHeight = maxHeight < r.Height ? r.Height : maxHeight;
                    maxWidth = maxWidth < r.Width ? r.Width : maxWidth;
                }

                return new Size(maxWidth + 10, maxHeight + 30);
            }
            else
            {
                // Without tabs only the first page counts, using its current Size.
                return (Pages[0] as Control).Size;
            }
        }

        #region Protected methods

        protected abstract bool LoadInternal(IEditorObject o);
        protected abstract bool SaveInternal();
        protected abstract void ClearInternal();
        protected abstract void DiscardInternal();

        #endregion

        protected List<IEditorPage> Pages { get; private set; }

        #region Management of the EditorControls

        /// <summary>
        /// Only for the TabControls!
        /// </summary>
        /// <param name="page"></param>
        /// <param name="modifiedHandler">used to give these changes to the parent of the editor</param>
        protected void AddPage(IEditorPage page, EventHandler<EventArgs> modifiedHandler)
        {
            AddPage(page);
            page.Modified += modifiedHandler;
        }

        /// <summary>
        /// Only for the TabControls!
        /// </summary>
        /// <param name="page"></param>
        protected void AddPage(IEditorPage page)
        {
            // The page must be an EditorControl because it is docked, given this editor and placed
            // on a TabPage; the editor must also have a TabControl.
            if (!(page is EditorControl))
            {
                throw new InvalidOperationException("Editor page must inherit from EditorControl");
            }
            Pages.Add(page);
            // A page getting dirty is passed on as this editor's GotDirty.
            page.GotDirty += (a, b) => FireGotDirty();

            // add it to a TabControl
            EditorControl control = page as EditorControl;
            control.Dock = DockStyle.Fill;
            control.AutoScroll = true;
            control.Editor = this;

            TabPage tabPage = new TabPage(page.Caption);
            tabPage.Controls.Add(control);
            _tabControl.TabPages.Add(tabPage);
        }

        /// <summary>
        /// Sets Object, then hands each page the object's value as T through setPageObject. Every
        /// page must cast to TP or the cast throws, and the wait cursor is restored even then.
        /// </summary>
        protected void AssignObject<T, TP>(IEditorObject editorObject, Action<TP, T> setPageObject)
            where T : class
        {
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Object = editorObject;
                foreach (IEditorPage p in Pages)
                {
                    TP page = (TP)p;
                    setPageObject(page, Object.Value<T>());
                }

                // The page already shown is activated here, because tab selection activates a page
                // only when the selection changes.
                IEditorPage ep = ActivePage;
                if (ep != null)
                {
                    ep.Activate();
                }
            }
            finally
            {
                Cursor.Current = current;
            }
        }

        protected void FireGotDirty()
        {
            if (GotDirty != null)
            {
                GotDirty(this, EventArgs.Empty);
            }
        }

        void OnSelectingTabPage(object sender, TabControlCancelEventArgs e)
        {
            // Runs before the switch, so the new page is activated before it is shown; indexes
            // outside Pages are ignored.
            if ((e.TabPageIndex >= 0) && (e.TabPageIndex < Pages.Count))
            {
                IEditorPage page = Pages[e.TabPageIndex];
                page.Activate();
            }
        }
        #endregion

        #region private properties

        TextBox ActiveTextBox
        {
            // The first focused TextBox among the controls GetControls returns for this editor, or
            // null.
            get { return Control.GetControls<TextBox>().FirstOrDefault(tb => tb.Focused); }
        }

        IEditorPage ActivePage
        {
            get
            {
                // With tabs this is the selected tab's page, without tabs the first page, and
                // otherwise null.
                if (_tabControl != null)
                {
                    int ix = _tabControl.SelectedIndex;
                    if ((ix >= 0) && (ix < Pages.Count))
                    {
                        return Pages[ix];
                    }
                }
                else if (Pages.Count > 0)
                {
                    return Pages[0];
                }
                return null;
            }
        }
        #endregion
    }
}
