/*
 * Builds and lays out a grid of clickable ColorPanel children and tracks one selected panel.
 * Changing the grid size, spacing or origin rebuilds every panel through CreateColorPanels. Layout
 * passes only move and resize the existing panels through RecalculatePositions. Clicks, color
 * changes, the Colors setter and selection all end in OnColorPanelChanged, which raises
 * colorPanelChanged with the current panel. Read-only mode blocks selection by click and paste,
 * but copy still works.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace EvroLix.SpreadsheetDialogs.ColorDialog
{
    /// <summary>
    /// Summary description for ColorPanelControl.
    /// </summary>
    public class ColorPanelControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.Container _components;
        private int _xPos;
        private int _yPos;
        /// <summary>
        /// Panels are stored row by row, so a panel's list index equals its ColorNumber, and
        /// setCurrentPanel depends on that.
        /// </summary>
        private ArrayList _panels;
        private ColorPanel _currentPanel;

        /// <summary>
        /// Cell width after the gap share is removed. With Width 400 and DistancePercent 10, 360
        /// pixels remain, and 360 / 8 columns gives 45.
        /// </summary>
        private int x_size
        {
            get
            {
                var length = Width / 100.0 * (100.0 - _distancePercent);
                return (int)(length / _x_count);
            }
        }

        private int y_size
        {
            get
            {
                var length = Height / 100.0 * (100.0 - _distancePercent);
                return (int)(length / _y_count);
            }
        }

        /// <summary>
        /// Gap between columns. 10% of Width 400 is 40, spread over 7 gaps gives 5.71, which
        /// truncates to 5.
        /// </summary>
        private int x_distance
        {
            get {
                var dist_percentage = Width / 100.0 * _distancePercent;
                return (int)(dist_percentage/(_x_count - 1));
            }
        }

        private int y_distance
        {
            get {
                var dist_percentage = Height / 100.0 * _distancePercent;
                return (int)(dist_percentage/(_y_count - 1));
            }
        }

        /// <summary>
        /// Each setter below calls CreateColorPanels, so the old panels, their colors and the
        /// selection are dropped.
        /// </summary>
        private int _x_count = 8;
        public int x_count
        {
            get { return _x_count; }
            set { _x_count = value; CreateColorPanels(); }
        }

        private int _y_count = 8;
        public int y_count
        {
            get { return _y_count; }
            set { _y_count = value; CreateColorPanels(); }
        }

        private double _distancePercent = 10;
        public double DistancePercent
        {
            get { return _distancePercent; }
            set { _distancePercent = value; CreateColorPanels(); }
        }


        /// <summary>
        /// Pixel offset of the top-left panel; each row starts from it.
        /// </summary>
        public int x_pos
        {
            get { return _xPos; }
            set { _xPos = value; CreateColorPanels(); }
        }

        public int y_pos
        {
            get { return _yPos; }
            set { _yPos = value; CreateColorPanels(); }
        }

        public delegate void ColorPanelDelegate(ColorPanel p);
        public event ColorPanelDelegate colorPanelChanged;

        public ColorPanelControl()
        {
            InitializeComponent();
            CreateColorPanels();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _components != null)
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The selected color panel
        /// </summary>
        public ColorPanel CurrentPanel
        {
            get { return _currentPanel; }
        }

        /// <summary>
        /// Runs after each layout pass, such as a resize, so the panel sizes follow the control's
        /// size.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            RecalculatePositions();
        }

        /// <summary>
        /// num indexes the panel list directly; an index outside the grid throws from the
        /// ArrayList.
        /// </summary>
        public void setCurrentPanel(int num)
        {
            if (_currentPanel != null)
            {
                _currentPanel.Selected = false;
            }
            _currentPanel = (ColorPanel) _panels[num];
            _currentPanel.Selected = true;

            OnColorPanelChanged();
        }

        /// <summary>
        /// Places the panels row by row. With the sizes above, the second panel in a row starts 45
        /// + 5 = 50 pixels to the right of the first.
        /// </summary>
        protected virtual void RecalculatePositions()
        {
            if (_panels == null)
            {
                // CreateColorPanels calls back into this method once the list exists, so positions
                // are still set.
                CreateColorPanels();
                return;
            }
            var panelIndex = 0;
            var x_current = _xPos;
            var y_current = _yPos;
            for (var y = 0; y < _y_count; y++)
            {
                for (var x = 0; x < _x_count; x++)
                {
                    var p = _panels[panelIndex] as ColorPanel;
                    panelIndex++;
                    p.Location = new Point(x_current, y_current);
                    p.ClientSize = new Size(x_size, y_size);
                    x_current += x_distance + x_size;
                }
                // Each new row restarts at x_pos, like the first row.
                x_current = _xPos;
                y_current += y_distance + y_size;
            }
        }

        /// <summary>
        /// Removes the old panels, then creates x_count × y_count new panels numbered from 0, each
        /// first colored red and wired to the click and color-change handlers.
        /// </summary>
        protected virtual void CreateColorPanels()
        {
            if (_panels != null)
            {
                foreach (var p in _panels)
                    Controls.Remove((ColorPanel)p);
                _panels.Clear();
            }
            else
                _panels = new ArrayList();

            var colorNumber = 0;

            // Layout is held off while many children are added and is resumed after the positions
            // are set.
            SuspendLayout();

            for (int y = 0; y < _y_count; y++)
                for (int x = 0; x < _x_count; x++)
                {
                    ColorPanel p = new ColorPanel(colorNumber);
                    Controls.Add(p);

                    p.Click += new EventHandler(onPanelClick);
                    p.SelectedPanelColorChanged += OnSelectedPanelColorChanged;

                    colorNumber++;
                    p.Color = Color.Red;
                    Controls.Add(p);
                    _panels.Add(p);
                }
            RecalculatePositions();
            // The previous selection belonged to removed panels, so none is selected until
            // setCurrentPanel is called; no change event is raised here.
            _currentPanel = null;
            ResumeLayout();
        }


        private bool _readOnly = false;
        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

        /// <summary>
        /// Even in read-only mode the control takes focus, so Ctrl+C still reaches OnKeyDown.
        /// </summary>
        private void onPanelClick(object sender, EventArgs e)
        {
            if (!_readOnly)
            {
                var p = (ColorPanel) sender;
                setCurrentPanel(p.ColorNumber);
            }
            Select();
        }

        private void OnSelectedPanelColorChanged(object sender, EventArgs e)
        {
            OnColorPanelChanged();
        }

        /// <summary>
        /// The getter returns a new list of colors in panel order, or an empty list before the
        /// panels exist.
        /// </summary>
        public ArrayList Colors
        {
            get
            {
                var colors = new ArrayList();
                if (_panels != null)
                    foreach (ColorPanel p in _panels)
                        colors.Add(p.Color);
                return colors;
            }
            set {
                // A list longer than the grid is ignored entirely; a shorter one recolors only the
                // first panels. The change event is raised either way.
                if (value.Count <= _panels.Count)
                    for (var n = 0; n < value.Count; n++)
                    {
                        var p = _panels[n] as ColorPanel;
                        var c = (Color) value[n];
                        p.Color = c;
                    }
                OnColorPanelChanged();
            }
        }

        protected virtual void OnColorPanelChanged()
        {
            // The argument can be null when no panel is selected.
            if (colorPanelChanged != null)
                colorPanelChanged(_currentPanel);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C && _currentPanel != null) // copy
            {
                _currentPanel.Copy();
                e.Handled = true;
            }

            // Paste is blocked in read-only mode, while copy above is allowed.
            if (e.Control && e.KeyCode == Keys.V && !_readOnly && _currentPanel != null) // paste
            {
                _currentPanel.Paste();
                e.Handled = true;
            }

            base.OnKeyDown(e);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
