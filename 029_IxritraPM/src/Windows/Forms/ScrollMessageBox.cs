/*
 * A modal message box built on a Form, whose read-only, borderless text box scrolls when the
 * message is too large. Callers use the static Show overloads, which build the form through the
 * private constructor, run it with ShowDialog, dispose it and return the DialogResult. The
 * constructor only stores the options in fields through Initialize. The Load handler then labels
 * and places the three generic buttons, sets the icon, sizes the form to the measured text within
 * screen-derived limits, centres it and plays a sound. After that the Resize handler works out
 * which scrollbars the text box needs, except while ResizeForm sets the size itself under the
 * _ignoreResize flag.
 */
using System;

using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Ixritra.PM.Multimedia;


namespace Ixritra.PM.Windows.Forms
{
	public class ScrollMessageBox : System.Windows.Forms.Form
	{
		#region Constructors
		/// <summary>
		/// Private, so instances come only from the Show overloads. InitializeComponent must run
		/// first, because Initialize writes into the controls it creates; all layout waits for the
		/// Load event.
		/// </summary>
		private ScrollMessageBox(
			IWin32Window owner,
			string message,
			string caption,
			MessageBoxButtons buttons,
			MessageBoxIcon icon,
			MessageBoxDefaultButton defaultButton,
			FormBorderStyle borderStyle,
			bool wordWrap)
		{
			InitializeComponent();

			Initialize(owner, message, caption, buttons, icon,
				defaultButton, borderStyle, wordWrap);

			// Select so that caret is at start of text
			this._messageTextBox.Select(0, 0);
			this.Select();
		}
		#endregion

		#region Private fields

		/// <summary>
		/// Stored by Initialize and read in the Load handler, which picks the bitmap, the sound and
		/// whether the icon column is hidden from it.
		/// </summary>
		private MessageBoxIcon _iconType;
		private MessageBoxButtons _displayedButtons;
		/// <summary>
		/// Always set by Initialize, so the default-button switch in SetDisplayedButtons runs on
		/// every show.
		/// </summary>
		private MessageBoxDefaultButton? _defaultButton = null;
		/// <summary>
		/// Set only around the Size assignment in ResizeForm, so that the Resize handler skips the
		/// resize the code causes itself.
		/// </summary>
		private bool _ignoreResize;
		#endregion

		#region Constants

		// Border padding in pixels
		private const int LeftTextBorder = 11;
		private const int RightTextBorder = 4;
		private const int TopTextBorder = 11;
		private const int BottomTextBorder = 0;

		// Minimum and maximum sizes of the text area
		private Size _minTextSize = new Size(275, 40);

		/// <summary>
		/// Taken once per instance from the primary screen's working area. For example, 1920×1040
		/// gives 1094×936, the largest text area before scrollbars are forced.
		/// </summary>
		private Size _maxTextSize = new Size(
			(int)(Screen.PrimaryScreen.WorkingArea.Width * 0.57f),
			(int)(Screen.PrimaryScreen.WorkingArea.Height * 0.9f));

		#endregion

		#region ScrollMessageBox event handlers

		private void ScrollMessageBox_Load(object sender, System.EventArgs e)
		{
			// Buttons are set before ResizeForm because SetDisplayedButtons widens _minTextSize to
			// fit the visible buttons, and ResizeForm reads that minimum.
			SetDisplayedButtons(_displayedButtons);
			SetIcon(_iconType);

			ResizeForm();
			CenterOnScreen();

			// Play a sound according to which icon is being displayed
			switch (_iconType)
			{
				// Only Hand, Asterisk and Exclamation play a sound; Question and None stay silent.
				case MessageBoxIcon.Hand:
					Speaker.Beep(Speaker.MessageBoxSounds.Hand);
					break;
				case MessageBoxIcon.Asterisk:
					Speaker.Beep(Speaker.MessageBoxSounds.Asterisk);
					break;
				case MessageBoxIcon.Exclamation:
					Speaker.Beep(Speaker.MessageBoxSounds.Exclamation);
					break;
			}
		}

