namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using AlnoLix.ObjectModel;
    using QuateTo.ObjectModel;
    using QuateTo.Tools;
    using EvroLix.Application;
    using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model;
    using EvroLix.SpreadsheetDialogs.Resources;
    using EltaNor.ObjectModel.bridaLor.Engine;
    using EltaNor.ObjectModel.bridaLor;
    using EltaNor.Common;
    
    using IVariable = QuateTo.ObjectModel.IVariable;
    using EltaNor.Forms;
    using EltaNor.Controls;
    using EvroLix.Forms;
    using QuaneRaControls;
 
    public partial class ChartGraphicsDialog : Form
    {
        private void listViewBoxLineGraphics_SelectionChanging(object sender, QuaneRaControls.ListControlCancelEventArgs e)
        {
            ITreeNodeExt2 node = e.Node as ITreeNodeExt2;
            if (node == null)
            {
                return;
            }

            this.toolStripButtonEdit.Enabled = true;

            if (this._oldSelectedNode == node)
            {
                return;
            }

            bool isDisposable = false;
            Control subControl = null;
            LinePreview linePreview = null;
            DefinitionPreview definitionPreview = null;

            if (this._oldSelectedNode != null)
            {
                this._oldSelectedNode.GetCustomSubControl(columnPreview, out subControl, out isDisposable);
                linePreview = subControl as LinePreview;
                if (linePreview != null)
                {
                    linePreview.Selected = false;
                }

                if (this._oldSelectedNode.GetColumnType(columnDefinition) == ColumnType.CustomControl)
                {
                    this._oldSelectedNode.GetCustomSubControl(columnDefinition, out subControl, out isDisposable);
                    definitionPreview = subControl as DefinitionPreview;
                    if (definitionPreview != null)
                    {
                        definitionPreview.Selected = false;
                    }
                }
            }

            node.GetCustomSubControl(columnPreview, out subControl, out isDisposable);
            linePreview = subControl as LinePreview;
            if (linePreview != null)
            {
                linePreview.Selected = true;
            }

            if (node.GetColumnType(columnDefinition) == ColumnType.CustomControl)
            {
                node.GetCustomSubControl(columnDefinition, out subControl, out isDisposable);
                definitionPreview = subControl as DefinitionPreview;
                if (definitionPreview != null)
                {
                    definitionPreview.Selected = true;
                }
            }

            this._oldSelectedNode = node;
        }

        private void CompleteConditionInCombo(ConditionType conditionType)
        {
            switch (conditionType)
            {
                case ConditionType.average:
                    this._conditionsTypes.RootNode.AddChild(Strings.LCHG_Average);
                    break;
                case ConditionType.maximum:
                    this._conditionsTypes.RootNode.AddChild(Strings.LCHG_Maximum);
                    break;
                case ConditionType.minimum:
                    this._conditionsTypes.RootNode.AddChild(Strings.LCHG_Minimum);
                    break;
                case ConditionType.categoryFirst:
                    this._conditionsTypes.RootNode.AddChild(Strings.LCHG_CategoryFirst);
                    break;
                case ConditionType.categoryLast:
                    this._conditionsTypes.RootNode.AddChild(Strings.LCHG_CategoryLast);
                    break;
            }
        }

        private void SetColumnDefinition(ITreeNodeExt2 node)
        {
            if (node.GetColumnType(4) != ColumnType.CustomControl)
            {                
                DefinitionPreview definitionPreview = new DefinitionPreview();
                definitionPreview.Text = "";
                definitionPreview.BackColor = this.listViewBoxLineGraphics.BackColor;
                definitionPreview.Selected = true;
                node.SetColumnType(columnDefinition, ColumnType.CustomControl);
                node.SetCustomSubControl(columnDefinition, definitionPreview, true);
            }
        }

        private void RemoveColumnDefinition(ITreeNodeExt2 node)
        {
            if (node.GetColumnType(4) == ColumnType.CustomControl)
            {
                Control subControl;
                bool isDisposable;
                node.GetCustomSubControl(4, out subControl, out isDisposable);

                DefinitionPreview list = subControl as DefinitionPreview;
                if (list != null)
                {
                    listViewBoxLineGraphics.Controls.Remove(subControl);
                }                
            }
        }
        
        /// <summary>
        /// Occurs when a node in the ListViewBox has been edited.
        /// </summary>
        /// <param name="sender">Object that posted the event.</param>
        /// <param name="e">ListControlTreeEventArgs that contains event data.</param>
        private void listViewBoxLineGraphics_NodeEdited(object sender, QuaneRaControls.ListControlTreeEventArgs e)
        {
            ITreeNodeExt2 node = e.Node as ITreeNodeExt2;
            if (node == null)
            {
                return;
            }

            LineGraphicsItemInfo info = this._graphicsInfo.LineItems[(int)node.UserData];

            switch (e.CurrentColumnID)
            {
                case columnPreview:

                    this._oldSelectedNode = node;

                    break;

                case columnType:
                    if (node.GetColumnText(columnType) == Strings.LCHG_Custom)
                    {
                        // note: this method verifies which item must to be inserted in comboConditionsType
                        CompleteConditionInCombo(info.Condition);

                        info.Condition = ConditionType.custom;
                    }
                    else if (node.GetColumnText(columnType) == Strings.LCHG_Category)
                    {
                        CompleteConditionInCombo(info.Condition);
                        info.Condition = ConditionType.category;
                    }
                    else if (node.GetColumnText(columnType) == Strings.LCHG_CategoryFirst)
                    {
                        CompleteConditionInCombo(info.Condition);
                        this._conditionsTypes.RemoveNode(Strings.LCHG_CategoryFirst, false);

                        info.Condition = ConditionType.categoryFirst;
                    }
                    else if (node.GetColumnText(columnType) == Strings.LCHG_CategoryLast)
                    {
                        CompleteConditionInCombo(info.Condition);
                        this._conditionsTypes.RemoveNode(Strings.LCHG_CategoryLast, false);

                        info.Condition = ConditionType.categoryLast;
                    }
                    else if (node.GetColumnText(columnType) == Strings.LCHG_Average)
                    {
                        CompleteConditionInCombo(info.Condition);
                        this._conditionsTypes.RemoveNode(Strings.LCHG_Average, false);

                        info.Condition = ConditionType.average;
                    }
                    else if (node.GetColumnText(columnType) == Strings.LCHG_Maximum)
                    {
                        CompleteConditionInCombo(info.Condition);
                        this._conditionsTypes.RemoveNode(Strings.LCHG_Maximum, false);

                        info.Condition = ConditionType.maximum;
                    }
                    else if (node.GetColumnText(columnType) == Strings.LCHG_Minimum)
                    {
                        CompleteConditionInCombo(info.Condition);
                        this._conditionsTypes.RemoveNode(Strings.LCHG_Minimum, false);

                        info.Condition = ConditionType.minimum;
                    }
                    else if (node.GetColumnText(columnType) == Strings.LCHG_Variable)
                    {
                        CompleteConditionInCombo(info.Condition);
                        info.Condition = ConditionType.variable;
                    }                    
                    
                    switch (info.Condition)
                    {
                        case ConditionType.custom:
                        case ConditionType.category:
                            RemoveColumnDefinition(node);

                            node.SetColumnType(columnDefinition, ColumnType.Text);
                            node.SetColumnText(columnDefinition, info.CustomValue.ToString());
                            break;
                        case ConditionType.variable:
                            RemoveColumnDefinition(node);
                            
                            node.SetColumnType(columnDefinition, ColumnType.ExtendedComboBox);
                            node.SetComboBoxExtControlData(4, this._variables, false, false);
                            break;
                        case ConditionType.average:
                            SetColumnDefinition(node);
                            break;
                        case ConditionType.maximum:
                            SetColumnDefinition(node);
                            break;
                        case ConditionType.minimum:
                            SetColumnDefinition(node);
                            break;
                        case ConditionType.categoryFirst:
                            SetColumnDefinition(node);
                            break;
                        case ConditionType.categoryLast:
                            SetColumnDefinition(node);
                            break;
                        default:
                            RemoveColumnDefinition(node);
                            node.SetColumnText(columnDefinition, "");
                            node.SetColumnType(columnDefinition, ColumnType.Text);
                            break;
                    }
                    break;

                case columnDifference:
                    string text = node.GetColumnText(columnDifference);

                    if (text == Strings.LCHG_DifferentNone)
                    {
                        info.Difference = -1;
                    }
                    else
                    {
                        try
                        {
                            info.Difference = int.Parse(text) - 1;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    break;

                case columnDefinition:
                    double _double = 0;
                    bool converted = true;

                    switch (info.Condition)
                    {
                        case ConditionType.custom:
                        case ConditionType.category:
                            try
                            {
                                _double = double.Parse(node.GetColumnText(columnDefinition));
                                info.CustomValue = _double;
                            }
                            catch (Exception ex)
                            {
                                this._appConnection.Parent.Messages.Warning(Strings.LCHG_ErrorInConversionNumberToString, ex);
                                converted = false;
                            }
                            break;
                        case ConditionType.variable:
                            ITreeNode activeNode = this._variables.GetSelection().ActiveNode;
                            if (activeNode == null)
                            {
                                return;
                            }

                            var variable = activeNode.UserData as IVariableBase;

                            if (variable != null)
                            {
                                info.VariableID = variable.ID.ToString();
                                try
                                {
                                    _double = double.Parse(variable.Value);
                                }
                                catch (Exception)
                                {
                                    this._appConnection.Parent.Messages.Error(Strings.LCHG_ErrorInConversionVariableToNumber, variable.Value, variable.UniqueName);
                                    converted = false;
                                }
                            }
                            break;
                    }

                    this.buttonOk.Enabled = converted;
                    break;
            }
        }

        private void listViewBoxLineGraphics_DoubleClick(object sender, EventArgs e)
        {
            ITreeNodeExt2 node = this.listDocTreeLineGraphics.GetSelection().ActiveNode as ITreeNodeExt2;
            if (node != null)
            {
                EditItem(this._graphicsInfo.LineItems[(int)node.UserData]);
            }
        }


        private void DeleteItem()
        {
            ITreeNodeExt2 node = this.listDocTreeLineGraphics.GetSelection().ActiveNode as ITreeNodeExt2;
            if (node != null)
            {
                int index = node.Index;
                int userIndex = (int)node.UserData;
                this.listDocTreeLineGraphics.Update = false;

                switch (this._graphicsInfo.LineItems[userIndex].Condition)
                {
                    case ConditionType.average:
                        this._conditionsTypes.RootNode.AddChild(Strings.LCHG_Average);
                        break;
                    case ConditionType.maximum:
                        this._conditionsTypes.RootNode.AddChild(Strings.LCHG_Maximum);
                        break;
                    case ConditionType.minimum:
                        this._conditionsTypes.RootNode.AddChild(Strings.LCHG_Minimum);
                        break;
                    case ConditionType.categoryFirst:
                        this._conditionsTypes.RootNode.AddChild(Strings.LCHG_CategoryFirst);
                        break;
                    case ConditionType.categoryLast:
                        this._conditionsTypes.RootNode.AddChild(Strings.LCHG_CategoryLast);
                        break;
                }
                this._graphicsInfo.LineItems.RemoveAt((int)node.UserData);
                this.listDocTreeLineGraphics.RootNode.RemoveChild(index, true, false);

                // resetando Ids
                for (int i = 0; i < this._graphicsInfo.LineItems.Count; i++)
                {
                    this._graphicsInfo.LineItems[i].Id = i;
                    if (this._graphicsInfo.LineItems[i].Difference > userIndex)
                    {
                        this._graphicsInfo.LineItems[i].Difference -= 1;
                    }
                    else if (this._graphicsInfo.LineItems[i].Difference == userIndex)
                    {
                        this._graphicsInfo.LineItems[i].Difference = -1;
                    }
                }

                userIndex = 0;

                foreach (ITreeNodeExt2 item in this.listDocTreeLineGraphics.RootNode.GetChilds(true))
                {
                    item.SetColumnText(columnID, (this._graphicsInfo.LineItems[userIndex].Id + 1).ToString() + ".");
                    item.UserData = userIndex;
                    if (this._graphicsInfo.LineItems[userIndex].Difference == -1)
                    {
                        item.SetColumnText(columnDifference, Strings.LCHG_DifferentNone);
                    }
                    else
                    {
                        item.SetColumnText(columnDifference, (this._graphicsInfo.LineItems[userIndex].Difference + 1).ToString());
                    }
                    userIndex++;
                }

                this.toolStripButtonDelete.Enabled = (this._graphicsInfo.LineItems.Count > 0);
                this.toolStripButtonEdit.Enabled = false;
                this.listDocTreeLineGraphics.Update = true;
            }
        }

        private void EditItem(LineGraphicsItemInfo item)
        {
            LineGraphicsItemInfo info = new LineGraphicsItemInfo(item.GraphicsInfo, this._colorTable);
            info.Copy(item);

            using(LineEdit edit = new LineEdit(this._appConnection, info, this._engineContext))
            {
                if (edit.ShowDialog() == DialogResult.OK)
                {
                    item.Copy(info);
                }
            }
        }
        
        private void checkBoxUseGradient_CheckedChanged(object sender, EventArgs e)
        {
            this._graphicsInfo.Trend.Arrow.UseGradient = this.checkBoxUseGradient.Checked;
        }

        private bool GetColor(ref Color color)
        {
            ColorDialog dialog = new ColorDialog();
            dialog.Color = color;
            dialog.AnyColor = false;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                color = dialog.Color;
                return true;
            }
            return false;
        }

        private void checkBoxArrowlabelEnabled_CheckedChanged(object sender, EventArgs e)
        {
            this.SuspendLayout();
            this.groupBoxLabel.Enabled = this.checkBoxArrowlabelEnabled.Checked;
            this.ResumeLayout(true);

            this._graphicsInfo.Trend.Label.Enabled = this.checkBoxArrowlabelEnabled.Checked;
        }

        private void arrowTypeComboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this._graphicsInfo == null)
            {
                return;
            }

            this._graphicsInfo.Trend.Arrow.Style = this.arrowTypeComboBox1.Style;
        }

        private void numericUpDownArrowWidth_ValueChanged(object sender, System.EventArgs e)
        {
            if (this._graphicsInfo == null)
            {
                return;
            }
            this._graphicsInfo.Trend.Arrow.Width = (int)this.numericUpDownArrowWidth.Value;
        }

        private void trackBar1_Scroll(object sender, System.EventArgs e)
        {
            this.arrowSample1.Angle = this.trackBar1.Value;
        }

        private void buttonLabelFont_Click(object sender, System.EventArgs e)
        {
            if (this._graphicsInfo == null)
            {
                return;
            }
            FontDialog dialog = new FontDialog();
            dialog.Font = this._graphicsInfo.Trend.Label.Font;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this._graphicsInfo.Trend.Label.Font = dialog.Font;
            }
        }

        private void numericUpDownLabelWidth_ValueChanged(object sender, System.EventArgs e)
        {
            if (this._graphicsInfo == null)
            {
                return;
            }

            this._graphicsInfo.Trend.Label.BorderWidth = (int)this.numericUpDownLabelWidth.Value;
        }

        private void comboBoxBorderType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this._graphicsInfo == null)
            {
                return;
            }

            this._graphicsInfo.Trend.Label.BorderType = (BorderType)this.comboBoxBorderType.SelectedItem;

            if ((BorderType)this.comboBoxBorderType.SelectedItem == BorderType.none)
            {
                this.labelLabelBorderColor.Enabled = false;
                this.colorComboBox3BorderColor.Enabled = false;
                this.labelBackgroundColor.Enabled = false;
                this.colorComboBoxBackColor.Enabled = false;
                this.labelLabelWidth.Enabled = false;
                this.numericUpDownLabelWidth.Enabled = false;
            }
            else
            {
                this.labelLabelBorderColor.Enabled = true;
                this.colorComboBox3BorderColor.Enabled = true;
                this.labelBackgroundColor.Enabled = true;
                this.colorComboBoxBackColor.Enabled = true;
                this.labelLabelWidth.Enabled = true;
                this.numericUpDownLabelWidth.Enabled = true;
            }
        }

        private void radioButtonAlignmentLeft_CheckedChanged(object sender, System.EventArgs e)
        {
            this._graphicsInfo.Trend.LabelAlignment = Alignment.left;
        }

        private void radioButtonAlignmentCenter_CheckedChanged(object sender, System.EventArgs e)
        {
            this._graphicsInfo.Trend.LabelAlignment = Alignment.center;
        }

        private void radioButtonAlignmentRight_CheckedChanged(object sender, System.EventArgs e)
        {
            this._graphicsInfo.Trend.LabelAlignment = Alignment.right;
        }

        private void checkBoxArrow_CheckedChanged(object sender, System.EventArgs e)
        {
            this._graphicsInfo.Trend.Enabled = this.checkBoxArrow.Checked;

            this.SuspendLayout();
            this.checkBoxArrowlabelEnabled.Enabled = this.checkBoxArrow.Checked;
            this.groupBoxArrow.Enabled = this.checkBoxArrow.Checked;
            if (this.checkBoxArrow.Checked && _graphicsInfo.Trend.Label.Enabled)
            {
                this.groupBoxLabel.Enabled = true;
            }
            else
            {
                this.groupBoxLabel.Enabled = false;
            }

            this.ResumeLayout(true);
        }

        private void checkBoxDrawBehind_CheckedChanged(object sender, EventArgs e)
        {
            this._graphicsInfo.Trend.Arrow.DrawBehind = !this.checkBoxDrawBehind.Checked;
        }

        private void buttonApply_Click(object sender, System.EventArgs e)
        {
            this.OnApply();
        }

        private void OnApply()
        {
            if (this.Apply != null)
            {
                ApplyEventArgs args = new ApplyEventArgs();
                this.Apply(this, args);

                if (args.Handled)
                {
                    this.buttonApply.Enabled = false;
                }
            }
        }

        private void colorComboBoxPositiveColorTrend_SelectedColorChanged(object sender, System.EventArgs args)
        {
            if (this._graphicsInfo == null)
            {
                return;
            }
            this._graphicsInfo.Trend.Arrow.Positive = this.colorComboBoxPositiveColorTrend.Color;
        }

        private void colorComboBoxConstantColorTrend_SelectedColorChanged(object sender, System.EventArgs args)
        {
            if (this._graphicsInfo == null)
            {
                return;
            }
            this._graphicsInfo.Trend.Arrow.Constant = this.colorComboBoxConstantColorTrend.Color;
        }

        private void colorComboBoxNegativeColorTrend_SelectedColorChanged(object sender, System.EventArgs args)
        {
            if (this._graphicsInfo == null)
            {
                return;
            }
            this._graphicsInfo.Trend.Arrow.Negative = this.colorComboBoxNegativeColorTrend.Color;
        }

        private void colorComboBox3BorderColor_SelectedColorChanged(object sender, System.EventArgs args)
        {
            if (this._graphicsInfo == null)
            {
                return;
            }
            this._graphicsInfo.Trend.Label.BorderColor = this.colorComboBox3BorderColor.Color;
        }

        private void colorComboBoxForeColor_SelectedColorChanged(object sender, System.EventArgs args)
        {
            if (this._graphicsInfo == null)
            {
                return;
            }
            this._graphicsInfo.Trend.Label.Forecolor = this.colorComboBoxForeColor.Color;
        }

        private void colorComboBoxBackColor_SelectedColorChanged(object sender, System.EventArgs args)
        {
            if (this._graphicsInfo == null)
            {
                return;
            }
            this._graphicsInfo.Trend.Label.BackgroundColor = this.colorComboBoxBackColor.Color;
        }

        private void ChartGraphicsDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this._graphicsInfo != null)
            {
                this._graphicsInfo.Changed -= this._graphicsInfo_Changed;
            }
        }
       
        private void listViewBoxLineGraphics_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {                
                DeleteItem();
            }
        }

    
        private void FillCustomLabelComboBox(LabelInfo label)
        {
            this.comboBoxCustomLabel.UsedDocument = this._ldComboCustomLabel;

            this._ldComboCustomLabel.Update = false;

            ITreeNode node = null;
            ITreeNode nodeToSelect = null;
            
            node = this._ldComboCustomLabel.RootNode.AddChild(Strings.LCHG_AverageIncrease);
            if (node != null)
            {
                node.UserData = LabelType.averageIncrease;
            }

            if (label.LabelType == LabelType.averageIncrease)
            {
                nodeToSelect = node;
            }

            node = this._ldComboCustomLabel.RootNode.AddChild(Strings.LCHG_Median);
            if (node != null)
            {
                node.UserData = LabelType.median;
            }

            if (label.LabelType == LabelType.median)
            {
                nodeToSelect = node;
            }

            node = this._ldComboCustomLabel.RootNode.AddChild(Strings.LCHG_AngularCoefficient);
            if (node != null)
            {
                node.UserData = LabelType.angularCoefficient;
            }

            if (label.LabelType == LabelType.angularCoefficient)
            {
                nodeToSelect = node;
            }
            
            node = this._ldComboCustomLabel.RootNode.AddChild(Strings.LCHG_AngularCoefficientNormalized);
            if (node != null)
            {
                node.UserData = LabelType.angularCoefficientNormalized;
            }

            if (label.LabelType == LabelType.angularCoefficientNormalized)
            {
                nodeToSelect = node;
            }

            this._globalVaraibles = this._ldComboCustomLabel.RootNode.AddChild(Strings.LCHG_GlobalVariables);
            if (this._appConnection.CommonSubSystem.Variables.Count > 0)
            {
                this._globalVaraibles.IsParent = true;
            }            

            if (label.LabelType == LabelType.variable && label.VariableGuid != Guid.Empty && label.VariableContextObjectID.Type == ContextObjectType.Variable)
            {
                nodeToSelect = this.FillGlobalVariables(label);
            }

            this._reportVaraibles = this._ldComboCustomLabel.RootNode.AddChild(Strings.LCHG_ReportVariables);

            if (this._reportContext != null && this._reportContext.ReportVariables.Count > 0)
            {
                this._reportVaraibles.IsParent = true;
            }

            if (label.LabelType == LabelType.variable && label.VariableGuid != Guid.Empty && label.VariableContextObjectID.Type == ContextObjectType.ReportVariable)
            {
                nodeToSelect = this.FillReportVariables(label);
            }


            this._customStrings = this._ldComboCustomLabel.RootNode.AddChild(Strings.LCHG_CustomStrings);

            if (this._appConnection.CommonSubSystem.Strings.Count > 0)
            {
                this._customStrings.IsParent = true;
            }

            if (label.LabelType != LabelType.customValue && label.TextGuid != Guid.Empty)
            {
                nodeToSelect = this.FillustomCustomStrings(label) ?? nodeToSelect;
            }
            
            if (nodeToSelect != null)
            {
                this._ldComboCustomLabel.SelectNode(nodeToSelect.ID);
                this.comboBoxCustomLabel.Text = nodeToSelect.Text;
                nodeToSelect.OpenToRoot(true, true);
            }

            this._ldComboCustomLabel.Update = true;
            this._ldComboCustomLabel.SortingOrder = QuaneRaControls.SortOrder.Ascending;
            this._ldComboCustomLabel.SortingOrder = QuaneRaControls.SortOrder.Output;

            // "Folders' will be in the end of list
            this._globalVaraibles.MoveNode(this._ldComboCustomLabel.RootNode, this._ldComboCustomLabel.RootNode.GetChilds(false).Count);
            this._reportVaraibles.MoveNode(this._ldComboCustomLabel.RootNode, this._ldComboCustomLabel.RootNode.GetChilds(false).Count);
            this._customStrings.MoveNode(this._ldComboCustomLabel.RootNode, this._ldComboCustomLabel.RootNode.GetChilds(false).Count);
        }

        private void comboBoxCustomLabel_SelectionChanged(object sender, QuaneRaControls.ListControlEventArgs e)
        {
            this._actualNode = e.Node;
            if (e.Node != null && e.Node.UserData != null)
            {
                if (e.Node.UserData is IVariableBase)
                {
                    IVariableBase variableBase;
                    variableBase = (IVariableBase)e.Node.UserData;
                    this._graphicsInfo.Trend.Label.VariableGuid = variableBase.ID;

                    return;
                }
                if (e.Node.UserData is IString)
                {
                    IString variableBase;
                    variableBase = (IString)e.Node.UserData;
                    this._graphicsInfo.Trend.Label.TextGuid = variableBase.ID;

                    return;
                }
                if (e.Node.UserData is LabelType)
                {
                    switch ((LabelType)e.Node.UserData)
                    {
                        case LabelType.median:
                            this._graphicsInfo.Trend.Label.LabelType = LabelType.median;
                            break;
                        case LabelType.averageIncrease:
                            this._graphicsInfo.Trend.Label.LabelType = LabelType.averageIncrease;
                            break;
                        case LabelType.angularCoefficient:
                            this._graphicsInfo.Trend.Label.LabelType = LabelType.angularCoefficient;
                            break;
                        case LabelType.angularCoefficientNormalized:
                            this._graphicsInfo.Trend.Label.LabelType = LabelType.angularCoefficientNormalized;
                            break;
                    }
                }
            }
        }

        private void comboBoxCustomLabel_SelectionChanging(object sender, QuaneRaControls.ListControlCancelEventArgs e)
        {
            if (e.Node != null)
            {
                if (e.Node.UserData == null)
                {
                    e.CancelAction = true;
                }
            }
        }

        private void comboBoxCustomLabel_TextChanged(object sender, QuaneRaControls.ListControlTextChangedEventArgs e)
        {
            if (this._actualNode != null && this._actualNode != null && this._actualNode.UserData != null)
            {
                if (this._actualNode.UserData is IVariableBase)
                {
                    return;
                }
                if (this._actualNode.UserData is LabelType)
                {
                    return;
                }
            }

            if (e.NewText.Length > 0)
            {
                this.AcceptButton = null;
                AddNewMultilanguageString(e.NewText);
            }
        }

        private void AddNewMultilanguageString(string text)
        {
            bool contains = false;

            foreach (ITreeNode node in this._customStrings.GetChilds(false))
            {
                if (node.UserData is IString)
                {
                    IString str = (IString)node.UserData;

                    if (str.LocalizedText == text)
                    {
                        contains = true;
                    }
                }
            }

            if (!contains)
            {
                IString str = this._appConnection.CommonSubSystem.Strings.Add(text, text);

                this._graphicsInfo.Trend.Label.TextGuid = str.ID;

                ITreeNode node = this._customStrings.AddChild(str.LocalizedText);
                if (node != null)
                {
                    node.UserData = str;
                    this.comboBoxCustomLabel.Text = node.Text;
                    this._ldComboCustomLabel.SelectNode(node.ID);
                    node.OpenToRoot(true, true);
                }
                this._ldComboCustomLabel.SortingOrder = QuaneRaControls.SortOrder.Ascending;
                this._ldComboCustomLabel.SortingOrder = QuaneRaControls.SortOrder.Output;
            }
        }

        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
            this._appConnection.Parent.ApplicationHelp.Open(HelpIDs.HID_SPREADSHEETDIALOGS_CHARTGRAPHICS);
        }

        private void comboBoxCustomLabel_BranchOpening(object sender, QuaneRaControls.ListControlCancelEventArgs e)
        {
            if (e.Node == this._globalVaraibles && !this._globalVaraibles.HasChildren)
            {
                this.FillGlobalVariables(null);
            }
            else if (e.Node == this._reportVaraibles && !this._reportVaraibles.HasChildren)
            {
                this.FillReportVariables(null);
            }
            else if (e.Node == this._customStrings && !this._customStrings.HasChildren)
            {
                this.FillustomCustomStrings(null);
            }
        }

        private ITreeNode FillGlobalVariables(LabelInfo label)
        {
            ITreeNode previewSelectedNode = null;
            ITreeNode node = null;

            foreach (IVariableBase variable in this._appConnection.CommonSubSystem.Variables)
            {
                node = this._globalVaraibles.AddChild(variable.UniqueName);
                if (node != null)
                {
                    node.UserData = variable;
                }

                if (label != null && label.LabelType == LabelType.variable && label.VariableGuid != Guid.Empty && label.VariableGuid == variable.ID)
                {
                    previewSelectedNode = node;
                }
            }

            return previewSelectedNode;
        }

        private ITreeNode FillReportVariables(LabelInfo label)
        {
            ITreeNode previewSelectedNode = null;
            ITreeNode node = null;

            if (this._reportContext != null)
            {
                foreach (IVariableBase variable in this._reportContext.ReportVariables)
                {
                    node = this._reportVaraibles.AddChild(variable.UniqueName);
                    if (node != null)
                    {
                        node.UserData = variable;
                    }

                    if (label != null && label.LabelType == LabelType.variable && label.VariableGuid != Guid.Empty && label.VariableGuid == variable.ID)
                    {
                        previewSelectedNode = node;
                    }
                }
            }

            return previewSelectedNode;
        }

        private ITreeNode FillustomCustomStrings(LabelInfo label)
        {
            ITreeNode previewSelectedNode = null;
            ITreeNode node = null;

            foreach (IString str in this._appConnection.CommonSubSystem.Strings)
            {
                if (str.Type == StringType.Manual)
                {
                    node = this._customStrings.AddChild(str.LocalizedText);
                    if (node != null)
                    {
                        node.UserData = str;
                    }
                    if (label != null && label.LabelType != LabelType.customValue && label.TextGuid != Guid.Empty && label.TextGuid == str.ID)
                    {
                        previewSelectedNode = node;

                    }
                }
            }

            return previewSelectedNode;
        }

        private void toolStripButtonNew_Click(object sender, EventArgs e)
        {
            LineGraphicsItemInfo newItem = new LineGraphicsItemInfo(this._graphicsInfo, this._colorTable);

            newItem.Condition = ConditionType.custom;
            newItem.Id = this._graphicsInfo.LineItems.Count;
            this._graphicsInfo.LineItems.Add(newItem);

            this.listDocTreeLineGraphics.Update = false;

            this.AddLineInLVTree(newItem, null, null);

            this.listDocTreeLineGraphics.Update = true;

            this.toolStripButtonDelete.Enabled = (this._graphicsInfo.LineItems.Count > 0);
        }

        private void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
            DeleteItem();
        }

        private void toolStripButtonEdit_Click(object sender, EventArgs e)
        {
            ITreeNodeExt2 node = this.listDocTreeLineGraphics.GetSelection().ActiveNode as ITreeNodeExt2;
            if (node != null)
            {
                EditItem(this._graphicsInfo.LineItems[(int)node.UserData]);
            }
        }
    }
}
