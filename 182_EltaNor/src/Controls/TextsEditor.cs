/*
 * A multi-language editor for a name and/or description. It keeps one TextDescriptor per language
 * of CommonSubSystem.Languages in _texts. In full mode those descriptors show as editable tree
 * rows; in light mode two text boxes show only the current language's entry. Edits in either view
 * write into the shared descriptor, set its modified flag and raise TextModified, and
 * SaveName/SaveDescription copy back only the flagged entries. The source IStrings' Updated events
 * reload the rows. Toggling modes sets the height from a cached per-mode table, then shifts
 * sibling controls and resizes the parent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using QuaneRa.Executor;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls.Resources;

namespace EltaNor.Controls
    {
    public class TextsEditor : UserControl
        {
        /// <summary>
        /// Height for each mode, rebuilt by UpdateSize from the current child sizes. Adjust and
        /// GetDiff read both entries, so UpdateSize must have run (through SizeChanged or the
        /// FullModeOnly setter) before a mode change, or the lookup throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<Mode, int> _heights = new Dictionary<Mode, int>();
        private readonly ListDocTree _treeDoc;
        /// <summary>
        /// Descriptors in the order of CommonSubSystem.Languages. Each tree row holds a reference
        /// to one of these objects in UserData, so edits made through the tree and through the text
        /// boxes land on the same instance.
        /// </summary>
        private readonly List<TextDescriptor> _texts;

        /// <summary>
        /// Set while Adjust assigns Height, so the SizeChanged that follows does not rebuild the
        /// height table from the height just applied.
        /// </summary>
        private bool _skipSizeChangedHandler;
        /// <summary>
        /// Set while Fill loads the text boxes, so loading does not run OnTextChanged's update,
        /// mark entries modified or raise TextModified.
        /// </summary>
        private bool _skipTextChangedHandler;

        /// <summary>
        /// When true, SwapMode ignores the toggle, the tool strip stays hidden in full mode,
        /// ResizeContainer leaves siblings alone and the full height is the whole control height.
        /// </summary>
        private bool _fullModeOnly;
        private Mode _mode;
        private EditedTextType _editedTextType;

        /// <summary>
        /// Source strings being edited. SetName/SetDescription subscribe to their Updated events,
        /// and the parent form's Closed handler unsubscribes.
        /// </summary>
        private IString _name;
        private IString _description;

        private IContainer components;
        private ToolStrip tsMain;
        private ToolStripButton tsbCollapse;
        private ListViewTree tree;
        private Panel pLightEditors;
        private Label label2;
        private Label label1;
        private TextBox tbName;
        private TextBox tbDescription;


        public TextsEditor()
            {
            // Must run first, because every line below configures controls that
            // InitializeComponent creates.
            this.InitializeComponent();

            this.BackColor = SystemColors.Control;
            this.pLightEditors.BackColor = SystemColors.Control;

            _texts = new List<TextDescriptor>();

            // No sorting, so rows stay in the language order of _texts; cells are edited per
            // column.
            _treeDoc = new ListDocTree(default(DocDataMode), 3)
                {
                SortingOrder = QuaneRaControls.SortOrder.None,
                SortColumnID = (int) Column.Language,
                NodeEditMode = EditMode.ColumnEdit,
                AllowSubControls = true
                };

            this.tree.UsedDocument = this._treeDoc;
            // The Column enum starts at 1, so the added columns never reuse this hidden column 0.
            this.tree.Columns.GetColumn(0).Visible = false;

            this.tree.Columns.AddColumn((int) Column.Language, Strings.LanguageColumnCaption).Width = 100;
            this.tree.Columns.AddColumn((int) Column.Name, Strings.NameColumnCaption).Width = 100;
            this.tree.Columns.AddColumn((int) Column.Description, Strings.DescriptionColumnCaption).Width = 100;

            this.tree.Dock = DockStyle.Fill;
            // Same 255-character limit that OnValidateNodeChange enforces on tree cells.
            this.tbName.MaxLength = 255;
            this.tbDescription.MaxLength = 255;

            this.pLightEditors.Dock = DockStyle.Top;

            this.tsMain.Renderer = new ControlRenderer();

            ToolStripImageListAssigner.AssignImageListSingleton(tsMain);

            // Only visibility is set here; the height changes when SetMode or the toggle calls
            // Adjust.
            this._mode = Mode.Full;
            this.UpdateControls();
            }


        /// <summary>
        /// Builds fresh descriptors from a plain string. Only the current language gets the text,
        /// and its Modified setter flags both name and description, so SaveName will write it.
        /// Other languages start empty and unflagged. _name is not replaced here.
        /// </summary>
        public void InitializeName(string name)
            {
            this.Clear();

            this._editedTextType = EditedTextType.Name;

            // CommonSubSystem must be set before this call; reference equality picks the current
            // language's entry.
            foreach(ILanguage language in this.CommonSubSystem.Languages)
                {
                this._texts.Add(ReferenceEquals(language, this.CommonSubSystem.Language)
                                    ? new TextDescriptor
                                        {
                                        Language = language,
                                        Name = name,
                                        Modified = true
                                        }
                                    : new TextDescriptor
                                        {
                                        Language = language
                                        });
                }

            this.Fill();
            }

        /// <summary>
        /// Loads each language's existing text from the IString. Entries start unmodified, so
        /// SaveName later writes only what the user changed.
        /// </summary>
        public void InitializeName(IString name)
            {
            this.Clear();

            this._editedTextType = EditedTextType.Name;
            // Switches the Updated subscription to this string, so external changes refresh the
            // rows.
            this.SetName(name);

            foreach(ILanguage language in this.CommonSubSystem.Languages)
                {
                this._texts.Add(new TextDescriptor
                    {
                    Language = language,
                    Name = GetLocalizedText(language, this._name)
                    });
                }

            this.Fill();
            }

        /// <summary>
        /// Mirrors the IString name overload for descriptions; Fill then hides the name column.
        /// </summary>
        public void InitializeDescription(IString description)
            {
            this.Clear();

            this._editedTextType = EditedTextType.Description;
            this.SetDescription(description);

            foreach(ILanguage language in this.CommonSubSystem.Languages)
                {
                this._texts.Add(new TextDescriptor
                    {
                    Language = language,
                    Description = GetLocalizedText(language, this._description)
                    });
                }

            this.Fill();
            }

        /// <summary>
        /// Loads both texts per language; Fill leaves both columns visible.
        /// </summary>
        public void Initialize(IString name, IString description)
            {
            this.Clear();

            this._editedTextType = EditedTextType.Both;

            this.SetName(name);
            this.SetDescription(description);

            foreach(ILanguage language in this.CommonSubSystem.Languages)
                {
                this._texts.Add(new TextDescriptor
                    {
                    Language = language,
                    Name = GetLocalizedText(language, this._name),
                    Description = GetLocalizedText(language, this._description)
                    });
                }

            this.Fill();
            }

        /// <summary>
        /// Removes the rows and descriptors but keeps _name, _description and their Updated
        /// subscriptions.
        /// </summary>
        public void Clear()
            {
            this._treeDoc.RemoveAll();
            this._texts.Clear();
            }


        /// <summary>
        /// Writes only entries flagged ModifiedName. A language with no text yet in name gets a new
        /// entry added; otherwise the existing entry's Text is overwritten. If one language of
        /// three was edited, one text is touched.
        /// </summary>
        public void SaveName(IString name)
            {
            foreach(TextDescriptor text in this.ModifiedNames)
                {
                if(name.Texts[text.Language] == null)
                    {
                    name.Texts.Add(text.Language, text.Name);
                    }
                else
                    {
                    name.Texts[text.Language].Text = text.Name;
                    }
                }
            }

        /// <summary>
        /// Same write-back as SaveName, driven by ModifiedDescription.
        /// </summary>
        public void SaveDescription(IString description)
            {
            foreach(TextDescriptor text in this.ModifiedDescriptions)
                {
                if(description.Texts[text.Language] == null)
                    {
                    description.Texts.Add(text.Language, text.Description);
                    }
                else
                    {
                    description.Texts[text.Language].Text = text.Description;
                    }
                }
            }

        /// <summary>
        /// Applies the mode directly, without the FullModeOnly check that SwapMode makes, then
        /// resizes through Adjust.
        /// </summary>
        public void SetMode(Mode mode)
            {
            this._mode = mode;
            this.Adjust();
            }


        /// <summary>
        /// Returns the live list, not a copy. The Where queries below are lazy and re-read _texts
        /// on each enumeration.
        /// </summary>
        public IEnumerable<TextDescriptor> Texts
            {
            get { return this._texts; }
            }

        public IEnumerable<TextDescriptor> ModifiedNames
            {
            get { return this._texts.Where(text => text.ModifiedName); }
            }

        public IEnumerable<TextDescriptor> ModifiedDescriptions
            {
            get { return this._texts.Where(text => text.ModifiedDescription); }
            }

        /// <summary>
        /// True if at least one language has a non-empty name; text from tree cells is stored
        /// untrimmed, so whitespace counts there.
        /// </summary>
        public bool HasAnyName
            {
            get { return this._texts.Any(text => !String.IsNullOrEmpty(text.Name)); }
            }

        public bool HasAnyDescription
            {
            get { return this._texts.Any(text => !String.IsNullOrEmpty(text.Description)); }
            }

        /// <summary>
        /// Finds the current language's descriptor; First throws InvalidOperationException if none
        /// matches, for example before any Initialize call.
        /// </summary>
        public bool HasDefaultLanguageName
            {
            get
                {
                return
                    !String.IsNullOrEmpty(
                        this._texts.First(x => ReferenceEquals(x.Language, this.CommonSubSystem.Language)).Name);
                }
            }

        public bool HasDefaultLanguageDescription
            {
            get
                {
                return
                    !String.IsNullOrEmpty(
                        this._texts.First(x => ReferenceEquals(x.Language, this.CommonSubSystem.Language)).Description);
                }
            }


        /// <summary>
        /// Detaches from the previous string before attaching, so a re-initialized editor stops
        /// reacting to the old one. name must not be null, because += is applied to it.
        /// </summary>
        private void SetName(IString name)
            {
            if(this._name != null)
                {
                this._name.Updated -= this.OnNameUpdated;
                }

            this._name = name;
            this._name.Updated += this.OnNameUpdated;
            }

        private void SetDescription(IString description)
            {
            if(this._description != null)
                {
                this._description.Updated -= this.OnDescriptionUpdated;
                }

            this._description = description;
            this._description.Updated += this.OnDescriptionUpdated;
            }


        /// <summary>
        /// The setter rebuilds the height table from the current layout and refreshes visibility,
        /// but does not call Adjust, so the control's height stays as it is.
        /// </summary>
        [Localizable(false)]
        [DefaultValue(false)]
        public bool FullModeOnly
            {
            get { return this._fullModeOnly; }
            set
                {
                this._fullModeOnly = value;
                this.UpdateSize();
                this.UpdateControls();
                }
            }


        #region HeightChanged event

        public event EventHandler<HeightChangedEventArgs> HeightChanged;

        /// <summary>
        /// Signed height change. For example, with full 113 and light 101, expanding gives 12 and
        /// collapsing gives -12.
        /// </summary>
        public class HeightChangedEventArgs : EventArgs
            {
            public int Diff { get; set; }
            }

        #endregion


        #region TextModified event

        /// <summary>
        /// Raised after a user edit changes a descriptor through a text box or a tree cell. Not
        /// raised by Fill, because of the skip flag.
        /// </summary>
        public event EventHandler<EventArgs> TextModified;

        #endregion


        /// <summary>
        /// One language's editable pair. A null Name or Description means the source had no text
        /// for that language.
        /// </summary>
        public class TextDescriptor
            {
            public ILanguage Language { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }

            /// <summary>
            /// Write-only shortcut that sets both flags together, used for the plain-string name
            /// overload.
            /// </summary>
            internal bool Modified
                {
                set
                    {
                    this.ModifiedName = value;
                    this.ModifiedDescription = value;
                    }
                }

            public bool ModifiedName { get; set; }
            public bool ModifiedDescription { get; set; }
            }

        /// <summary>
        /// IDs start at 1 so they skip the tree's hidden default column 0.
        /// </summary>
        private enum Column
            {
            Language = 1,
            Name,
            Description,
            }

        /// <summary>
        /// Chosen by the Initialize overloads; Fill uses it to decide which tree columns to show.
        /// </summary>
        public enum EditedTextType
            {
            Name,
            Description,
            Both
            }


        #region Implementation

        /// <summary>
        /// Loads the text boxes from the source strings' LocalizedText. It then adds one row per
        /// descriptor, named by the language's UniqueName, with a read-only language cell and
        /// editable name and description cells.
        /// </summary>
        private void Fill()
            {
            try
                {
                // The finally clears the flag even if an assignment throws; otherwise later typing
                // would be silently ignored.
                this._skipTextChangedHandler = true;

                if(this._name != null)
                    {
                    this.tbName.Text = this._name.LocalizedText;
                    }

                if(this._description != null)
                    {
                    this.tbDescription.Text = this._description.LocalizedText;
                    }
                }
            finally
                {
                this._skipTextChangedHandler = false;
                }

            this._treeDoc.Update = false;

            foreach(TextDescriptor item in this._texts)
                {
                var node = this._treeDoc.RootNode.AddChild(item.Language.UniqueName) as ITreeNodeExt2;
                // The row must support the column setters used below; without them it cannot be
                // filled, so this fails fast.
                if(node == null)
                    {
                    throw new InvalidOperationException();
                    }

                // Back reference that OnNodeEdited, OnTextChanged and the Updated handlers use to
                // reach the descriptor.
                node.UserData = item;

                node.SetColumnType((int) Column.Language, ColumnType.StaticText);
                node.SetColumnText((int) Column.Language, item.Language.UniqueName);

                node.SetColumnType((int) Column.Name, ColumnType.EditBox);
                node.SetColumnType((int) Column.Description, ColumnType.EditBox);

                // Null texts leave the cell untouched instead of writing null.
                if(item.Name != null)
                    {
                    node.SetColumnText((int) Column.Name, item.Name);
                    }

                if(item.Description != null)
                    {
                    node.SetColumnText((int) Column.Description, item.Description);
                    }
                }

            // Both columns are made visible first because a previous Initialize may have hidden
            // one; Both matches no case and keeps both visible.
            this.tree.Columns[(int) Column.Name].Visible = true;
            this.tree.Columns[(int) Column.Description].Visible = true;

            switch(this._editedTextType)
                {
                    case EditedTextType.Name:
                        this.tree.Columns[(int) Column.Description].Visible = false;
                        break;
                    case EditedTextType.Description:
                        this.tree.Columns[(int) Column.Name].Visible = false;
                        break;
                }

            this._treeDoc.Update = true;
            }

        /// <summary>
        /// Toggles Light and Full. With FullModeOnly nothing changes, but OnExpandCollapse still
        /// calls Adjust afterwards. An unknown mode throws.
        /// </summary>
        private void SwapMode()
            {
            if(this.FullModeOnly)
                {
                return;
                }

            switch(this._mode)
                {
                    case Mode.Light:
                        this._mode = Mode.Full;
                        break;
                    case Mode.Full:
                        this._mode = Mode.Light;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

        /// <summary>
        /// The order matters. Visibility comes first. Then Height is taken from the table while
        /// SizeChanged is suppressed, so the table keeps both values. Then listeners are told and
        /// neighbouring controls are moved.
        /// </summary>
        private void Adjust()
            {
            this.UpdateControls();

            try
                {
                this._skipSizeChangedHandler = true;
                this.Height = this._heights[this._mode];
                }
            finally
                {
                this._skipSizeChangedHandler = false;
                }

            this.FireHeightChanged();
            this.ResizeContainer();
            }

        private void FireHeightChanged()
            {
            // Copied to a local so the null check and the call use the same delegate.
            var handler = this.HeightChanged;
            if(handler != null)
                {
                handler(this, new HeightChangedEventArgs
                    {
                    Diff = this.GetDiff()
                    });
                }
            }

        /// <summary>
        /// Light shows the two text boxes and the tool strip, with the button offering to show all
        /// languages. Full shows the tree, and shows the tool strip and updates the button only
        /// when FullModeOnly is off.
        /// </summary>
        private void UpdateControls()
            {
            switch(this._mode)
                {
                    case Mode.Light:
                        this.tree.Visible = false;
                        this.pLightEditors.Visible = true;

                        this.tsMain.Visible = true;

                        this.tsbCollapse.ImageIndex = 321;
                        this.tsbCollapse.ToolTipText = Strings.ShowAllLanguages;
                        this.tsbCollapse.Text = Strings.ShowAllLanguages;
                        break;
                    case Mode.Full:
                        this.tree.Visible = true;
                        this.pLightEditors.Visible = false;

                        this.tsMain.Visible = !this._fullModeOnly;

                        if(!this.FullModeOnly)
                            {
                            this.tsbCollapse.ImageIndex = 287;
                            this.tsbCollapse.ToolTipText = Strings.HideAllLanguages;
                            this.tsbCollapse.Text = Strings.HideAllLanguages;
                            }
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

        /// <summary>
        /// Shifts sibling controls below this one by GetDiff and resizes the parent by the same
        /// amount. If the parent is a GroupBox, it also shifts the group boxes below it in the
        /// grandparent. The control must already have a parent, or this throws.
        /// </summary>
        private void ResizeContainer()
            {
            if(this.Parent == null)
                {
                throw new InvalidOperationException();
                }

            if(this.FullModeOnly)
                {
                return;
                }

            // Only controls whose Top lies below this control's Top move. Each moves by the same
            // amount, so the order does not change the result.
            foreach(Control control in this.Parent.GetControls<Control>(false)
                                           .Where(x => x.Top > this.Top)
                                           .OrderBy(x => x.Top))
                {
                control.Top += this.GetDiff();
                }

            this.Parent.Height += this.GetDiff();

            if(this.Parent is GroupBox && this.Parent.Parent != null)
                {
                foreach(GroupBox grp in this.Parent.Parent.GetControls<GroupBox>(false)
                                               .Where(x => x.Top > this.Parent.Top)
                                               .OrderBy(x => x.Top))
                    {
                    grp.Top += this.GetDiff();
                    }
                }
            }

        /// <summary>
        /// For example, with a 25-pixel tool strip, an 88-pixel tree and a 76-pixel panel, full is
        /// 113 and light is 101, so diff is 12. After switching to Light this returns -12,
        /// shrinking the parent.
        /// </summary>
        private int GetDiff()
            {
            int diff = this._heights[Mode.Full] - this._heights[Mode.Light];

            switch(this._mode)
                {
                    case Mode.Light:
                        return diff * -1;
                    case Mode.Full:
                        return diff;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }


        /// <summary>
        /// Returns null when the string has no entry for the language, leaving that descriptor
        /// field null and the cell empty in Fill.
        /// </summary>
        private static string GetLocalizedText(ILanguage language, IString str)
            {
            return
                str.Texts[language] == null
                    ? null
                    : str.Texts[language].Text;
            }

        /// <summary>
        /// Each parent change that has a form adds one more Closed handler. Removing a handler that
        /// is no longer attached is a no-op in C#, so repeated handlers are harmless.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
            {
            if(this.ParentForm != null)
                {
                this.ParentForm.Closed += (closedSender, closedArgs) =>
                    {
                    if(this._name != null)
                        {
                        this._name.Updated -= this.OnNameUpdated;
                        }

                    if(this._description != null)
                        {
                        this._description.Updated -= this.OnDescriptionUpdated;
                        }
                    };
                }

            base.OnParentChanged(e);
            }


        /// <summary>
        /// Text box edits always go to the current language's descriptor, trimmed. The handler then
        /// raises TextModified and mirrors both texts into that descriptor's tree row. First throws
        /// if the current language has no descriptor.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e)
            {
            if(this._skipTextChangedHandler)
                {
                return;
                }

            TextDescriptor description =
                this._texts.First(x => ReferenceEquals(x.Language, this.CommonSubSystem.Language));

            if(ReferenceEquals(sender, this.tbName))
                {
                description.Name = this.tbName.Text.Trim();
                description.ModifiedName = true;
                }
            else if(ReferenceEquals(sender, this.tbDescription))
                {
                description.Description = this.tbDescription.Text.Trim();
                description.ModifiedDescription = true;
                }
            else
                {
                return;
                }

            var handler = this.TextModified;
            if(handler != null)
                {
                handler(this, EventArgs.Empty);
                }

            // The row is matched by reference to the same descriptor object, so exactly the edited
            // language's cells change.
            foreach(ITreeNodeExt2 node in this._treeDoc.RootNode.GetChilds(false).Cast<ITreeNodeExt2>())
                {
                if(ReferenceEquals(node.UserData, description))
                    {
                    node.SetColumnText((int) Column.Name, description.Name);
                    node.SetColumnText((int) Column.Description, description.Description);
                    }
                }
            }


        /// <summary>
        /// Cancels any string cell value over 255 characters and reports it through
        /// ApplicationContext, which must then be set. Non-string values pass unchecked.
        /// </summary>
        private void OnValidateNodeChange(object sender, ListControlValidateEventArgs e)
            {
            var text = e.NewObject as string;
            if(text != null && text.Length > 255)
                {
                e.CancelAction = true;
                this.ApplicationContext.Messages.Error(Strings.Error_StringTooLong, 255);
                }
            }

        /// <summary>
        /// Copies the edited cell into its descriptor, untrimmed, flags it and raises TextModified.
        /// For the current language it also pushes both texts into the text boxes. Any box whose
        /// text changes raises TextChanged, so OnTextChanged then stores the trimmed text and sets
        /// that field's modified flag.
        /// </summary>
        private void OnNodeEdited(object sender, ListControlTreeEventArgs e)
            {
            var description = e.Node.UserData as TextDescriptor;
            if(description == null)
                {
                throw new InvalidOperationException();
                }

            if(e.CurrentColumnID == (int) Column.Name)
                {
                description.Name = ((ITreeNodeExt2) e.Node).GetColumnText((int) Column.Name);
                description.ModifiedName = true;
                }
            else if(e.CurrentColumnID == (int) Column.Description)
                {
                description.Description = ((ITreeNodeExt2) e.Node).GetColumnText((int) Column.Description);
                description.ModifiedDescription = true;
                }
            else
                {
                return;
                }

            var handler = this.TextModified;
            if(handler != null)
                {
                handler(this, EventArgs.Empty);
                }

            if(ReferenceEquals(description.Language, this.CommonSubSystem.Language))
                {
                this.tbName.Text = description.Name;
                this.tbDescription.Text = description.Description;
                }
            }


        /// <summary>
        /// For each language that now has a description in the source, it reloads the text and
        /// clears ModifiedDescription, since the source holds it. It then updates the row and, for
        /// the current language, the text box. Languages without an entry keep their edits.
        /// </summary>
        private void OnDescriptionUpdated(object sender, EventArgs e)
            {
            IEnumerable<TextDescriptor> descriptions = this.Texts.Where(x => this._description.Texts[x.Language] != null);

            foreach(TextDescriptor description in descriptions)
                {
                description.Description = this._description.Texts[description.Language].Text;
                description.ModifiedDescription = false;

                ILanguage language = description.Language;

                // Matches the row by the Language of the descriptor in UserData; the cast relies
                // on Fill storing a TextDescriptor in every row.
                ITreeNodeExt2 node =
                    this._treeDoc.RootNode.GetChilds(false)
                        .Cast<ITreeNodeExt2>()
                        .First(x => ReferenceEquals(((TextDescriptor) x.UserData).Language, language));

                if(node != null)
                    {
                    node.SetColumnText((int) Column.Description, description.Description);
                    }

                if(ReferenceEquals(language, this.CommonSubSystem.Language))
                    {
                    this.tbDescription.Text = description.Description;
                    }
                }
            }

        /// <summary>
        /// Same reload as OnDescriptionUpdated, applied to names, the name column and tbName.
        /// </summary>
        private void OnNameUpdated(object sender, EventArgs e)
            {
            IEnumerable<TextDescriptor> names = this.Texts.Where(x => this._name.Texts[x.Language] != null);

            foreach(TextDescriptor name in names)
                {
                name.Name = this._name.Texts[name.Language].Text;
                name.ModifiedName = false;

                ILanguage language = name.Language;

                ITreeNodeExt2 node =
                    this._treeDoc.RootNode.GetChilds(false)
                        .Cast<ITreeNodeExt2>()
                        .First(x => ReferenceEquals(((TextDescriptor) x.UserData).Language, language));

                if(node != null)
                    {
                    node.SetColumnText((int) Column.Name, name.Name);
                    }

                if(ReferenceEquals(language, this.CommonSubSystem.Language))
                    {
                    this.tbName.Text = name.Name;
                    }
                }
            }

        /// <summary>
        /// Rebuilds the height table on every resize except the one Adjust makes.
        /// </summary>
        private void OnSizeChanged(object sender, EventArgs e)
            {
            this.UpdateSize();
            }

        /// <summary>
        /// Full is the tool strip plus the tree, or the whole control height when FullModeOnly
        /// hides the tool strip. Light is the tool strip plus the text-box panel.
        /// </summary>
        private void UpdateSize()
            {
            if(this._skipSizeChangedHandler)
                {
                return;
                }

            this._heights.Clear();

            this._heights.Add(Mode.Full,
                this.FullModeOnly ? this.Height : this.tsMain.Height + this.tree.Height);

            this._heights.Add(Mode.Light,
                this.tsMain.Height + this.pLightEditors.Height);
            }

        /// <summary>
        /// Toggle button handler: SwapMode flips the mode, then Adjust applies the visibility and
        /// height.
        /// </summary>
        private void OnExpandCollapse(object sender, EventArgs e)
            {
            this.SwapMode();
            this.Adjust();
            }


        /// <summary>
        /// Paints the tool strip and label backgrounds in the system control colour, with no
        /// border, matching the BackColor set in the constructor.
        /// </summary>
        public class ControlRenderer : ToolStripSystemRenderer
            {
            protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
                {
                e.Graphics.FillRectangle(
                    new SolidBrush(SystemColors.Control),
                    e.AffectedBounds);
                }

            protected override void OnRenderLabelBackground(ToolStripItemRenderEventArgs e)
                {
                e.Graphics.FillRectangle(
                    new SolidBrush(SystemColors.Control),
                    e.Item.Bounds);
                }

            /// <summary>
            /// Left empty so no border is drawn.
            /// </summary>
            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
                {}
            }

        #endregion


        #region Light/Full mode

        /// <summary>
        /// Light edits only the current language in text boxes; Full shows every language in the
        /// tree.
        /// </summary>
        public enum Mode
            {
            Light,
            Full
            }

        /// <summary>
        /// Read in OnValidateNodeChange to report too-long cell values.
        /// </summary>
        public IApplicationContext ApplicationContext { get; set; }

        /// <summary>
        /// Supplies the language list and the current language. It is read by the Initialize
        /// methods, the HasDefaultLanguage properties and the edit handlers, so it must be set
        /// before they run.
        /// </summary>
        public ICommonSubSystem CommonSubSystem { get; set; }

        #endregion


        #region Component Designer generated code

        protected override void Dispose(bool disposing)
            {
            if(disposing && this.components != null)
                {
                this.components.Dispose();
                }

            base.Dispose(disposing);
            }

        /// <summary>
        /// Wires the text boxes to OnTextChanged, the tree to OnNodeEdited and
        /// OnValidateNodeChange, and the button to OnExpandCollapse. SizeChanged is attached after
        /// Size is assigned, so this initial sizing does not call UpdateSize.
        /// </summary>
        private void InitializeComponent()
            {
            this.tsMain = new ToolStrip();
            this.tsbCollapse = new ToolStripButton();
            this.tree = new ListViewTree();
            this.pLightEditors = new Panel();
            this.label2 = new Label();
            this.label1 = new Label();
            this.tbName = new TextBox();
            this.tbDescription = new TextBox();
            this.tsMain.SuspendLayout();
            this.pLightEditors.SuspendLayout();
            this.SuspendLayout();
            //
            // tsMain
            //
            this.tsMain.Dock = DockStyle.Bottom;
            this.tsMain.GripStyle = ToolStripGripStyle.Hidden;
            this.tsMain.Items.AddRange(new ToolStripItem[] { this.tsbCollapse });
            this.tsMain.Location = new Point(0, 191);
            this.tsMain.Name = "tsMain";
            this.tsMain.RenderMode = ToolStripRenderMode.System;
            this.tsMain.Size = new Size(459, 25);
            this.tsMain.TabIndex = 5;
            this.tsMain.Text = "toolStrip1";
            //
            // tsbCollapse
            //
            this.tsbCollapse.Alignment = ToolStripItemAlignment.Right;
            this.tsbCollapse.ImageTransparentColor = Color.Magenta;
            this.tsbCollapse.Name = "tsbCollapse";
            this.tsbCollapse.Size = new Size(98, 22);
            this.tsbCollapse.Text = "toolStripButton1";
            this.tsbCollapse.TextImageRelation = TextImageRelation.TextBeforeImage;
            this.tsbCollapse.Click += new EventHandler(this.OnExpandCollapse);
            //
            // tree
            //
            this.tree.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tree.Caption = false;
            this.tree.FitLastColumn = true;
            this.tree.Header = true;
            this.tree.HelpIcons = false;
            this.tree.Location = new Point(3, 3);
            this.tree.Name = "tree";
            this.tree.SelectParentOnCollapse = false;
            this.tree.Size = new Size(453, 88);
            this.tree.TabIndex = 8;
            this.tree.NodeEdited += new EventHandler<ListControlTreeEventArgs>(this.OnNodeEdited);
            this.tree.ValidateNodeChange += new EventHandler<ListControlValidateEventArgs>(this.OnValidateNodeChange);
            //
            // pLightEditors
            //
            this.pLightEditors.Controls.Add(this.label2);
            this.pLightEditors.Controls.Add(this.label1);
            this.pLightEditors.Controls.Add(this.tbName);
            this.pLightEditors.Controls.Add(this.tbDescription);
            this.pLightEditors.Location = new Point(3, 97);
            this.pLightEditors.Name = "pLightEditors";
            this.pLightEditors.Size = new Size(453, 76);
            this.pLightEditors.TabIndex = 9;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new Point(-3, 39);
            this.label2.Name = "label2";
            this.label2.Size = new Size(63, 13);
            this.label2.TabIndex = 16;
            this.label2.Text = "Description:";
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new Point(-3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(38, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Name:";
            //
            // tbName
            //
            this.tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbName.Location = new Point(0, 16);
            this.tbName.Name = "tbName";
            this.tbName.Size = new Size(453, 20);
            this.tbName.TabIndex = 14;
            this.tbName.TextChanged += new EventHandler(this.OnTextChanged);
            //
            // tbDescription
            //
            this.tbDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbDescription.Location = new Point(0, 55);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new Size(453, 20);
            this.tbDescription.TabIndex = 13;
            this.tbDescription.TextChanged += new EventHandler(this.OnTextChanged);
            //
            // TextsEditor
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pLightEditors);
            this.Controls.Add(this.tree);
            this.Controls.Add(this.tsMain);
            this.Name = "TextsEditor";
            this.Size = new Size(459, 216);
            this.SizeChanged += new EventHandler(this.OnSizeChanged);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.pLightEditors.ResumeLayout(false);
            this.pLightEditors.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
            }

        #endregion
        }
    }