		/// <summary>
		/// Runs for resizes done by the user. The text is measured against the text box's current
		/// size, and scrollbars are added only where the padded text exceeds it; the form size
		/// itself is left as it is.
		/// </summary>
		private void ScrollMessageBox_Resize(object sender, EventArgs e)
		{
			// Ignore if we're in ResizeForm() because we need the resulting resize
			if (_ignoreResize)
				return;

			// Which scrollbars do we need, and how big should the form be?
			Size preferredTextSize = CalculateTextSize(_messageTextBox.Text, _messageTextBox.Font, _messageTextBox.Size);
			Size preferredTextBoxSize = CalculateTextBoxSize(preferredTextSize);
			// Cleared first so that a scrollbar from a larger earlier text box does not stay once
			// the text fits.
			_messageTextBox.ScrollBars = ScrollBars.None;
			if (preferredTextBoxSize.Height > _messageTextBox.Height)
			{
				_messageTextBox.ScrollBars = ScrollBars.Vertical;
				// A vertical bar takes width from the text, so it is counted before the horizontal
				// check below.
				preferredTextBoxSize.Width += SystemInformation.VerticalScrollBarWidth;
			}

			// Only add horizontal scrollbar if WordWrap is false
			if (!_messageTextBox.WordWrap && preferredTextBoxSize.Width > _messageTextBox.Width)
			{
				if (_messageTextBox.ScrollBars == ScrollBars.None)
					_messageTextBox.ScrollBars = ScrollBars.Horizontal;
				else
					_messageTextBox.ScrollBars = ScrollBars.Both;

				// Add height of horizontal scrollbar to preferred size
				preferredTextBoxSize.Height += SystemInformation.HorizontalScrollBarHeight;
				// The horizontal bar's height can push the text past the box's height, so a
				// vertical bar is then needed as well.
				if (preferredTextBoxSize.Height > _messageTextBox.Height)
					_messageTextBox.ScrollBars = ScrollBars.Both;
			}
		}
		#endregion

		#region Public static methods

		/// <summary>
		/// Each overload fills the arguments it lacks with these defaults: no owner, OK button, no
		/// icon, Button1, a sizable border and word wrap on.
		/// </summary>
		public static DialogResult Show(string message)
		{
			ScrollMessageBox messageBox = new ScrollMessageBox(null,
				message, null, MessageBoxButtons.OK, MessageBoxIcon.None,
				MessageBoxDefaultButton.Button1,
				FormBorderStyle.Sizable, true);

			DialogResult ds = messageBox.ShowDialog();
			// A form shown with ShowDialog is not disposed when it closes, so each overload
			// disposes it after reading the result.
			messageBox.Dispose();
			return ds;
		}

		public static DialogResult Show(string message, string caption)
		{
			ScrollMessageBox messageBox = new ScrollMessageBox(null,
				message, caption, MessageBoxButtons.OK, MessageBoxIcon.None,
				MessageBoxDefaultButton.Button1,
				FormBorderStyle.Sizable, true);

			DialogResult ds = messageBox.ShowDialog();
			messageBox.Dispose();
			return ds;
		}

		public static DialogResult Show(string message, string caption,
			MessageBoxButtons buttons)
		{
			ScrollMessageBox messageBox = new ScrollMessageBox(null,
				message, caption, buttons, MessageBoxIcon.None,
				MessageBoxDefaultButton.Button1,
				FormBorderStyle.Sizable, true);

			DialogResult ds = messageBox.ShowDialog();
			messageBox.Dispose();
			return ds;
		}

		public static DialogResult Show(string message, string caption,
			MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			ScrollMessageBox messageBox = new ScrollMessageBox(null,
				message, caption, buttons, icon,
				MessageBoxDefaultButton.Button1,
				FormBorderStyle.Sizable, true);

			DialogResult ds = messageBox.ShowDialog();
			messageBox.Dispose();
			return ds;
		}

		public static DialogResult Show(string message, string caption,
			MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			ScrollMessageBox messageBox = new ScrollMessageBox(null,
				message, caption, buttons, icon, defaultButton,
				FormBorderStyle.Sizable, true);

			DialogResult ds = messageBox.ShowDialog();
			messageBox.Dispose();
			return ds;
		}

