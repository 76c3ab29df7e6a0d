/*
 * A header strip holding an icon, a caption, a label and a combo box where the user picks True,
 * False or, in ListMaker applications only, a formula entry. The constructor fills the combo with
 * one node per choice and keeps a map from each choice to its node, so selections can be
 * translated both ways. Callers set CurrentValue and then call Reload to show it; Reload raises a
 * flag so its own selection does not re-enter the change handler. A user pick builds a new
 * TypedBool, opening a formula dialog when needed, and raises CurrentValueChanged. OnResize
 * re-lays out the strip, hiding parts when space runs short.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuaneRa.Executor.ListObjectModel;
using QuaneRa.Designers.Resources;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.DatabaseInterfaces;
using EltaNor.FormulaEditor;
using EltaNor.ObjectModel;

using EltaNor.CollapsiblePanels;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace QuaneRa.Designers
{
    public class EnabledHeader : UserControl, ICustomControl
    {
        private IContainer components = null;
        private ListViewCombo cbEnabled;
        private Label txEnabled;
        private Label txCaption;
        private PictureBox icon;
        private readonly IApplicationConnection _applicationConnection;
        private readonly IApplicationContext _applicationContext;
        private readonly IApplicationInfo _applicationInfo;
        private IContextObject _contextObject;
        private TypedBool _currentValue;
        /// <summary>
        /// Maps each choice to its node in the combo's document; the Formula key exists only when
        /// the application type is ListMaker.
        /// </summary>
        private readonly Dictionary<EnabledItemType, ITreeNode> _enabledItems =
            new Dictionary<EnabledItemType, ITreeNode>();
        /// <summary>
        /// Set by Reload while it selects nodes itself, so OnEnabledSelectionChanged ignores those
        /// selections instead of treating them as user picks.
        /// </summary>
        private bool _skipSelectionChangedHandler;
        private enum EnabledItemType
        {
            Formula,
            True,
            False
        }

        /// <summary>
        /// Order matters: _applicationInfo must be assigned before InitializeEnabledCombo reads its
        /// Type, and the child controls must exist before AdjustEnabledTextPosition reads their
        /// widths.
        /// </summary>
        public EnabledHeader(IApplicationConnection applicationConnection)
        {
            if (applicationConnection == null)
            {
                throw new ArgumentNullException("applicationConnection");
            }
            _applicationConnection = applicationConnection;
            _applicationContext = applicationConnection.Parent;
            _applicationInfo = applicationConnection.CommonSubSystem.ApplicationInfo;
            InitializeComponent();
            InitializeEnabledCombo();
            AdjustEnabledTextPosition();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnabledHeader));
            this.cbEnabled = new QuaneRaControls.ListViewCombo();
            this.txEnabled = new System.Windows.Forms.Label();
            this.txCaption = new System.Windows.Forms.Label();
            this.icon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.icon)).BeginInit();
            this.SuspendLayout();
            // 
            // cbEnabled
            // 
            resources.ApplyResources(this.cbEnabled, "cbEnabled");
            this.cbEnabled.Name = "cbEnabled";
            this.cbEnabled.ShowNodeIconEdit = false;
            this.cbEnabled.SelectionChanging += new System.EventHandler<QuaneRaControls.ListControlCancelEventArgs>(this.OnEnabledSelectionChanging);
            this.cbEnabled.SelectionChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.OnEnabledSelectionChanged);
            // 
            // txEnabled
            // 
            resources.ApplyResources(this.txEnabled, "txEnabled");
            this.txEnabled.ForeColor = System.Drawing.Color.White;
            this.txEnabled.Name = "txEnabled";
            // 
            // txCaption
            // 
            resources.ApplyResources(this.txCaption, "txCaption");
            this.txCaption.ForeColor = System.Drawing.Color.White;
            this.txCaption.Name = "txCaption";
            // 
            // icon
            // 
            resources.ApplyResources(this.icon, "icon");
            this.icon.Name = "icon";
            this.icon.TabStop = false;
            // 
            // EnabledHeader
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.Controls.Add(this.icon);
            this.Controls.Add(this.txCaption);
            this.Controls.Add(this.txEnabled);
            this.Controls.Add(this.cbEnabled);
            this.Name = "EnabledHeader";
            ((System.ComponentModel.ISupportInitialize)(this.icon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// _currentValue starts null, so CurrentValue must be set before this is called.
        /// </summary>
        public void Reload()
        {
            _skipSelectionChangedHandler = true;
            switch (_currentValue.Type)
            {
                case ValueType.Value:
                    // A plain value selects the True or False node.
                    ITreeNode node = _enabledItems[(_currentValue.Value ? EnabledItemType.True : EnabledItemType.False)];
                    cbEnabled.UsedDocument.SelectNode(node.ID);
                    break;
                case ValueType.Formula:
                    // The Formula node exists only in ListMaker; in other applications only the
                    // combo text changes to the formula caption.
                    if (_applicationInfo.Type == ApplicationType.ListMaker)
                    {
                        node = _enabledItems[EnabledItemType.Formula];
                        cbEnabled.UsedDocument.SelectNode(node.ID);
                    }
                    cbEnabled.Text = _currentValue.Caption;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            _skipSelectionChangedHandler = false;
        }

        public event EventHandler<EventArgs> CurrentValueChanged;

        public Image Icon
        {
            set { icon.Image = value; }
        }

        public string Caption
        {
            get { return txCaption.Text; }
            set { txCaption.Text = value; }
        }

        /// <summary>
        /// Setting this does not update the combo; call Reload afterwards.
        /// </summary>
        public TypedBool CurrentValue
        {
            get { return _currentValue; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _currentValue = value;
            }
        }

        /// <summary>
        /// Handed to the formula dialog and to FormulaParser.ToCaption when a formula caption is
        /// built.
        /// </summary>
        public IContextObject ContextObject
        {
            get { return _contextObject; }
            set { _contextObject = value; }
        }

        /// <summary>
        /// Gives the combo up to 110 pixels at the right edge, then drops the caption, the label
        /// and the icon in turn while fewer than 60 pixels remain. Example: Width 300, caption Left
        /// 20 and Width 100 (105 with the gap), label 50 gives 125, capped to 110, so the combo is
        /// 108 wide at Left 191 and the label sits at 141.
        /// </summary>
        private void AdjustEnabledTextPosition()
        {
            int iconWidth = txCaption.Left;
            int captWidth = txCaption.Width + 5;
            int enabledWidth = txEnabled.Width;

            int remainWidth = Width - iconWidth - captWidth - enabledWidth;
            const int minLength = 60;
            remainWidth = Math.Min(remainWidth, 110);
            // In the fallback branches the 110 cap is not applied again. With Width 200 the first
            // remainder is 25, so the caption is hidden and the combo gets 200 - 20 - 50 = 130.
            if (remainWidth < minLength)
            {
                captWidth = 0;
                remainWidth = Width - iconWidth - enabledWidth;
                if (remainWidth < minLength)
                {
                    enabledWidth = 0;
                    remainWidth = Width - iconWidth;
                    if (remainWidth < minLength)
                    {
                        iconWidth = 0;
                        remainWidth = Width;
                        if (remainWidth < minLength)
                        {
                            remainWidth = Width;
                        }
                    }
                }
            }
            icon.Visible = iconWidth > 0;
            txCaption.Visible = captWidth > 0;
            txEnabled.Visible = enabledWidth > 0;

            cbEnabled.Width = remainWidth - 2;
            cbEnabled.Left = Width - remainWidth + 1;
            if (txEnabled.Visible)
            {
                txEnabled.Left = cbEnabled.Left - txEnabled.Width;
            }
        }

        /// <summary>
        /// Compares node references against the map and throws if the node is not one built by
        /// InitializeEnabledCombo.
        /// </summary>
        private EnabledItemType GetEnabledItemOfNode(ITreeNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException();
            }
            foreach (KeyValuePair<EnabledItemType, ITreeNode> enabledItem in _enabledItems)
            {
                if (enabledItem.Value == node)
                {
                    return enabledItem.Key;
                }
            }
            throw new ArgumentOutOfRangeException();
        }

        private void RaiseCurrentValueChanged()
        {
            EventHandler<EventArgs> handler = CurrentValueChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void InitializeEnabledCombo()
        {
            // The Formula node is added first, so in ListMaker it appears above True and False.
            ListDocBase document = new ListDocBase();
            if (_applicationInfo.Type == ApplicationType.ListMaker)
            {
                ITreeNode node = document.RootNode.AddChild(MemberBrowserDocumentBase.CustomDataCaption);
                _enabledItems.Add(EnabledItemType.Formula, node);
            }
            ITreeNode trueNode = document.RootNode.AddChild(Strings.LIST_PROPERTY_TRUE);
            ITreeNode falseNode = document.RootNode.AddChild(Strings.LIST_PROPERTY_FALSE);
            _enabledItems.Add(EnabledItemType.True, trueNode);
            _enabledItems.Add(EnabledItemType.False, falseNode);

            cbEnabled.UsedDocument = document;
            cbEnabled.TreeLinesForRootItem = false;
            cbEnabled.InitialIndent = 0;
            cbEnabled.SimpleComboMode = true;
        }

        private void OnEnabledSelectionChanged(object sender, ListControlEventArgs e)
        {
            if (_skipSelectionChangedHandler)
                return;

            // Runs only for user selections; Reload's own selections return early above.
            EnabledItemType item = GetEnabledItemOfNode(e.Node);
            switch (item)
            {
                case EnabledItemType.True:
                    _currentValue = new TypedBool(true);
                    break;
                case EnabledItemType.False:
                    _currentValue = new TypedBool(false);
                    break;
                case EnabledItemType.Formula:
                    // The dialog is prefilled with the current formula when there is one. On OK,
                    // only the first entry is used, and only if it is a Formula or Variable. Its
                    // ID becomes the formula and its caption is rebuilt from the context object.
                    using (CustomDataDialog dlg = new CustomDataDialog(_applicationConnection))
                    {
                        dlg.Context = _contextObject;
                        if (_applicationInfo.Type == ApplicationType.ListMaker)
                        {
                            dlg.EnabledTabVariables = true;
                        }
                        dlg.ShowListBox(false);
                        dlg.Text = Strings.CAPTION_CUSTOMDLG_FORMULA;
                        if (_currentValue.Type == ValueType.Formula)
                        {
                            CustomDataCollection dataCollection = new CustomDataCollection();
                            dataCollection.Add(_currentValue.FormulaUName,
                                _currentValue.Caption, CustomDataType.Formula);
                            dlg.CustomDataCollection = dataCollection;
                        }
                        if (dlg.ShowDialog(_applicationContext.MainWindow) == DialogResult.OK)
                        {
                            if (dlg.CustomDataCollection != null && dlg.CustomDataCollection.Count > 0)
                            {
                                ICustomData customData = dlg.CustomDataCollection[0];
                                if (customData.Type == CustomDataType.Formula
                                    || customData.Type == CustomDataType.Variable)
                                {
                                    _currentValue = new TypedBool(customData.ID,
                                        Executor.ListObjectModel.ValueType.Formula);
                                    _currentValue.Caption = _applicationContext.FormulaParser.ToCaption(customData.ID,
                                        _contextObject);
                                }
                            }
                        }
                    }
                    // Runs whether or not the dialog was accepted, so after a cancel the combo
                    // shows the previous value again. For example, it reselects True instead of
                    // leaving the Formula entry selected.
                    Reload();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Raised after every handled pick, including a Formula pick whose dialog was cancelled
            // and left the value unchanged.
            RaiseCurrentValueChanged();
        }

        private void OnEnabledSelectionChanging(object sender, QuaneRaControls.ListControlCancelEventArgs e)
        {

        }

        #region ICustomControl Members

        System.Collections.ICollection ICustomControl.Controls
        {
            // Returns a new one-element array holding this control on each call.
            get { return new Control[] { this }; }
        }

        /// <summary>
        /// Resizes the control and re-runs the layout so the combo width and the hidden parts
        /// follow the new width.
        /// </summary>
        public void OnResize(Size size)
        {
            Size = size;
            AdjustEnabledTextPosition();
        }

        public void OnPaint(Graphics g)
        {
        }

        /// <summary>
        /// Always reports visible regardless of the control's own Visible property.
        /// </summary>
        bool ICustomControl.Visible
        {
            get { return true; }
        }

        int ICustomControl.Height
        {
            get { return Height; }
        }
        #endregion
    }
}
