/*
 * Shows a drop-down list of five arrow styles, each drawn as a picture instead of as text. Every
 * item's picture is rendered once, on its first draw, by DrawingObjects.DrawArrow into a cached
 * bitmap. Later draws reuse that bitmap, and Dispose releases the cache. The colour table is
 * passed to each Arrow when its bitmap is built. The Style property maps the current selection to
 * an ArrowStyle, or to none when nothing is selected.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

using System.Drawing;
using System.Drawing.Drawing2D;

using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using EvroLix.Forms.Colors;
using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.ChartDrawingObjects;
using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model;

namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics
{
    public class ArrowTypeComboBox : ComboBox
    {
        /// <summary>
        /// Every item is measured at this height in OnMeasureItem, and the drop-down height follows
        /// from it: 24 * 5 + 2 = 122 pixels.
        /// </summary>
        private const int ItemsHeight = 24;
        /// <summary>
        /// Must match the number of styles added in Initialize, because OnDrawItem and DisposeArrow
        /// use it as the bound on _arrows indices.
        /// </summary>
        private const int ArrowTypeCount = 5;
                
        private Pen _textControlBorder;
        private Pen _textControlBorderSelection;

        private Brush _brushControlSelected;
        private Brush _brushControl;

        /// <summary>
        /// Holds one rendered arrow bitmap per item index, filled on the first draw of that index
        /// and released in DisposeArrow.
        /// </summary>
        private Image[] _arrows;

        private IColorTable _colorTable = ColorTable.Empty;

        private IContainer _components = null;

        /// <summary>
        /// A null argument falls back to ColorTable.Empty, so _colorTable is never null. A new
        /// table only affects arrows whose bitmaps are not yet cached.
        /// </summary>
        public void SetColorTable(IColorTable colorTable)
        {
            if (colorTable != null)
            {
                _colorTable = colorTable;
            }
            else
            {
                _colorTable = ColorTable.Empty;
            }
        }

        public IColorTable GetColorTable()
        {
            return _colorTable;
        }

        private void InitializeComponent()
        {
            _components = new Container();
        }

        public ArrowTypeComboBox()
        {
            InitializeComponent();

            Initialize();
        }

        public ArrowTypeComboBox(IContainer container)
        {
            container.Add(this);

            InitializeComponent();

            Initialize();
        }

        private void Initialize()
        {
            // OwnerDrawVariable makes the control ask OnMeasureItem for each item's height and
            // OnDrawItem for its picture; DropDownList means the user can only pick, not type.
            DrawMode = DrawMode.OwnerDrawVariable;
            DropDownStyle = ComboBoxStyle.DropDownList;
            _arrows = new Image[ArrowTypeCount];

            MaxDropDownItems = ArrowTypeCount;
            DropDownHeight = ItemsHeight * ArrowTypeCount + 2;

            // создание стилей
            if (VisualStyleInformation.IsSupportedByOS && VisualStyleInformation.IsEnabledByUser)
            {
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

            // Shares the border colour but is dotted; OnDrawItem draws it around the selected item
            // after the arrow.
            _textControlBorderSelection = new Pen(_textControlBorder.Color);

            _textControlBorderSelection.DashStyle = DashStyle.Dot;

            Items.Clear();

            // In the designer no items are added, so SelectedIndex stays -1 and Style returns
            // ArrowStyle.none.
            if (!IsInDesigenMode())
            {
                Items.Add(ArrowStyle.normal);
                Items.Add(ArrowStyle.open);
                Items.Add(ArrowStyle.stealth);
                Items.Add(ArrowStyle.diamond);
                Items.Add(ArrowStyle.oval);

                SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Both conditions must hold: design-time license usage and a host process named "devenv".
        /// If either is false, the result is false.
        /// </summary>
        private bool IsInDesigenMode()
        {
            bool result = true;
            result &= LicenseManager.UsageMode == LicenseUsageMode.Designtime;
            result &= Process.GetCurrentProcess().ProcessName == "devenv";
            return result;
        }

        /// <summary>
        /// The getter casts Items[SelectedIndex], so it relies on Items holding only ArrowStyle
        /// values.
        /// </summary>
        public ArrowStyle Style
        {
            get
            {
                if (SelectedIndex >= 0)
                    return (ArrowStyle)Items[SelectedIndex];
                else
                    return ArrowStyle.none;
            }
            set { SelectedItem = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                // The cached bitmaps are released only on the disposing path.
                DisposeArrow();
            }

            if (disposing == true && _components != null)
            {
                _components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void DisposeArrow()
        {
            // Each entry is nulled after disposal, so a repeated call skips it.
            for (int i = 0; i < ArrowTypeCount; i++)
            {
                if (_arrows[i] != null)
                {
                    _arrows[i].Dispose();
                    _arrows[i] = null;
                }
            }
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            base.OnMeasureItem(e);

            // Replaces whatever height the base measured, so every row is exactly ItemsHeight
            // tall.
            e.ItemHeight = ItemsHeight;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            // отрисовка фона и рамки
            Rectangle mainRect = e.Bounds;

            // One pixel narrower and shorter than the bounds, so DrawRectangle's right and bottom
            // edges stay inside the item.
            Rectangle borderRectangle = new Rectangle(mainRect.Left,
                                                      e.Bounds.Top,
                                                      e.Bounds.Width - 1,
                                                      e.Bounds.Height - 1);

            // ComboBoxEdit marks the closed box's face. Only list rows get the background fill and
            // the highlighted, bordered rectangle here.
            if ((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
            {
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    e.Graphics.FillRectangle(_brushControl, e.Bounds);

                    e.Graphics.FillRectangle(_brushControlSelected,
                                             borderRectangle);

                    e.Graphics.DrawRectangle(_textControlBorder,
                                             borderRectangle);
                }
                else
                {
                    e.Graphics.FillRectangle(_brushControl, e.Bounds);
                }
            }

            // The bitmap takes the bounds of the first draw of that index, e.g. a 120 x 24 row
            // gives a 120 x 24 bitmap. Later draws reuse it even if the control is resized.
            if (e.Index >= 0 &&
                e.Index < ArrowTypeCount &&
                _arrows[e.Index] == null)
            {
                _arrows[e.Index] = new Bitmap(e.Bounds.Width, e.Bounds.Height);

                Graphics arrowGraphics = Graphics.FromImage(_arrows[e.Index]);

                ArrowInfo info = new ArrowInfo();

                Arrow arrow = new Arrow(info, this._colorTable);

                info.Constant = new ColorIndex(Color.Black);
                info.Width = 2;
                info.Size = 2;
                info.Style = (ArrowStyle)Items[e.Index];

                // The arrow spans half the control's width and 14 pixels of height, e.g. a control
                // 120 wide gives a 60 x 14 arrow at the bitmap's top-left.
                arrow.Rect = new Rectangle(0,
                                           0,
                                           this.Width / 2,
                                           14);

                arrow.Width = this.Width / 2;

                EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.ChartDrawingObjects.DrawingObjects.DrawArrow(arrowGraphics, arrow);

                arrowGraphics.Dispose();
            }

            if (e.Index >= 0 && e.Index < ArrowTypeCount)
            {
                if ((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
                {
                    // Offsetting by a quarter of the item width centres the half-width arrow:
                    // width 120 gives x = 30, so the arrow spans 30 to 90. List rows are shifted 4
                    // pixels down, while the edit face draws at its top.
                    e.Graphics.DrawImage(_arrows[e.Index],
                                         e.Bounds.Width / 4,
                                         e.Bounds.Top + 4);
                }
                else
                {
                    e.Graphics.DrawImage(_arrows[e.Index],
                                         e.Bounds.Width / 4,
                                         e.Bounds.Top);
                }

                // The dotted outline goes on last so it stays on top of the arrow picture.
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    e.Graphics.DrawRectangle(_textControlBorderSelection,
                                         borderRectangle);
                }
            }
        }
    }
}