		public static DialogResult Show(string message, string caption,
			MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton,
			FormBorderStyle borderStyle)
		{
			ScrollMessageBox messageBox = new ScrollMessageBox(null,
				message, caption, buttons, icon, defaultButton,
				borderStyle, true);

			DialogResult ds = messageBox.ShowDialog();
			messageBox.Dispose();
			return ds;
		}

		public static DialogResult Show(string message, string caption,
			MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton,
			FormBorderStyle borderStyle, bool wordWrap)
		{
			ScrollMessageBox messageBox = new ScrollMessageBox(null,
				message, caption, buttons, icon, defaultButton,
				borderStyle, wordWrap);

			DialogResult ds = messageBox.ShowDialog();
			messageBox.Dispose();
			return ds;
		}

		public static DialogResult Show(IWin32Window owner, string message)
		{
			ScrollMessageBox messageBox = new ScrollMessageBox(owner,
				message, null, MessageBoxButtons.OK, MessageBoxIcon.None,
				MessageBoxDefaultButton.Button1,
				FormBorderStyle.Sizable, true);

			DialogResult ds = messageBox.ShowDialog();
			messageBox.Dispose();
			return ds;
		}

		public static DialogResult Show(IWin32Window owner, string message,
			string caption)
		{
			ScrollMessageBox messageBox = new ScrollMessageBox(owner,
				message, caption, MessageBoxButtons.OK, MessageBoxIcon.None,
				MessageBoxDefaultButton.Button1,
				FormBorderStyle.Sizable, true);

			DialogResult ds = messageBox.ShowDialog();
			messageBox.Dispose();
			return ds;
		}

		public static DialogResult Show(IWin32Window owner, string message,
			string caption, MessageBoxButtons buttons)
		{
			ScrollMessageBox messageBox = new ScrollMessageBox(owner,
				message, caption, buttons, MessageBoxIcon.None,
				MessageBoxDefaultButton.Button1,
				FormBorderStyle.Sizable, true);

			DialogResult ds = messageBox.ShowDialog();
			messageBox.Dispose();
			return ds;
		}

		public static DialogResult Show(IWin32Window owner, string message,
			string caption, MessageBoxButtons buttons,
			MessageBoxIcon icon)
		{
			ScrollMessageBox messageBox = new ScrollMessageBox(owner,
				message, caption, buttons, icon,
				MessageBoxDefaultButton.Button1,
				FormBorderStyle.Sizable, true);

			DialogResult ds = messageBox.ShowDialog();
			messageBox.Dispose();
			return ds;
		}

		public static DialogResult Show(IWin32Window owner, string message,
			string caption, MessageBoxButtons buttons,
			MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			ScrollMessageBox messageBox = new ScrollMessageBox(owner,
				message, caption, buttons, icon, defaultButton,
				FormBorderStyle.Sizable, true);

			DialogResult ds = messageBox.ShowDialog();
			messageBox.Dispose();
			return ds;
		}

		public static DialogResult Show(IWin32Window owner, string message,
			string caption, MessageBoxButtons buttons,
			MessageBoxIcon icon, MessageBoxDefaultButton defaultButton,
			FormBorderStyle borderStyle)
		{
			ScrollMessageBox messageBox = new ScrollMessageBox(owner,
				message, caption, buttons, icon, defaultButton,
				borderStyle, true);

			DialogResult ds = messageBox.ShowDialog();
			messageBox.Dispose();
			return ds;
		}

		public static DialogResult Show(IWin32Window owner, string message,
			string caption, MessageBoxButtons buttons,
			MessageBoxIcon icon, MessageBoxDefaultButton defaultButton,
			System.Windows.Forms.FormBorderStyle borderStyle, bool wordWrap)
		{
			ScrollMessageBox messageBox = new ScrollMessageBox(owner,
				message, caption, buttons, icon, defaultButton,
				borderStyle, wordWrap);

			DialogResult ds = messageBox.ShowDialog();
			messageBox.Dispose();
			return ds;
		}
		#endregion

		#region Private methods

