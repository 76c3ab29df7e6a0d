/*
 * Edits an ordered list of chart fill interiors shown as owner-drawn rows, each with a check box
 * and a rendered swatch, where the top row holds the last definition of the list. Setting
 * Interiors fills the rows in reverse order. Toolbar and menu handlers add, delete, copy, paste,
 * duplicate, reorder and cut out rows, and each change calls UpdatePreview, which raises
 * OrderPositionChanged with the checked interiors in reverse row order. Selection changes update
 * _selectedItem and raise SelectionChanged, and most handlers act on _selectedItem, so something
 * must be selected first. UpdateInteriors writes the row order and check states back into the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using EvroLix.Forms.Chart;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interiors;
using EvroLix.Forms.Chart.Renderers;
using EvroLix.Forms.Chart.Shapes;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Colors;
using EltaNor.Common;
using EltaNor.Common.ContractHelpers;

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
    public partial class LayersEditor : UserControl
    {
        #region Private Data Members
        /// <summary>
        /// Row height in pixels: the 33-pixel swatch drawn at Top + 1 and the 15-pixel check box
        /// drawn at Top + 10 both fit inside it (10 + 15 + 10 = 35).
        /// </summary>
        private const int RowHeight = 35;
        private const int CheckBoxSize = 15;
        
        /// <summary>
        /// Checkerboard drawn behind every swatch except automatic ones, so partly transparent
        /// fills show what lies beneath them. One brush is shared by all instances.
        /// </summary>
        private static readonly Brush Background = new HatchBrush(HatchStyle.LargeCheckerBoard, Color.Gray, Color.White);
        /// <summary>
        /// Clipboard format name used by copy, paste and the two menu-opening handlers that enable
        /// Paste.
        /// </summary>
        private static readonly string LAYER = "Layer"; 

        /// <summary>
        /// Holds no images. A list view takes its row height from its small image size, so a 1 x
        /// RowHeight image size makes each row 35 pixels tall.
        /// </summary>
        private readonly ImageList _heightControlImageList;
        /// <summary>
        /// Repaints the list four times a second whether or not anything changed.
        /// </summary>
        private readonly Timer _timer;
        private IInteriorFactory _interiorFactory;
        /// <summary>
        /// The list passed to Interiors is stored by reference, so adding, deleting and
        /// UpdateInteriors change the caller's list too.
        /// </summary>
        private List<IInteriorDefinition> _interiors;
        /// <summary>
        /// Row that copy, duplicate, move and cut-out act on. It is set by InitializeLayers or by
        /// the selection handler, and the handler sets it only while SelectionChanged has
        /// subscribers.
        /// </summary>
        private ListViewItem _selectedItem;
        private IApplicationContext _appContext;
        #endregion

        public LayersEditor()
        {
            InitializeComponent();

            _heightControlImageList = new ImageList();
            _heightControlImageList.ImageSize = new Size(1, RowHeight );
            _heightControlImageList.TransparentColor = Color.Transparent;
            this.lvLayers.SmallImageList = _heightControlImageList;

            // The 65-pixel first column holds the check box (x 5 to 20) and the swatch (x 25 to
            // 58). The second column's text is never drawn, because DrawItem calls DrawText only
            // outside Details view.
            lvLayers.Columns.Add("Show", 65, HorizontalAlignment.Left);
            lvLayers.Columns.Add("Layer", 85, HorizontalAlignment.Left);

            _timer = new Timer();
            _timer.Interval = 250;
            _timer.Enabled = true;
            _timer.Tick += Tick;
            lvLayers.DrawItem += lvLayers_DrawItem;

            _interiors = new List<IInteriorDefinition>();
        }

        /// <summary>
        /// Sets AppContext property
        /// </summary>
        public IApplicationContext AppContext
        {
            set { _appContext = value; }
        }
    
        private void Tick(Object sender, EventArgs e)
        {
            // Invalidate alone would only queue a repaint; Update makes the paint happen now.
            lvLayers.Invalidate();
            lvLayers.Update();
        }

        /// <summary>
        /// Updates the state of Tool Buttons
        /// </summary>
        /// <param name="selectedIndex">Index in the lvLayers</param>
        private void UpdateToolStripButtons(int selectedIndex)
        {
            // Enables all three buttons, then disables what the position forbids. A single row
            // gets none, and with no rows all stay enabled. For example, with 3 rows and index 2
            // selected, only Down is disabled.
            EnableToolStrip(true);

            if (lvLayers.Items.Count == 1)
            {
                EnableToolStrip(false);
            }

            if (lvLayers.Items.Count > 1)
            {
                if (selectedIndex == 0)
                {
                    tsbUp.Enabled = false;
                }
                if (selectedIndex == (lvLayers.Items.Count - 1))
                {
                    tsbDown.Enabled = false;
                }
            }
        }

        /// <summary>
        /// disables the tool strip buttons
        /// </summary>
        /// <param name="bEnable">true for enable, otherwise false</param>
        private void EnableToolStrip(bool bEnable)
        {
            tsbDelete.Enabled = bEnable;
            tsbUp.Enabled = bEnable;
            tsbDown.Enabled = bEnable;
        }

        private void tsbCutOut_Click(object sender, EventArgs e)
        {
            // The dialog edits a clone, so Cancel leaves the interior's cutting unchanged. It is
            // written back only on OK.
            EditCutOutForm f = new EditCutOutForm(_appContext);
            IInteriorDefinition _interior = _selectedItem.Tag as IInteriorDefinition;

            if (_interior != null)
            {
                f.Cutting = _interior.Cutting.Clone();

                if (f.ShowDialog() == DialogResult.OK)
                {
                    _interior.Cutting = f.Cutting;

                    UpdatePreview();
                }
            }
        }

        /// <summary>
        /// Gets or Sets Interios 
        /// </summary>
        public List<IInteriorDefinition> Interiors
        {
            get { return _interiors; }
            set
            {
                // A null value is ignored and the current list is kept.
                if (value != null)
                {
                    // Handlers are removed while rows are rebuilt, so the inserts and the initial
                    // selection do not fire selection or check events or a preview. Removing them
                    // first also keeps the later attach from subscribing each handler twice.
                    DetachEvents();
                    _interiors = value;

                    InitializeLayers(value);

                    AttachEvents();

                    UpdatePreview();
                }
            }
        }

        private void DetachEvents()
        {
            tsmiAutomatic.Click -= tsmiAutomatic_Click;
            tsmiSolidFill.Click -= tsmiSolidFill_Click;
            tsmiNoFill.Click -= tsmiNoFill_Click;
            tsmiGradient.Click -= tsmiGradient_Click;
            tsmiPattern.Click -= tsmiPattern_Click;
            tsmiImage.Click -= tsmiImage_Click;
            tsbDelete.Click -= tsbDelete_Click;
            tsmItemCopy.Click -= tsmItemCopy_Click;
            tsmItemPaste.Click -= tsmItemPaste_Click;
            tsmItemDuplicate.Click -= tsmItemDuplicate_Click;
            tsbUp.Click -= tsbUp_Click;
            tsbDown.Click -= tsbDown_Click;
            tsbCutOut.Click -= tsbCutOut_Click;
            lvLayers.ItemChecked -= lvLayers_ItemChecked;
            lvLayers.ItemSelectionChanged -= lvLayers_ItemSelectionChanged;
        }

        private void AttachEvents()
        {
            tsmiAutomatic.Click += tsmiAutomatic_Click;
            tsmiSolidFill.Click += tsmiSolidFill_Click;
            tsmiNoFill.Click += tsmiNoFill_Click;
            tsmiGradient.Click += tsmiGradient_Click;
            tsmiPattern.Click += tsmiPattern_Click;
            tsmiImage.Click += tsmiImage_Click;
            tsbDelete.Click += tsbDelete_Click;
            tsmItemCopy.Click += tsmItemCopy_Click;
            tsmItemPaste.Click += tsmItemPaste_Click;
            tsmItemDuplicate.Click += tsmItemDuplicate_Click;
            tsbUp.Click += tsbUp_Click;
            tsbDown.Click += tsbDown_Click;
            tsbCutOut.Click += tsbCutOut_Click;
            lvLayers.ItemChecked += lvLayers_ItemChecked;
            lvLayers.ItemSelectionChanged += lvLayers_ItemSelectionChanged;
        }

        public void UpdateInteriors()
        {
            // Rebuilds the list from the rows, inserting each at the front so the order flips
            // back. For example, rows [A, B, C] from the top give [C, B, A]. Unchecked rows are
            // kept, with Enabled set to false.
            _interiors.Clear();

            ListViewItem lvItem;

            foreach (ListViewItem lviItem in lvLayers.Items)
            {
                lvItem = lviItem;

                IInteriorDefinition inDef =
                    (IInteriorDefinition)lvItem.Tag;

                inDef.Enabled = lvItem.Checked;

                _interiors.Insert(0, inDef);
            }
        }

        private void InitializeLayers(List<IInteriorDefinition> interiors)
        {
            // Rows are inserted at index 0, so the last interior ends up as the top row.
            lvLayers.Items.Clear();

            foreach (IInteriorDefinition interior in interiors)
            {

                ListViewItem item = new ListViewItem();
                item.Tag = interior;
                // The check box takes the Enabled state, and the definition itself is then marked
                // enabled. From here on the check box holds that state, and UpdateInteriors copies
                // it back.
                item.Checked = interior.Enabled;
                interior.Enabled = true;
                lvLayers.Items.Insert(0, item);
            }

            if (lvLayers.Items.Count > 0)
            {
                lvLayers.Items[0].Selected = true;
                // Set directly, because the selection handler is detached while this runs.
                _selectedItem = lvLayers.Items[0];
            }
        }

        public IInteriorDefinition SelectedInterior
        {
            get 
            {
                // Returns null when no row is selected.
                if (lvLayers.SelectedItems.Count > 0)
                {
                    return ((IInteriorDefinition)lvLayers.SelectedItems[0].Tag);
                }
                
                return null;
            }
        }

        
        #region Menu Handlers

        /// <summary>
        /// Gets or Sets InteriorFactory 
        /// </summary>
        public IInteriorFactory Factory
        {
            get { return _interiorFactory; }
            set { _interiorFactory = value;}
        }
     
        private void AddListViewItem(IInteriorDefinition interior)
        {
            // The new interior goes at the end of the list and at the top of the rows, which keeps
            // the two in reverse order of each other.
            _interiors.Add(interior);

            ListViewItem lvItem = new ListViewItem();
            lvItem.Tag = interior;
            lvItem.Checked = interior.Enabled;
            lvLayers.Items.Insert(0, lvItem);
            
            // Selecting the new row raises the selection handler, which moves _selectedItem to it
            // when SelectionChanged has subscribers. The button update below then reads index 0.
            lvItem.Selected = true;

            UpdateToolStripButtons(_selectedItem.Index);
        }

        private void tsmiAutomatic_Click(object sender, EventArgs e)
        {
            IAutomaticInterior automatic = _interiorFactory.CreateAutomatic();

            AddListViewItem(automatic);

            UpdatePreview();
        }

        private void tsmiSolidFill_Click(object sender, EventArgs e)
        {
            ISolidColorInterior solid = _interiorFactory.CreateSimple(Color.Black);

            AddListViewItem(solid);

            UpdatePreview();
        }

        private void tsmiNoFill_Click(object sender, EventArgs e)
        {
            IInteriorDefinition noFill = _interiorFactory.CreateEmpty();
            AddListViewItem(noFill);

            UpdatePreview();
        }

        private void tsmiGradient_Click(object sender, EventArgs e)
        {
            IGradientInterior gradient = _interiorFactory.CreateLinearGradient();

            AddListViewItem(gradient);

            UpdatePreview();
        }

        private void tsmiPattern_Click(object sender, EventArgs e)
        {
            IPatternInterior pattern =
                _interiorFactory.CreatePattern(new ColorIndex(Color.Black), HatchStyle.Cross);

            AddListViewItem(pattern);

            UpdatePreview();
        }

        private void tsmiImage_Click(object sender, EventArgs e)
        {
            IInteriorDefinition image = _interiorFactory.CreateImage(null, ImagePositionType.StretchTo, string.Empty);

            AddListViewItem(image);

            UpdatePreview();
        }
        #endregion

        private void lvLayers_ItemSelectionChanged(Object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Nothing is tracked while SelectionChanged has no subscribers, and deselection events
            // are ignored.
            if (SelectionChanged != null)
            {
                if (e.Item.Selected)
                {
                    _selectedItem = e.Item;

                    SelectionChanged(this, new PainterEventArgs((IInteriorDefinition)e.Item.Tag));

                    UpdateToolStripButtons(e.ItemIndex);
                }
            }
        }

        public void UpdateSelected(IInteriorDefinition interior)
        {
            // Only the row's Tag is replaced. The Interiors list keeps the old reference until
            // UpdateInteriors rebuilds it.
            _selectedItem.Tag = interior;

            UpdatePreview();
        }

        private void lvLayers_DrawItem(Object sender, DrawListViewItemEventArgs e)
        {
            if (e.Item.Selected)
            {
                // The row is owner-drawn, so the selection highlight and the focus rectangle must
                // be painted here.
                e.Graphics.FillRectangle(new SolidBrush(SystemColors.ActiveCaption), e.Bounds);
                e.DrawFocusRectangle();
            }

            InteriorDefinitionType type = ((IInteriorDefinition)e.Item.Tag).InteriorDefinitionType;

            //Draw the interior
            Rectangle rect = new Rectangle(25, e.Bounds.Top + 1, 33, 33);
            e.Graphics.FillRectangle(Brushes.White, rect);
            if (type != InteriorDefinitionType.Automatic)
            {
                e.Graphics.FillRectangle(Background, rect);
            }
            // The swatch is rendered as a rectangle shape whose fill holds only this row's
            // interior, using the same renderer as chart shapes.
            var rectShape = new RectangleShape(rect, 1);
            var fill = new Fill();
            fill.Interiors.Add((IInteriorDefinition)e.Item.Tag);

            var format = new ShapeFormat { Fill = fill };
                
            ShapeRenderer.Render(e.Graphics, rectShape, format);

            if (lvLayers.View != View.Details)
            {
                e.DrawText();
            }

            // Draw the Check Box
            if (e.Item.Checked)
            {
                // Draws the check box by hand, because OwnerDraw stops the list view from drawing
                // it.
                ControlPaint.DrawCheckBox(e.Graphics, 5, e.Bounds.Top + 10, CheckBoxSize, CheckBoxSize, ButtonState.Checked | ButtonState.Flat);
            }
            else
            {
                ControlPaint.DrawCheckBox(e.Graphics, 5, e.Bounds.Top + 10, CheckBoxSize, CheckBoxSize, ButtonState.Flat);
            }
        }

        private void tsbDelete_Click(object sender, EventArgs e)
        {
            if (lvLayers.SelectedItems.Count > 0)
            {
                // The index is saved before removal so a neighbour can be selected afterwards.
                int index = lvLayers.SelectedItems[0].Index;

                _interiors.Remove((IInteriorDefinition)lvLayers.SelectedItems[0].Tag);

                lvLayers.Items.Remove(lvLayers.SelectedItems[0]);

                // The row that moved into the same index is selected, or the new last row when the
                // deleted row was last. For example, deleting index 2 of 3 leaves 2 rows and
                // selects index 1. Deleting the only row selects nothing.
                if (index < lvLayers.Items.Count)
                {
                    lvLayers.Items[index].Selected = true;
                }
                else if (lvLayers.Items.Count > 0)
                {
                    lvLayers.Items[index - 1].Selected = true;
                }

                UpdatePreview();
            }
        }

        private void tsmItemCopy_Click(object sender, EventArgs e)
        {
            // The Tag must be a Painter, or the cast throws. Its serialized text is put on the
            // clipboard under the LAYER format.
            Painter p = (Painter)_selectedItem.Tag;
            string serializedPainter = p.Serialize();
            DataObject dataObject = new DataObject(LAYER, serializedPainter);
            Clipboard.SetDataObject(dataObject);
        }

        private void tsmItemPaste_Click(object sender, EventArgs e)
        {
            // Does nothing when the clipboard holds no LAYER data or the text fails to deserialize
            // into a Painter.
            IDataObject dataObject = Clipboard.GetDataObject();

            if (dataObject.GetDataPresent(LAYER))
            {
                String serializedString = (string)dataObject.GetData(LAYER);
                
                Painter p = DataSerializable<Painter>.Deserialize(serializedString);

                if (p != null)
                {
                    IInteriorDefinition iDef = (IInteriorDefinition)p;

                    // The pasted layer takes the color table of the first interior in the list, or
                    // the factory's when the list is empty.
                    if (_interiors.Count > 0)
                    {
                        iDef.ColorTable = _interiors[0].ColorTable;
                    }
                    else
                    {
                        iDef.ColorTable = _interiorFactory.ColorTable;
                    }
                    AddListViewItem(iDef);

                    UpdatePreview();
                }

            }
        }

        private void tsmItemDuplicate_Click(object sender, EventArgs e)
        {
            Painter p = (Painter)_selectedItem.Tag;
            string serializedPainter = p.Serialize();
            // The serialize and deserialize round trip gives a separate object, so editing the
            // copy leaves the source unchanged.
            Painter p1 = DataSerializable<Painter>.Deserialize(serializedPainter);
            IInteriorDefinition iDef = (IInteriorDefinition)p1;

            // The copy is given the source's color table, so both use the same table.
            iDef.ColorTable = p.ColorTable;

            AddListViewItem(iDef);

            UpdatePreview();
        }

        private void tsbUp_Click(object sender, EventArgs e)
        {
            // Only the row order changes; the Interiors list is reordered only when
            // UpdateInteriors runs. The top row cannot move up.
            if (_selectedItem.Index > 0)
            {
                int oldIndex = _selectedItem.Index;

                lvLayers.Items.Remove(_selectedItem);

                lvLayers.Items.Insert(oldIndex - 1, _selectedItem);

                UpdatePreview();
            }
        }

        private void tsbDown_Click(object sender, EventArgs e)
        {
            // The last row cannot move down.
            if (_selectedItem.Index < (lvLayers.Items.Count - 1))
            {
                int oldIndex = _selectedItem.Index;

                lvLayers.Items.Remove(_selectedItem);

                lvLayers.Items.Insert(oldIndex + 1, _selectedItem);

                UpdatePreview();
            }
        }

        private void lvLayers_ItemChecked(Object sender, ItemCheckedEventArgs e)
        {
            // Checking or unchecking a row changes which interiors are sent, so the preview is
            // raised again.
            UpdatePreview();
        }

        private void UpdatePreview()
        {
            // Sends only the checked interiors, and nothing is raised when OrderPositionChanged
            // has no subscribers.
            if (OrderPositionChanged != null)
            {
                OrderPositionChanged(this, new PaintersEventArgs(GetCheckedInteriors()));
            }
        }

        private List<IInteriorDefinition> GetCheckedInteriors()
        {
            List<IInteriorDefinition> retVal = new List<IInteriorDefinition>();

            IInteriorDefinition iDef;

            foreach (ListViewItem item in lvLayers.Items)
            {
                // Each checked row is inserted at the front, so the result runs in reverse row
                // order, like Interiors. Every interior returned is marked enabled.
                if ((item.Index != -1) && (item.Checked))
                {
                    iDef = (IInteriorDefinition)item.Tag;
                    iDef.Enabled = true;
                    retVal.Insert(0, iDef);
                }
            }

            return retVal;
        }

        private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {            
            IDataObject dataObject = Clipboard.GetDataObject();
            // Paste in the context menu is enabled only when the clipboard holds LAYER data.
            pasteTSMenuItem.Enabled = dataObject.GetDataPresent(LAYER);
        }

        private void tsddbCopyLayer_DropDownOpening(object sender, EventArgs e)
        {
            IDataObject dataObject = Clipboard.GetDataObject();
            // Does the same check for the Paste item of the toolbar drop-down.
            tsmItemPaste.Enabled = dataObject.GetDataPresent(LAYER);
        }
    }
}
