/*
 * Dialog that either picks a book from a browser or chooses to show a dialog instead, and writes
 * the choice into the given FolderParameter on OK: the selected book's ID as a string, or null for
 * the dialog option. The constructor sets up and reloads the browser, then preselects the
 * parameter's book if it has one; the book radio button enables or disables the browser.
 */
using System;
using System.Windows.Forms;

using QuateTo.Controls;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Controls.Browsers;
using EltaNor.ObjectModel.bridaLor;
using EvroLix.SpreadsheetDialogs.Resources;

namespace EvroLix.SpreadsheetDialogs.Actions
{
	public partial class SelectBookForm : Form
	{
		private readonly IApplicationConnection _appConnection;
		private readonly FolderParameter _bookParameter;

		/// <summary>
		/// Null both when the dialog option is chosen and when no book is selected, which
		/// buttonOK_Click treats as an invalid selection.
		/// </summary>
		private string BookGuid
		{
			get
			{
				if (radioShowDlg.Checked)
					return null;

				IBook book = bookBrowser.Document.SelectedBook;
				if (book == null)
					return null;

				return book.ID.ToString();
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectBookForm"/> class.
		/// </summary>
		/// <param name="appConnection">The current application connection.</param>
		/// <param name="bookParm">The parameter which refers to a book.</param>
        public SelectBookForm(IApplicationConnection appConnection, 
			FolderParameter bookParm)
		{
			_appConnection = appConnection;
			_bookParameter = bookParm;

			InitializeComponent();
			bookBrowser.Connection = appConnection;
			bookBrowser.ExpandRootElements = true;
			bookBrowser.Document.StructureMode = BookStructureMode.ReportBook;
			bookBrowser.Document.SelectionStructureMode = 
				BookStructureMode.IncludeChildrenFromAll;
			// Reload runs after the structure modes are set, and the parameter's book is selected
			// only once the browser has loaded.
			bookBrowser.Reload();

			if (bookParm.Book == null)
				radioShowDlg.Checked = true;
			else
			{
				radioBook.Checked = true;
				bookBrowser.Document.Select(bookParm.Book);
			}		
		}

		/// <summary>
		/// Wired to radioBook's CheckedChanged despite its name; focusing the browser lets the user
		/// choose right away.
		/// </summary>
		private void radioFolder_CheckedChanged(object sender, EventArgs e)
		{
			if (radioBook.Checked)
			{
				bookBrowser.Enabled = true;
				bookBrowser.Focus();
			}
			else
			{
				bookBrowser.Enabled = false;
			}
		}

		private void radioShowDlg_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (radioShowDlg.Checked)
			{
				_bookParameter.BookGuid = null;
			}
			else
			{
				if (BookGuid == null)
				{
					_appConnection.Parent.Messages.Error(
						Strings.ACTIONS_ERROR_INVALIDLISTSELECTION);
					// Resetting DialogResult stops the OK button from closing the form, so the
					// user stays in the dialog after the error.
					this.DialogResult = DialogResult.None;
				}
				else
				{
					_bookParameter.BookGuid = BookGuid;
				}
			}
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			_appConnection.Parent.ApplicationHelp.Open(
				EltaNor.Common.HelpIDs.HID_OVFORMS_BOOKSELECTION);
		}
	}
}