		private void SetIcon(MessageBoxIcon iconType)
		{
			Bitmap setIcon = null;

			// Any other value, including None, leaves setIcon null, and the picture box is then
			// hidden.
			switch (iconType)
			{
				case MessageBoxIcon.Hand:			// Same as Stop
					setIcon = SystemIcons.Error.ToBitmap();
					break;
				case MessageBoxIcon.Asterisk:		// Same as Information
					setIcon = SystemIcons.Information.ToBitmap();
					break;
				case MessageBoxIcon.Question:
					setIcon = SystemIcons.Question.ToBitmap();
					break;
				case MessageBoxIcon.Exclamation:	// Same as Warning
					setIcon = SystemIcons.Warning.ToBitmap();
					break;
			}

			if (setIcon != null)
			{
				setIcon.MakeTransparent();
				this._iconPictureBox.Image = setIcon;
				this._iconPictureBox.Visible = true;
			}
			else
				_iconPictureBox.Visible = false;
		}

		/// <summary>
		/// Centres the visible buttons by sliding the designer-placed ones to the right; the
		/// three-button cases keep their designer positions. It assumes _button1 lies left of
		/// _button2 with the same spacing.
		/// </summary>
		private void RepositionDisplayedButtons(MessageBoxButtons buttons)
		{
			// We'll center the buttons

			// Width of button (they're all the same width)
			int	buttonWidth = _button1.Size.Width;
			int buttonSpacingWidth;

			// Width to decrease the point from after the button
			int buttonSpacingWidthToSubtract = 0;

			// Width between OK and Cancel
			buttonSpacingWidth = _button2.Location.X - (_button1.Location.X + buttonWidth);

			switch (buttons)
			{
				// One button moves right by a button width plus a gap, taking _button2's slot.
				// With width 75 and gap 6 that is 81 pixels.
				case MessageBoxButtons.OK:
					Point location = _button1.Location;
					location.X += (buttonWidth + buttonSpacingWidth);
					_button1.Location = location;
					break;
				case MessageBoxButtons.OKCancel:
					// Half a button plus half a gap, for example 37 + 3 = 40 pixels. Moving both
					// buttons by this amount centres the pair where the middle of three would sit.
					buttonSpacingWidthToSubtract = ((buttonWidth / 2) + (buttonSpacingWidth / 2));
					location = _button1.Location;
					location.X += buttonSpacingWidthToSubtract;
					_button1.Location = location;

					location = _button2.Location;
					location.X += buttonSpacingWidthToSubtract;
					_button2.Location = location;
					break;
				case MessageBoxButtons.RetryCancel:
					buttonSpacingWidthToSubtract = ((buttonWidth / 2) + (buttonSpacingWidth / 2));
					location = _button1.Location;
					location.X += buttonSpacingWidthToSubtract;
					_button1.Location = location;

					location = _button2.Location;
					location.X += buttonSpacingWidthToSubtract;
					_button2.Location = location;
					break;
				case MessageBoxButtons.YesNo:
					buttonSpacingWidthToSubtract = ((buttonWidth / 2) + (buttonSpacingWidth / 2));
					location = _button1.Location;
					location.X += buttonSpacingWidthToSubtract;
					_button1.Location = location;

					location = _button2.Location;
					location.X += buttonSpacingWidthToSubtract;
					_button2.Location = location;
					break;
				case MessageBoxButtons.AbortRetryIgnore:
				case MessageBoxButtons.YesNoCancel:
					break;
			}
		}

