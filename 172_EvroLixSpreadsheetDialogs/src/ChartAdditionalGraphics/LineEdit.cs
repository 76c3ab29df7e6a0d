namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics
{
  using System;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Windows.Forms;
  using System.Windows.Forms.VisualStyles;

  using QuateTo.ObjectModel;
  using AlnoLix.ObjectModel;
  using QuaneRaControls;
  using EvroLix.Forms.Colors;
  using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model;
  using EvroLix.SpreadsheetDialogs.Common;
  using EvroLix.SpreadsheetDialogs.Resources;
  using EltaNor.Common;
  using EltaNor.ObjectModel;
  using EltaNor.ObjectModel.bridaLor;
  using EltaNor.ObjectModel.bridaLor.Engine;

  using BorderType = EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model.BorderType;
  using StringType = QuateTo.ObjectModel.StringType;
  using HelpIDs = EltaNor.Common.HelpIDs;
  using SortOrder = QuaneRaControls.SortOrder;

  /// <summary>
  /// Dialog to edit an additional chart line and its label.
  /// </summary>
  public partial class LineEdit : Form
  {
    /// <summary>
    /// Font of the dialog.
    /// </summary>
    private Font _font = new Font("Microsoft Sans Serif", 12F);

    /// <summary>
    /// Application connection.
    /// </summary>
    private IApplicationConnection _appConnection;

    /// <summary>
    /// Contains information about the chart line.
    /// </summary>
    private LineGraphicsItemInfo _info;

    /// <summary>
    /// Report context.
    /// </summary>
    private IReportContext _reportContext;

    /// <summary>
    /// Pen used to paint a region.
    /// </summary>
    private Pen _textControlBorder;

    /// <summary>
    /// Pen used to tepaint a selection rectangle.
    /// </summary>
    private Pen _textControlBorderSelection;

    /// <summary>
    /// Brush used to tepaint a selected area.
    /// </summary>
    private Brush _brushControlSelected;

    /// <summary>
    /// A brush used to paint an area.
    /// </summary>
    private Brush _brushControl;

    /// <summary>
    /// A pen used to paint a line.
    /// </summary>
    private Pen _linePreviewPen;

    /// <summary>
    /// List document for the custom label combo box.
    /// </summary>
    private ListDocBase _ldComboCustomLabel = new ListDocBase();

    /// <summary>
    /// Node representing no custom label.
    /// </summary>
    private ITreeNode _customLabelNone;

    /// <summary>
    /// Node representing custom value.
    /// </summary>
    private ITreeNode _customValue;

    /// <summary>
    /// Node representing global variables branch.
    /// </summary>
    private ITreeNode _globalVaraibles;

    /// <summary>
    /// Node representing report variables branch.
    /// </summary>
    private ITreeNode _reportVaraibles;

    /// <summary>
    /// Node representing custom strings branch.
    /// </summary>
    private ITreeNode _customStrings;

    /// <summary>
    /// The node actually selected.
    /// </summary>
    private ITreeNode _actualNode;

    /// <summary>
    /// Initializes a new instance of the <see cref="LineEdit"/> class.
    /// </summary>
    /// <param name="connection">The application connection.</param>
    /// <param name="info">The line information.</param>
    /// <param name="engineContext">The engine context.</param>
    public LineEdit(IApplicationConnection connection, LineGraphicsItemInfo info, EngineContextID engineContext)
    {
      _appConnection = connection;
      _info = info;
      _reportContext = _appConnection.ReportCatalog.RealReporting.Engines.FindReportContext(engineContext);

      InitializeComponent();
      // The preview gets the same LabelInfo instance the handlers edit.
      labelPreview1.LabelInfo = info.Label;
      labelPreview1.Text = "27.16";

      // Pens and brushes used by owner drawing.
      if (VisualStyleInformation.IsSupportedByOS && VisualStyleInformation.IsEnabledByUser)
      {
        // The colours come from the visual style only when the OS supports styles and the user has
        // them enabled.
        _textControlBorder = new Pen(VisualStyleInformation.TextControlBorder);
        _brushControl = new SolidBrush(SystemColors.Window);
        _brushControlSelected = new SolidBrush(VisualStyleInformation.ControlHighlightHot);
      }
      else
      {
        _textControlBorder = new Pen(Color.FromArgb(10, 36, 106));
        _brushControl = new SolidBrush(SystemColors.Window);
        _brushControlSelected = new SolidBrush(Color.FromArgb(182, 189, 210));
      }

      _textControlBorderSelection = new Pen(_textControlBorder.Color);
      _textControlBorderSelection.DashStyle = DashStyle.Dot;
      _linePreviewPen = new Pen(Color.Black);
      _linePreviewPen.Width = 2;

      // Line type combo box initialization.
      comboBoxLineType.MeasureItem += this.comboBoxLineType_MeasureItem;
      comboBoxLineType.DrawItem += this.comboBoxLineType_DrawItem;
      comboBoxLineType.MaxDropDownItems = 5;
      // Five items of 24 pixels plus 2 gives 122 pixels. The 24 must stay equal to the height set
      // in comboBoxLineType_MeasureItem.
      comboBoxLineType.DropDownHeight = (comboBoxLineType.MaxDropDownItems * 24) + 2;
      comboBoxLineType.Items.Clear();
      comboBoxLineType.Items.Add(DashStyle.Solid);
      comboBoxLineType.Items.Add(DashStyle.Dot);
      comboBoxLineType.Items.Add(DashStyle.Dash);
      comboBoxLineType.Items.Add(DashStyle.DashDot);
      comboBoxLineType.Items.Add(DashStyle.DashDotDot);
      // A boxed enum compares by value, so the matching style is found. A LineType outside the
      // five styles leaves nothing selected. The designer has already hooked SelectedIndexChanged,
      // so this assignment writes the value back into _info.
      comboBoxLineType.SelectedItem = _info.LineType;

      // Border type conbo box item initialization.
      comboBoxBorderType.SelectedItem = _info.Label.BorderType;

      // Group label.
      checkBoxLabelEneabled.Checked = _info.Label.Enabled;

      // Line settings.
      numericUpDownLineWidth.Value = _info.Width;
      // NumericUpDown throws if the value lies outside Minimum (1) and Maximum, so the stored
      // widths must be in range. The ValueChanged handlers fire here and write the value back.
      numericUpDownBorderWidth.Value = _info.Label.BorderWidth;
      // The colour table is assigned before the colours, so each combo has it when its colour is
      // set.
      SetColorTable();
      colorComboBoxLineColor.Color = _info.Color;
      colorComboBoxForeColor.Color = _info.Label.Forecolor;
      colorComboBoxBackColor.Color = _info.Label.BackgroundColor;
      colorComboBoxBorderColor.Color = _info.Label.BorderColor;

      // Custom label text.
      this.FillCustomLabelComboBox(_info.Label);
      comboBoxCustomLabel.AllowEdit = true;
    }

    /// <summary>
    /// Draw the items in the combo box for line type.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Event argument.</param>
    private void comboBoxLineType_DrawItem(object sender, DrawItemEventArgs e)
    {
      // The rectangle is one pixel smaller because DrawRectangle covers width + 1 and height + 1
      // pixels, which keeps the outline inside e.Bounds.
      Rectangle rec = new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width - 1, e.Bounds.Height - 1);

      // Is the item selected.
      if ((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
      {
        if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
        {
          e.Graphics.FillRectangle(_brushControl, e.Bounds);
          e.Graphics.FillRectangle(_brushControlSelected, rec);
          e.Graphics.DrawRectangle(_textControlBorder, rec);
        }
        else
        {
          e.Graphics.FillRectangle(_brushControl, e.Bounds);
        }
      }

      // In the drop-down list the line goes at Top + 12, the middle of a 24-pixel item (an item at
      // Top 48 gets y 60). In the closed edit part it goes at half the height plus 4 (height 20
      // gives y 14).
      int offsetY = (e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit ? e.Bounds.Top + 12 : (e.Bounds.Height / 2) + 4;

      // The upper bound is MaxDropDownItems (5), which matches the five styles added in the
      // constructor. An index of -1 draws no line.
      if (e.Index >= 0 && e.Index < comboBoxLineType.MaxDropDownItems)
      {
        switch ((DashStyle)comboBoxLineType.Items[e.Index])
        {
          case DashStyle.Solid:
            _linePreviewPen.DashStyle = DashStyle.Solid;
            // The line runs from x 5 to Width - 10, measured from 0 rather than from Bounds.Left.
            e.Graphics.DrawLine(_linePreviewPen, 5, offsetY, e.Bounds.Width - 10, offsetY);
            break;
          case DashStyle.Dot:
            _linePreviewPen.DashStyle = DashStyle.Dot;
            e.Graphics.DrawLine(_linePreviewPen, 5, offsetY, e.Bounds.Width - 10, offsetY);
            break;
          case DashStyle.Dash:
            _linePreviewPen.DashStyle = DashStyle.Dash;
            e.Graphics.DrawLine(_linePreviewPen, 5, offsetY, e.Bounds.Width - 10, offsetY);
            break;
          case DashStyle.DashDot:
            _linePreviewPen.DashStyle = DashStyle.DashDot;
            e.Graphics.DrawLine(_linePreviewPen, 5, offsetY, e.Bounds.Width - 10, offsetY);
            break;
          case DashStyle.DashDotDot:
            _linePreviewPen.DashStyle = DashStyle.DashDotDot;
            e.Graphics.DrawLine(_linePreviewPen, 5, offsetY, e.Bounds.Width - 10, offsetY);
            break;
        }
      }

      if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
      {
        e.Graphics.DrawRectangle(_textControlBorderSelection, rec);
      }
    }

    /// <summary>
    /// Measures items in the combo box for line type.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Event argument.</param>
    private void comboBoxLineType_MeasureItem(object sender, MeasureItemEventArgs e)
    {
      // This must stay equal to the 24 used for DropDownHeight and to the 12-pixel line offset in
      // DrawItem.
      e.ItemHeight = 24;
    }

    /// <summary>
    /// Updates information about selected line type.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Event argument.</param>
    private void comboBoxLineType_SelectedIndexChanged(object sender, EventArgs e)
    {
      _info.LineType = (DashStyle)comboBoxLineType.SelectedItem;
    }

    /// <summary>
    /// Updates information about selected line width.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Event argument.</param>
    private void numericUpDownLineWidth_ValueChanged(object sender, EventArgs e)
    {
      _info.Width = (int)numericUpDownLineWidth.Value;
    }

    /// <summary>
    /// Updates information about selected font.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Event argument.</param>
    private void buttonFont_Click(object sender, EventArgs e)
    {
      FontDialog dlg = new FontDialog();
      dlg.Font = _info.Label.Font;
      if (dlg.ShowDialog() == DialogResult.OK)
      {
        // The font changes only on OK.
        _info.Label.Font = dlg.Font;
      }
    }

    /// <summary>
    /// Updates information about border type and some border realted items enabling/disabling.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Event argument.</param>
    private void comboBoxBorderType_SelectedIndexChanged(object sender, EventArgs e)
    {
      _info.Label.BorderType = (BorderType)comboBoxBorderType.SelectedItem;
      // For BorderType.None the border colour, background and border width controls are disabled,
      // but their values in _info are kept.
      if ((BorderType)comboBoxBorderType.SelectedItem == BorderType.none)
      {
        labelBorderColor.Enabled = false;
        colorComboBoxBorderColor.Enabled = false;
        labelBackground.Enabled = false;
        colorComboBoxBackColor.Enabled = false;
        labelBorderWidth.Enabled = false;
        numericUpDownBorderWidth.Enabled = false;
      }
      else
      {
        labelBorderColor.Enabled = true;
        colorComboBoxBorderColor.Enabled = true;
        labelBackground.Enabled = true;
        colorComboBoxBackColor.Enabled = true;
        labelBorderWidth.Enabled = true;
        numericUpDownBorderWidth.Enabled = true;
      }
    }

    /// <summary>
    /// Updates information about border width.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Event argument.</param>
    private void numericUpDownBorderWidth_ValueChanged(object sender, EventArgs e)
    {
      _info.Label.BorderWidth = (int)numericUpDownBorderWidth.Value;
    }

    /// <summary>
    /// Updates information about rendering label.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Event argument.</param>
    private void checkBoxLabelEneabled_CheckedChanged(object sender, EventArgs e)
    {
      // Disabling the group box disables all its child controls. The label settings stay stored.
      groupBoxLabel.Enabled = checkBoxLabelEneabled.Checked;
      _info.Label.Enabled = checkBoxLabelEneabled.Checked;
    }

    /// <summary>
    /// Fills custom label tree view.
    /// </summary>
    /// <param name="label">Label information.</param>
    private void FillCustomLabelComboBox(LabelInfo label)
    {
      comboBoxCustomLabel.UsedDocument = _ldComboCustomLabel;
      // Update stays false while nodes are added and selected, and is set back to true before
      // sorting.
      _ldComboCustomLabel.Update = false;
      ITreeNode actualNodeToSel = null;

      // No custom label node.
      ITreeNode treeNode = _ldComboCustomLabel.RootNode.AddChild(Strings.LCHG_DifferentNone);
      if (treeNode != null)
      {
        // Guid.Empty here is only a non-null marker. SelectionChanging cancels any node whose
        // UserData is null, which keeps the branch headers unselectable while None and the value
        // entry stay selectable.
        treeNode.UserData = Guid.Empty;
      }

      _customLabelNone = treeNode;

      // Custom value node.
      treeNode = _ldComboCustomLabel.RootNode.AddChild(Strings.LCHG_LabelValue);
      if (treeNode != null)
      {
        treeNode.UserData = Guid.Empty;
      }

      _customValue = treeNode;
      // Later matches overwrite earlier ones, so a matching custom string wins over a variable or
      // the value entry.
      if (label.LabelType == LabelType.customValue)
      {
        actualNodeToSel = _customValue;
      }

      // Globasl variables.
      _globalVaraibles = _ldComboCustomLabel.RootNode.AddChild(Strings.LCHG_GlobalVariables);
      if (_appConnection.CommonSubSystem.Variables.Count > 0)
      {
        // IsParent lets the branch show as openable before its children are filled on first
        // opening.
        _globalVaraibles.IsParent = true;
      }

      // The branch is filled now only when the label refers to one of its variables, so that node
      // exists for selection.
      if (label.LabelType == LabelType.variable && label.VariableGuid != Guid.Empty && label.VariableContextObjectID.Type == ContextObjectType.Variable)
      {
        actualNodeToSel = this.FillGlobalVariables(label);
      }

      // Report variables.
      _reportVaraibles = _ldComboCustomLabel.RootNode.AddChild(Strings.LCHG_ReportVariables);
      if (_reportContext != null && _reportContext.ReportVariables.Count > 0)
      {
        _reportVaraibles.IsParent = true;
      }

      if (label.LabelType == LabelType.variable && label.VariableGuid != Guid.Empty && label.VariableContextObjectID.Type == ContextObjectType.Report)
      {
        actualNodeToSel = this.FillReportVariables(label);
      }

      // Custom strings.
      _customStrings = _ldComboCustomLabel.RootNode.AddChild(Strings.LCHG_CustomStrings);
      if (_appConnection.CommonSubSystem.Strings.Count > 0)
      {
        _customStrings.IsParent = true;
      }

      // Strings are filled eagerly whenever the label holds a text GUID and is not of type
      // customValue.
      if (label.LabelType != LabelType.customValue && label.TextGuid != Guid.Empty)
      {
        actualNodeToSel = this.FillustomCustomStrings(label) ?? actualNodeToSel;
      }

      // Select actual item.
      if (actualNodeToSel != null)
      {
        _ldComboCustomLabel.SelectNode(actualNodeToSel.ID);
        comboBoxCustomLabel.Text = actualNodeToSel.Text;
        actualNodeToSel.OpenToRoot(true, true);
      }
      else
      {
        // A label whose variable or string no longer matches any node falls back to None. This
        // resets its GUIDs and type.
        this.SelectCustomLabelNone();
      }

      _ldComboCustomLabel.Update = true;

      // Sorting collection for processing.
      _ldComboCustomLabel.SortingOrder = SortOrder.None;
      _ldComboCustomLabel.SortingOrder = SortOrder.Ascending;

      // Each move targets the index after the last root child. After the ascending sort, the three
      // branches therefore follow the two fixed entries, in the order global variables, report
      // variables, custom strings.
      _globalVaraibles.MoveNode(_ldComboCustomLabel.RootNode, _ldComboCustomLabel.RootNode.GetChilds(false).Count);
      _reportVaraibles.MoveNode(_ldComboCustomLabel.RootNode, _ldComboCustomLabel.RootNode.GetChilds(false).Count);
      _customStrings.MoveNode(_ldComboCustomLabel.RootNode, _ldComboCustomLabel.RootNode.GetChilds(false).Count);
    }

    /// <summary>
    /// Sets color table to color combo box.
    /// </summary>
    private void SetColorTable()
    {
      IColorTable colorTable = _info.ColorTable;
      colorComboBoxBackColor.ColorTable = colorTable;
      colorComboBoxBorderColor.ColorTable = colorTable;
      colorComboBoxLineColor.ColorTable = colorTable;
      colorComboBoxForeColor.ColorTable = colorTable;
    }

    /// <summary>
    /// Changing selection in the combo box.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Event argument.</param>
    private void comboBoxCustomLabel_SelectionChanging(object sender, ListControlCancelEventArgs e)
    {
      if (e.Node != null && e.Node.UserData == null)
      {
        // Branch headers have no UserData, so they can be opened but never become the label text.
        e.CancelAction = true;
      }
    }

    /// <summary>
    /// Changed selected text in combo box.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Event argument.</param>
    private void comboBoxCustomLabel_SelectionChanged(object sender, ListControlEventArgs e)
    {
      _actualNode = e.Node;
      if (e.Node != null && e.Node.UserData != null)
      {
        // Only the matching GUID is written here. LabelType and the other GUID keep their previous
        // values.
        if (e.Node.UserData is IVariableBase)
        {
          IVariableBase var = (IVariableBase)e.Node.UserData;
          _info.Label.VariableGuid = var.ID;
          return;
        }

        if (e.Node.UserData is IString)
        {
          IString str = (IString)e.Node.UserData;
          _info.Label.TextGuid = str.ID;
          return;
        }
      }

      // Any other node, including None and a null node, resets both GUIDs to Guid.Empty and the
      // type to undefined.
      if (e.Node == _customValue)
      {
        _info.Label.VariableGuid = Guid.Empty;
        _info.Label.TextGuid = Guid.Empty;
        _info.Label.LabelType = LabelType.customValue;
      }
      else
      {
        _info.Label.VariableGuid = Guid.Empty;
        _info.Label.TextGuid = Guid.Empty;
        _info.Label.LabelType = LabelType.undefined;
        comboBoxCustomLabel.Text = Strings.LCHG_DifferentNone;
      }
    }

    /// <summary>
    /// Select node "None" in custom label combo box.
    /// </summary>
    private void SelectCustomLabelNone()
    {
      // If None is already selected, the label fields are left as they are.
      if (comboBoxCustomLabel.UsedDocument.GetSelection().Count > 0 && comboBoxCustomLabel.UsedDocument.GetSelection()[0] == _customLabelNone)
      {
        return;
      }

      if (_customLabelNone != null)
      {
        _ldComboCustomLabel.SelectNode(_customLabelNone.ID);
      }

      _info.Label.VariableGuid = Guid.Empty;
      _info.Label.TextGuid = Guid.Empty;
      _info.Label.LabelType = LabelType.undefined;
      comboBoxCustomLabel.Text = Strings.LCHG_DifferentNone;
    }

    /// <summary>
    /// Add string into local repository.
    /// </summary>
    /// <param name="text">Text to add.</param>
    private void AddNewMultilanguageString(string text)
    {
      // The texts of the two fixed entries are never stored as strings.
      if (text == Strings.LCHG_DifferentNone || text == Strings.LCHG_LabelValue)
      {
        return;
      }

      bool stringExsist = false;

      // Look if same string not exsit.
      foreach (ITreeNode node in _customStrings.GetChilds(false))
      {
        if (node.UserData is IString)
        {
          IString str = (IString)node.UserData;
          if (str.LocalizedText == text)
          {
            stringExsist = true;
          }
        }
      }

      // A custom strings child holding an IString with the same localized text means nothing is created.
      if (!stringExsist)
      {
        // Strings repository.
        IString strOM = _appConnection.CommonSubSystem.Strings.Add(text, text);
        // The label points to the new string even when no tree node can be created for it.
        _info.Label.TextGuid = strOM.ID;
        ITreeNode treeNodeOM = _customStrings != null ? _customStrings.AddChild(strOM.LocalizedText) : null;
        if (treeNodeOM != null)
        {
          treeNodeOM.UserData = strOM;
          comboBoxCustomLabel.Text = treeNodeOM.Text;
          _ldComboCustomLabel.SelectNode(treeNodeOM.ID);
          treeNodeOM.OpenToRoot(true, true);
        }

        // Sorting collection for processing.
        _ldComboCustomLabel.SortingOrder = SortOrder.None;
        _ldComboCustomLabel.SortingOrder = SortOrder.Ascending;

        // Custom strings and then global variables are moved to the end after re-sorting.
        _customStrings.MoveNode(_ldComboCustomLabel.RootNode, _ldComboCustomLabel.RootNode.GetChilds(false).Count);
        _globalVaraibles.MoveNode(_ldComboCustomLabel.RootNode, _ldComboCustomLabel.RootNode.GetChilds(false).Count);
      }
    }

    /// <summary>
    /// Changing text in the combo box.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Event argument.</param>
    private void comboBoxCustomLabel_TextChanged(object sender, ListControlTextChangedEventArgs e)
    {
      // While a variable node is selected, typed text is ignored rather than turned into a new
      // string.
      if (_actualNode != null && _actualNode != null && _actualNode.UserData != null)
      {
        if (_actualNode.UserData is IVariableBase)
        {
          // Is variable selected do nothing.
          return;
        }
      }

      // Empty text never creates a string.
      if (e.NewText.Length > 0)
      {
        // The form has no accept button while the string is added, so Enter is not taken as OK
        // during the add. Afterwards the accept button is always buttonOK.
        this.AcceptButton = null;
        this.AddNewMultilanguageString(e.NewText);
        this.AcceptButton = buttonOK;
      }
    }

    /// <summary>
    /// Focus leaved the custom label combo box.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Event argument.</param>
    private void comboBoxCustomLabel_Leave(object sender, EventArgs e)
    {
      ITreeNode selectedNode = null;
      if (comboBoxCustomLabel.UsedDocument.GetSelection().Count > 0)
      {
        selectedNode = comboBoxCustomLabel.UsedDocument.GetSelection()[0];
      }

      if (comboBoxCustomLabel.Text.Length > 0)
      {
        // A string is added when nothing is selected, or when the selected string's text differs
        // from the typed text. Variable nodes and the two fixed entries add nothing. This handler
        // runs on both Leave and LostFocus. On the second run the new string is already selected
        // with equal text, so nothing more is added.
        if (selectedNode == null || (selectedNode.UserData is IString && (selectedNode.UserData as IString).LocalizedText != comboBoxCustomLabel.Text))
        {
          this.AddNewMultilanguageString(comboBoxCustomLabel.Text);
        }
      }
    }

    /// <summary>
    /// Color change for text foreground.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="args">Argument.</param>
    private void colorComboBoxForeColor_SelectedColorChanged(object sender, EventArgs args)
    {
      _info.Label.Forecolor = colorComboBoxForeColor.Color;
    }

    /// <summary>
    /// Color change for text background.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="args">Argument.</param>
    private void colorComboBoxBackColor_SelectedColorChanged(object sender, EventArgs args)
    {
      _info.Label.BackgroundColor = colorComboBoxBackColor.Color;
    }

    /// <summary>
    /// Color change for border.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="args">Argument.</param>
    private void colorComboBoxBorderColor_SelectedColorChanged(object sender, EventArgs args)
    {
      _info.Label.BorderColor = colorComboBoxBorderColor.Color;
    }

    /// <summary>
    /// Color change for line.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="args">Argument.</param>
    private void colorComboBoxLineColor_SelectedColorChanged(object sender, EventArgs args)
    {
      _info.Color = colorComboBoxLineColor.Color;
    }

    /// <summary>
    /// Shows help topic.
    /// </summary>
    /// <param name="sender">Sender of event.</param>
    /// <param name="e">Event parameters.</param>
    private void buttonHelp_Click(object sender, EventArgs e)
    {
      _appConnection.Parent.ApplicationHelp.Open(HelpIDs.HID_SPREADSHEETDIALOGS_LINEEDIT);
    }

    /// <summary>
    /// Opening branches of custom tree.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Event argument.</param>
    private void comboBoxCustomLabel_BranchOpening(object sender, ListControlCancelEventArgs e)
    {
      // Global variables.
      if (e.Node == _globalVaraibles && !_globalVaraibles.HasChildren)
      {
        this.FillGlobalVariables(null);
        return;
      }

      // Report variables.
      if (e.Node == _reportVaraibles && !_reportVaraibles.HasChildren)
      {
        this.FillReportVariables(null);
        return;
      }

      // Custom strings.
      if (e.Node == _customStrings && !_customStrings.HasChildren)
      {
        this.FillustomCustomStrings(null);
      }
    }

    /// <summary>
    /// Fill global variables in custom label combo.
    /// </summary>
    /// <param name="label">Label information.</param>
    /// <returns>Actual label var node.</returns>
    private ITreeNode FillGlobalVariables(LabelInfo label)
    {
      ITreeNode result = null;
      ITreeNode treeNodeOM;
      foreach (IVariableBase varOM in _appConnection.CommonSubSystem.Variables)
      {
        treeNodeOM = _globalVaraibles.AddChild(varOM.UniqueName);
        if (treeNodeOM != null)
        {
          treeNodeOM.UserData = varOM;
        }

        // When called from BranchOpening the label is null, so the result is always null.
        if (label != null && label.LabelType == LabelType.variable && label.VariableGuid != Guid.Empty && label.VariableGuid == varOM.ID)
        {
          result = treeNodeOM;
        }
      }

      return result;
    }

    /// <summary>
    /// Fill report variables in custom label combo.
    /// </summary>
    /// <param name="label">Label information.</param>
    /// <returns>Actual label var node.</returns>
    private ITreeNode FillReportVariables(LabelInfo label)
    {
      ITreeNode result = null;
      // Without a report context the branch stays empty and no node is returned.
      if (_reportContext != null)
      {
        ITreeNode treeNodeOM;
        foreach (IVariableBase varOM in _reportContext.ReportVariables)
        {
          treeNodeOM = _reportVaraibles.AddChild(varOM.UniqueName);
          if (treeNodeOM != null)
          {
            treeNodeOM.UserData = varOM;
          }

          if (label != null && label.LabelType == LabelType.variable && label.VariableGuid != Guid.Empty && label.VariableGuid == varOM.ID)
          {
            result = treeNodeOM;
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Fill custom strings in custom label combo.
    /// </summary>
    /// <param name="label">Label information.</param>
    /// <returns>Actual label var node.</returns>
    private ITreeNode FillustomCustomStrings(LabelInfo label)
    {
      ITreeNode result = null;
      ITreeNode treeNodeOM;
      foreach (IString strOM in _appConnection.CommonSubSystem.Strings)
      {
        // Only strings of type Custom are listed.
        if (strOM.Type == StringType.Custom)
        {
          treeNodeOM = _customStrings.AddChild(strOM.LocalizedText);
          if (treeNodeOM != null)
          {
            treeNodeOM.UserData = strOM;
          }

          if (label != null && label.LabelType != LabelType.customValue && label.TextGuid != Guid.Empty && label.TextGuid == strOM.ID)
          {
            result = treeNodeOM;
          }
        }
      }

      return result;
    }
  }
}
