#region Using Directives

using System;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using EvroLix.WebServices;
using EvroLix.WSDataProvider.Books;

#endregion Using Directives

// Public members should have XML comments
#pragma warning disable 1591
public partial class Controls_LayoutControl : UserControl
{
	#region Members

	/// <summary>
	/// Indicates a -that the text is aligned left
	/// </summary>
	private const string c_sLeft = "left";
	/// <summary>
	/// Indicates a -that the text is aligned center
	/// </summary>
	private const string c_sCenter = "center";
	/// <summary>
	/// Indicates a -that the text is aligned right
	/// </summary>
	private const string c_sRight = "right";
	/// <summary>
	/// Indicates a -that the text is aligned
	/// </summary>
	private const string c_sTextAlignment = "text-align";
	/// <summary>
	/// Logmessage
	/// </summary>
	private const string c_sLogMsgPageLoad = "LayoutControl: page loading";
	/// <summary>
	/// Logmessage
	/// </summary>
	private const string c_sLogMsgSaveData = "LayoutControl: Show data";
	/// <summary>
	/// Logmessage
	/// </summary>
	private const string c_sLogMsgShowData = "LayoutControl: Save data";
	/// <summary>
	/// Logmessage
	/// </summary>
	private const string c_sLogMsgLocalize = "LayoutControl: Localize Site";
	/// <summary>
	/// Logmessage
	/// </summary>
	private const string c_sLogMsgInitialize = "LayoutControl: Initialize controls";
	/// <summary>
	/// Logmessage
	/// </summary>
	private const string c_sLogMsgHeaderLeftAligned = "LayoutControl: Header text is left aligned";
	/// <summary>
	/// Logmessage
	/// </summary>
	private const string c_sLogMsgHeaderCenterAligned = "LayoutControl: Header text is center aligned";
	/// <summary>
	/// Logmessage
	/// </summary>
	private const string c_sLogMsgHeaderRightAligned = "LayoutControl: Header text is right aligned";
	/// <summary>
	/// Logmessage
	/// </summary>
	private const string c_sLogMsgFooterLeftAligned = "LayoutControl: Footer text is left aligned";
	/// <summary>
	/// Logmessage
	/// </summary>
	private const string c_sLogMsgFooterCenterAligned = "LayoutControl: Footer text is center aligned";
	/// <summary>
	/// Logmessage
	/// </summary>
	private const string c_sLogMsgFooterRightAligned = "LayoutControl: Footer text is right aligned";

	#endregion Members

	#region Events

	/// <summary>
	/// Raised when information from this control has been validated.
	/// </summary>
	public event HasValidDataEventHandler HasValidData;

	/// <summary>
	/// Handles the firing of the HasValidData event
	/// </summary>
	/// <param name="e">EventArgs from the HasValidData event</param>
	protected virtual void OnHasValidData(ValidDataEventArgs e)
	{
		// Copying the delegate is not done here, so a handler detaching between the null test and
		// the call could leave it null; keep subscriptions stable while the wizard runs.
		if (HasValidData != null)
			HasValidData(this, e);
	}

	#endregion Events

	#region Event Handlers

	/// <summary>
	/// Initializes user interface - localizes all labels etc.
	/// </summary>
	/// <param name="sender">Caller</param>
	/// <param name="e">Event args</param>
	protected void Page_Load(object sender, EventArgs e)
	{
		// Any failure while localizing or filling the lists is only logged, so the step still
		// renders with whatever was set before the exception.
		try
		{
			// Only the first request fills the lists and clears the text boxes; on postbacks view
			// state keeps the user's edits, and re-running this would wipe them.
			if (!IsPostBack)
			{
				Log.WriteDebug(c_sLogMsgPageLoad);
				LocalizeSite();
				InitializeControls();
			}
		}
		catch (Exception ex)
		{
			Log.WriteDebug(ex);
		}
	}