		private void SetDisplayedButtons(MessageBoxButtons buttons)
		{
			RepositionDisplayedButtons(buttons);

			int buttonWidth = _button1.Width;
			// The gap is read after repositioning. It stays correct for the two-button and
			// three-button cases because their buttons move together; the OK case never uses it.
			int spacingWidth = _button2.Location.X - (_button1.Location.X + buttonWidth);

			switch (buttons)
			{
				case MessageBoxButtons.OK:
					_button1.Text = _okButton.Text;
					_button1.DialogResult = DialogResult.OK;
					_button2.Visible = false;
					_button3.Visible = false;
					AcceptButton = _button1;

					// Makes the text area at least as wide as the button row. For OK with a
					// 75-pixel button this is 75 + 11 + 4 = 90.
					_minTextSize.Width = buttonWidth + LeftTextBorder + RightTextBorder;
					break;
				case MessageBoxButtons.OKCancel:
					_button1.Text = _okButton.Text;
					_button1.DialogResult = DialogResult.OK;
					_button2.Text = _cancelButton.Text;
					_button2.DialogResult = DialogResult.Cancel;
					_button3.Visible = false;
					AcceptButton = _button1;

					_minTextSize.Width = (buttonWidth * 2) + spacingWidth + LeftTextBorder + RightTextBorder;
					break;
				case MessageBoxButtons.RetryCancel:
					_button1.Text = _retryButton.Text;
					_button1.DialogResult = DialogResult.Retry;
					_button2.Text = _cancelButton.Text;
					_button2.DialogResult = DialogResult.Cancel;
					_button3.Visible = false;
					AcceptButton = _button1;

					_minTextSize.Width = (buttonWidth * 2) + spacingWidth + LeftTextBorder + RightTextBorder;
					break;
				case MessageBoxButtons.YesNo:
					_button1.Text = _yesButton.Text;
					_button1.DialogResult = DialogResult.Yes;
					_button2.Text = _noButton.Text;
					_button2.DialogResult = DialogResult.No;
					_button3.Visible = false;
					AcceptButton = _button1;

					_minTextSize.Width = (buttonWidth * 2) + spacingWidth + LeftTextBorder + RightTextBorder;
					break;
				case MessageBoxButtons.YesNoCancel:
					_button1.Text = _yesButton.Text;
					_button1.DialogResult = DialogResult.Yes;
					_button2.Text = _noButton.Text;
					_button2.DialogResult = DialogResult.No;
					_button3.Text = _cancelButton.Text;
					_button3.DialogResult = DialogResult.Cancel;
					AcceptButton = _button1;

					// Three buttons with a 6-pixel gap give 225 + 12 + 15 = 252 pixels.
					_minTextSize.Width = (buttonWidth * 3) + (spacingWidth * 2) + LeftTextBorder + RightTextBorder;
					break;
				case MessageBoxButtons.AbortRetryIgnore:
					_button1.Text = _abortButton.Text;
					_button1.DialogResult = DialogResult.Abort;
					_button2.Text = _retryButton.Text;
					_button2.DialogResult = DialogResult.Retry;
					_button3.Text = _ignoreButton.Text;
					_button3.DialogResult = DialogResult.Ignore;
					AcceptButton = _button3;

					_minTextSize.Width = (buttonWidth * 3) + (spacingWidth * 2) + LeftTextBorder + RightTextBorder;
					break;
			}

			// Set tabs and focus.
			if (_defaultButton != null)
			{
				// This choice replaces the AcceptButton picked above; for example,
				// AbortRetryIgnore with Button1 makes Abort the default instead of Ignore.
				switch (_defaultButton)
				{
					case MessageBoxDefaultButton.Button1:
						AcceptButton = _button1;
						break;
					case MessageBoxDefaultButton.Button2:
						AcceptButton = _button2;
						break;
					case MessageBoxDefaultButton.Button3:
						AcceptButton = _button3;
						break;
				}
			}

			// The accept button gets tab index 0 and the others follow in rotation, so focus
			// starts on the default button and cycles through the rest.
			if (AcceptButton == _button1)
			{
				_button1.TabIndex = 0;
				_button2.TabIndex = 1;
				_button3.TabIndex = 2;
			}

			if (AcceptButton == _button2)
			{
				_button1.TabIndex = 2;
				_button2.TabIndex = 0;
				_button3.TabIndex = 1;
			}

			if (AcceptButton == _button3)
			{
				_button1.TabIndex = 1;
				_button2.TabIndex = 2;
				_button3.TabIndex = 0;
			}
		}

