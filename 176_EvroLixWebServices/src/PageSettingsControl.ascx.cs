/*
 * Drives a page-setup step for printing the report book held in the session: paper size,
 * orientation, centering, margins, scaling and grid options. On first load it localizes captions
 * and fills default control values. ShowData then copies the book's settings into the controls,
 * and SaveData or ValidateAndSaveData copies them back into the same session book. Validation runs
 * section by section, stops at the first failure and shows that message in red in the description
 * label. The outcome is raised through HasValidData so the host can enable or disable its finish
 * step. HasPermission decides whether some sections can be edited.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using Resources;

using EvroLix.WSDataProvider;
using EvroLix.WSDataProvider.Books;

namespace EvroLix.WebServices
{
    public partial class Controls_PageSettingsControl : UserControl
    {
        /// <summary>
        /// Raised with DataIsValid after validation so the owner can react to the current input.
        /// </summary>
        public event HasValidDataEventHandler HasValidData;

        /// <summary>
        /// The null check means nothing happens when no handler is attached.
        /// </summary>
        protected virtual void OnHasValidData(ValidDataEventArgs e)
        {
            if (HasValidData != null)
            {
                HasValidData(this, e);
            }
        }
        /// <summary>
        /// Style pair applied to every numeric text box so their numbers line up on the right.
        /// </summary>
        private const string c_sTextAlignment = "text-align";
        private const string c_sRight = "right";
        private const string c_sLogMsgPageLoad = "PageSettingsControl: page loading";
        private const string c_sLogMsgShowData = "PageSettingsControl: Showing data";
        private const string c_sLogMsgSaveData = "PageSettingsControl: Validating and saving data";
        private const string c_sLogMsgLocalize = "PageSettingsControl: Localizing Site";
        private const string c_sLogMsgInitialize = "PageSettingsControl: Initializing controls";
        private const string c_sLogMsgSetDefaultMarginsValues = "PageSettingsControl: Setting default margins values";

        /// <summary>
        /// Only the first request localizes and initializes. On postback the controls keep their
        /// posted state, and resetting them here would discard the user's input. Exceptions are
        /// logged and swallowed, so a failure leaves the control partly set up instead of failing
        /// the page.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (IsPostBack == false)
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
        /// Both fit-to options get the same caption. The page width and page height labels beside
        /// them tell them apart.
        /// </summary>
        private void LocalizeSite()
        {
            Log.WriteDebug(c_sLogMsgLocalize);

            lblPrintFolder.Text = Strings.LABEL_PAGE_SETUP_CAPTION;
            WriteDescription(Strings.LABEL_PAGE_SETUP_DESCRIPTION, true);
            panelPaper.GroupingText = Strings.LABEL_BOOK_PRINT_WIZARD_PAPER__EXT;
            lblPaperSize.Text = Strings.LABEL_BOOK_PRINT_PAPER_SIZE;
            panelOrientation.GroupingText = Strings.LABEL_BOOK_PRINT_WIZARD_ORIENTATION__EXT;
            panelCentered.GroupingText = Strings.LABEL_BOOK_PRINT_WIZARD_CENTERED__EXT;
            panelMargins.GroupingText = Strings.LABEL_BOOK_PRINT_WIZARD_MARGINS__EXT;
            lblLeft.Text = Strings.LABEL_BOOK_PRINT_WIZARD_MARGINS_LEFT;
            lblRight.Text = Strings.LABEL_BOOK_PRINT_WIZARD_MARGINS_RIGHT;
            lblTop.Text = Strings.LABEL_BOOK_PRINT_WIZARD_MARGINS_TOP;
            lblBottom.Text = Strings.LABEL_BOOK_PRINT_WIZARD_MARGINS_BOTTOM;
            lblHeader.Text = Strings.LABEL_BOOK_PRINT_WIZARD_MARGINS_HEADER;
            lblFooter.Text = Strings.LABEL_BOOK_PRINT_WIZARD_MARGINS_FOOTER;
            panelScaling.GroupingText = Strings.LABEL_BOOK_PRINT_WIZARD_SCALING__EXT;
            optScaleTo.Text = Strings.LABEL_BOOK_PRINT_WIZARD_SCALE_TO;
            optFitToWidth.Text = Strings.LABEL_BOOK_PRINT_WIZARD_FIT_TO;
            optFitToHeight.Text = Strings.LABEL_BOOK_PRINT_WIZARD_FIT_TO;
            lblFitToWidth.Text = Strings.LABEL_BOOK_PRINT_WIZARD_SCALING_PAGE_WIDTH;
            lblFitToHeight.Text = Strings.LABEL_BOOK_PRINT_WIZARD_SCALING_PAGE_HEIGHT;
            panelGridOption.GroupingText = Strings.LABEL_BOOK_PRINT_WIZARD_GRID_OPTIONS__EXT;
            optRowHeadings.Text = Strings.LABEL_BOOK_PRINT_WIZARD_ROW_HEADINGS;
            optRowHeadingsOnFirstPage.Text = Strings.LABEL_BOOK_PRINT_WIZARD_ONLY_ON_FIRST_PAGE;
            optColumnHeadings.Text = Strings.LABEL_BOOK_PRINT_WIZARD_COLUMN_HEADINGS;
            optColumnHeadingsOnFirstPage.Text = Strings.LABEL_BOOK_PRINT_WIZARD_ONLY_ON_FIRST_PAGE;
            optCellGrid.Text = Strings.LABEL_BOOK_PRINT_WIZARD_CELL_GRID;
        }

        /// <summary>
        /// Paper sizes are left empty here and filled later by ShowData from the book. Orientation
        /// items are added as portrait then landscape, and centering items as horizontal then
        /// vertical. The Set and Save methods depend on those positions at indexes 0 and 1.
        /// </summary>
        private void InitializeControls()
        {
            Log.WriteDebug(c_sLogMsgInitialize);

            cboPaperSize.Items.Clear();
            cboPaperSize.AutoPostBack = false;

            rblOrientation.Items.Clear();
            rblOrientation.Items.Add(new ListItem(Strings.LABEL_BOOK_PRINT_WIZARD_ORIENTATION_PORTRAIT));
            rblOrientation.Items.Add(new ListItem(Strings.LABEL_BOOK_PRINT_WIZARD_ORIENTATION_LANDSCAPE));
            rblOrientation.AutoPostBack = false;
            rblOrientation.CellSpacing = 10;

            cblCentered.Items.Clear();
            cblCentered.Items.Add(new ListItem(Strings.LABEL_BOOK_PRINT_WIZARD_CENTERED_HORIZONTALLY));
            cblCentered.Items.Add(new ListItem(Strings.LABEL_BOOK_PRINT_WIZARD_CENTERED_VERTICALLY));
            cblCentered.AutoPostBack = false;
            cblCentered.CellSpacing = 10;
            ClearMargins();
            txtLeft.Style.Add(c_sTextAlignment, c_sRight);
            txtRight.Style.Add(c_sTextAlignment, c_sRight);
            txtTop.Style.Add(c_sTextAlignment, c_sRight);
            txtBottom.Style.Add(c_sTextAlignment, c_sRight);
            txtHeader.Style.Add(c_sTextAlignment, c_sRight);
            txtFooter.Style.Add(c_sTextAlignment, c_sRight);

            // Defaults are 100 percent and one page wide and high. All three boxes get a value, so
            // whichever option is chosen later already holds a number.
            txtScaleTo.Text = "100";
            txtFitToWidth.Text = "1";
            txtFitToHeight.Text = "1";
            txtScaleTo.Style.Add(c_sTextAlignment, c_sRight);
            txtFitToWidth.Style.Add(c_sTextAlignment, c_sRight);
            txtFitToHeight.Style.Add(c_sTextAlignment, c_sRight);
        }

        /// <summary>
        /// Must run after InitializeControls, because the orientation and centering steps index
        /// items 0 and 1 that it adds. The book is read from the session each call. If a step
        /// throws, the exception is logged and the later sections are not filled. On success the
        /// default description replaces any earlier error text.
        /// </summary>
        public void ShowData()
        {
            try
            {
                Log.WriteDebug(c_sLogMsgShowData);

                EvroLix.WSDataProvider.Books.ReportBook book = TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook;
                SetPaperSizeValues(book);
                SetOrientationValues(book);
                SetCenteredValues(book);
                SetMarginValues(book);
                SetScalingValues(book);
                SetGridOptionValues(book);
                WriteDescription(Strings.LABEL_PAGE_SETUP_DESCRIPTION, true);
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
            }
        }

        /// <summary>
        /// Saves without validating first. If a conversion throws, the exception is logged, and
        /// sections saved before it keep their new values.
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
        /// Saves only when every check passes, and raises HasValidData with the same result in both
        /// cases. An exception returns false without raising the event.
        /// </summary>
        public bool ValidateAndSaveData()
        {
            try
            {
                Log.WriteDebug(c_sLogMsgSaveData);

                bool save = ValidateData();
                if (save)
                {
                    SaveDataHelper();
                }
                EnableFinishButton(save);

                return save;
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                return false;
            }
        }

        /// <summary>
        /// Checks run in display order and return at the first failure, so only that section's
        /// message is shown. On success the black default description replaces any earlier red
        /// error.
        /// </summary>
        public bool ValidateData()
        {
            if (ValidatePaperSizeValues() == false)
            {
                return false;
            }
            if (ValidateOrientationValues() == false)
            {
                return false;
            }
            if (ValidateCenteredValues() == false)
            {
                return false;
            }
            if (ValidateMarginValues() == false)
            {
                return false;
            }
            if (ValidateScalingValues() == false)
            {
                return false;
            }
            if (ValidateGridOptionValues() == false)
            {
                return false;
            }

            WriteDescription(Strings.LABEL_PAGE_SETUP_DESCRIPTION, true);

            return true;
        }

        /// <summary>
        /// Writes straight into the session book object, in the same section order as ShowData.
        /// </summary>
        private void SaveDataHelper()
        {
            EvroLix.WSDataProvider.Books.ReportBook book = TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook;
            SavePaperSizeValues(book);
            SaveOrientationValues(book);
            SaveCenteredValues(book);
            SaveMarginsValues(book);
            SaveScalingValues(book);
            SaveGridOptionValues(book);
        }

        public void ShowErrorMessage(string ErrorMessage)
        {
            WriteDescription(ErrorMessage, false);
        }

        /// <summary>
        /// The first entry is always the printer-default choice, which is why index 0 means default
        /// when saving. Each available size follows with its integer value as the item value.
        /// </summary>
        private void SetPaperSizeValues(EvroLix.WSDataProvider.Books.ReportBook book)
        {
            cboPaperSize.Items.Clear();

            // Default value
            ListItem listItemDefaultValue = GetDefaultPaperSize(book.UseDefaultPaperSize);
            cboPaperSize.Items.Add(listItemDefaultValue);

            // Set paper sizes
            foreach (PaperSize paperSize in book.AvailablePaperSizes)
            {
                ListItem listItem = GetPaperSizeListItem(paperSize, book.PaperSize);
                cboPaperSize.Items.Add(listItem);
            }
        }

        private ListItem GetDefaultPaperSize(bool useDefault)
        {
            ListItem listItem = new ListItem(Strings.LABEL_BOOK_PRINT_WIZARD_USE_DEFAULT_PRINTER_SETTING);
            if (useDefault == true)
            {
                listItem.Selected = true;
            }
            return listItem;
        }

        /// <summary>
        /// The two sizes are matched by their integer values turned into strings, so two sizes with
        /// value 9 match whatever their names are. A null selected size leaves the item unselected.
        /// </summary>
        private ListItem GetPaperSizeListItem(PaperSize paperSize, PaperSize selectedPaperSize)
        {
            ListItem listItem = new ListItem(paperSize.Name, paperSize.Value.ToString());
            if (selectedPaperSize != null)
            {
                int value = paperSize.Value;
                if (string.Compare(value.ToString(), selectedPaperSize.Value.ToString(), true) == 0)
                {
                    listItem.Selected = true;
                }
            }
            return listItem;
        }

        /// <summary>
        /// Index 0 sets UseDefaultPaperSize and leaves PaperSize null. Any other index builds a new
        /// PaperSize from the item, so text A4 with value "9" gives Name A4 and Value 9. With no
        /// selection, the book gets neither a default nor a size.
        /// </summary>
        private void SavePaperSizeValues(EvroLix.WSDataProvider.Books.ReportBook book)
        {
            PaperSize paperSize = null;
            book.UseDefaultPaperSize = false;
            if (cboPaperSize.SelectedIndex > -1)
            {
                if (cboPaperSize.SelectedIndex == 0)
                {
                    book.UseDefaultPaperSize = true;
                }
                else
                {
                    book.UseDefaultPaperSize = false;
                    paperSize = new PaperSize();
                    paperSize.Name = cboPaperSize.SelectedItem.Text;
                    paperSize.Value = Convert.ToInt32(cboPaperSize.SelectedValue);
                }
            }
            book.PaperSize = paperSize;
        }

        /// <summary>
        /// Fails only when nothing is selected. The paper size caption is put into the message.
        /// </summary>
        private bool ValidatePaperSizeValues()
        {
            if (cboPaperSize.SelectedIndex == -1)
            {
                string text = string.Format(Strings.LABEL_PAGE_SETTINGS_NO_SELECTED_VALUE, lblPaperSize.Text);
                WriteDescription(text, false);
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Landscape selects item 1 and anything else selects item 0, portrait. Editing is locked
        /// when HasPermission denies it.
        /// </summary>
        private void SetOrientationValues(EvroLix.WSDataProvider.Books.ReportBook book)
        {
            if (book.Landscape == true)
            {
                rblOrientation.SelectedIndex = 1;
            }
            else
            {
                rblOrientation.SelectedIndex = 0;
            }
            rblOrientation.Enabled = HasPermission(book);
        }

        /// <summary>
        /// Only the landscape item is read, so anything else, including no selection, saves as
        /// portrait.
        /// </summary>
        private void SaveOrientationValues(EvroLix.WSDataProvider.Books.ReportBook book)
        {
            book.Landscape = rblOrientation.Items[1].Selected;
        }

        private bool ValidateOrientationValues()
        {
            if (rblOrientation.SelectedIndex == -1)
            {
                string message = string.Format(Strings.LABEL_PAGE_SETTINGS_NO_SELECTED_VALUE, "Orientation");
                WriteDescription(message, false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Item 0 maps to horizontal and item 1 to vertical, matching the order used in
        /// InitializeControls.
        /// </summary>
        private void SetCenteredValues(EvroLix.WSDataProvider.Books.ReportBook book)
        {
            cblCentered.Items[0].Selected = book.CenterHorizontally;
            cblCentered.Items[1].Selected = book.CenterVertically;
            cblCentered.Enabled = HasPermission(book);
        }

        private void SaveCenteredValues(EvroLix.WSDataProvider.Books.ReportBook book)
        {
            book.CenterHorizontally = cblCentered.Items[0].Selected;
            book.CenterVertically = cblCentered.Items[1].Selected;
        }

        /// <summary>
        /// Any combination of centering boxes, including none, is accepted.
        /// </summary>
        private bool ValidateCenteredValues()
        {
            return true;
        }

        private void SetMarginValues(EvroLix.WSDataProvider.Books.ReportBook book)
        {
            SetMargins(book);
            EnableOverridingMargins(HasPermission(book));
        }

        /// <summary>
        /// Overwrites the zero defaults from ClearMargins with the book's six margin values.
        /// </summary>
        private void SetMargins(EvroLix.WSDataProvider.Books.ReportBook book)
        {
            Log.WriteDebug(c_sLogMsgSetDefaultMarginsValues);
            txtLeft.Text = book.LeftMargin.ToString();
            txtRight.Text = book.RightMargin.ToString();
            txtTop.Text = book.TopMargin.ToString();
            txtBottom.Text = book.BottomMargin.ToString();
            txtHeader.Text = book.HeaderMargin.ToString();
            txtFooter.Text = book.FooterMargin.ToString();
        }

        /// <summary>
        /// Labels are toggled together with their boxes so a locked margin looks disabled as a
        /// whole.
        /// </summary>
        private void EnableOverridingMargins(bool enabled)
        {
            txtLeft.Enabled = enabled;
            txtRight.Enabled = enabled;
            txtTop.Enabled = enabled;
            txtBottom.Enabled = enabled;
            txtHeader.Enabled = enabled;
            txtFooter.Enabled = enabled;

            lblLeft.Enabled = enabled;
            lblRight.Enabled = enabled;
            lblTop.Enabled = enabled;
            lblBottom.Enabled = enabled;
            lblHeader.Enabled = enabled;
            lblFooter.Enabled = enabled;
        }

        private void ClearMargins()
        {
            txtLeft.Text = "0";
            txtRight.Text = "0";
            txtTop.Text = "0";
            txtBottom.Text = "0";
            txtHeader.Text = "0";
            txtFooter.Text = "0";
        }

        /// <summary>
        /// Expects each box to hold integer text. Convert.ToInt32 throws on text it cannot parse,
        /// so this runs after ValidateMarginValues in ValidateAndSaveData.
        /// </summary>
        private void SaveMarginsValues(EvroLix.WSDataProvider.Books.ReportBook book)
        {
            book.LeftMargin = Convert.ToInt32(txtLeft.Text);
            book.RightMargin = Convert.ToInt32(txtRight.Text);
            book.TopMargin = Convert.ToInt32(txtTop.Text);
            book.BottomMargin = Convert.ToInt32(txtBottom.Text);
            book.HeaderMargin = Convert.ToInt32(txtHeader.Text);
            book.FooterMargin = Convert.ToInt32(txtFooter.Text);
        }

        /// <summary>
        /// Boxes are checked left, right, top, bottom, header, footer, and only the first bad one
        /// is reported, named by its label.
        /// </summary>
        private bool ValidateMarginValues()
        {
            if (IsNumericTextBox(txtLeft) == false)
            {
                WriteInvalidNumericNumberErrorMessage(lblLeft.Text);
                return false;
            }
            if (IsNumericTextBox(txtRight) == false)
            {
                WriteInvalidNumericNumberErrorMessage(lblRight.Text);
                return false;
            }
            if (IsNumericTextBox(txtTop) == false)
            {
                WriteInvalidNumericNumberErrorMessage(lblTop.Text);
                return false;
            }
            if (IsNumericTextBox(txtBottom) == false)
            {
                WriteInvalidNumericNumberErrorMessage(lblBottom.Text);
                return false;
            }
            if (IsNumericTextBox(txtHeader) == false)
            {
                WriteInvalidNumericNumberErrorMessage(lblHeader.Text);
                return false;
            }
            if (IsNumericTextBox(txtFooter) == false)
            {
                WriteInvalidNumericNumberErrorMessage(lblFooter.Text);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Blank or whitespace-only text fails before the numeric check. That check then receives
        /// the untrimmed text.
        /// </summary>
        private bool IsNumericTextBox(TextBox textBox)
        {
            if (textBox.Text.Trim().ToString().Length == 0)
            {
                return false;
            }
            return EvroLix.WebServices.Application.Classes.Util.IsNumericValue(textBox.Text);
        }

        /// <summary>
        /// Drops the caption's last character before formatting, so a caption such as "Left:"
        /// appears as "Left". It expects a non-empty caption.
        /// </summary>
        private void WriteInvalidNumericNumberErrorMessage(string text)
        {
            string message = string.Format(Strings.LABEL_PAGE_SETTINGS_NO_NUMERIC_VALUE, text.Substring(0, text.Length - 1));
            WriteDescription(message, false);
        }

        /// <summary>
        /// Clears all three options first, then checks and enables only the one matching
        /// ScalingType and puts ScalingValue in its box. For example, AcrossPageWidth with value 2
        /// checks fit to width and shows "2". An unmatched type leaves all three unchecked and
        /// disabled. The other boxes keep their earlier text.
        /// </summary>
        private void SetScalingValues(EvroLix.WSDataProvider.Books.ReportBook book)
        {
            this.UncheckAllScalings(true, true, true);

            if (book.ScalingType == ScalingMode.FixedPercent)
            {
                selectScaleTo(book.ScalingValue.ToString());
            }
            else if (book.ScalingType == ScalingMode.AcrossPageWidth)
            {
                selectFitToPageWidth(book.ScalingValue.ToString());
            }
            else if (book.ScalingType == ScalingMode.AcrossPageHeight)
            {
                selectFitToPageHeight(book.ScalingValue.ToString());
            }
        }

        /// <summary>
        /// Each true flag clears one option and disables its box. A false flag leaves that option
        /// as it is, which lets the change handlers keep the clicked one.
        /// </summary>
        private void UncheckAllScalings(bool uncheckScaleTo, bool uncheckFitToPageWidth, bool uncheckFitToPageHeight)
        {
            if (uncheckScaleTo)
            {
                optScaleTo.Checked = false;
                txtScaleTo.Enabled = false;
            }
            if (uncheckFitToPageWidth)
            {
                optFitToWidth.Checked = false;
                txtFitToWidth.Enabled = false;
            }
            if (uncheckFitToPageHeight)
            {
                optFitToHeight.Checked = false;
                txtFitToHeight.Enabled = false;
            }
        }

        /// <summary>
        /// Checks the option, fills its box with the given value and enables that box for editing.
        /// </summary>
        private void selectScaleTo(string value)
        {
            optScaleTo.Checked = true;
            txtScaleTo.Text = value;
            txtScaleTo.Enabled = true;
        }

        private void selectFitToPageWidth(string value)
        {
            optFitToWidth.Checked = true;
            txtFitToWidth.Text = value;
            txtFitToWidth.Enabled = true;
        }

        private void selectFitToPageHeight(string value)
        {
            optFitToHeight.Checked = true;
            txtFitToHeight.Text = value;
            txtFitToHeight.Enabled = true;
        }

        /// <summary>
        /// Reads only the checked option's box. With none checked, the book keeps its previous
        /// scaling type and value.
        /// </summary>
        private void SaveScalingValues(EvroLix.WSDataProvider.Books.ReportBook book)
        {
            if (optScaleTo.Checked)
            {
                book.ScalingType = ScalingMode.FixedPercent;
                book.ScalingValue = Convert.ToInt32(txtScaleTo.Text);
            }
            else if (optFitToWidth.Checked)
            {
                book.ScalingType = ScalingMode.AcrossPageWidth;
                book.ScalingValue = Convert.ToInt32(txtFitToWidth.Text);
            }
            else if (optFitToHeight.Checked)
            {
                book.ScalingType = ScalingMode.AcrossPageHeight;
                book.ScalingValue = Convert.ToInt32(txtFitToHeight.Text);
            }
        }

        /// <summary>
        /// Requires one option to be checked and, for that option only, a non-blank numeric box.
        /// Boxes of the unchecked options are not examined.
        /// </summary>
        private bool ValidateScalingValues()
        {
            if (optScaleTo.Checked == false && optFitToWidth.Checked == false && optFitToHeight.Checked == false)
            {
                string message = string.Format(Strings.LABEL_PAGE_SETTINGS_NO_SELECTED_VALUE, "Orientation");
                WriteDescription(message, false);
                return false;
            }
            else if (optScaleTo.Checked)
            {
                if (IsNumericTextBox(txtScaleTo) == false)
                {
                    WriteDescription(Strings.LABEL_BOOK_PRINT_WIZARD_SCALING_WRONG_SCALING_NUMBER, false);
                    return false;
                }
            }
            else if (optFitToWidth.Checked)
            {
                if (IsNumericTextBox(txtFitToWidth) == false)
                {
                    WriteDescription(Strings.LABEL_BOOK_PRINT_WIZARD_SCALING_WRONG_SCALING_NUMBER, false);
                    return false;
                }
            }
            else if (optFitToHeight.Checked)
            {
                if (IsNumericTextBox(txtFitToHeight) == false)
                {
                    WriteDescription(Strings.LABEL_BOOK_PRINT_WIZARD_SCALING_WRONG_SCALING_NUMBER, false);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// An only-on-first-page box is checked only when its headings box is, and it can be edited
        /// only then.
        /// </summary>
        private void SetGridOptionValues(EvroLix.WSDataProvider.Books.ReportBook book)
        {
            optRowHeadings.Checked = book.RowHeadings;
            if (book.RowHeadings == true)
            {
                optRowHeadingsOnFirstPage.Checked = book.RowHeadingsOnlyOnFirstPage;
            }
            else
            {
                optRowHeadingsOnFirstPage.Checked = false;
            }
            optRowHeadingsOnFirstPage.Enabled = optRowHeadings.Checked;

            optColumnHeadings.Checked = book.ColumnHeadings;
            if (book.ColumnHeadings == true)
            {
                optColumnHeadingsOnFirstPage.Checked = book.ColumnHeadingsOnlyOnFirstPage;
            }
            else
            {
                optColumnHeadingsOnFirstPage.Checked = false;
            }
            optColumnHeadingsOnFirstPage.Enabled = optColumnHeadings.Checked;
            optCellGrid.Checked = book.CellGrid;
        }

        /// <summary>
        /// The first-page flag is saved as false whenever its headings option is off. This keeps
        /// the book from holding a first-page flag without headings.
        /// </summary>
        private void SaveGridOptionValues(EvroLix.WSDataProvider.Books.ReportBook book)
        {
            book.RowHeadings = optRowHeadings.Checked;
            if (optRowHeadings.Checked == true)
            {
                book.RowHeadingsOnlyOnFirstPage = optRowHeadingsOnFirstPage.Checked;
            }
            else
            {
                book.RowHeadingsOnlyOnFirstPage = false;
            }

            book.ColumnHeadings = optColumnHeadings.Checked;
            if (optColumnHeadings.Checked == true)
            {
                book.ColumnHeadingsOnlyOnFirstPage = optColumnHeadingsOnFirstPage.Checked;
            }
            else
            {
                book.ColumnHeadingsOnlyOnFirstPage = false;
            }
            book.CellGrid = optCellGrid.Checked;
        }

        /// <summary>
        /// Grid options have no invalid combination, so this always passes.
        /// </summary>
        private bool ValidateGridOptionValues()
        {
            return true;
        }

        /// <summary>
        /// The same label carries normal text in black and errors in red.
        /// </summary>
        private void WriteDescription(string message, bool useDefaultForeColor)
        {
            lblDescription.Text = message;
            if (useDefaultForeColor)
            {
                lblDescription.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                lblDescription.ForeColor = System.Drawing.Color.Red;
            }
        }

        /// <summary>
        /// Wraps the result in ValidDataEventArgs and raises HasValidData through OnHasValidData.
        /// </summary>
        private void EnableFinishButton(bool enabled)
        {
            EvroLix.WebServices.ValidDataEventArgs eva = new ValidDataEventArgs();
            eva.DataIsValid = enabled;

            OnHasValidData(eva);
        }

        #region "Helper methods"

        /// <summary>
        /// Books that are not global can always be edited. For a global book, one usable for
        /// bursting is never editable. Otherwise the PageSetup flag must be set in its EditMode.
        /// </summary>
        private bool HasPermission(EvroLix.WSDataProvider.Books.ReportBook book)
        {
            if (TORVODEXSessionVariables.Instance.BookPrintIsGlobalReportBook == false)
            {
                return true;
            }

            if (book.CanUseForBursting)
            {
                return false;
            }
            return book.EditMode.HasFlag(BookEditMode.PageSetup);
        }
        #endregion

        #region "Event handling"
        /// <summary>
        /// Each change revalidates the whole page and reports the result, so the finish state
        /// follows the current input.
        /// </summary>
        protected void rblOrientation_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableFinishButton(ValidateData());
        }

        protected void cblCentered_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableFinishButton(ValidateData());
        }

        protected void cboPaperSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableFinishButton(ValidateData());
        }

        protected void onTextChanged(object sender, EventArgs e)
        {
            EnableFinishButton(ValidateData());
        }

        /// <summary>
        /// Clears the other two options, keeps this one, enables its box and then revalidates. The
        /// two handlers below do the same for their own options.
        /// </summary>
        protected void onScaleToCheckedChanged(object sender, EventArgs e)
        {
            UncheckAllScalings(false, true, true);
            txtScaleTo.Enabled = true;
            EnableFinishButton(ValidateData());
        }

        protected void onFitToPageWidthCheckedChanged(object sender, EventArgs e)
        {
            UncheckAllScalings(true, false, true);
            txtFitToWidth.Enabled = true;
            EnableFinishButton(ValidateData());
        }

        protected void onFitToPageHeightCheckedChanged(object sender, EventArgs e)
        {
            UncheckAllScalings(true, true, false);
            txtFitToHeight.Enabled = true;
            EnableFinishButton(ValidateData());
        }

        /// <summary>
        /// Only toggles whether the first-page box can be used. Its checked value stays, and
        /// SaveGridOptionValues ignores it while headings are off.
        /// </summary>
        protected void onColumnHeadingCheckedChanged(object sender, EventArgs e)
        {
            optColumnHeadingsOnFirstPage.Enabled = optColumnHeadings.Checked;
        }

        protected void onRowHeadingCheckedChanged(object sender, EventArgs e)
        {
            optRowHeadingsOnFirstPage.Enabled = optRowHeadings.Checked;
        }
        #endregion
    }
}