	/// <summary>
	/// Populates the UI with user context
	/// </summary>
	private void LocalizeSite()
	{
		Log.WriteDebug(c_sLogMsgLocalize);

		lblPrintFolder.Text = Resources.Strings.LABEL_HEADER_AND_FOOTER_CAPTION;
		WriteDescription(Resources.Strings.LABEL_HEADER_AND_FOOTER_DESCRIPTION, true);
		this.panelHeader.GroupingText = Resources.Strings.LABEL_BOOK_PRINT_WIZARD_LAYOUT_HEADER__EXT;

		this.btnHeaderTextLeft.ToolTip = Resources.Strings.TOOLTIP_ALIGN_LEFT;
		this.btnHeaderTextCenter.ToolTip = Resources.Strings.TOOLTIP_ALIGN_CENTER;
		this.btnHeaderTextRight.ToolTip = Resources.Strings.TOOLTIP_ALIGN_RIGHT;

		chkHeaderSeparatorLine.Text = Resources.Strings.PrintWizard_Layout_HeaderSeparatorLine;
		this.panelFooter.GroupingText = Resources.Strings.LABEL_BOOK_PRINT_WIZARD_LAYOUT_FOOTER__EXT;

		this.btnFooterTextLeft.ToolTip = Resources.Strings.TOOLTIP_ALIGN_LEFT;
		this.btnFooterTextCenter.ToolTip = Resources.Strings.TOOLTIP_ALIGN_CENTER;
		this.btnFooterTextRight.ToolTip = Resources.Strings.TOOLTIP_ALIGN_RIGHT;

		chkFooterSeparatorLine.Text = Resources.Strings.PrintWizard_Layout_FooterSeparatorLine;

		this.panelPageNumbers.GroupingText = Resources.Strings.LABEL_BOOK_PRINT_WIZARD_LAYOUT_PAGE_NUMBERS__EXT;
		this.cbGlobalPageNumbering.Text = Resources.Strings.LABEL_USE_GLOBAL_PAGE_NUMBERING;
	}

	/// <summary>
	/// Initializes the control
	/// </summary>
	private void InitializeControls()
	{
		Log.WriteDebug(c_sLogMsgInitialize);
		// The header and footer start empty and unchecked; ShowData later overwrites them from the
		// session's report book.
		this.cbGlobalPageNumbering.Checked = false;
		this.cboReportHeaderVariables.Items.Clear();
		// Index 0 must stay the prompt entry: getInsertText returns nothing for it, and the change
		// handlers reset the selection back to it.
		this.cboReportHeaderVariables.Items.Add(Resources.Strings.PrintWizard_Layout_InsertInHeader);
		// The order of these four entries must match the cases 1 to 4 in getInsertText, or the
		// wrong placeholder is inserted.
		this.cboReportHeaderVariables.Items.Add(Resources.Strings.LABEL_CURRENT_DATE);
		this.cboReportHeaderVariables.Items.Add(Resources.Strings.LABEL_CURRENT_TIME);
		this.cboReportHeaderVariables.Items.Add(Resources.Strings.PrintWizard_Layout_ReportName);
		this.cboReportHeaderVariables.Items.Add(Resources.Strings.LABEL_PAGE_NUMBER);

		this.cboReportFooterVariables.Items.Clear();
		this.cboReportFooterVariables.Items.Add(Resources.Strings.PrintWizard_Layout_InsertInFooter);
		this.cboReportFooterVariables.Items.Add(Resources.Strings.LABEL_CURRENT_DATE);
		this.cboReportFooterVariables.Items.Add(Resources.Strings.LABEL_CURRENT_TIME);
		this.cboReportFooterVariables.Items.Add(Resources.Strings.PrintWizard_Layout_ReportName);
		this.cboReportFooterVariables.Items.Add(Resources.Strings.LABEL_PAGE_NUMBER);

		this.txtReportHeader.Text = string.Empty;
		this.txtReportFooter.Text = string.Empty;
	}

	#endregion

	#region BookPrintWizardStepPageInterface methods

	/// <summary>
	/// Shows the selected report book in the UI
	/// </summary>
	public void ShowData()
	{
		try
		{
			// This writes the "Show data" text even though the constant's name says save; the two
			// constant names are swapped.
			Log.WriteDebug(c_sLogMsgSaveData);

			ReportBook currentBook = TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook;

			// A null book or a null Header or Footer throws here and is only logged, leaving the
			// fields partly filled.
			this.txtReportHeader.Text = currentBook.Header.Text;
			// An alignment other than Left, Center or Right adds an empty text-align value, which
			// reads back as Left on save.
			this.txtReportHeader.Style.Add(c_sTextAlignment, GetHorizontalAlignmentAsString(currentBook.Header.Alignment));
			this.chkHeaderSeparatorLine.Checked = currentBook.Header.UseLineSeparator;

			this.txtReportFooter.Text = currentBook.Footer.Text;
			this.txtReportFooter.Style.Add(c_sTextAlignment, GetHorizontalAlignmentAsString(currentBook.Footer.Alignment));
			this.chkFooterSeparatorLine.Checked = currentBook.Footer.UseLineSeparator;

			this.cbGlobalPageNumbering.Checked = currentBook.GlobalPageNumbering;

			WriteDescription(Resources.Strings.LABEL_HEADER_AND_FOOTER_DESCRIPTION, true);
		}
		catch (Exception ex)
		{
			Log.WriteDebug(ex);
		}
	}