		/// <summary>
		/// Sizes the form so the text box fits the measured message within _minTextSize and
		/// _maxTextSize, and places the text box. Scrollbars are chosen only when the maximum caps
		/// the size, and a horizontal bar only when word wrap is off.
		/// </summary>
		private void ResizeForm()
		{
			// Fixed distances
			Size difference = new Size(
				this.Width - _messagePanel.Width,
				this.Height - _messagePanel.Height);

			// Without an icon, the icon panel's width is taken out of the fixed margin so the form
			// shrinks by that amount.
			if (_iconType == MessageBoxIcon.None)
			{
				_iconPanel.Visible = false;
				difference.Width -= _iconPanel.Width;
			}

			// Size of text
			Size textSize = CalculateTextSize(_messageTextBox.Text,
				_messageTextBox.Font, _maxTextSize);

			// Test whether we will need to scroll:
			Size textBoxSize = CalculateTextBoxSize(textSize);

			// Use minimum size if necessary
			if (textBoxSize.Height < _minTextSize.Height)
				textBoxSize.Height = _minTextSize.Height;
			// The minimum keeps the button row from being cut off when the message is short.
			if (textBoxSize.Width < _minTextSize.Width)
				textBoxSize.Width = _minTextSize.Width;

			// Forget about the button sizes for now
			// If we're too high...
			if (textBoxSize.Height > _maxTextSize.Height)
			{
				// Capping the height means the remaining text has to scroll, so the vertical bar
				// is set at the same time.
				textBoxSize.Height = _maxTextSize.Height;
				_messageTextBox.ScrollBars = ScrollBars.Vertical;
			}
			// If we're too wide...
			if (!_messageTextBox.WordWrap && textBoxSize.Width > _maxTextSize.Width)
			{
				textBoxSize.Width = _maxTextSize.Width;
				if (_messageTextBox.ScrollBars == ScrollBars.None)
					_messageTextBox.ScrollBars = ScrollBars.Horizontal;
				else
					_messageTextBox.ScrollBars = ScrollBars.Both;
			}

			// We'd better add the width of the vertical scrollbar to width if it's needed now
			if (_messageTextBox.ScrollBars == ScrollBars.Vertical
				|| _messageTextBox.ScrollBars == ScrollBars.Both)
				textBoxSize.Width += SystemInformation.VerticalScrollBarWidth;
			// The bars' space is added after clamping, so the area left for text stays within the
			// maximum.
			if (_messageTextBox.ScrollBars == ScrollBars.Horizontal
				|| _messageTextBox.ScrollBars == ScrollBars.Both)
				textBoxSize.Height += SystemInformation.HorizontalScrollBarHeight;

			// Size of MessageTextBox == size of form - "difference" (calculated above)
			Size formSize = textBoxSize + difference;
			// Fixed extra padding on top of the margins measured from the designer layout.
			formSize.Width += 15;
			formSize.Height += 11;

			// The Resize handler would otherwise test scrollbars against the text box's old size,
			// before it is changed below.
			_ignoreResize = true;
			Size = formSize;
			_ignoreResize = false;

			// Move MessageTextBoxTo where it should be
			Point messageTextBoxLocation = new Point(
				LeftTextBorder, TopTextBorder);
			// Fixed at the left and top borders, which matches the LeftTextBorder and
			// RightTextBorder widths counted in _minTextSize.
			_messageTextBox.Location = messageTextBoxLocation;

			// And adjust its size
			_messageTextBox.Size = textBoxSize;
		}

		private Size CalculateTextSize(string text, Font font, Size proposedSize)
		{
			// Get size for the text when it's displayed in a message box
			TextFormatFlags flags = TextFormatFlags.Default;
			// With WordBreak the text wraps to the proposed width, so only the height grows.
			// Default flags measure each line unbroken, so long lines report a width beyond the
			// proposal.
			if (_messageTextBox.WordWrap)
				flags = TextFormatFlags.WordBreak;

			Size textSize = TextRenderer.MeasureText(
				text, font, proposedSize, flags);
			return textSize;
		}

		private Size CalculateTextBoxSize(Size textSize)
		{
			// According to the property textBox1.PreferredSize, a TextBox
			// seems to have a non-client size of five pixels (i.e. the
			// additional width required by a TextBox is 10 pixels). The
			// specified width for TextBox.MaximumSize includes this
			// non-client area.
			textSize.Width += 10;
			// Adds the 5-pixel frame on each side to both axes. For example, text 300×80 needs a
			// 310×90 box.
			textSize.Height += 10;
			return textSize;
		}

