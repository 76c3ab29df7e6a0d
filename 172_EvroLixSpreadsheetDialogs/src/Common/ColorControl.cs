namespace EvroLix.SpreadsheetDialogs.Common
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using EvroLix.Forms.Colors;
	using EvroLix.SpreadsheetDialogs.ColorDialog;

	/// <summary>
	/// A color picker component that lets the user select from a range of colors. 
	/// </summary>
	/// <remarks>This color picker contains the 64 standard colors that OWC supports.
	/// </remarks>
	public partial class ColorControl : UserControl
	{
		/// <summary>The -1 value is reserved for the user-defined color for this color picker component.</summary>
		internal const int CustomColorIndex = -1;

		/// <summary>The -2 value is reserved for the 'none' color for this color picker component.</summary>
		internal const int NoneColorIndex = -2;

		/// <summary>
		/// Keyboard input flag. 
		/// </summary>
		private const int WmKeyDown = 0x100;

		/// <summary>
		/// Occurs when <seealso cref="ColorControl.SelectedIndex"/> is changed.
		/// </summary>
		public event EventHandler<EventArgs> SelectedIndexChanged;

		/// <summary>
		/// Occurs when <seealso cref="ColorControl.HighlightedIndex"/> is changed.
		/// </summary>
		public event EventHandler<EventArgs> HighlightedIndexChanged;

		/// <summary>
		/// The selected index in <seealso cref="ColorControl.ColorTable"/> for this color picker component.
		/// </summary>
		private int _selectedIndex;

		/// <summary>
		/// The highlighted index in <seealso cref="ColorControl.ColorTable"/> for this color picker component.
		/// </summary>
		private int _highlightedIndex;
		
		/// <summary>
		/// Wheter 'none' is shown as an option for this color picker component.
		/// Default value is False.
		/// </summary>
		private bool _showNone;
		
		/// <summary>
		/// Wheter a user-defined color option is shown as an option for this color picker component.
		/// </summary>
		private bool _showCustom;
		
		/// <summary>
		/// Last correct x-position (in TableColorPicker items) for this color picker component.
		/// </summary>
		private int _lastXPickerPosition;

		/// <summary>
		/// Constructor 
		/// </summary>
		public ColorControl()
		{
			this.InitializeComponent();
			// These texts override the values assigned in InitializeComponent.
			this.textSelectionCustom.SelectionText = "Custom color ...";
			this.textSelectionNone.SelectionText = "None";
			this.colorPicker.SelectedIndexChanged += this.ColorPickerSelectedIndexChanged;
			this.textSelectionCustom.SelectionChanged += this.CustomColorSelectionChanged;
			this.textSelectionNone.SelectionChanged += this.NoneColorSelectionChanged;
			this.textSelectionNone.ItemHighlighted += this.OnItemHighLighted;
			this.textSelectionCustom.ItemHighlighted += this.OnItemHighLighted;
			this.colorPicker.HighlightedIndexChanged += this.OnItemHighLighted;
			this.colorPicker.LeavePickerBounds += this.ColorPickerLeavePickerBounds;
			this.textSelectionNone.MouseLeave += this.InnerControlMouseLeave;
			this.textSelectionCustom.MouseLeave += this.InnerControlMouseLeave;
			this.colorPicker.MouseLeave += this.InnerControlMouseLeave;
			this.textSelectionCustom.Click += this.TextSelectionCustomClick;

			// Both flags start false, so both optional rows begin hidden until ShowNone or
			// ShowCustomColor are set.
			this.ChangeLayout();                                                         
		}

		/// <summary>
		/// Gets or sets the color table for this color picker component.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(null)]
		[DesignOnly(true)]
		public IColorTable ColorTable
		{
			get
			{
				return this.colorPicker.ColorTable;
			}

			set
			{
				this.colorPicker.ColorTable = value;
			}
		}

		/// <summary>
		/// Gets or sets the user-defined color.
		/// </summary>
		public System.Drawing.Color CustomColor
		{
			get
			{
				return this.textSelectionCustom.CustomColor;
			}

			set
			{
				// Setting the color also makes custom the selection. This is ignored while no
				// color table is set.
				this.textSelectionCustom.CustomColor = value;

				// If they selected a custom value then also set the selection to be custom
				this.SelectedIndex = CustomColorIndex;
			}
		}

		/// <summary>
		/// Gets or sets the selected index in <seealso cref="ColorControl.ColorTable"/> for this color picker component.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				return _selectedIndex;
			}

			set
			{
				// While no color table is set, any assignment is silently ignored. Assigning the
				// current value also does nothing and raises no event.
				if (null != ColorTable && _selectedIndex != value)
				{
					if (value < NoneColorIndex || value > 64)
					{
						throw new ArgumentOutOfRangeException(
							"There are valid values: 0 -  for table index, -1 for custom color, -2 for 'none' color.");
					}

					// _selectedIndex is stored before the inner controls are updated, so if they
					// raise a change event back into this setter with the same value, the equality
					// check ignores it. The highlight field is moved with the selection, but
					// HighlightedIndexChanged is not raised here.
					_selectedIndex = _highlightedIndex = value;
					if (_selectedIndex == NoneColorIndex)
					{
						textSelectionNone.Selected = true;
						textSelectionCustom.Selected = false;
						colorPicker.SelectedIndex = -1;
					}
					else if (_selectedIndex == CustomColorIndex)
					{
						textSelectionNone.Selected = false;
						textSelectionCustom.Selected = true;
						colorPicker.SelectedIndex = -1;
					}
					else
					{
						textSelectionNone.Selected = false;
						textSelectionCustom.Selected = false;
						colorPicker.SelectedIndex = value;
					}

					OnSelectedIndexChanged();
				}
			}
		}

		/// <summary>
		/// Sets the highlighted index in <seealso cref="ColorControl.ColorTable"/> for this color picker component.
		/// </summary>
		private int HighlightedIndex
		{
			set
			{
				if (_highlightedIndex != value)
				{
					if (value >= 0)
					{
						// The grid is 8 columns wide, so the column is the index modulo 8. For
						// example, 21 gives column 5. It is kept only for grid cells, because
						// negative indices would give a negative remainder.
						_lastXPickerPosition = value % 8;
					}

					_highlightedIndex = value;
					if (_highlightedIndex == NoneColorIndex)
					{
						textSelectionNone.Highlighted = true;
						textSelectionCustom.Highlighted = false;
						colorPicker.HighlightedIndex = -1;
						// The highlighted row also takes focus, so that keys reach it next.
						textSelectionNone.Select();
					}
					else if (_highlightedIndex == CustomColorIndex)
					{
						textSelectionNone.Highlighted = false;
						textSelectionCustom.Highlighted = true;
						colorPicker.HighlightedIndex = -1;
						textSelectionCustom.Select();
					}
					else
					{
						textSelectionNone.Highlighted = false;
						textSelectionCustom.Highlighted = false;
						colorPicker.HighlightedIndex = value;
						colorPicker.Select();
					}

					OnHighlightedIndexChanged();
				}
			}
		}

		/// <summary> 
		/// Sets a value indicating that 'none' is displayed as a color option
		/// </summary>
		public bool ShowNone
		{
			set
			{
				if (_showNone != value)
				{
					_showNone = value;

					this.ChangeLayout();
				}
			}
		}

		/// <summary>
		/// Sets a value indicating that a user-defined color option is displayed as a color option.
		/// </summary>
		public bool ShowCustomColor
		{
			set
			{
				if (_showCustom != value)
				{
					_showCustom = value;
					ChangeLayout();
				}
			}
		}

		/// <summary>
		/// Gets highlighted color.
		/// </summary>
		public System.Drawing.Color HighlightedColor
		{
			get
			{
				// 'None' is reported as Transparent. Grid indices are read from the color table.
				// Both index fields start at 0, so the first table entry is reported until
				// something changes them.
				if (_highlightedIndex == NoneColorIndex)
				{
					return System.Drawing.Color.Transparent;
				}
				else if (_highlightedIndex == CustomColorIndex)
				{
					return textSelectionCustom.CustomColor;
				}
				else
				{
					return colorPicker.ColorTable[_highlightedIndex];
				}
			}
		}

		/// <summary>
		/// Gets the selected color.
		/// </summary>
		public System.Drawing.Color SelectedColor
		{
			get
			{
				if (_selectedIndex == NoneColorIndex)
				{
					return System.Drawing.Color.Transparent;
				}
				else if (_selectedIndex == CustomColorIndex)
				{
					return textSelectionCustom.CustomColor;
				}
				else
				{
					return colorPicker.ColorTable[_selectedIndex];
				}
			}
		}

		/// <summary>
		/// Gets the background brush of <seealso cref="ColorControl.colorPicker"/>.
		/// </summary>
		public System.Drawing.Brush BackgroungBrush
		{
			get
			{
				return colorPicker.BackgroundBrush;
			}
		}

		/// <summary>
		/// Gets the selection border pen for this color picker component.
		/// </summary>
		public System.Drawing.Pen SelectionBorderPen
		{
			get
			{
				return colorPicker.SelectionBorderPen;
			}
		}

		/// <summary>
		/// Gets the size for this color picker component.
		/// </summary>
		public System.Drawing.Size Size
		{
			get
			{
				return base.Size;
			}
		}

		/// <summary>
		/// Change the layout of this color picker component based on the current settings.
		/// </summary>
		private void ChangeLayout()
		{
			this.SuspendLayout();
			int left = colorPicker.Left;
			textSelectionNone.Width = colorPicker.Width;
			textSelectionCustom.Width = colorPicker.Width;
			textSelectionNone.Left = left;
			textSelectionCustom.Left = left;
			separatorNearNone.Width = colorPicker.Width;
			separatorNearCustom.Width = colorPicker.Width;
			Width = colorPicker.Width + (2 * left);
			separatorNearNone.Height = separatorNearCustom.Height = 8;

			// Everything is first stacked as if both options were shown, and then restacked if
			// they are hidden. The picker's left offset is used as the margin on every side. With
			// the designer sizes, the width is 145 + 2 * 3 = 151.
			textSelectionNone.Top = left;
			separatorNearNone.Top = textSelectionNone.Bottom;
			colorPicker.Top = separatorNearNone.Bottom;
			separatorNearCustom.Top = colorPicker.Bottom;
			textSelectionCustom.Top = separatorNearCustom.Bottom;
			Height = textSelectionCustom.Bottom + left;

			if (!_showNone)
			{
				textSelectionNone.Visible = false;
				separatorNearNone.Visible = false;
				// Without 'none', the picker moves to the top margin and the custom row follows
				// it.
				colorPicker.Top = left;
				separatorNearCustom.Top = colorPicker.Bottom;
				textSelectionCustom.Top = separatorNearCustom.Bottom;
				Height = textSelectionCustom.Bottom + left;
			}

			if (_showNone)
			{
				textSelectionNone.Visible = true;
				separatorNearNone.Visible = true;
			}

			if (!_showCustom)
			{
				textSelectionCustom.Visible = false;
				separatorNearCustom.Visible = false;
				// This uses colorPicker.Bottom, so it must run after the none branch has possibly
				// moved the picker up.
				Height = colorPicker.Bottom + left;
			}

			if (_showCustom)
			{
				textSelectionCustom.Visible = true;
				separatorNearCustom.Visible = true;
			}

			this.ResumeLayout();
		}

		/// <summary>
		/// An event handler raised when an item is highlighted in an inner control.
		/// </summary>
		/// <param name="sender">The sender reference.</param>
		/// <param name="e">The event arguments.</param>
		private void OnItemHighLighted(object sender, EventArgs e)
		{
			if (sender == textSelectionNone)
			{
				// The field is written directly instead of through the HighlightedIndex setter.
				// That way the inner control that reported the highlight is not updated back or
				// given focus again.
				_highlightedIndex = NoneColorIndex;
			}
			else if (sender == textSelectionCustom)
			{
				_highlightedIndex = CustomColorIndex;
			}
			else if (sender == colorPicker)
			{
				// Out-of-range picker indices, such as -1 when the picker clears its highlight,
				// leave the highlight unchanged. The event is still raised.
				if (colorPicker.HighlightedIndex >= 0 && colorPicker.HighlightedIndex < 64)
				{
					_highlightedIndex = colorPicker.HighlightedIndex;
				}
			}
			else
			{
				return;
			}

			OnHighlightedIndexChanged();
		}

		/// <summary>
		/// Update the 'selected' property of current color table item.
		/// </summary>
		/// <param name="sender">The sender reference.</param>
		/// <param name="args">The event arguments.</param>
		private void CustomColorSelectionChanged(object sender, System.EventArgs args)
		{
			// If they selected a predefined color then make sure the custom is not selected
			if (CustomColorIndex != SelectedIndex)
			{
				// This keeps the custom row's selected flag consistent with SelectedIndex whenever
				// the row reports a change.
				textSelectionCustom.Selected = false;
			}
		}

		/// <summary>
		/// Update the 'selected' property of current color table item,
		/// select the 'none' text color option.
		/// </summary>
		/// <param name="sender">The sender reference.</param>
		/// <param name="args">The event arguments.</param>
		private void NoneColorSelectionChanged(object sender, System.EventArgs args)
		{
			// If they selected none, select the 'none' Text color option
			if (textSelectionNone.Selected == true)
			{
				// The change is routed through SelectedIndex so that the picker and the custom row
				// are cleared and SelectedIndexChanged is raised.
				this.SelectedIndex = NoneColorIndex;
			}
		}

		/// <summary>
		/// An event handler raised when selected index in color picker component is changed.
		/// </summary>
		/// <param name="sender">The sender reference.</param>
		/// <param name="args">The event arguments.</param>
		private void ColorPickerSelectedIndexChanged(object sender, EventArgs args)
		{
			// The picker's selection is mirrored through the setter. The setter's equality check
			// stops the round trip when it writes the same index back.
			SelectedIndex = colorPicker.SelectedIndex;
		}

		/// <summary>
		/// An event handler raised when mouse cursor leaves the color picker bounds.
		/// </summary>
		/// <param name="sender">The sender reference.</param>
		/// <param name="e">The event arguments.</param>
		private void ColorPickerLeavePickerBounds(object sender, KeyEventArgs e)
		{
			// The column is taken before the highlight leaves the grid. This lets the edge keys
			// wrap back into the same column: Down from 61 lands on 5, and Up from 5 lands on 61.
			_lastXPickerPosition = _highlightedIndex % 8;
			switch (e.KeyData)
			{
				case Keys.Down:
					if (!MoveToCustom() && !MoveToNone())
					{
						HighlightedIndex = _lastXPickerPosition;
					}

					break;

				case Keys.Up:
					if (!MoveToNone() && !MoveToCustom())
					{
						HighlightedIndex = 56 + _lastXPickerPosition;
					}

					break;

				case Keys.Left:
					if (!MoveToNone() && !MoveToCustom())
					{
						HighlightedIndex = 63;
					}

					break;

				case Keys.Right:
					if (!MoveToCustom() && !MoveToNone())
					{
						HighlightedIndex = 0;
					}

					break;

				// Escape restores the highlight to the current selection without changing the
				// selection.
				case Keys.Escape:
					_highlightedIndex = _selectedIndex;
					break;

				// Other keys return early, so no event is raised for them.
				default:
					return;
			}

			this.Invalidate();
			OnHighlightedIndexChanged();
		}

		/// <summary>
		/// An event handler raised when TableColor dialog is clicked.
		/// </summary>
		/// <param name="sender">The sender reference.</param>
		/// <param name="e">The event arguments.</param>
		private void TextSelectionCustomClick(object sender, EventArgs e)
		{
			using (CustomColorDialog dialog = new CustomColorDialog())
			{
				dialog.Color = CustomColor;
				// The selection changes only when the dialog returns OK. Cancelling keeps the
				// previous custom color.
				if (DialogResult.OK == dialog.ShowDialog())
				{
					CustomColor = dialog.Color;
					SelectedIndex = CustomColorIndex;

					// Force a refresh
					Invalidate();

					OnSelectedIndexChanged();
					OnHighlightedIndexChanged();
				}  
			}
		}

		/// <summary>
		/// Call when some move to left actions are made.
		/// If <seealso cref="ColorControl._showCustom"/> is true sets <seealso cref="ColorControl._lastXPickerPosition"/>,
		/// set <seealso cref="ColorControl._highlightedIndex"/> to CustomColorIndex and sets 'highlighted' to custom TextSelection,
		/// and none TextSelection is deselected in case that is selected.
		/// </summary>
		/// <returns>Whether <seealso cref="ColorControl._showCustom"/> is true.</returns>
		private bool MoveToCustom()
		{
			if (_showCustom)
			{
				_lastXPickerPosition = _highlightedIndex % 8;
				// The field is written directly and only the inner visuals are updated. The caller
				// is responsible for raising HighlightedIndexChanged. Returns false, changing
				// nothing, when the custom row is hidden.
				_highlightedIndex = CustomColorIndex;
				textSelectionCustom.Highlighted = true;
				textSelectionNone.Highlighted = false;
				colorPicker.HighlightedIndex = -1;
				textSelectionCustom.Select();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Call when some move to right actions are made.
		/// If <seealso cref="ColorControl._showNone"/> is true sets <seealso cref="ColorControl._lastXPickerPosition"/>,
		/// set <seealso cref="ColorControl._highlightedIndex"/> to NoneColorIndex and sets 'highlighted' to none TextSelection,
		/// and custom TextSelection is deselected in case that is selected.
		/// </summary>
		/// <returns>Whether <seealso cref="ColorControl._showNone"/> is true.</returns>
		private bool MoveToNone()
		{
			if (_showNone)
			{
				_lastXPickerPosition = _highlightedIndex % 8;
				// Same contract as MoveToCustom, but for the 'none' row.
				_highlightedIndex = NoneColorIndex;
				textSelectionNone.Highlighted = true;
				textSelectionCustom.Highlighted = false;
				colorPicker.HighlightedIndex = -1;
				textSelectionNone.Select();
				return true;
			}

			return false;
		}

		/// <summary>
		/// An event handler raised when mouse cursor leaves an inner component.
		/// </summary>
		/// <param name="sender">The sender reference.</param>
		/// <param name="e">The event arguments.</param>
		private void InnerControlMouseLeave(object sender, EventArgs e)
		{
			// Leaving any inner control drops the highlight back to the selected item. The event
			// is raised only when they differed.
			if (_highlightedIndex != _selectedIndex)
			{
				_highlightedIndex = _selectedIndex;
				OnHighlightedIndexChanged();
			}
		}

		/// <summary>
		/// Raises <seealso cref="ColorControl.HighlightedIndexChanged"/>.
		/// </summary>
		protected virtual void OnHighlightedIndexChanged()
		{
			if (null != HighlightedIndexChanged)
			{
				HighlightedIndexChanged(this, System.EventArgs.Empty);
			}
		}

		/// <summary>
		/// Raises <seealso cref="ColorControl.SelectedIndexChanged"/>.
		/// </summary>
		protected virtual void OnSelectedIndexChanged()
		{
			if (null != SelectedIndexChanged)
			{
				SelectedIndexChanged(this, System.EventArgs.Empty);
			}
		}

		/// <summary>
		/// Fires when cursor leave this color picker component bounds.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			// This is the same fallback as InnerControlMouseLeave, for leaving this control
			// itself.
			if (_highlightedIndex != _selectedIndex)
			{
				_highlightedIndex = _selectedIndex;
				OnHighlightedIndexChanged();
			}
		}

		/// <summary>
		/// Processes a keyboard input and return a value indicating whether it's processed.
		/// </summary>
		/// <param name="message">The message for input key.</param>
		/// <returns>True if current key input is processed, otherwise false.</returns>
		protected override bool ProcessKeyPreview(ref Message message)
		{
			if (WmKeyDown == message.Msg)
			{
				// WParam carries only the virtual-key code, so modifier bits are absent here.
				// Unlike the ProcessCmdKey path, Shift+Down is handled as Down.
				Keys keyData = (Keys)(int)message.WParam;
				if (this.ProcessKeyInternal(keyData))
				{
					return true;
				}
			}

			return base.ProcessKeyPreview(ref message);
		}

		/// <summary>
		/// Processes a command key.
		/// </summary>
		/// <param name="msg">The message for input key.</param>
		/// <param name="keyData">A System.Windows.Forms.Keys value representing the key to process. </param>
		/// <returns> true if the character was processed by the control; otherwise, false. </returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (this.ProcessKeyInternal(keyData))
			{
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Processes an input key.
		/// </summary>
		/// <param name="keyData">A System.Windows.Forms.Keys value representing the key to process. </param>
		/// <returns> true if the character was processed by the control; otherwise, false. </returns>
		private bool ProcessKeyInternal(Keys keyData)
		{
			// Vertical movement cycles none → grid → custom → none, skipping any hidden option.
			// Horizontal movement stops at cells 0 and 63. A handled key always returns true and
			// raises HighlightedIndexChanged, whether or not the highlight moved.
			switch (keyData)
			{
				case Keys.Down:
					// From 'none', or from custom when 'none' is hidden, the highlight enters the
					// top row at the remembered column.
					if (NoneColorIndex == _highlightedIndex || (CustomColorIndex == _highlightedIndex && !_showNone))
					{
						HighlightedIndex = _lastXPickerPosition;
					}
					else if (CustomColorIndex == _highlightedIndex && _showNone)
					{
						HighlightedIndex = NoneColorIndex;
					}
					else if (_highlightedIndex >= 56 && _showCustom)
					{
						HighlightedIndex = CustomColorIndex;
					}
					else if (_highlightedIndex < 56)
					{
						HighlightedIndex = _highlightedIndex + 8;
					}

					break;

				case Keys.Up:
					if (NoneColorIndex == _highlightedIndex && _showCustom)
					{
						HighlightedIndex = CustomColorIndex;
					}
					else if (CustomColorIndex == _highlightedIndex || (NoneColorIndex == _highlightedIndex && !_showCustom))
					{
						// The highlight enters the bottom row at the remembered column. For
						// example, column 3 gives 59.
						HighlightedIndex = 56 + _lastXPickerPosition;
					}
					else if (_highlightedIndex >= 0 && _highlightedIndex < 8 && _showNone)
					{
						HighlightedIndex = NoneColorIndex;
					}
					else if (_highlightedIndex >= 8)
					{
						HighlightedIndex = _highlightedIndex - 8;
					}

					break;

				case Keys.Left:
					if (NoneColorIndex == _highlightedIndex && _showCustom)
					{
						HighlightedIndex = CustomColorIndex;
					}
					else if (CustomColorIndex == _highlightedIndex)
					{
						HighlightedIndex = 63;
					}
					else if (_highlightedIndex > 0 && _highlightedIndex < 64)
					{
						HighlightedIndex = _highlightedIndex - 1;
					}

					break;

				case Keys.Right:
					if (NoneColorIndex == _highlightedIndex)
					{
						HighlightedIndex = 0;
					}
					else if (CustomColorIndex == _highlightedIndex && _showNone)
					{
						HighlightedIndex = NoneColorIndex;
					}
					else if (_highlightedIndex >= 0 && _highlightedIndex < 63)
					{
						HighlightedIndex = _highlightedIndex + 1;
					}

					break;

				case Keys.PageUp:
					if (!this.MoveToNone())
					{
						HighlightedIndex = 0;
					}

					break;

				case Keys.PageDown:
					if (!this.MoveToCustom())
					{
						HighlightedIndex = 63;
					}

					break;

				case Keys.Home:
					if (!this.MoveToNone())
					{
						HighlightedIndex = 0;
					}

					break;

				case Keys.End:
					if (!this.MoveToCustom())
					{
						HighlightedIndex = 63;
					}

					break;

				// Space and Enter commit the highlighted item as the selection.
				case Keys.Space:
					SelectedIndex = this._highlightedIndex;
					break;

				case Keys.Enter:
					SelectedIndex = this._highlightedIndex;
					break;

				default:
					return false;
			}

			OnHighlightedIndexChanged();
			return true;
		}
	}
}
