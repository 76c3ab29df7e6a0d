/*
 * A dialog for picking directory users and groups: an "available" tree on the left and a
 * "selected" list on the right, with buttons, double-clicks or a search dialog moving members
 * between them. The available tree starts with two category nodes. On first expansion each
 * category is filled through the abstract GetGroups or GetUsers, using the context chosen in the
 * toolbar combo. Subclasses supply these lookups, the search control and member details. Closing
 * with OK is refused until at least one member is selected, and SelectedMembers then gives the
 * chosen SsoMember values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using ZalneZa.Repository.Sso;
using ZalneZa.Repository.SsoApi;

namespace ZalneZa.Repository.SsoProvider
{
    /// <summary>
    /// Base form for the provider dialogs; subclasses call this constructor and may call
    /// InitializeContext to offer a context choice.
    /// </summary>
    internal abstract class SsoRegisterForm : System.Windows.Forms.Form
    {
        private IContainer components;
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonAdd;
        private Button buttonRemove;
        private Button buttonHelp;
        private Label label3;
        private ErrorProvider error;
        private Panel panelSelected;
        private Panel panelAll;
        private ToolStrip toolbar;
        private ToolStripLabel tbContextLabel;
        private ToolStripComboBox tbContextCombo;
        private ToolStripButton tbReload;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tbSearch;
        private Label labelSelected;
        private Label labelAll;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tbProperties;

        /// <summary>
        /// Type for the list controls.
        /// </summary>
        private readonly ISsoProviderListControl _listAll;
        /// <summary>
        /// Type for the list controls.
        /// </summary>
        private readonly ISsoProviderListControl _listSelected;

        /// <summary>
        /// Node ids returned by the list control when OnReloadClick creates the two category nodes;
        /// NodeExpanding and OnButtonRemoveClick compare against them.
        /// </summary>
        private int _idGroupsNode;
        private int _idUsersNode;
        /// <summary>
        /// True once the matching category has been filled from the provider; reset by every
        /// reload.
        /// </summary>
        private bool _groupsLoaded;
        private bool _usersLoaded;


        protected SsoProviderUi ProviderUi { get; private set; }


        protected ISsoProviderHelp Help { get; private set; }


        /// <summary>
        /// Called when the Groups node is first expanded, with Context, which is null when no
        /// context combo is shown.
        /// </summary>
        protected abstract IEnumerable<MemberNode> GetGroups(object context);


        protected abstract IEnumerable<MemberNode> GetUsers(object context);


        /// <summary>
        /// Fills members with the names shown in the properties dialog for the given node.
        /// </summary>
        protected abstract void GetSsoMemberInfo(
            MemberNode node,
            out IEnumerable<string> members);


        /// <summary>
        /// Supplies the control hosted inside SsoSearchForm for the current context.
        /// </summary>
        protected abstract SsoSearchControl GetSearchControl(object context);


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout only; the constructor later replaces the captions, tooltips and toolbar
        /// images with localized strings and images.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SsoRegisterForm));
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.buttonAdd = new Button();
            this.buttonRemove = new Button();
            this.buttonHelp = new Button();
            this.label3 = new Label();
            this.error = new ErrorProvider(this.components);
            this.panelAll = new Panel();
            this.toolbar = new ToolStrip();
            this.tbContextLabel = new ToolStripLabel();
            this.tbContextCombo = new ToolStripComboBox();
            this.tbReload = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.tbSearch = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.tbProperties = new ToolStripButton();
            this.panelSelected = new Panel();
            this.labelAll = new Label();
            this.labelSelected = new Label();
            ((ISupportInitialize)(this.error)).BeginInit();
            this.panelAll.SuspendLayout();
            this.toolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(515, 367);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.ImeMode = ImeMode.NoControl;
            this.buttonCancel.Location = new Point(596, 367);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonAdd
            // 
            this.buttonAdd.ImeMode = ImeMode.NoControl;
            this.buttonAdd.Location = new Point(328, 149);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new Size(26, 24);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.Text = ">";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new EventHandler(this.OnButtonAddClick);
            // 
            // buttonRemove
            // 
            this.buttonRemove.ImeMode = ImeMode.NoControl;
            this.buttonRemove.Location = new Point(328, 178);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new Size(26, 24);
            this.buttonRemove.TabIndex = 2;
            this.buttonRemove.Text = "<";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new EventHandler(this.OnButtonRemoveClick);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.buttonHelp.Location = new Point(12, 367);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new Size(75, 23);
            this.buttonHelp.TabIndex = 6;
            this.buttonHelp.Text = "&Help";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new EventHandler(this.OnButtonHelpClick);
            // 
            // label3
            // 
            this.label3.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right);
            this.label3.Location = new Point(-15, 358);
            this.label3.Name = "label3";
            this.label3.Size = new Size(715, 3);
            this.label3.TabIndex = 5;
            // 
            // error
            // 
            this.error.ContainerControl = this;
            // 
            // panelAll
            // 
            this.panelAll.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left);
            this.panelAll.Controls.Add(this.toolbar);
            this.panelAll.Location = new Point(12, 28);
            this.panelAll.Name = "panelAll";
            this.panelAll.Size = new Size(310, 316);
            this.panelAll.TabIndex = 12;
            // 
            // toolbar
            // 
            this.toolbar.GripStyle = ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new ToolStripItem[] {
                this.tbContextLabel,
                this.tbContextCombo,
                this.tbReload,
                this.toolStripSeparator1,
                this.tbSearch,
                this.toolStripSeparator2,
                this.tbProperties});
            this.toolbar.Location = new Point(0, 0);
            this.toolbar.Name = "toolbar";
            this.toolbar.Size = new Size(310, 25);
            this.toolbar.TabIndex = 0;
            // 
            // tbContextLabel
            // 
            this.tbContextLabel.Name = "tbContextLabel";
            this.tbContextLabel.Size = new Size(46, 22);
            this.tbContextLabel.Text = "context";
            // 
            // tbContextCombo
            // 
            this.tbContextCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.tbContextCombo.Name = "tbContextCombo";
            this.tbContextCombo.Size = new Size(130, 25);
            this.tbContextCombo.SelectedIndexChanged += new EventHandler(this.OnContextComboSelectedIndexChanged);
            // 
            // tbReload
            // 
            this.tbReload.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tbReload.Image = ((Image)(resources.GetObject("tbReload.Image")));
            this.tbReload.ImageTransparentColor = Color.Magenta;
            this.tbReload.Name = "tbReload";
            this.tbReload.Size = new Size(23, 22);
            this.tbReload.Click += new EventHandler(this.OnReloadClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            // 
            // tbSearch
            // 
            this.tbSearch.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tbSearch.Image = ((Image)(resources.GetObject("tbSearch.Image")));
            this.tbSearch.ImageTransparentColor = Color.Magenta;
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new Size(23, 22);
            this.tbSearch.Click += new EventHandler(this.OnSearchClick);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            // 
            // tbProperties
            // 
            this.tbProperties.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tbProperties.Image = ((Image)(resources.GetObject("tbProperties.Image")));
            this.tbProperties.ImageTransparentColor = Color.Magenta;
            this.tbProperties.Name = "tbProperties";
            this.tbProperties.Size = new Size(23, 22);
            this.tbProperties.Click += new EventHandler(this.OnPropertiesClick);
            // 
            // panelSelected
            // 
            this.panelSelected.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right);
            this.panelSelected.Location = new Point(361, 28);
            this.panelSelected.Name = "panelSelected";
            this.panelSelected.Size = new Size(310, 316);
            this.panelSelected.TabIndex = 4;
            // 
            // labelAll
            // 
            this.labelAll.AutoSize = true;
            this.labelAll.Location = new Point(9, 9);
            this.labelAll.Name = "labelAll";
            this.labelAll.Size = new Size(137, 13);
            this.labelAll.TabIndex = 0;
            this.labelAll.Text = "Available users and groups:";
            // 
            // labelSelected
            // 
            this.labelSelected.AutoSize = true;
            this.labelSelected.Location = new Point(358, 9);
            this.labelSelected.Name = "labelSelected";
            this.labelSelected.Size = new Size(136, 13);
            this.labelSelected.TabIndex = 3;
            this.labelSelected.Text = "Selected users and groups:";
            // 
            // SsoRegisterForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(683, 402);
            this.Controls.Add(this.labelSelected);
            this.Controls.Add(this.labelAll);
            this.Controls.Add(this.panelSelected);
            this.Controls.Add(this.panelAll);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(500, 400);
            this.Name = "SsoRegisterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Register Users and Groups";
            ((ISupportInitialize)(this.error)).EndInit();
            this.panelAll.ResumeLayout(false);
            this.panelAll.PerformLayout();
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion


        #region Nested class ListEvents

        /// <summary>
        /// Receives events from one of the two lists; _allList tells whether it serves the
        /// available tree or the selected list.
        /// </summary>
        private class ListEvents : ISsoProviderListControlEvents
        {
            private readonly SsoRegisterForm _form;
            private readonly bool _allList;


            public ListEvents(SsoRegisterForm form,
                bool allList)
            {
                _form = form;
                _allList = allList;
            }


            #region ISsoProviderListControlEvents Members

            /// <summary>
            /// Loads a category lazily, the first time it is expanded while still empty.
            /// </summary>
            public void NodeExpanding(int id, object node, int childCount)
            {
                // The selected list never loads anything, and a node that already has children was
                // filled earlier.
                if (!_allList || childCount > 0)
                {
                    return;
                }

                // When a context must be chosen but none is, nothing is loaded and the node stays
                // empty.
                if (_form.tbContextCombo.Visible && _form.Context == null)
                {
                    return;
                }

                Cursor previousCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // Redraw is paused while many nodes are added, and the finally block turns it
                    // back on even if the provider throws.
                    _form._listAll.Update = false;
                    if (id == _form._idGroupsNode)
                    {
                        foreach (MemberNode member in _form.GetGroups(_form.Context))
                        {
                            // Members already moved to the selected list are skipped, so a member
                            // never appears in both lists.
                            if (_form._listSelected.Nodes.FirstOrDefault(member.Equals) == null)
                            {
                                _form.AddNode(_form._listAll, id, member);
                            }
                        }
                        _form._groupsLoaded = true;
                    }
                    else if (id == _form._idUsersNode)
                    {
                        foreach (MemberNode member in _form.GetUsers(_form.Context))
                        {
                            if (_form._listSelected.Nodes.FirstOrDefault(member.Equals) == null)
                            {
                                _form.AddNode(_form._listAll, id, member);
                            }
                        }
                        _form._usersLoaded = true;
                    }
                }
                catch (Exception e)
                {
                    // A provider failure leaves the loaded flag false, so members later removed
                    // from the selection are not put back under this category.
                    _form.ProviderUi.ShowError(e, Strings.Register_Error_RefreshMembers);
                }
                finally
                {
                    _form._listAll.Update = true;
                    Cursor.Current = previousCursor;
                }
            }


            /// <summary>
            /// Properties and Add follow the available tree's selection, while Remove follows only
            /// the selected list.
            /// </summary>
            public void NodeSelected(int id, object node)
            {
                if (_allList)
                {
                    _form.tbProperties.Enabled = (node != null);
                }

                _form.buttonAdd.Enabled = _allList && (node != null);
                _form.buttonRemove.Enabled = !_allList && (node != null);
            }


            /// <summary>
            /// Double-clicking a member node moves the current selection across, just as the arrow
            /// buttons do.
            /// </summary>
            public void NodeDoubleClicked(int id, object node)
            {
                if (node != null)
                {
                    if (_allList)
                    {
                        _form.OnButtonAddClick(null, EventArgs.Empty);
                    }
                    else
                    {
                        _form.OnButtonRemoveClick(null, EventArgs.Empty);
                    }
                }
            }

            #endregion
        }

        #endregion


        /// <summary>
        /// Both lists come from the provider's control factory, and each gets its own ListEvents so
        /// events can be routed by side.
        /// </summary>
        protected SsoRegisterForm(SsoProviderUi ui, ISsoProviderHelp providerHelp)
        {
            InitializeComponent();

            ProviderUi = ui;
            Help = providerHelp;

            _listAll = ProviderUi.ControlFactory.CreateControl(new ListEvents(this, true));
            _listAll.Control.Dock = DockStyle.Fill;
            _listAll.SelectionMode = SelectionMode.MultiExtended;
            _listAll.Caption = null;
            _listAll.Sorted = true;
            _listAll.QuickSearch = true;
            _listAll.Icons = ProviderUi.Icons;
            panelAll.Controls.Add(_listAll.Control);
            // Sending the toolbar to the back of the panel's control order makes it dock before
            // the filled list, so the list fills only the space below it.
            toolbar.SendToBack();

            _listSelected = ProviderUi.ControlFactory.CreateControl(new ListEvents(this, false));
            _listSelected.Control.Dock = DockStyle.Fill;
            _listSelected.SelectionMode = SelectionMode.MultiExtended;
            _listSelected.Caption = null;
            _listSelected.SimpleMode = true;
            _listSelected.Sorted = true;
            _listSelected.Icons = ProviderUi.Icons;
            panelSelected.Controls.Add(_listSelected.Control);

            // Stay disabled until NodeSelected reports a node.
            buttonAdd.Enabled = false;
            buttonRemove.Enabled = false;
            tbProperties.Enabled = false;

            Text = Strings.Register_Caption;
            buttonOK.Text = Strings.Button_OK;
            buttonCancel.Text = Strings.Button_Cancel;
            buttonHelp.Text = Strings.Button_Help;

            tbReload.ToolTipText = Strings.Register_Button_Refresh;
            tbReload.Image = Images.Refresh;
            tbSearch.ToolTipText = Strings.Register_Button_Search;
            tbSearch.Image = Images.Search;
            tbProperties.ToolTipText = Strings.Register_Button_Properties;
            tbProperties.Image = Images.Properties;

            labelAll.Text = Strings.Register_Caption_AllMembers;
            labelSelected.Text = Strings.Register_Caption_SelectedMembers;

            // Creates the empty Groups and Users nodes, so the tree is usable before any context
            // is chosen.
            OnReloadClick(this, EventArgs.Empty);
        }


        /// <summary>
        /// With null values the combo is hidden and Context returns null. Otherwise setting
        /// SelectedItem raises SelectedIndexChanged, which reloads the tree for that context.
        /// </summary>
        protected void InitializeContext(
            string caption,
            IEnumerable<object> values,
            object selection)
        {
            if (values != null)
            {
                tbContextLabel.Text = caption;

                foreach (object value in values)
                {
                    tbContextCombo.Items.Add(value);
                }

                if (selection != null)
                {
                    tbContextCombo.SelectedItem = selection;
                }
            }
            else
            {
                tbContextLabel.Visible = false;
                tbContextCombo.Visible = false;
            }
        }


        /// <summary>
        /// Built from the selected list's node data, each node being the MemberNode stored by
        /// AddNode.
        /// </summary>
        public List<SsoMember> SelectedMembers
        {
            get
            {
                return _listSelected.Nodes
                    .Cast<MemberNode>()
                    .Select(m => m.SsoMember)
                    .ToList();
            }
        }


        /// <summary>
        /// Only an OK close is checked; cancelling e keeps the dialog open with the error mark
        /// shown by ValidateData.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (DialogResult == DialogResult.OK)
            {
                if (!ValidateData())
                {
                    e.Cancel = true;
                    return;
                }
            }
        }


        /// <summary>
        /// Splits the width evenly between the panels around the arrow buttons. At 683 wide with
        /// 26-wide buttons: (683-26-24-12)/2 = 310, the selected panel starts at 322+12+26 = 360,
        /// Add goes to top 28+158-24-3 = 159 and Remove to 189.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            int middleWidth = (ClientSize.Width - buttonAdd.Width - 24 - 12) / 2;
            panelAll.Width = middleWidth;
            panelSelected.Left = panelAll.Right + 12 + buttonAdd.Width;
            panelSelected.Width = middleWidth;
            labelSelected.Left = panelSelected.Left;
            buttonAdd.Left = panelAll.Right + 5;
            buttonAdd.Top = panelAll.Top + panelAll.Height / 2 - buttonAdd.Height - 3;
            buttonRemove.Left = panelAll.Right + 5;
            buttonRemove.Top = buttonAdd.Bottom + 6;
        }


        /// <summary>
        /// Moves every selected member node to the selected list; null entries are dropped, and
        /// ToList takes a snapshot first because RemoveNode changes the selection being enumerated.
        /// </summary>
        private void OnButtonAddClick(object sender, EventArgs e)
        {
            try
            {
                _listAll.Update = false;
                _listSelected.Update = false;
                foreach (MemberNode member in _listAll.Selection.Where(o => o != null).ToList())
                {
                    AddNode(_listSelected, -1, member);
                    _listAll.RemoveNode(member);
                }
            }
            finally
            {
                _listAll.Update = true;
                _listSelected.Update = true;
            }
        }


        /// <summary>
        /// Moves selected members back to the available tree. A member is always removed from the
        /// selected list, even when no loaded category receives it.
        /// </summary>
        private void OnButtonRemoveClick(object sender, EventArgs e)
        {
            try
            {
                _listAll.Update = false;
                _listSelected.Update = false;
                foreach (MemberNode member in _listSelected.Selection.Where(o => o != null).ToList())
                {
                    // A member returns under the Groups or Users node by its IsGroup flag, not by
                    // where it came from. A category not yet loaded gets it when it is expanded.
                    if (member.IsGroup ? _groupsLoaded : _usersLoaded)
                    {
                        AddNode(_listAll, member.IsGroup ? _idGroupsNode : _idUsersNode, member);
                    }
                    _listSelected.RemoveNode(member);
                }
            }
            finally
            {
                _listAll.Update = true;
                _listSelected.Update = true;
            }
        }


        /// <summary>
        /// A new context makes earlier results meaningless, so the available tree is rebuilt.
        /// </summary>
        private void OnContextComboSelectedIndexChanged(object sender, EventArgs e)
        {
            OnReloadClick(sender, e);
        }


        /// <summary>
        /// Clears only the available tree and resets both loaded flags; the selected list keeps its
        /// members, and NodeExpanding skips them on the next load.
        /// </summary>
        private void OnReloadClick(object sender, EventArgs e)
        {
            Cursor previousCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                _listAll.Update = false;
                _listAll.RemoveAll();
                _groupsLoaded = false;
                _usersLoaded = false;
                // Category nodes carry no data; icon 0 and 1 match those AddNode uses for groups
                // and users, and true marks them as expandable.
                _idGroupsNode = _listAll.AddNode(-1, Strings.Register_Node_Groups, true, null, 0, null);
                _idUsersNode = _listAll.AddNode(-1, Strings.Register_Node_Users, true, null, 1, null);
            }
            catch (Exception exception)
            {
                ProviderUi.ShowError(exception, Strings.Register_Error_RefreshMembers);
            }
            finally
            {
                _listAll.Update = true;
                Cursor.Current = previousCursor;
            }
        }


        /// <summary>
        /// Hook for subclasses to block the search dialog, for example when the needed input is
        /// missing.
        /// </summary>
        protected virtual bool CanPerformSearch()
        {
            return true;
        }


        /// <summary>
        /// Results from the search dialog go straight to the selected list, skipping members
        /// already there.
        /// </summary>
        private void OnSearchClick(object sender, EventArgs e)
        {
            if (!CanPerformSearch())
            {
                return;
            }

            IEnumerable<MemberNode> result = null;
            using (SsoSearchForm dialog = new SsoSearchForm(ProviderUi, Help, GetSearchControl(Context)))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    result = dialog.Selection;
                }
            }

            // A cancelled dialog leaves result null, and an empty result changes nothing.
            if (result == null || result.Count() == 0)
            {
                return;
            }

            try
            {
                _listAll.Update = false;
                _listSelected.Update = false;
                foreach (MemberNode member in result)
                {
                    if (_listSelected.Nodes.FirstOrDefault(m => member.Equals(m)) == null)
                    {
                        AddNode(_listSelected, -1, member);
                        // If the member was loaded on the left, it is removed there so it does not
                        // appear twice.
                        _listAll.RemoveNode(member);
                    }
                }
            }
            finally
            {
                _listAll.Update = true;
                _listSelected.Update = true;
            }
        }


        /// <summary>
        /// Shows details for the first entry selected in the available tree; if that entry is null,
        /// nothing happens.
        /// </summary>
        private void OnPropertiesClick(object sender, EventArgs e)
        {
            MemberNode node = _listAll.Selection.Cast<MemberNode>().FirstOrDefault();
            if (node == null)
            {
                return;
            }

            IEnumerable<string> ssoMembers;

            Cursor previousCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Only the provider call runs under the wait cursor; the dialog opens after the
                // cursor is restored.
                GetSsoMemberInfo(node, out ssoMembers);
            }
            finally
            {
                Cursor.Current = previousCursor;
            }

            // The boolean argument is true for users and false for groups.
            using (SsoPropertiesForm dialog = new SsoPropertiesForm(
                ProviderUi,
                !node.IsGroup,
                node.Name,
                node.Description,
                node.Identity,
                ssoMembers))
            {
                dialog.ShowDialog();
            }
        }


        /// <summary>
        /// Sets the error mark on the selected panel when it is empty and clears it otherwise,
        /// returning whether closing may go on.
        /// </summary>
        private bool ValidateData()
        {
            error.SetError(panelSelected, (_listSelected.NodeCount == 0) ? Strings.Error_NoMemberSelection : null);

            return (_listSelected.NodeCount > 0);
        }


        /// <summary>
        /// Member nodes are leaves; the MemberNode itself is stored as node data, which the Nodes
        /// and Selection casts depend on.
        /// </summary>
        private void AddNode(ISsoProviderListControl control, int parent, MemberNode node)
        {
            control.AddNode(parent, node.ToString(), false, null,
                node.IsGroup ? 0 : 1,
                node);
        }


        /// <summary>
        /// Null when no context is offered, even if the hidden combo holds a selection.
        /// </summary>
        protected object Context
        {
            get
            {
                return tbContextCombo.Visible ? tbContextCombo.SelectedItem : null;
            }
        }


        /// <summary>
        /// Opens the Register help topic for the current provider.
        /// </summary>
        private void OnButtonHelpClick(object sender, EventArgs e)
        {
            Help.ShowHelpTopic(
                SsoDefinition.GetProviderHelpTopic(
                    ProviderUi.Provider,
                    SsoDefinition.ProviderHelpTopic.Register));
        }
    }
}
