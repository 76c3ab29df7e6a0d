/*
 * Edits a hyperblock's general settings: its name, the list it draws members from, the drill-down
 * options and an ordered set of output cells. The constructor loads the block's OlapBlock into the
 * controls, and most handlers write changes straight back into that OlapBlock, so edits reach the
 * block as they happen; only the name waits for parent_GetData. The output list view is kept
 * row-for-row in step with olapBlock.OutputCells, and every row operation uses a row's Index to
 * address its cell. UpdateHypOutputLVErrorProviders does the validation, and the parent dialog's
 * GetData event runs it when it collects the tabs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QuateTo.Tools;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EvroLix.ObjectModel;
using EvroLix.ObjectModel.DrawObjects;
using EvroLix.Forms;
using EvroLix.SpreadsheetDialogs.Resources;
using EltaNor.Controls;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Forms;
using EltaNor.ObjectModel;
using EltaNor.CommonObjectModel;
using EltaNor.OlapObjectModel;
using QuateTo.Controls;
using QuaneRaControls;
using OlapListType = Torvodex.Olap.ObjectModel.ListType;

namespace EvroLix.SpreadsheetDialogs
{
    public partial class HyperblockGeneralTabControl : UserControl
    {
        //  vector spalte
        const int columnIcon = 1;   // Hypblock Ausliefen
        /// <summary>
        /// Column IDs 1 to 4 serve both as data-column IDs in listDocTreeHypOutputs and as
        /// view-column IDs in listViewHypOutputs, so each pair must stay equal; column 0 is the
        /// default column, which InitializeListView hides.
        /// </summary>
        const int columnValue = 2;
        const int columnPosition = 3;
        const int columnEditButton = 4;
        /// <summary>
        /// Fixed widths in pixels; the value column takes whatever width is left, as computed in
        /// InitializeListView.
        /// </summary>
        const int columnIconWidth = 16;
        const int columnValueWidth = 220;
        const int columnPositionWidth = 55;
        const int columnEditbuttonWidth = 20;

        /// <summary>
        /// Source of the context object and of fresh local-list names.
        /// </summary>
        private EltaNor.ObjectModel.bridaLor.IReportObject _reportObject;

        /// <summary>
        /// The drawn hyperblock; olapBlock below is its OlapBlock, cached because nearly every
        /// handler reads or writes it.
        /// </summary>
        private DrawHyperblockObject data;
        private DrawOlapBlockData olapBlock;
        /// <summary>
        /// List currently in use, or null when none is chosen; it may be the same object as
        /// _localList.
        /// </summary>
        private Torvodex.Olap.ObjectModel.IList _selectedList;
        /// <summary>
        /// Local list built from the block's serialized XML, set only when the block is local or
        /// after a copy to local.
        /// </summary>
        private Torvodex.Olap.ObjectModel.ILocalList _localList;
        private ObjectPropertiesDialog parent;
        /// <summary>
        /// Shows the "no list selected" error next to the list browser.
        /// </summary>
        private ErrorProvider errorSelectedList;
        /// <summary>
        /// Set in KeyDown and read in the KeyPress that follows, so a key that isn't a digit can be
        /// swallowed before it reaches the combo text.
        /// </summary>
        private bool comboDrillDownNonNumberEntered;

        #region COMPONENTS
        private System.ComponentModel.IContainer components;
        private ToolStrip toolStripList;
        private CheckBox checkBoxBeginExpandAtLevel;
        private ComboBox comboBoxDrillDownLevel;
        private CheckBox checkBoxIndentText;
        private ToolStripButton toolListDesigner;
        private ToolStripButton toolCopyToLocal;
        private ToolStripButton toolDisconnectPickList;
        private TextBox textBoxName;
        private Label label3;
        private Label label1;
        private GroupBox groupBox1;
        private Label label4;
        private Panel panelCells;
        private ToolStrip toolStripOutputs;
        private ToolStripButton toolStripButtonNew;
        private ToolStripButton toolStripButtonEdit;
        private ToolStripButton toolStripButtonDelete;
        private Panel panelList;
        private GroupBox groupBox2;
        private QuaneRaControls.ListViewTree listViewHypOutputs;
        private QuaneRaControls.ListDocTree listDocTreeHypOutputs;
        private ToolStripButton toolStripButtonUp;
        private ToolStripButton toolStripButtonDown;
        private OlapBrowserComboBox olapBrowser;
        private ContextMenuStrip listContextMenu;
        private ToolStripMenuItem contextListDesigner;
        private ToolStripMenuItem contextCopyToLocal;
        private ToolStripMenuItem contextDisconnectPickList;
        #endregion


        /// <summary>
        /// Wires the tab to the parent dialog and fills every control from data.OlapBlock; parent
        /// must provide a live Connection, because lists are resolved through its OLAP subsystem.
        /// </summary>
        public HyperblockGeneralTabControl(EltaNor.ObjectModel.bridaLor.IReportObject reportObject, DrawHyperblockObject data, ObjectPropertiesDialog parent)
        {
            // InitializeListView sets images and columns on controls that exist only after
            // InitializeComponent, and it reads the list view's designer width.
            InitializeComponent();
            InitializeListView();

            _reportObject = reportObject;
            this.data = data;
            this.parent = parent;
            this.olapBlock = data.OlapBlock;

            // A negative padding draws the icon overlapping the browser's right side, not beyond
            // it.
            errorSelectedList = new ErrorProvider(this);
            errorSelectedList.SetIconAlignment(olapBrowser, ErrorIconAlignment.MiddleRight);
            errorSelectedList.SetIconPadding(olapBrowser, -37);

            //Zwischenstatus erfragen
            parent.GetData += new GetDataDelegate(parent_GetData);

            // Stays null if the stored ListType is neither Local nor Global, which later shows the
            // "no list" error.
            _selectedList = null;
            _localList = null;
            if (this.olapBlock.ListType == OlapBlockListType.Local)
            {
                Torvodex.Olap.ObjectModel.IOlapSubSystem olap = parent.Connection.OlapSubSystem;


                // A local list has no server ID, so it is rebuilt from the XML stored in the block
                // and bound to the report object's context.
                _localList = olap.Lists.CreateLocalList("", olapBlock.listSerialization.XmlStrList, _reportObject.ContextObject);


                // Each rebuilt local list gets a new unique name from the report object.
                _localList.UniqueName = _reportObject.CreateLocalListName();
                _selectedList = _localList;
            }
            else if (this.olapBlock.ListType == OlapBlockListType.Global)
            {
                // A global list is looked up by the numeric ID held in the block's context ID.
                IOlapSubSystem olap = parent.Connection.OlapSubSystem;
                _selectedList = olap.Lists[olapBlock.ListId.GetContexID().ID];
            }

            textBoxName.Text = olapBlock.Name;

            olapBrowser.ApplicationConnection = parent.Connection;
            // Every kind of list and folder is shown, but SelectionStructureMode below restricts
            // what can be picked.
            olapBrowser.Document.StructureMode = OlapStructureMode.DWFolder | OlapStructureMode.Folder | OlapStructureMode.TreeViewFolder | OlapStructureMode.RelationalList | OlapStructureMode.GlobalList | OlapStructureMode.LocalList | OlapStructureMode.GlobalListFolder | OlapStructureMode.LocalListFolder | OlapStructureMode.DatalinkList | OlapStructureMode.DrillThroughList | OlapStructureMode.RelationalDrillThroughList | OlapStructureMode.DatalinkDrillThroughList | OlapStructureMode.IncludeNonSelectable | OlapStructureMode.TreeView | OlapStructureMode.GlobalTreeView | OlapStructureMode.LocalTreeView;

            // Local lists are not selectable here; the block's local list is reached only through
            // the extra "local list" item.
            olapBrowser.Document.SelectionStructureMode = OlapStructureMode.RelationalList | OlapStructureMode.GlobalList | OlapStructureMode.GlobalListFolder | OlapStructureMode.DatalinkList | OlapStructureMode.DrillThroughList | OlapStructureMode.RelationalDrillThroughList | OlapStructureMode.DatalinkDrillThroughList | OlapStructureMode.GlobalTreeView;

            // The extra item is made available but shown only when the block already uses a local
            // list, or after a copy to local.
            olapBrowser.Document.ExtraItems = OlapBrowserExtraItems.LocalList;
            if (this.olapBlock.ListType == OlapBlockListType.Local)
                olapBrowser.Document.ShowExtraItems = true;

            olapBrowser.Reload();

            // Presets 1 to 30; typing and the arrow keys allow values beyond this range.
            for (int i = 1; i <= 30; i++)
                comboBoxDrillDownLevel.Items.Add(i.ToString());

            comboBoxDrillDownLevel.Text = this.olapBlock.DrillDownLevel.ToString();

            // The chained assignment ties the level combo's enabled state to the drill-down check
            // box from the start, as its CheckedChanged handler does later.
            checkBoxBeginExpandAtLevel.Checked = comboBoxDrillDownLevel.Enabled = this.olapBlock.DrillDown;
            checkBoxIndentText.Checked = this.olapBlock.IndentButtons;

            if (this.olapBlock.ListType == OlapBlockListType.Local)
                olapBrowser.SelectLocalListItem();
            else if (_selectedList != null && (_selectedList.Type & OlapListType.Global) == OlapListType.Global)
            {
                // A global list the user can't access stays as _selectedList but isn't selected in
                // the browser.
                IGlobalList g = _selectedList as IGlobalList;
                if (g.IsAccessible)
                    olapBrowser.SelectItem(_selectedList);
            }


            // Runs before the output rows exist, so it only refreshes the display formats for the
            // chosen list; the rows added below then get those format strings as combo items.
            UpdateDisplayFormats();
            UpdateSelectedListToolbar();

            // Hooked only after the stored list has been selected above, so that initial selection
            // does not run the handler and rewrite ListType and ListId.
            this.olapBrowser.SelectionChanged += new EventHandler(OnEventOlapBrowserSelectionChanged);


            // Hypeblock Ausliefen
            foreach (var cell in this.olapBlock.OutputCells)
                AddNewHypOutput(cell);

            // With no active selection yet, only the New button can end up enabled.
            UpdateEnabledLVToolButtons();
            UpdateHypOutputLVErrorProviders();
        }

        #region CONTROLS
        /// <summary>
        /// Besides the images, this sets up the four data columns and their matching view columns;
        /// AllowSubControls lets the icon column hold a PictureBox and the edit column a button.
        /// </summary>
        private void InitializeListView()
        {
            toolListDesigner.Image = ImageManager.Singleton.GetImage(Images.LIST_DESIGNER_20x20);
            toolCopyToLocal.Image = ImageManager.Singleton.GetImage(Images.ICON_LOCALCOPY);
            toolDisconnectPickList.Image = ImageManager.Singleton.GetImage(Images.LIST_DISCONNECTPICKLIST);

            this.contextListDesigner.Image = ImageManager.Singleton.GetImage(Images.LIST_DESIGNER_20x20);
            this.contextCopyToLocal.Image = ImageManager.Singleton.GetImage(Images.ICON_LOCALCOPY);
            this.contextDisconnectPickList.Image = ImageManager.Singleton.GetImage(Images.LIST_DISCONNECTPICKLIST);


            toolStripButtonNew.Image = ImageManager.Singleton.GetImage(Images.ICON_NEWITEM);
            toolStripButtonDelete.Image = ImageManager.Singleton.GetImage(Images.ICON_DEL);
            toolStripButtonEdit.Image = ImageManager.Singleton.GetImage(Images.ICON_EDITITEM);
            toolStripButtonUp.Image = ImageManager.Singleton.GetImage(Images.ICON_UPWARDS);
            toolStripButtonDown.Image = ImageManager.Singleton.GetImage(Images.ICON_DOWNWARDS);

            listDocTreeHypOutputs.AddDataColumn(columnIcon);
            listDocTreeHypOutputs.AddDataColumn(columnValue);
            listDocTreeHypOutputs.AddDataColumn(columnPosition);
            listDocTreeHypOutputs.AddDataColumn(columnEditButton);
            listDocTreeHypOutputs.AllowSubControls = true;
            listDocTreeHypOutputs.AllowColumnEdit = true;
            listDocTreeHypOutputs.NodeEditMode = EditMode.NodeEdit;
            listViewHypOutputs.UsedDocument = listDocTreeHypOutputs;


            // The value column fills the rest of the view width, less 7 pixels of margin; for a
            // 400-pixel view that is 400-16-55-20-7 = 302. None of the columns can be resized.
            int valueColumnWidth = listViewHypOutputs.Width - columnIconWidth - columnPositionWidth - columnEditbuttonWidth - 7;
            this.listViewHypOutputs.Columns.GetColumn(0).Visible = false;
            this.listViewHypOutputs.Columns.AddColumn(columnIcon, "", columnIconWidth).IsSizable = false;
            this.listViewHypOutputs.Columns.AddColumn(columnValue, Strings.HYPOUTPUTS_VALUE, valueColumnWidth).IsSizable = false;
            this.listViewHypOutputs.Columns.AddColumn(columnPosition, Strings.HYPOUTPUTS_POSITION, columnPositionWidth).IsSizable = false;
            this.listViewHypOutputs.Columns.AddColumn(columnEditButton, "", columnEditbuttonWidth).IsSizable = false;
            this.listViewHypOutputs.Columns.GetColumn(columnEditButton).ItemAlignment = HorizontalAlignment.Center;
        }

        // Setzt Zustand der Toolbar für globale und lokale Listen, incl. des "aus Liste abkoppeln" Button
        private void UpdateSelectedListToolbar()
        {
            // Copy to local is offered only for global lists; the list designer only for client
            // local, relational and data-link lists.
            bool enableCopy = false;
            bool enableEdit = false;

            if (_selectedList != null)
            {
                //globale Liste
                if ((_selectedList.Type & OlapListType.Global) == OlapListType.Global)
                    enableCopy = true;

                //lokale Liste
                if ((_selectedList.Type & OlapListType.Local) == OlapListType.Local)
                {
                    // A local list that isn't a client list gets no designer, and because the
                    // branches below are else-ifs its relational or data-link bits are never
                    // checked.
                    if ((_selectedList.Type & OlapListType.Client) == OlapListType.Client)
                    {
                        enableEdit = true;
                    }
                }
                else if ((_selectedList.Type & OlapListType.Relational) == OlapListType.Relational)
                {
                    enableEdit = true;
                }
                else if ((_selectedList.Type & OlapListType.DataLink) == OlapListType.DataLink)
                {
                    enableEdit = true;
                }
            }

            toolCopyToLocal.Enabled = enableCopy;
            toolListDesigner.Enabled = enableEdit;
            // Follows the block's PickList flag alone, whatever list is selected.
            toolDisconnectPickList.Enabled = data.PickList;
        }

        /// <summary>
        /// Recomputes the display formats for the current list, which may be null, then gives every
        /// combo row the new choices and redraws it from its cell.
        /// </summary>
        private void UpdateDisplayFormats()
        {
            data.DisplayFormats.Update(_selectedList);

            // -- Hypeblock Ausliefen
            System.Collections.ArrayList cmnOutTypes = new ArrayList();
            foreach (string str in data.DisplayFormats.StringList)
                cmnOutTypes.Add(str);

            ITreeNodeExt2 rootNode = this.listDocTreeHypOutputs.RootNode as ITreeNodeExt2;
            for (ITreeNodeExt2 node = rootNode.GetChild(1) as ITreeNodeExt2; node != null; node = node.GetNextNode(true, true) as ITreeNodeExt2)
            {
                // Splitter rows have an edit box in the value column and are skipped.
                if (node.GetColumnType(columnValue) == ColumnType.ComboBox)
                {
                    node.SetComboItems(columnValue, cmnOutTypes);
                    // node.Index doubles as the index into OutputCells, which is why rows and
                    // cells must never be reordered separately.
                    UpdateHypOutputLVRow(node, olapBlock.OutputCells[node.Index]);
                }

            }

        }

        /// <summary>
        /// Marks every row's problems and the missing-list state, and returns true only for
        /// blocking errors: an occupied cell position or no selected list.
        /// </summary>
        bool UpdateHypOutputLVErrorProviders()
        {
            bool error = false;

            ITreeNodeExt2 rootNode = this.listDocTreeHypOutputs.RootNode as ITreeNodeExt2;
            for (ITreeNodeExt2 node = rootNode.GetChild(1) as ITreeNodeExt2; node != null; node = node.GetNextNode(false, true) as ITreeNodeExt2)
            {
                if (olapBlock.OutputCells[node.Index].type != EOutputCellType.SPLITTERLINE)
                {
                    // A custom attribute is matched by the caption shown in the value column; if
                    // no display format carries that caption, an info marker with a red sticker
                    // appears but the error flag stays false.
                    if (olapBlock.OutputCells[node.Index].outputValue == EOutputCellValue.CUSTOMATTRIB_N || olapBlock.OutputCells[node.Index].outputValue == EOutputCellValue.CUSTOMATTRIB_T)
                    {
                        int custAttrDFIdx = data.DisplayFormats.FindCustomAttribDFIndex(node.GetColumnText(columnValue));
                        if (custAttrDFIdx < 0)
                        {
                            Icon ico = ImageManager.Singleton.GetImageAsIcon(Images.ICON_STICKERRED);
                            node.AddInfo(columnValue, Strings.HYPERBLOCK_ERRORCUSTOMATTRIB, ico);
                        }
                        else
                        {
                            node.RemoveError(columnValue);
                        }
                    }

                    // The true argument is passed to the block's free-position check; a failing
                    // position blocks saving.
                    if (!olapBlock.IsValidFreeCellPosition(olapBlock.OutputCells[node.Index].cellPos, true))
                    {
                        node.AddError(columnPosition, Strings.HYPERBLOCK_ERRORPOSITIONOCCUPIED);
                        error = true;
                    }
                    else
                    {
                        node.RemoveError(columnPosition);
                    }
                }
                else
                {
                    // The splitter row is hidden once the rows outnumber the block's CellCount,
                    // the same test that disables the New button.
                    node.Visible = this.listDocTreeHypOutputs.Count > this.data.OlapBlock.CellCount ? false : true;
                }


            }

            // Having no list is a blocking error, shown by the provider next to the browser.
            if (_selectedList == null)
            {
                errorSelectedList.SetError(olapBrowser, Strings.HYPERBLOCK_ERRORNOLISTSELECTED);
                error = true;
            }
            else
            {
                errorSelectedList.Clear();
            }

            return error;
        }

        /// <summary>
        /// Writes one cell into its row: the value column only on combo rows, the position column
        /// always.
        /// </summary>
        void UpdateHypOutputLVRow(ITreeNodeExt2 node, OutputCellData cell)
        {
            // Wert 
            if (node.GetColumnType(columnValue) == ColumnType.ComboBox)
            {
                // Custom text shows the user's own text, custom attributes show the caption data
                // builds for the list, and every other value is chosen by index.
                if (cell.outputValue == EOutputCellValue.CUSTOMTEXT)
                {
                    node.SetColumnText(columnValue, cell.userDefinedValue);
                }
                else if (cell.outputValue == EOutputCellValue.CUSTOMATTRIB_T ||
                         cell.outputValue == EOutputCellValue.CUSTOMATTRIB_N ||
                         cell.outputValue == EOutputCellValue.CUSTOMATTRIB_D)
                {
                    node.SetColumnText(columnValue, data.GetCaption(cell, _selectedList));
                }
                else
                {
                    // The combo index is the enum's integer value, so the order of
                    // DisplayFormats.StringList must match EOutputCellValue.
                    node.SetComboSelection(columnValue, (int)cell.outputValue);
                }
            }

            // Position
            if (cell.type == EOutputCellType.SPLITTERLINE)
            {
                // A splitter has no cell position and shows a placeholder.
                node.SetColumnText(columnPosition, "__");
            }
            else
            {
                // The cell position is rendered according to the block's A1 reference mode.
                node.SetColumnText(columnPosition, cell.cellPos.ToCellString(data.A1RefMode));
            }
        }

        /// <summary>
        /// Adds a row for an existing cell, or for a null argument creates a default standard cell
        /// at a free position first; if no free position is found nothing is added.
        /// </summary>
        void AddNewHypOutput(OutputCellData cell)
        {
            if (cell == null)
            {
                cell = new OutputCellData();
                if (!olapBlock.FindNewCellPosition(ref cell.cellPos))
                    return;

                // The cell is appended to OutputCells before its row is created, so the new row's
                // Index lines up with the cell's index.
                olapBlock.OutputCells.Add(cell);
                cell.type = EOutputCellType.STANDARD;
                cell.outputValue = EOutputCellValue.AVAILABLE;
                cell.userDefinedValue = null;
                cell.customAttribValue = null;
                cell.strFillingStyle = "Standard";
                cell.fWriteBack = false;
                cell.fFitColumns = false;
                cell.fSameColWidth = false;
                cell.fUseColMin = false;
                // Defaults: minimum column width 500 and percentage 100, both turned off by their
                // flags.
                cell.lColMin = 500L;
                cell.fUseColPercentage = false;
                cell.lColPercentage = 100L;
            }
            ITreeNodeExt2 node = AddNewHypOutputLVRow(cell.type);
            UpdateHypOutputLVRow(node, cell);

            // A splitter is kept after the cells added below it: with [A, B, Splitter] a new C
            // sits at index 3, Reverse(2, 2) gives [A, B, C, Splitter], and the row moves to index
            // 2. This also runs while the constructor loads cells, so a splitter with loaded cells
            // behind it moves down past them.
            if (node.Index > 0 && olapBlock.OutputCells[node.Index - 1].type == EOutputCellType.SPLITTERLINE)
            {
                this.olapBlock.OutputCells.Reverse(node.Index - 1, 2);
                node.Index = node.Index - 1;
            }
        }

        /// <summary>
        /// Creates the tree row for a cell type and returns it, or null if the tree refused the
        /// child; callers use the result without checking for null.
        /// </summary>
        ITreeNodeExt2 AddNewHypOutputLVRow(EOutputCellType cellType)
        {
            ITreeNodeExt2 rootNode = this.listDocTreeHypOutputs.RootNode as ITreeNodeExt2;
            // Column types per column: image, value (an edit box for a splitter, a combo box
            // otherwise), position edit box, and an edit box with a button that opens the output
            // properties.
            ITreeNodeExt2 node = rootNode.AddChild("mynode", new string[] { "", "", "", "" }, new ColumnType[] { ColumnType.Image, cellType == EOutputCellType.SPLITTERLINE ? ColumnType.EditBox : ColumnType.ComboBox, ColumnType.EditBox, ColumnType.EditBoxWithButton });
            if (node == null) return null;

            PictureBox outpIco = new PictureBox();
            outpIco = new PictureBox();
            // Only empty and splitter cells get an icon; other types keep a blank PictureBox.
            switch (cellType)
            {
                case EOutputCellType.EMPTY: outpIco.Image = ImageManager.Singleton.GetImage(Images.ICON_LEVELITEMS); break;
                case EOutputCellType.SPLITTERLINE: outpIco.Image = ImageManager.Singleton.GetImage(Images.ICON_STICKERGREY); break;
            }
            node.SetCustomSubControl(columnIcon, outpIco, true);

            if (cellType == EOutputCellType.SPLITTERLINE)
            {
                node.SetColumnText(columnValue, Strings.HYPOUTPUTS_ValueCells);
            }
            else
            {
                System.Collections.ArrayList cmnOutTypes = new ArrayList();
                foreach (string str in data.DisplayFormats.StringList)
                    cmnOutTypes.Add(str);

                node.SetComboItems(columnValue, cmnOutTypes);
            }

            node.SetColumnText(columnEditButton, "...");

            // The row count just grew, which may disable New.
            UpdateEnabledLVToolButtons();
            return node;
        }

        /// <summary>
        /// New stays enabled while the row count does not exceed the block's CellCount; with
        /// CellCount 4 it turns off once a fifth row exists.
        /// </summary>
        void UpdateEnabledLVToolButtons()
        {
            ITreeNodeExt2 curNode = listDocTreeHypOutputs.GetSelection().ActiveNode as ITreeNodeExt2;
            this.toolStripButtonNew.Enabled = listDocTreeHypOutputs.Count > this.data.OlapBlock.CellCount ? false : true;

            if (curNode != null)
            {
                ITreeNodeExt2 rootNode = this.listDocTreeHypOutputs.RootNode as ITreeNodeExt2;
                this.toolStripButtonEdit.Enabled = this.toolStripButtonDelete.Enabled = this.toolStripButtonDown.Enabled = this.toolStripButtonUp.Enabled = true;
                // With n rows the last row (index n-1) can't move either way and the row at n-2
                // can't move down, so nothing is swapped into the final position; with n = 3, row
                // 2 is fixed and row 1 can only go up.
                if (curNode.Index == 0) this.toolStripButtonUp.Enabled = false;
                if (curNode.Index >= rootNode.ChildCount - 2) this.toolStripButtonDown.Enabled = false;
                if (curNode.Index == rootNode.ChildCount - 1) this.toolStripButtonUp.Enabled = false;
                // Empty and splitter cells can't be deleted, matching the guard in the delete
                // handler.
                if (olapBlock.OutputCells[curNode.Index].type == EvroLix.ObjectModel.DrawObjects.EOutputCellType.EMPTY || olapBlock.OutputCells[curNode.Index].type == EvroLix.ObjectModel.DrawObjects.EOutputCellType.SPLITTERLINE) toolStripButtonDelete.Enabled = false;
            }
            else
            {
                this.toolStripButtonEdit.Enabled = this.toolStripButtonDelete.Enabled = this.toolStripButtonDown.Enabled = this.toolStripButtonUp.Enabled = false;
            }
        }

        private void checkBoxBeginExpandAtLevel_CheckedChanged(object sender, EventArgs e)
        {
            // Writes straight into the block and enables the level combo only while drill-down is
            // on.
            olapBlock.DrillDown = checkBoxBeginExpandAtLevel.Checked;
            comboBoxDrillDownLevel.Enabled = checkBoxBeginExpandAtLevel.Checked;
        }

        /// <summary>
        /// Up lowers the level to no less than 1 and Down raises it to no more than 9999, writing
        /// straight into the block; from 3, Up gives 2.
        /// </summary>
        private void comboBoxDrillDownLevel_KeyDown(object sender, KeyEventArgs e)
        {
            comboDrillDownNonNumberEntered = false;
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                if (e.KeyCode == Keys.Up && olapBlock.DrillDownLevel > 1)
                    olapBlock.DrillDownLevel--;
                if (e.KeyCode == Keys.Down && olapBlock.DrillDownLevel < 9999)
                    olapBlock.DrillDownLevel++;
                comboBoxDrillDownLevel.Text = olapBlock.DrillDownLevel.ToString();
                comboBoxDrillDownLevel.SelectAll();

                // Suppressing the key keeps the combo from also moving its own selection.
                e.SuppressKeyPress = true;
            }
            else if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) && (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9) && (e.KeyCode != Keys.Back))
                comboDrillDownNonNumberEntered = true;
        }

        /// <summary>
        /// Runs after KeyDown for the same key; marking it handled keeps the character out of the
        /// text box, while digits, number-pad digits and Backspace go through.
        /// </summary>
        private void comboBoxDrillDownLevel_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (comboDrillDownNonNumberEntered)
                e.Handled = true;
        }

        /// <summary>
        /// Parses the text as a 16-bit integer and raises anything below 1 to 1, so "0" becomes 1.
        /// Text that doesn't parse or exceeds the Int16 range throws; the exception is caught and
        /// the previous level is kept. Either way the text is rewritten from the stored value.
        /// </summary>
        private void comboBoxDrillDownLevel_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                olapBlock.DrillDownLevel = Convert.ToInt16(comboBoxDrillDownLevel.Text);
                if (olapBlock.DrillDownLevel < 1)
                    olapBlock.DrillDownLevel = 1;
            }
            catch { }
            comboBoxDrillDownLevel.Text = olapBlock.DrillDownLevel.ToString();
        }

        private void checkBoxIndentText_CheckedChanged(object sender, EventArgs e)
        {
            olapBlock.IndentButtons = checkBoxIndentText.Checked;
        }

        #region TOOLBAR LISTS
        /// <summary>
        /// The extra local-list item switches the block to its local list and clears the global ID;
        /// any other choice stores the list as a global list ID.
        /// </summary>
        private void OnEventOlapBrowserSelectionChanged(object sender, EventArgs e)
        {
            if (olapBrowser.IsLocalListItemSelected)
            {
                _selectedList = _localList;
                this.olapBlock.ListType = OlapBlockListType.Local;
                this.olapBlock.ListId = null;
            }
            else
            {
                // If the browser has no active list, _selectedList becomes null while the block's
                // ListType and ListId keep their old values.
                _selectedList = olapBrowser.ActiveList;
                if (_selectedList != null)
                {
                    olapBlock.ListType = OlapBlockListType.Global;
                    ContextObjectID id = new ContextObjectID(ContextObjectType.List, _selectedList.ID);
                    this.olapBlock.ListId = new SObjectContextId(id);
                }
            }

            // The formats are refreshed before validation because the custom-attribute check looks
            // captions up in them.
            UpdateDisplayFormats();
            UpdateHypOutputLVErrorProviders();
            UpdateSelectedListToolbar();
        }

        /// <summary>
        /// Opens the designer matching the list type, then saves the list on OK or reloads it on
        /// any other result to drop unsaved edits.
        /// </summary>
        private void toolListDesigner_Click(object sender, EventArgs e)
        {
            if (_selectedList == null)
                return;

            bool listFound = false;
            DialogResult result = DialogResult.None;

            // Both the Local and the Client bits are needed for the client designer.
            if ((_selectedList.Type & (OlapListType.Local | OlapListType.Client)) == (OlapListType.Local | OlapListType.Client))
            {
                //set context

                listFound = true;
                using (ClientListDesignerForm dlg = new ClientListDesignerForm(parent.Connection, parent.Connection.Parent, data.ListManager))
                {
                    dlg.SetLocalContext(this._reportObject.ContextObject, data.RecalcObj);
                    dlg.List = _selectedList;
                    dlg.Reload();
                    result = dlg.ShowDialog(parent);
                }
            }
            else if ((_selectedList.Type & OlapListType.Relational) == OlapListType.Relational)
            {
                IRelationalList curList = _selectedList as IRelationalList;

                // A list flagged relational that doesn't implement IRelationalList is left alone.
                if (curList == null) return;

                listFound = true;
                using (RelationalListDesignerForm dlg = new RelationalListDesignerForm(parent.Connection, parent.Connection.Parent))
                {
                    dlg.Initialize(data.ListManager);
                    dlg.ReportObjectContext = _reportObject.ContextObject;
                    dlg.List = curList;
                    dlg.Reload();
                    result = dlg.ShowDialog(parent);
                }
            }
            else if ((_selectedList.Type & OlapListType.DataLink) == OlapListType.DataLink)
            {
                // The factory may return null, in which case no dialog is shown and listFound
                // stays false.
                using (DatalinkListDesignerForm dlg = DatalinkListDesignerForm.CreateDatalinkListDesignerForm(parent.Connection, this._selectedList as IDataLinkList))
                {
                    if (dlg != null)
                    {
                        listFound = true;
                        using (dlg)
                            result = dlg.ShowDialog(parent);
                    }
                }
            }

            // With no designer shown, neither Update nor Refresh is called.
            if (listFound)
            {
                if (result == DialogResult.OK)
                {
                    //save to db
                    _selectedList.Update();

                    // Client lists live in the block's serialization, so that copy is rewritten as
                    // well.
                    if ((_selectedList.Type & OlapListType.Client) == OlapListType.Client)
                        data.UpdateListSerialization(_selectedList);

                    UpdateDisplayFormats();
                    UpdateHypOutputLVErrorProviders();
                }
                else
                {
                    // changes discard
                    _selectedList.Refresh();
                }
            }
        }

        /// <summary>
        /// Serializes the selected list into the block, builds a new local list from that XML with
        /// a fresh unique name, and selects it through the browser's extra item.
        /// </summary>
        private void toolCopyToLocal_Click(object sender, EventArgs e)
        {
            if (_selectedList != null)
            {
                // The old local list is dropped before the new one is built.
                _localList = null;
                data.UpdateListSerialization(_selectedList);
                IOlapSubSystem olap = parent.Connection.OlapSubSystem;

                _localList = olap.Lists.CreateLocalList("", olapBlock.listSerialization.XmlStrList, _reportObject.ContextObject);

                _localList.UniqueName = _reportObject.CreateLocalListName();
                _selectedList = _localList;
                // The extra item has to be shown before SelectLocalListItem can select it.
                olapBrowser.Document.ShowExtraItems = true;
                olapBrowser.SelectLocalListItem();

                UpdateDisplayFormats();
                UpdateHypOutputLVErrorProviders();
            }

            // Runs even with no list selected, so the buttons always match the current state.
            UpdateSelectedListToolbar();
        }


        /// <summary>
        /// Clears the block's pick-list flag; since the toolbar reads that flag, the button stays
        /// disabled for as long as the tab is open.
        /// </summary>
        private void toolDisconnectPickList_Click(object sender, EventArgs e)
        {
            data.PickList = false;
            toolDisconnectPickList.Enabled = false;
        }
        #endregion

        #region TOOLBAR OUTPUTS
        /// <summary>
        /// Edits the selected cell in the output properties dialog; the cell is serialized first so
        /// Cancel can swap in a deserialized copy, undoing changes the dialog made to curCell in
        /// place.
        /// </summary>
        private void listViewHypOutputs_DoubleClick(object sender, EventArgs e)
        {
            ITreeNodeExt2 curNode = listDocTreeHypOutputs.GetSelection().ActiveNode as ITreeNodeExt2;
            if (curNode == null) return;

            OutputCellData curCell = olapBlock.OutputCells[curNode.Index];
            string undoStr = curCell.Serialize();

            using (HyperblockOutputProperties outputFormatDialog = new HyperblockOutputProperties(parent.Connection, parent.EngineID, data, curCell, _selectedList))
            {

                if (outputFormatDialog.ShowDialog(parent) == DialogResult.OK)
                {
                    UpdateHypOutputLVRow(curNode, curCell);
                }
                else
                {
                    // The list entry is replaced by a new object and the row is not redrawn, as
                    // the restored values match what the row already shows.
                    this.olapBlock.OutputCells[curNode.Index] = OutputCellData.Deserialize(undoStr);
                }
            }

            // Validation runs after either outcome, because a changed position may now collide
            // with another cell.
            UpdateHypOutputLVErrorProviders();
        }

        private void toolStripButtonNew_Click(object sender, EventArgs e)
        {
            // A null cell asks AddNewHypOutput for a new default cell.
            AddNewHypOutput(null);
            UpdateHypOutputLVErrorProviders();
        }

        private void toolStripButtonEdit_Click(object sender, EventArgs e)
        {
            listViewHypOutputs_DoubleClick(sender, e);
        }

        /// <summary>
        /// Removes the selected cell and its row together, then moves the selection to the next
        /// row, or the previous one if none follows, keeping the selected column.
        /// </summary>
        private void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
            ITreeNodeExt2 curNode = listDocTreeHypOutputs.GetSelection().ActiveNode as ITreeNodeExt2;
            if (curNode != null)
            {
                if (olapBlock.OutputCells[curNode.Index].type == EOutputCellType.EMPTY || olapBlock.OutputCells[curNode.Index].type == EOutputCellType.SPLITTERLINE) return;
                // The neighbour is found before removal, while curNode is still in the tree.
                ITreeNodeExt2 selRowNode = curNode.GetNextNode(true, true) as ITreeNodeExt2; if (selRowNode == null) selRowNode = curNode.GetPreviousNode(true, true) as ITreeNodeExt2;
                int selColumn = curNode.SelectedColumns.Count > 0 ? curNode.SelectedColumns[0] : columnValue;

                // OutputCells and the tree are cut at the same index to keep them aligned.
                olapBlock.OutputCells.RemoveAt(curNode.Index);
                listDocTreeHypOutputs.RootNode.RemoveChild(curNode.Index, true, false);
                if (selRowNode != null) listDocTreeHypOutputs.SelectNode(selRowNode.ID, true, selColumn);
                UpdateEnabledLVToolButtons();
                UpdateHypOutputLVErrorProviders();
            }
        }

        /// <summary>
        /// Swaps the selected cell with the one above, both in OutputCells and in the tree; a
        /// splitter row never moves.
        /// </summary>
        private void toolStripButtonUp_Click(object sender, EventArgs e)
        {
            ITreeNodeExt2 curNode = listDocTreeHypOutputs.GetSelection().ActiveNode as ITreeNodeExt2;
            if (curNode != null)
            {
                if (curNode.Index > 0)
                {
                    if (olapBlock.OutputCells[curNode.Index].type == EOutputCellType.SPLITTERLINE) return;
                    // Reverse(i-1, 2) swaps two neighbours: with [A, B, C] and B selected it gives
                    // [B, A, C], and the row moves to index 0.
                    this.olapBlock.OutputCells.Reverse(curNode.Index - 1, 2);
                    curNode.Index = curNode.Index - 1;
                }
                listDocTreeHypOutputs.EnsureSelectionVisible();
                UpdateEnabledLVToolButtons();
            }
        }

        /// <summary>
        /// Mirror of the Up handler: Reverse(i, 2) swaps the selected cell with the next one.
        /// </summary>
        private void toolStripButtonDown_Click(object sender, EventArgs e)
        {
            ITreeNodeExt2 curNode = listDocTreeHypOutputs.GetSelection().ActiveNode as ITreeNodeExt2;
            if (curNode != null)
            {
                if (curNode.Index < this.listDocTreeHypOutputs.RootNode.ChildCount - 1)
                {
                    if (olapBlock.OutputCells[curNode.Index].type == EOutputCellType.SPLITTERLINE) return;
                    this.olapBlock.OutputCells.Reverse(curNode.Index, 2);
                    curNode.Index = curNode.Index + 1;
                }
                listDocTreeHypOutputs.EnsureSelectionVisible();
                UpdateEnabledLVToolButtons();
            }
        }

        private void listViewHypOutputs_SelectionChanging(object sender, QuaneRaControls.ListControlCancelEventArgs e)
        {
            QuaneRaControls.ITreeNodeExt2 node = e.Node as QuaneRaControls.ITreeNodeExt2;
        }

        /// <summary>
        /// A click in the icon column is moved to the value column of the same row, then the
        /// toolbar is updated for the new row.
        /// </summary>
        private void listViewHypOutputs_SelectionChanged(object sender, QuaneRaControls.ListControlEventArgs e)
        {
            ITreeNodeExt2 node = e.Node as ITreeNodeExt2;  //Check if it is a TreeNode 
            if (node == null) return;
            int columnSelected = node.SelectedColumns.Count > 0 ? node.SelectedColumns[0] : columnValue;
            if (columnSelected == columnIcon) { columnSelected = columnValue; this.listDocTreeHypOutputs.SelectNode(node.ID, true, columnSelected); }

            this.UpdateEnabledLVToolButtons();

        }

        private void listViewHypOutputs_ButtonSubControlClick(object sender, QuaneRaControls.ListControlTreeEventArgs e)
        {
            listViewHypOutputs_DoubleClick(sender, e);
        }

        /// <summary>
        /// Applies a new value chosen in a row's combo to its cell; edits of other columns and of
        /// splitter rows are ignored.
        /// </summary>
        private void listViewHypOutputs_NodeEdited(object sender, QuaneRaControls.ListControlTreeEventArgs e)
        {
            ITreeNodeExt2 curNode = e.Node as ITreeNodeExt2;
            if (e.CurrentColumnID == columnValue && curNode.GetColumnType(columnValue) == ColumnType.ComboBox)
            {
                OutputCellData cell = olapBlock.OutputCells[curNode.Index];
                // The combo index is mapped to an output value through the display formats.
                EOutputCellValue newOutputVal = this.data.DisplayFormats.GetOutputCellValue(curNode.GetComboSelection(columnValue));

                if (newOutputVal == EOutputCellValue.CUSTOMATTRIB_D || newOutputVal == EOutputCellValue.CUSTOMTEXT)
                {
                    string errorString = "";
                    // For custom text and custom date attributes the user is asked for a value. If
                    // that returns false the row is redrawn from the unchanged cell and the choice
                    // is dropped; if true the text returned through the out parameter is written
                    // into the cell's column.
                    if (!this.data.DisplayFormats.GetUserDefinedValue(parent.EngineID, data.ContextObject, ref cell.userDefinedValue, out errorString, parent, newOutputVal == EOutputCellValue.CUSTOMTEXT))
                    {
                        UpdateHypOutputLVRow(curNode, cell);
                        return;
                    }
                    else
                        curNode.SetColumnText(columnValue, errorString);
                }
                else if (newOutputVal == EOutputCellValue.CUSTOMATTRIB_N || newOutputVal == EOutputCellValue.CUSTOMATTRIB_T)
                {
                    // Numeric and text custom attributes are taken from the combo index and need
                    // no prompt.
                    this.data.SetCustomAttrib(cell, curNode.GetComboSelection(columnValue));
                }
                cell.outputValue = newOutputVal;
                curNode.RemoveError(columnValue);
            }
        }

        /// <summary>
        /// Keyboard shortcuts: Delete removes, Insert adds, Space edits the selected cell.
        /// </summary>
        private void listViewHypOutputs_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                toolStripButtonDelete_Click(sender, e);
            }
            else if (e.KeyCode == Keys.Insert)
            {
                toolStripButtonNew_Click(sender, e);
            }
            else if (e.KeyCode == Keys.Space)
            {
                listViewHypOutputs_DoubleClick(sender, e);
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Runs when the parent dialog collects its tabs; an ErrorTab other than -1 means an
        /// earlier tab already failed, and this tab then leaves everything untouched.
        /// </summary>
        private void parent_GetData(object sender, GetDataEventArgs e)
        {
            if (e.ErrorTab != -1)
                return;

            // The name must be free in the engine; the current name is passed too, presumably so
            // keeping it isn't a clash.
            if (!parent.EngineContext.Callback.CheckObjectName(textBoxName.Text, olapBlock.Name))
            {
                parent.Connection.Parent.Messages.Error(Strings.APPEARANCETABCTRL_OBJECTNAMEINUSE);
                e.ErrorTab = 0;
            }

            // The name must also pass the unique-name rules with at most 50 characters; the
            // validator reports its own messages.
            if (!UniqueNameValidator.IsValid(parent.Connection.Parent.Messages, textBoxName.Text, 50, UniqueNameType.ReportObjectName))
            {
                e.ErrorTab = 0;
            }

            // On a bad name the focus returns to the name box; otherwise the name is committed to
            // the block.
            if (e.ErrorTab == 0)
            {
                textBoxName.Focus();
                textBoxName.SelectAll();
            }
            else
            {
                olapBlock.Name = textBoxName.Text;
            }

            // Output and list errors flag this tab even when the name was valid and has already
            // been written.
            if (UpdateHypOutputLVErrorProviders())
            {
                e.ErrorTab = 0;
            }
        }

        /// <summary>
        /// Mirrors the toolbar buttons' enabled state, so the context menu offers the same actions.
        /// </summary>
        private void listContextMenu_Opening(object sender, CancelEventArgs e)
        {
            this.contextListDesigner.Enabled = this.toolListDesigner.Enabled;
            this.contextCopyToLocal.Enabled = this.toolCopyToLocal.Enabled;
            this.contextDisconnectPickList.Enabled = this.toolDisconnectPickList.Enabled;
        }

        /// <summary>
        /// The context menu items run the same handlers as their toolbar buttons.
        /// </summary>
        private void contextListDesigner_Click(object sender, EventArgs e)
        {
            this.toolListDesigner_Click(sender, e);
        }

        private void contextCopyToLocal_Click(object sender, EventArgs e)
        {
            this.toolCopyToLocal_Click(sender, e);
        }

        private void contextDisconnectPickList_Click(object sender, EventArgs e)
        {
            this.toolDisconnectPickList_Click(sender, e);
        }

    }
}
