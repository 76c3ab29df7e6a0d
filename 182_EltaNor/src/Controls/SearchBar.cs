using System;
using System.Collections;
using System.Windows.Forms;
using QuaneRaControls;
using EltaNor.Common;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace EltaNor.Controls
{
	/// <summary>
	/// A control for searching entered terms in a datasource
	/// </summary>
	public partial class SearchBar : UserControl, ICustomControl
	{
		#region Constants
		/// <summary>
		/// Below this width both fields stay at InitialTextBoxWidth; above it, half of the extra
		/// width goes to each field.
		/// </summary>
		private const int MinWidth = 300;
		private const int InitialTextBoxWidth = 60;
		/// <summary>
		/// Upper limit for the widths computed in AdjustColumnsComboWidth, reached at a control
		/// width of 500.
		/// </summary>
		private const int MaxTextBoxWidth = 160;
		#endregion // Constants

		#region Constructors
        /// <summary>
        /// Creates a new instance of the SearchBar class
        /// </summary>
		public SearchBar()
		{
			InitializeComponent();
			ForeColor = SystemColors.ControlText;
			InitializeToolbar();
			// The user control is exactly one toolbar row high, as ICustomControl.Height reports.
			Height = tsTop.Height;
			tsTop.Renderer = new TextsEditor.ControlRenderer();
		}
		#endregion // Constructors

		#region Overriden Methods
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				// These detach the handlers that InitializeComponent attached.
				txSearchText.KeyPress -= new KeyPressEventHandler(OnSearchTextKeyPress);
				txSearchText.TextChanged -= OnSearchTextChanged;
				cbSearchColumn.SelectedIndexChanged -= OnSelectedColumnChanged;
				tbFind.ButtonClick -= OnFindAllClick;
				miPreviousResult.Click -= OnFindInPreviousResultClick;
				miNext.Click -= OnFindNextClick;
				miPrevious.Click -= OnFindPreviousClick;
				tbDeleteSearchResult.Click -= OnDiscardSearchResultClick;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Processes a dialog key
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Returning true consumes Return and Escape here, so they do not go on to the parent's
			// dialog key handling.
			if (txSearchText.Focused)
			{
				if (keyData == Keys.Return)
				{
					RaiseFindOperationRequested(FindOperation.FindAll);
					return true;
				}
				else if (keyData == Keys.Escape)
				{
					RaiseStealFocusRequest();
					return true;
				}
			}
			return base.ProcessDialogKey(keyData);
		}

		/// <summary>
		/// This is to adjust the column editable portion.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			// Runs before base.OnResize, so Resize listeners see the adjusted field widths.
			AdjustColumnsComboWidth();
			base.OnResize(e);
		}
		#endregion // Overriden Methods

		#region Events
        /// <summary>
        /// Raised when a search operation is requested on this instance
        /// </summary>
		public event EventHandler<FindOperationEventArgs> FindOperationRequested;

        /// <summary>
        /// Raised when the search criterion is changed
        /// </summary>
        public event EventHandler<EventArgs> FindTextChanged;
        
        /// <summary>
        /// Raised when this instance requests for the return of focus from the hosting class
        /// </summary>
		public event EventHandler<EventArgs> StealFocusRequest;
        
        /// <summary>
        /// Raised when the selected column in the hosting class is different from the last
        /// </summary>
		public event EventHandler<EventArgs> SelectedColumnChanged;
        #endregion // Events

		#region Public Methods
		/// <summary>
		/// Set the column names to be displayed
		/// </summary>
        /// <param name="columns">The column names</param>
		public void SetColumns(IEnumerable<ColumnInfo> columns)
		{
			// Store the previously selected item
			string previouslySelected = "";
			// The selection is matched by UniqueName rather than by index, because the new column
			// list may have a different order.
			if (cbSearchColumn.SelectedItem != null)
            {
                var selectedColumn = cbSearchColumn.SelectedItem as ColumnInfo;
                if (selectedColumn != null)
                {
                    previouslySelected = selectedColumn.UniqueName;
                }
            }

			int newSelectedItemIdx = 0; // To select first column if the given column is not at first position

			// Add item to the combobox
			cbSearchColumn.Items.Clear();
			// The columns sequence is enumerated several times, so it must yield the same items on
			// every pass.
			for (int i = 0; i < columns.Count(); i++)
			{
				cbSearchColumn.Items.Add(columns.ElementAt(i));
				// The comparison ignores case. If several columns share the name, the last one is
				// selected.
				if (string.Compare(previouslySelected, columns.ElementAt(i).UniqueName, true) == 0)
                {
					newSelectedItemIdx = i;
                }
			}

			// Reselect
			if (newSelectedItemIdx < cbSearchColumn.Items.Count)
            {
				cbSearchColumn.SelectedIndex = newSelectedItemIdx;
            }

			// Only the drop-down list is widened; the field width is set by
			// AdjustColumnsComboWidth.
			AdjustDropDownWidth(columns.Select(x => x.Caption));
		}

		/// <summary>
		/// Enables discarding of the last search result explicitly
		/// </summary>
		/// <param name="enable">Should enable or not</param>
		public void EnableDiscardButton(bool enable)
		{
			tbDeleteSearchResult.Enabled = enable;
		}

		/// <summary>
		/// Gets the text to be queried
		/// </summary>
		public string FindText
		{
			get
			{
				return txSearchText.Text;
			}
		}

		/// <summary>
		/// Focus on the search text
		/// </summary>
		public void FocusFindTextControl()
		{
			txSearchText.Focus();
		}
        #endregion

		#region Private Methods
		/// <summary>
		/// This is to adjust the column editable portion if the size of control changes.
		/// </summary>
		private void AdjustColumnsComboWidth()
		{
			Size sc;
			Size st;
			int width;
			const int defaultWidth = InitialTextBoxWidth;

			if (Size.Width > MinWidth)
			{
				// For example, width 400 gives (400 - 300) / 2 + 60 = 110. Width 520 gives 170,
				// which is capped to 160.
				width = (Size.Width - MinWidth) / 2 + defaultWidth;
				sc = new Size(Math.Min(width, MaxTextBoxWidth), cbSearchColumn.Size.Height);
				st = new Size(Math.Min(width, MaxTextBoxWidth), txSearchText.Size.Height);
			}
			else
			{
				sc = new Size(defaultWidth, cbSearchColumn.Size.Height);
				st = new Size(defaultWidth, txSearchText.Size.Height);
			}
			cbSearchColumn.Size = sc;
			txSearchText.Size = st;
		}

		/// <summary>
		/// Initialize the custom tool bar for search
		/// </summary>
		private void InitializeToolbar()
		{
			ToolStripImageListAssigner.AssignImageListSingleton(tsTop);

			tbFind.ImageIndex = (int)Images.Find;
			// Stays disabled until OnSearchTextChanged sees a non-empty search text.
			tbFind.Enabled = false;

			tbDeleteSearchResult.ImageIndex = (int)Images.Delete;
			
			tbFind.Image = ImageManager.Singleton.GetImage(Images.Find);
			miPreviousResult.Image = ImageManager.Singleton.GetImage(Images.FindAgain);
			miNext.Image = ImageManager.Singleton.GetImage(Images.FindNext);
			miPrevious.Image = ImageManager.Singleton.GetImage(Images.FindPrevious);
		}

		/// <summary>
		/// Raise stealing focus request
		/// </summary>
		private void RaiseStealFocusRequest()
		{
			if (StealFocusRequest != null)
				StealFocusRequest(this, EventArgs.Empty);
		}

		/// <summary>
		/// Raise text changed event
		/// </summary>
		private void RaiseFindTextChanged()
		{
			if (FindTextChanged != null)
			{
				FindTextChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Raise when the search button is clicked on
		/// </summary>
		/// <param name="operation">Type of search query</param>
		private void RaiseFindOperationRequested(FindOperation operation)
		{
			if (FindOperationRequested != null)
			{
				FindOperationRequested(this, new FindOperationEventArgs(operation));
			}
		}

		/// <summary>
		/// Raise when ther is a change in the column to be queried
		/// </summary>
		private void RaiseSelectedColumnChanged()
		{
			if (SelectedColumnChanged != null)
				SelectedColumnChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Adjust the width of the drop down list of columns
		/// </summary>
		/// <param name="value">Names of all the columns</param>
        private void AdjustDropDownWidth(IEnumerable<string> value)
        {
			// With no captions, the drop-down keeps its current width.
			if (value == null || value.Count() == 0)
            {
				return;
            }
			float maxWidth = 0;
			// Calculate the longest caption to show
			using (Graphics gr = tsTop.CreateGraphics())
			{
				foreach (var item in value)
				{
					// Measure current drop down to see how much space it takes
					SizeF textSize = gr.MeasureString(item, cbSearchColumn.Font);
					maxWidth = Math.Max(textSize.Width, maxWidth);
				}
			}

			int newWidth;
			// If the number of strings is more that max visible items (used MaxDropDownItems), then we need to take in account also
			// vertical scrollbar width...
			if (cbSearchColumn.MaxDropDownItems < value.Count())
			{
				newWidth = (int)maxWidth + SystemInformation.VerticalScrollBarWidth;
			}
			else
			{
				newWidth = (int)maxWidth;
			}
			// If every caption measures zero, the existing width is kept.
			if (newWidth > 0)
			{
				cbSearchColumn.DropDownWidth = newWidth; 
			}
        }
		#endregion // Methods

		#region Implementation of ICustomControl
		/// <summary>
		/// Resize the control
		/// </summary>
		/// <param name="size">Size to be adjusted to</param>
		public void OnResize(Size size)
		{
			this.Size = size;
		}

        /// <summary>
        /// Edit box height defined by search bar single line.
        /// </summary>
        int ICustomControl.Height
		{
			get
			{
				return this.Height;
			}
		}

		/// <summary>
		/// Paint Search bar.
		/// </summary>
		/// <param name="g"></param>
		public void OnPaint(Graphics g)
		{
			// Nothing to paint. Search bar paint itself without
			// our help. We define its height only.
			return;
		}

		/// <summary>
		/// Returns if bar is considered as visible.
		/// </summary>
        bool ICustomControl.Visible
		{
            get
            {
                // Always reported as visible, whatever the control's own Visible value is.
                return true;
            }
		}
        
        /// <summary>
        /// Returns a collection of Control objects.
        /// </summary>
        ICollection ICustomControl.Controls
		{
			get
			{
                // A new array is built on each call, holding only this control.
                return new Control[] { this };
			}
		}
        #endregion // Implementation of ICustomControl

		#region Event Handlers
		/// <summary>
		/// Raised when a new column is selected
		/// </summary>
		private void OnSelectedColumnChanged(object sender, EventArgs e)
		{
			RaiseSelectedColumnChanged();
		}
		
		/// <summary>
		/// Raise when the search text is changed
		/// </summary>
		private void OnSearchTextChanged(object sender, EventArgs e)
		{
			// Find is enabled only while there is search text.
			tbFind.Enabled = !string.IsNullOrEmpty(txSearchText.Text);
			RaiseFindTextChanged();
		}
		
		/// <summary>
		/// On click of find all button
		/// </summary>
		private void OnFindAllClick(object sender, EventArgs e)
		{
			RaiseFindOperationRequested(FindOperation.FindAll);
		}

		/// <summary>
		/// On quick search.
		/// </summary>
		private void OnFindInPreviousResultClick(object sender, EventArgs e)
		{
			RaiseFindOperationRequested(FindOperation.FindInPreviousResult);
		}
		
		/// <summary>
		/// On click of find next button
		/// </summary>
		private void OnFindNextClick(object sender, EventArgs e)
		{
			RaiseFindOperationRequested(FindOperation.FindNext);
		}
		
		/// <summary>
		/// On click of find previous button
		/// </summary>
		private void OnFindPreviousClick(object sender, EventArgs e)
		{
			RaiseFindOperationRequested(FindOperation.FindPrevious);
		}
		
		/// <summary>
		/// On click to discard an explicit find operation
		/// </summary>
		private void OnDiscardSearchResultClick(object sender, EventArgs e)
		{
			RaiseFindOperationRequested(FindOperation.Discard);
		}
		
		/// <summary>
		/// On key press in the search text
		/// </summary>
		private void OnSearchTextKeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter starts Find All only while Find is enabled. Character 27 is Escape.
			if (e.KeyChar == '\r' && tbFind.Enabled)
			{
				RaiseFindOperationRequested(FindOperation.FindAll);
			}
			else if (e.KeyChar == (char)27)
			{
				RaiseStealFocusRequest();
			}
		}
		#endregion // Event Handlers

		#region Properties
		/// <summary>
		/// Gets the column queried for
		/// </summary>
		public ColumnInfo SelectedColumn
		{
			get
			{
				// Returns null when nothing is selected.
				return cbSearchColumn.SelectedItem as ColumnInfo;
			}
		}
		
		/// <summary>
		/// Gets or sets if the discard button is enabled
		/// </summary>
		public bool DiscardEnabled
		{
			get
			{
				return tbDeleteSearchResult.Enabled;
			}
			set
			{
				tbDeleteSearchResult.Enabled = value;
			}
		}
		#endregion // Properties

		/// <summary>
		/// When Ctrl and Tab are both set in keyData, this toolstrip is not a drop-down and not a
		/// tab stop, and it holds the focus, returning false leaves the key unhandled by the
		/// ToolStrip base class.
		/// </summary>
		class ForwardLessToolStrip : ToolStrip
		{
			protected override bool ProcessCmdKey(ref Message m, Keys keyData)
			{
                if (!IsDropDown && (keyData & (Keys.Control | Keys.Tab)) == (Keys.Control | Keys.Tab) && !TabStop && ContainsFocus)
				{
					return false;
				}

                return base.ProcessCmdKey(ref m, keyData);
    		}
		}
		
		/// <summary>
		/// To find the column with.
		/// </summary>
		public class ColumnInfo
		{
            public string Caption { get; set; }
            public string UniqueName { get; set; }

			/// <summary>
			/// The combo box shows this text for each column item.
			/// </summary>
			public override string ToString()
			{
                return this.Caption;
			}
		}
	}
}
