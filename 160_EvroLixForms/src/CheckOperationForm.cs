/*
 * Shows a dialog that gathers options for a check-in, check-out or undo check-out, titled with the
 * operation and the object's name. Either constructor sets the title and enables or locks the
 * option boxes. The caller then reads Recursive, KeepCheckedOut, DoNotShowAgain and
 * CheckInComment. OK closes the form with DialogResult.OK only while the comment is at most 200
 * characters, and the text-changed handler shows or clears the error icon as typing crosses that
 * limit.
 */
using System;
using System.Windows.Forms;
using QuateTo.Tools;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using IReportCatalog = EltaNor.ObjectModel.bridaLor.IReportCatalog;

namespace EvroLix.Forms
{
    public partial class CheckOperationForm : Form
    {
        public CheckOperationForm(CheckOperation operation, 
            IReportCatalog catalog)
        {
            InitializeComponent();

            // Any operation other than CheckIn or CheckOut gets the undo check-out title.
            if (operation == CheckOperation.CheckIn)                
                Text = string.Format("{0} - {1}", 
                    Resources.Strings.CheckOperation_CheckIn, catalog.UniqueName);
            else if (operation == CheckOperation.CheckOut)                
                Text = string.Format("{0} - {1}", 
                    Resources.Strings.CheckOperation_CheckOut, catalog.UniqueName);
            else                
                Text = string.Format("{0} - {1}", 
                    Resources.Strings.CheckOperation_UndoCheckOut, catalog.UniqueName);

            // For a catalog the operation is always recursive, so the box is ticked and locked,
            // and keep-checked-out is never offered.
            checkRecursive.Checked = true;
            checkRecursive.Enabled = false;
            checkCheckOut.Enabled = false;

            // A check-out takes no comment, so the label and text box are greyed out.
            if (operation == CheckOperation.CheckOut)
            {
                labelAddComment.Enabled = false;
                textBoxComment.Enabled = false;
            }

            InitializeErrorProvider();

        }

        public CheckOperationForm(CheckOperation operation, string objectName, bool enableRecursive)
        {
            InitializeComponent();

            if (operation == CheckOperation.CheckIn)
                Text = string.Format("{0} - {1}", 
                    Resources.Strings.CheckOperation_CheckIn, objectName);
            else if (operation == CheckOperation.CheckOut)
                Text = string.Format("{0} - {1}", 
                    Resources.Strings.CheckOperation_CheckOut, objectName);
            else
                Text = string.Format("{0} - {1}", 
                    Resources.Strings.CheckOperation_UndoCheckOut, objectName);

            checkRecursive.Enabled = enableRecursive;
            // Keeping the items checked out is only offered when checking in.
            checkCheckOut.Enabled = (operation == CheckOperation.CheckIn);

            // When the caller lets the user choose recursion, the do-not-show-again box is
            // disabled.
            if (enableRecursive)
            {
                checkNotNextTime.Enabled = false;
            }

            if (operation == CheckOperation.CheckOut)
            {
                labelAddComment.Enabled = false;
                textBoxComment.Enabled = false;
            }

            InitializeErrorProvider();

        }

        #region Properties

        public bool Recursive
        {
            get { return checkRecursive.Checked; }
            set { checkRecursive.Checked = value; }
        }

        public bool KeepCheckedOut
        {
            get { return checkCheckOut.Checked; }
            set { checkCheckOut.Checked = value; }
        }

        public bool DoNotShowAgain
        {
            get { return checkNotNextTime.Checked; }
            set { checkNotNextTime.Checked = value; }
        }

        public string CheckInComment
        {
            // The caller receives the comment without leading or trailing whitespace.
            get { return textBoxComment.Text.Trim(); }
        }

        #endregion

        #region GUI Event Handlers

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The limit is checked on the untrimmed text. For example, 195 characters plus 10
            // trailing spaces makes 205 and is rejected, even though CheckInComment would return
            // only 195.
            if (textBoxComment.Text.Length > 200)
            {
                errorProvCommentTooLong.SetError(textBoxComment,
                    string.Format(Resources.Strings.Error_TooLongCheckInComment, 200));
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void textBoxComment_TextChanged(object sender, EventArgs e)
        {
            if (textBoxComment.Text.Length > 200)
            {
                errorProvCommentTooLong.SetError(textBoxComment,
                    string.Format(Resources.Strings.Error_TooLongCheckInComment, 200));
            }
            else
                errorProvCommentTooLong.Clear();
        }

        #endregion

        private void InitializeErrorProvider()
        {
            // This runs after InitializeComponent, so it replaces the icon alignment loaded from
            // resources and adds 3 pixels of padding.
            errorProvCommentTooLong.SetIconAlignment(textBoxComment, ErrorIconAlignment.TopRight);
            errorProvCommentTooLong.SetIconPadding(textBoxComment, 3);
        }
    }
}
