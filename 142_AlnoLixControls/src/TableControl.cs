/*
 * A panel that stacks RowControl children vertically and sizes them on each paint. Rows are kept
 * in a lazily created RowCollection whose AddRow and RemoveRow events hook and unhook each row's
 * selection event, which the table re-raises as its own RowSelectionChanged. OnPaint splits the
 * client height between fixed-pixel, percent and auto rows and places the visible rows top to
 * bottom in collection order.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace AlnoLix.Controls
{
    /// <summary>
    /// DWCore TableControl for reservationpanel, count text fields in reservation panel
    /// </summary>
    [ToolboxItem(true)]
    public class TableControl : Panel
    {
        #region Members

        private RowSelectionChangedHandler m_RowSelectionChanged;

        private System.ComponentModel.Container components = null;

        private int _space = 0;

        /// <summary>
        /// Created on first access through Rows, with this table passed as its owner.
        /// </summary>
        private RowCollection rows = null;
        private bool m_AllowRowSelect = false;

        #endregion

        #region Methods

        /// <summary>
        /// Default Constructor
        /// </summary>
        public TableControl()
            : base()
        {
            InitializeComponent();

            // Reading Rows here creates the collection, so the handlers are attached before any
            // row can be added.
            Rows.AddRow += new RowHandler(Rows_AddRow);
            Rows.RemoveRow += new RowHandler(Rows_RemoveRow);

            this.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.Dock = DockStyle.None;
        }

        [DescriptionAttribute("Rows in this table")]
        [CategoryAttribute("Table Control")]
        [EditorAttribute(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public RowCollection Rows
        {
            get
            {
                if (rows == null)
                {
                    rows = new RowCollection(this);
                }

                return rows;
            }
        }

        [CategoryAttribute("Table Control")]
        [DescriptionAttribute("Space between each row")]
        public int Space
        {
            get { return _space; }
            set
            {
                _space = value;
                // Invalidating repaints the control, and OnPaint then lays the rows out again with
                // the new gap.
                this.Invalidate();
            }
        }

        [DescriptionAttribute("Count of Columns in the Control")]
        [CategoryAttribute("Table Control")]
        public int ColumnCount
        {
            get
            {
                // With no rows there are no columns; otherwise the first row's column count stands
                // for the whole table.
                if (this.RowCount > 0)
                {
                    return this.Rows[0].Columns.Count;
                }

                return 0;
            }
        }

        [CategoryAttribute("Table Control")]
        [DescriptionAttribute("Count of Rows in the Control")]
        public int RowCount
        {
            get
            {
                return this.Rows.Count;
            }
        }

        public bool AllowRowSelect
        {
            get { return this.m_AllowRowSelect; }
            set { this.m_AllowRowSelect = value; }
        }

        public bool RowSelected
        {
            get
            {
                // True as soon as any row reports Selected, visible or not.
                foreach (RowControl oRow in this.Rows)
                {
                    if (oRow.Selected == true)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Occurs when selection of a row changed
        /// </summary>
        public event RowSelectionChangedHandler RowSelectionChanged
        {
            add
            {
                m_RowSelectionChanged += value;
            }
            remove
            {
                m_RowSelectionChanged -= value;
            }
        }

        /// <summary>
        /// Raises the RowSelectionChanged event.
        /// </summary>
        /// <param name="iRowIndex">Index of the Row</param>
        /// <param name="bSelected">Selection State of the Row</param>
        private void OnRowSelectionChanged(int iRowIndex, bool bSelected)
        {
            if (m_RowSelectionChanged != null)
            {
                m_RowSelectionChanged(this, new RowSelectionChangedArgs(iRowIndex, bSelected));
            }
        }

        /// <summary>
        /// Get the selected Row
        /// </summary>
        /// <returns>RowControl</returns>
        public RowControl GetSelectedRow()
        {
            RowControl oSelectedRow = null;
            // The loop does not stop at the first hit, so with several selected rows the last one
            // in collection order is returned; null when none is selected.
            foreach (RowControl oRow in this.Rows)
            {
                if (oRow.Selected == true)
                {
                    oSelectedRow = oRow;
                }
            }
            return oSelectedRow;
        }

        /// <summary>
        /// Select Row with a Row index
        /// </summary>
        /// <param name="iRowIndex">Index of the Row</param>
        public void SelectRow(int iRowIndex)
        {
            this.Rows[iRowIndex].Selected = true;
        }

        /// <summary>
		/// DeSelect Row with a Row index
		/// </summary>
		/// <param name="iRowIndex">Index of the Row</param>
		public void DeSelectRow(int iRowIndex)
		{
			this.Rows[iRowIndex].Selected = false;
		}

		#region Inherited Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Erforderliche Methode für die Anpassung des Designers. Der Inhalt der
		/// Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Handler of adding a control in the TableControl (Panel) control
		/// </summary>
		/// <param name="e">ControlEventArgs</param>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			// Only RowControl children are accepted; any other control throws, so other controls
			// must go inside a row.
			if (e.Control is RowControl)
			{
				base.OnControlAdded(e);
			}
			else
			{
				throw new ArgumentException("You cannot add a Control directly to a table. Please insert a row first.");
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			int iCountOfRows = 0;
			double iCumHeightPercent = 0;
			double iFactorPercent = 1;

            int iCountAutoResize = 0;
            int iCumHeightPixel = 0;

			// First pass over visible rows only: counts them and the Auto rows, and totals the
			// fixed pixel heights and the percent values.
			foreach (RowControl oRow in this.Rows)
			{
				if (oRow.Visible == true)
				{
					iCountOfRows++;

					if (oRow.HeightTyp == RowControl.HeightMeasurement.Auto)
					{
						iCountAutoResize++;
					}
					else if (oRow.HeightTyp == RowControl.HeightMeasurement.Pixel)
					{
						iCumHeightPixel += oRow.HeightPixel;
					}
					else
					{
						iCumHeightPercent += oRow.HeightPercent;
					}
				}
			}

			if (iCountOfRows > 0)
			{
				// When only percent rows share the space, their percents are scaled to add up to
				// 100; rows of 30 and 20 give a factor of 2, so they take 60 and 40 percent.
				if ((iCumHeightPercent > 0) && (iCountAutoResize == 0))
				{
					iFactorPercent = 100 / iCumHeightPercent;
				}

                // Auto rows split whatever percent remains equally. With no Auto rows this double
                // division gives infinity or NaN instead of throwing, and the value is then never
                // read.
                double iFreePercent = (100 - iCumHeightPercent) / iCountAutoResize;
                int iCumulatedYHeight = 0;
                // Pixel rows are taken off the client height first; the rest, never below 0, is
                // what percent and auto rows divide.
                int iFreePixel = Math.Max(0, this.ClientSize.Height - iCumHeightPixel);

				foreach (RowControl oRow in this.Rows)
				{
					if (oRow.Visible == true)
					{
						oRow.Width = ClientSize.Width;

						if (oRow.HeightTyp == RowControl.HeightMeasurement.Auto)
						{
                            // Each non-pixel row gives up (visible rows - 1) times Space from its
                            // share as a gap. Example: client height 200, a 40-pixel row and one
                            // Auto row, Space 5: free pixels 160, and the Auto row is 160 - 5 =
                            // 155 high.
                            oRow.Height = (int)((iFreePercent / 100) * iFreePixel) - (iCountOfRows - 1) * Space;
						}
						else if (oRow.HeightTyp == RowControl.HeightMeasurement.Pixel)
						{
							oRow.Height = oRow.HeightPixel;
						}
						else
						{
                            // The same gap is taken from percent rows; with two 50 percent rows,
                            // client height 300 and Space 4, each is 146 high.
                            oRow.Height = (int)((oRow.HeightPercent / 100.0 * iFactorPercent) * iFreePixel) - (iCountOfRows - 1) * Space;
						}

						oRow.Location = new Point(0, iCumulatedYHeight);

						if (oRow.HeightTyp == RowControl.HeightMeasurement.Pixel)
						{
							iCumulatedYHeight += oRow.Height;
						}
						else
						{
							// Non-pixel rows advance by their height plus the gap, that is their
							// full share, so in the 300-pixel example the second row starts at y
							// 150; pixel rows advance by their height alone.
							iCumulatedYHeight += oRow.Height + (iCountOfRows - 1) * Space;
						}
					}
				}
			}
		}

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Re-raises a row's selection change with the table as sender, keeping the row's index and
        /// state.
        /// </summary>
        private void Row_RowSelectionChanged(object sender, RowSelectionChangedArgs e)
        {
            this.OnRowSelectionChanged(e.RowIndex, e.Selected);
        }

        private void Rows_AddRow(object sender, RowArgs e)
        {
            if (e.Row != null)
            {
                // Attaches the forwarding handler to each row added through the collection; null
                // rows are ignored.
                e.Row.RowSelectionChanged += new RowSelectionChangedHandler(this.Row_RowSelectionChanged);
            }
        }

        private void Rows_RemoveRow(object sender, RowArgs e)
        {
            if (e.Row != null)
            {
                // Removing with a new delegate instance works because delegates compare equal by
                // target and method.
                e.Row.RowSelectionChanged -= new RowSelectionChangedHandler(this.Row_RowSelectionChanged);
            }
        }

        #endregion
    }
}