		private void CenterOnScreen()
		{
			Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
			// Halves the spare space on each axis. A 1920×1040 working area and a 400×300 form
			// give (760, 370).
			Point location = new Point(
				(workingArea.Width - Size.Width) / 2,
				(workingArea.Height - Size.Height) / 2);
			Location = location;
		}

		private void Initialize(
			IWin32Window owner,
			string message,
			string caption,
			MessageBoxButtons displayedButtons,
			MessageBoxIcon iconType,
			MessageBoxDefaultButton defaultButton,
			FormBorderStyle borderStyle,
			bool wordWrap)
		{
			// These controls exist only after InitializeComponent, which is why the constructor
			// calls it first.
			_messageTextBox.Text = message;
			_messageTextBox.WordWrap = wordWrap;
			FormBorderStyle = borderStyle;

			if (owner != null)
			{
				// Use the form that holds the given window as owner
				Form ownerForm = null;
				// Resolves the given window handle to its control. A Form is used directly, any
				// other control is replaced by its top-level Form, and an unresolved handle leaves
				// Owner unset.
				Control control1 = Control.FromHandle(owner.Handle);

				if (control1 is Form)
					ownerForm = (Form)control1;
				else if (control1 != null && control1.TopLevelControl is Form)
					ownerForm = (Form)control1.TopLevelControl;

				if (ownerForm != null)
					Owner = ownerForm;
			}

			Text = caption;
			// The button, icon and default-button settings are applied later in the Load handler,
			// not here.
			_displayedButtons = displayedButtons;
			_iconType = iconType;
			_defaultButton = defaultButton;
		}

		/// <summary>
		///	Releases the resources used by the Form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only dispose when called from Form::Dispose()
			if(disposing && components != null)
			{
				components.Dispose();
			}

			// Finally, dispose of base class
			base.Dispose(disposing);
		}

		#endregion

		#region Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Panel _iconPanel;
		private System.Windows.Forms.Panel _messagePanel;
		private System.Windows.Forms.Panel _buttonPanel;
		private System.Windows.Forms.PictureBox _iconPictureBox;

		/// <summary>
		/// Hidden label holders in the icon panel: SetDisplayedButtons copies their resource-loaded
		/// Text onto _button1 to _button3.
		/// </summary>
		private System.Windows.Forms.Button _okButton;
		private System.Windows.Forms.Button _errorButton;
		private System.Windows.Forms.Button _cancelButton;
		private System.Windows.Forms.Button _ignoreButton;
		private System.Windows.Forms.Button _abortButton;
		private System.Windows.Forms.Button _yesButton;
		private System.Windows.Forms.Button _noButton;
		private System.Windows.Forms.Button _retryButton;
		private System.Windows.Forms.TextBox _messageTextBox;