	/// <summary>
	/// Saves the layout information to the current report book.
	/// </summary>
	public void SaveData()
	{
		try
		{
			Log.WriteDebug(c_sLogMsgSaveData);
			SaveDataHelper();
		}
		catch (Exception ex)
		{
			Log.WriteDebug(ex);
		}
	}

	/// <summary>
	/// Ensures that the selected data is valid and we are good to go.
	/// </summary>
	/// <returns>True = data is valid, otherwise false</returns>
	public bool ValidateAndSaveData()
	{
		// This writes the "Save data" text even though the constant's name says show.
		Log.WriteDebug(c_sLogMsgShowData);

		bool dataOk = false;

		if (ValidateData())
		{
			dataOk = true;
			// Saving happens before listeners hear the result, so subscribers see the book already
			// updated when the data is valid.
			SaveDataHelper();
		}
		else
		{
			dataOk = false;
		}

		ValidDataEventArgs args = new ValidDataEventArgs();
		args.DataIsValid = dataOk;
		// The event fires on both outcomes; listeners must check DataIsValid rather than treat the
		// event itself as success.
		OnHasValidData(args);
		return dataOk;
	}

	/// <summary>
	/// Validates the layout data.
	/// </summary>
	/// <returns>True if the data is valid, false otherwise(error message visible to the user)</returns>
	public bool ValidateData()
	{
		//no validations needed :o)
		return true;
	}

	/// <summary>
	/// Saves the layout data to the current report book.
	/// </summary>
	private void SaveDataHelper()
	{
		// Unlike SaveData, a failure here is not caught when reached through ValidateAndSaveData
		// and will propagate to the caller.
		ReportBook currentBook = TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook;

		currentBook.Header.Text = this.txtReportHeader.Text;
		// Alignment is read back from the inline style set by ShowData or the buttons, so it
		// round-trips only as long as that style survives in view state.
		currentBook.Header.Alignment = GetHorizontalAlignment(txtReportHeader);
		currentBook.Header.UseLineSeparator = chkHeaderSeparatorLine.Checked;

		currentBook.Footer.Text = this.txtReportFooter.Text;
		currentBook.Footer.Alignment = GetHorizontalAlignment(txtReportFooter);
		currentBook.Footer.UseLineSeparator = chkFooterSeparatorLine.Checked;

		currentBook.GlobalPageNumbering = this.cbGlobalPageNumbering.Checked;
	}

	/// <summary>
	/// Prints the error message as feedback to the user
	/// </summary>
	/// <param name="ErrorMessage">The error message.</param>
	public void ShowErrorMessage(string ErrorMessage)
	{
		WriteDescription(ErrorMessage, false);
	}

	/// <summary>
	/// Writes the description text.
	/// </summary>
	/// <param name="message">Error message, if any</param>
	/// <param name="useDefaultForeColor">Uses default foreColor if true, otherwise uses Color.Red</param>
	private void WriteDescription(string message, bool useDefaultForeColor)
	{
		lblDescription.Text = message;
		if (useDefaultForeColor)
			lblDescription.ForeColor = Color.Black;
		else
			lblDescription.ForeColor = Color.Red;
	}

	#endregion BookPrintWizardStepPageInterface methods
	#region Private Methods

	/// <summary>
	/// Converts a <see cref="TextHAlignment"/> to its equivalent string representation.
	/// </summary>
	/// <param name="hAlign">Horizontal text alignment</param>
	/// <returns>Appropriate horizontal alignment as string or empty string if no proper alignment given</returns>
	private string GetHorizontalAlignmentAsString(TextHAlignment hAlign)
	{
		if (hAlign.Equals(TextHAlignment.Left)) return c_sLeft;
		else if (hAlign.Equals(TextHAlignment.Center)) return c_sCenter;
		else if (hAlign.Equals(TextHAlignment.Right)) return c_sRight;
		else return string.Empty;
	}

	/// <summary>
	/// Converts a style string contained in a text box to its equivalent <see cref="TextHAlignment"/> enumeration.
	/// </summary>
	/// <param name="textBox"><see cref="TextBox"/> containing the required style string</param>
	/// <returns><see cref="TextHAlignment"/> matching the alignment style string</returns>
	private TextHAlignment GetHorizontalAlignment(TextBox textBox)
	{
		// A missing or unknown text-align value falls back to Left, so saving a book whose
		// alignment was not one of the three changes it to Left.
		if (c_sLeft.Equals(textBox.Style[c_sTextAlignment])) return TextHAlignment.Left;
		else if (c_sCenter.Equals(textBox.Style[c_sTextAlignment])) return TextHAlignment.Center;
		else if (c_sRight.Equals(textBox.Style[c_sTextAlignment])) return TextHAlignment.Right;
		else return TextHAlignment.Left;
	}

	#endregion
	#region Button Event Handlers