		/// <summary>
		/// The three buttons actually shown. Their text, DialogResult, visibility and position are
		/// set per MessageBoxButtons value in SetDisplayedButtons.
		/// </summary>
		private System.Windows.Forms.Button _button1;
		private System.Windows.Forms.Button _button2;
		private System.Windows.Forms.Button _button3;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScrollMessageBox));
			this._iconPanel = new System.Windows.Forms.Panel();
			this._iconPictureBox = new System.Windows.Forms.PictureBox();
			this._okButton = new System.Windows.Forms.Button();
			this._errorButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this._ignoreButton = new System.Windows.Forms.Button();
			this._abortButton = new System.Windows.Forms.Button();
			this._yesButton = new System.Windows.Forms.Button();
			this._noButton = new System.Windows.Forms.Button();
			this._retryButton = new System.Windows.Forms.Button();
			this._messagePanel = new System.Windows.Forms.Panel();
			this._messageTextBox = new System.Windows.Forms.TextBox();
			this._buttonPanel = new System.Windows.Forms.Panel();
			this._button1 = new System.Windows.Forms.Button();
			this._button2 = new System.Windows.Forms.Button();
			this._button3 = new System.Windows.Forms.Button();
			this._iconPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._iconPictureBox)).BeginInit();
			this._messagePanel.SuspendLayout();
			this._buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _iconPanel
			// 
			this._iconPanel.Controls.Add(this._iconPictureBox);
			this._iconPanel.Controls.Add(this._okButton);
			this._iconPanel.Controls.Add(this._errorButton);
			this._iconPanel.Controls.Add(this._cancelButton);
			this._iconPanel.Controls.Add(this._ignoreButton);
			this._iconPanel.Controls.Add(this._abortButton);
			this._iconPanel.Controls.Add(this._yesButton);
			this._iconPanel.Controls.Add(this._noButton);
			this._iconPanel.Controls.Add(this._retryButton);
			resources.ApplyResources(this._iconPanel, "_iconPanel");
			this._iconPanel.Name = "_iconPanel";
			// 
			// _iconPictureBox
			// 
			resources.ApplyResources(this._iconPictureBox, "_iconPictureBox");
			this._iconPictureBox.Name = "_iconPictureBox";
			this._iconPictureBox.TabStop = false;
			// 
			// _okButton
			// 
			resources.ApplyResources(this._okButton, "_okButton");
			this._okButton.Name = "_okButton";
			// 
			// _errorButton
			// 
			resources.ApplyResources(this._errorButton, "_errorButton");
			this._errorButton.Name = "_errorButton";
			// 
			// _cancelButton
			// 
			resources.ApplyResources(this._cancelButton, "_cancelButton");
			this._cancelButton.Name = "_cancelButton";
			// 
			// _ignoreButton
			// 
			resources.ApplyResources(this._ignoreButton, "_ignoreButton");
			this._ignoreButton.Name = "_ignoreButton";
			// 
			// _abortButton
			// 
			resources.ApplyResources(this._abortButton, "_abortButton");
			this._abortButton.Name = "_abortButton";
			// 
			// _yesButton
			// 
			resources.ApplyResources(this._yesButton, "_yesButton");
			this._yesButton.Name = "_yesButton";
			// 
			// _noButton
			// 
			resources.ApplyResources(this._noButton, "_noButton");
			this._noButton.Name = "_noButton";
			// 
			// _retryButton
			// 
			resources.ApplyResources(this._retryButton, "_retryButton");
			this._retryButton.Name = "_retryButton";
			// 
			// _messagePanel
			// 
			this._messagePanel.Controls.Add(this._messageTextBox);
			resources.ApplyResources(this._messagePanel, "_messagePanel");
			this._messagePanel.Name = "_messagePanel";
			// 
			// _messageTextBox
			// 
			resources.ApplyResources(this._messageTextBox, "_messageTextBox");
			this._messageTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._messageTextBox.Name = "_messageTextBox";
			this._messageTextBox.ReadOnly = true;
			// 
			// _buttonPanel
			// 
			this._buttonPanel.Controls.Add(this._button1);
			this._buttonPanel.Controls.Add(this._button2);
			this._buttonPanel.Controls.Add(this._button3);
			resources.ApplyResources(this._buttonPanel, "_buttonPanel");
			this._buttonPanel.Name = "_buttonPanel";
			// 
			// _button1
			// 
			resources.ApplyResources(this._button1, "_button1");
			this._button1.Name = "_button1";
			// 
			// _button2
			// 
			resources.ApplyResources(this._button2, "_button2");
			this._button2.Name = "_button2";
			// 
			// _button3
			// 
			resources.ApplyResources(this._button3, "_button3");
			this._button3.Name = "_button3";
			// 
			// ScrollMessageBox
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._messagePanel);
			this.Controls.Add(this._iconPanel);
			this.Controls.Add(this._buttonPanel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScrollMessageBox";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ScrollMessageBox_Load);
			this.Resize += new System.EventHandler(this.ScrollMessageBox_Resize);
			this._iconPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._iconPictureBox)).EndInit();
			this._messagePanel.ResumeLayout(false);
			this._messagePanel.PerformLayout();
			this._buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