	/// <summary>
	/// Aligns header text left.
	/// </summary>
	/// <param name="sender">Source of the event.</param>
	/// <param name="e">Data associated with the event.</param>
	protected void btnHeaderTextLeft_Click(Object sender, ImageClickEventArgs e)
	{
		Log.WriteDebug(c_sLogMsgHeaderLeftAligned);
		// Style.Add replaces any earlier text-align entry, so only the last button pressed counts.
		txtReportHeader.Style.Add(c_sTextAlignment, c_sLeft);
	}

	/// <summary>
	/// Aligns header text center.
	/// </summary>
	/// <param name="sender">Source of the event.</param>
	/// <param name="e">Data associated with the event.</param>
	protected void btnHeaderTextCenter_Click(Object sender, ImageClickEventArgs e)
	{
		Log.WriteDebug(c_sLogMsgHeaderCenterAligned);
		txtReportHeader.Style.Add(c_sTextAlignment, c_sCenter);
	}

	/// <summary>
	/// Aligns header text right.
	/// </summary>
	/// <param name="sender">Source of the event.</param>
	/// <param name="e">Data associated with the event.</param>
	protected void btnHeaderTextRight_Click(Object sender, ImageClickEventArgs e)
	{
		Log.WriteDebug(c_sLogMsgHeaderRightAligned);
		txtReportHeader.Style.Add(c_sTextAlignment, c_sRight);
	}

	/// <summary>
	/// Aligns footer text left.
	/// </summary>
	/// <param name="sender">Source of the event.</param>
	/// <param name="e">Data associated with the event.</param>
	protected void btnFooterTextLeft_Click(Object sender, ImageClickEventArgs e)
	{
		Log.WriteDebug(c_sLogMsgFooterLeftAligned);
		txtReportFooter.Style.Add(c_sTextAlignment, c_sLeft);
	}

	/// <summary>
	/// Aligns footer text center.
	/// </summary>
	/// <param name="sender">Source of the event.</param>
	/// <param name="e">Data associated with the event.</param>
	protected void btnFooterTextCenter_Click(Object sender, ImageClickEventArgs e)
	{
		Log.WriteDebug(c_sLogMsgFooterCenterAligned);
		txtReportFooter.Style.Add(c_sTextAlignment, c_sCenter);
	}

	/// <summary>
	/// Aligns footer text right.
	/// </summary>
	/// <param name="sender">Source of the event.</param>
	/// <param name="e">Data associated with the event.</param>
	protected void btnFooterTextRight_Click(Object sender, ImageClickEventArgs e)
	{
		Log.WriteDebug(c_sLogMsgFooterRightAligned);
		txtReportFooter.Style.Add(c_sTextAlignment, c_sRight);
	}
	/// <summary>
	/// Inserts text at the current cursor position in the report's footer.
	/// </summary>
	/// <param name="sender">Source of the event.</param>
	/// <param name="e">Data associated with the event.</param>
	protected void cboReportFooterVariables_SelectedIndexChanged(object sender, EventArgs e)
	{
		string insertText = getInsertText(cboReportFooterVariables.SelectedIndex);
		// Despite the summary, the code appends to the end of the text rather than inserting at
		// the cursor.
		this.txtReportFooter.Text += insertText;
		// Resetting to the prompt entry lets the same variable be picked again, which would
		// otherwise raise no change event.
		this.cboReportFooterVariables.SelectedIndex = 0;
		this.cboReportFooterVariables.Focus();
	}

	/// <summary>
	/// Inserts text at the current cursor position in the report's header.
	/// </summary>
	/// <param name="sender">Source of the event.</param>
	/// <param name="e">Data associated with the event.</param>
	protected void cboReportHeaderVariables_SelectedIndexChanged(object sender, EventArgs e)
	{
		string insertText = getInsertText(cboReportHeaderVariables.SelectedIndex);
		this.txtReportHeader.Text += insertText;
		this.cboReportHeaderVariables.SelectedIndex = 0;
		this.cboReportHeaderVariables.Focus();
	}
	/// <summary>
	/// Returns text corresponding to the selected item of a combo box.
	/// </summary>
	/// <param name="selectedIndex">The selected index of a drop down list of a combo box.</param>
	/// <returns>The appropiate string to add to a text box.</returns>
	private string getInsertText(int selectedIndex)
	{
		// These placeholder codes are written into the book's header and footer text; the index
		// mapping follows the item order set in InitializeControls.
		switch (selectedIndex)
		{
			case 1: //current date
				return "&D";
			case 2: //current time
				return "&T";
			case 3: //report name
				return "&A";
			case 4: //page number
				return "&P";

		}
		// Index 0 (the prompt) and any out-of-range index insert nothing.
		return string.Empty;
	}
	#endregion Button Event Handlers
}
#pragma warning restore 1591
