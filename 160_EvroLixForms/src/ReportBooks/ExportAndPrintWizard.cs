using System.Linq;
using System.Windows.Forms;

using EltaNor.Forms;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Controls;
using EltaNor.Common;
using EvroLix.Application;
using EvroLix.Forms.ScheduledTaskProperties;
using EvroLix.Forms.Resources;

namespace EvroLix.Forms.ReportBooks
{
	/// <summary>
	/// Represent a wizard that prints or export multiple books,
	/// or a book, or a report.
	/// </summary>
	public sealed class ExportAndPrintWizard : WizardForm
	{
		/// <summary>
		/// Connection whose Parent owns the wizard; also passed to every page created here.
		/// </summary>
		IApplicationConnection _connection;
		ISpreadsheetCallback _spreadsheetCallback;
		ScheduleType _scheduleType;
		ExportAndPrintWizardMode _mode;
		BookSelectionControl _pageBookSelection;
		ReportSelection _pageReportSelection;
		LayoutSettingsControl _pagePageSetup;
		HeaderFooterControl _pageHeaderAndFooter;
		PrinterSettingsControl _pagePrinterSettings;
		ExportSettingsControl _pageExportSettings;
		RunnableLocalTask _scheduledTask;
		/// <summary>
		/// Task given through ScheduledTask. Tasks built later on the book page are separate
		/// objects, and disposal checks compare both fields so the given task is never disposed
		/// while it is still current.
		/// </summary>
		RunnableLocalTask _originalScheduledTask;

		/// <summary>
		/// Creates the wizard.
		/// </summary>
		/// <param name="scheduleType">Indicates if it's a print or an export.</param>
		/// <param name="mode">Indicates what to export or print.</param>
		/// <param name="connection">Application connection to use.</param>
		/// <param name="spreadsheetCallback">Callbacks to use for spreadsheet.</param>
		public ExportAndPrintWizard(ScheduleType scheduleType, ExportAndPrintWizardMode mode, IApplicationConnection connection, ISpreadsheetCallback spreadsheetCallback) :
			base(connection.Parent)
		{
			_scheduleType = scheduleType;
			_mode = mode;
			_connection = connection;
			_spreadsheetCallback = spreadsheetCallback;

			this.FinishToLastPage = true;
			this.ShowCaptionImage = true;
			this.CancelWithEscape = true;

			if (_scheduleType == ScheduleType.Print)
			{
				// The window title tests only SingleReport, while the caption uses IsSingleReport,
				// which also covers GeneralReport.
				Text = _mode == ExportAndPrintWizardMode.SingleReport ? Strings.PrintWizard_TitleSingleReport : Strings.PrintWizard_Title;
				Caption = IsSingleReport ? Strings.PrintWizard_CaptionSingleReport : Strings.PrintWizard_Caption;
				CaptionImage = ImageManager.Singleton.GetImage(Images.StrategyNovision);
			}
			else
			{
				Text = _mode == ExportAndPrintWizardMode.SingleReport ? Strings.ExportWizard_TitleSingleReport : Strings.ExportWizard_Title;
				Caption = IsSingleReport ? Strings.ExportWizard_CaptionSingleReport : Strings.ExportWizard_Caption;
				CaptionImage = ImageManager.Singleton.GetImage(Images.ServiceExtract);
			}

			//Add the book selection page
			if (_mode == ExportAndPrintWizardMode.GeneralBook ||
				_mode == ExportAndPrintWizardMode.GeneralReport)
			{
				// The book page exists only in the two General modes, so code that touches
				// _pageBookSelection must check for null or check the mode.
				_pageBookSelection = new BookSelectionControl(_connection);
				_pageBookSelection.AllowCurrentReportSelection = _mode == ExportAndPrintWizardMode.GeneralReport;
				_pageBookSelection.ScheduleType = _scheduleType;
				_pageBookSelection.PageDeactivating += OnBookSelectionPageDeactivating;

				AddPage(_pageBookSelection);
			}

            //Add specific page
            if (_scheduleType == ScheduleType.Print)
            {
                // Only one of the printer and export pages is ever created, chosen by the schedule
                // type.
                _pagePrinterSettings = new PrinterSettingsControl(_connection);
                _pagePrinterSettings.ShowDeviceDialog = OnShowDeviceDialog;

                AddPage(_pagePrinterSettings);
            }
		    else if (_scheduleType == ScheduleType.Export) 
            {
                _pageExportSettings = new ExportSettingsControl(connection, _mode);
			    AddPage(_pageExportSettings);
            }

		}

		/// <summary>
		/// Gets or sets the task to export or print.
		/// </summary>
		public RunnableLocalTask ScheduledTask
		{
			get { return _scheduledTask; }
			set
			{
				// Both fields take the same value, so the original is only disposed once a
				// different task has replaced it.
				_scheduledTask = value;
				_originalScheduledTask = value;

				// Single modes have no book page and build the pages straight from the task.
				// GeneralBook only preselects the task's book and waits for the book page to
				// deactivate.
				if (_mode == ExportAndPrintWizardMode.SingleReport ||
					_mode == ExportAndPrintWizardMode.SingleBook)
					Initialize();
				else if (null != _scheduledTask && _mode == ExportAndPrintWizardMode.GeneralBook)
				{
					// Assumes _pageBookSelection exists, which holds because the constructor
					// creates it in GeneralBook mode.
					_pageBookSelection.SelectedBook = _scheduledTask.OriginalBook;
				}
			}
		}

		/// <summary>
		/// When the book selection pages deactivates, we need
		/// to change the scheduled task.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void OnBookSelectionPageDeactivating(object sender, PageDeactivatingEventArgs e)
		{
			// Disposes the task built on an earlier pass so that a new one built on each
			// deactivation does not leak; the original task is kept.
			if (_scheduledTask != null && _scheduledTask != _originalScheduledTask)
				_scheduledTask.Dispose();
			if (!_pageBookSelection.CurrentReport)
			{
				// A new task for the chosen book is always created with the spreadsheet file
				// format.
				_scheduledTask = new RunnableLocalTask(_pageBookSelection.SelectedBook, _scheduleType, ScheduleOutputFormat.NativeExcel);
				// _mode switches between GeneralBook and GeneralReport here, so later checks of
				// IsSingleReport and edit rights follow the user's choice.
				_mode = ExportAndPrintWizardMode.GeneralBook;
			}
			else
			{
				_scheduledTask = _originalScheduledTask;
				_mode = ExportAndPrintWizardMode.GeneralReport;
			}
			// Rebuilds the optional pages for the new task and mode.
			Initialize();
		}

		/// <summary>
		/// Called before the wizard closes.
		/// </summary>
		/// <param name="result">The dialog result.</param>
		protected override void OnClosingWizard(System.Windows.Forms.DialogResult result)
		{
			// Disposes the original task only when the user moved to another task; the current
			// task stays alive for the caller.
			if (_originalScheduledTask != null && _originalScheduledTask != _scheduledTask)
				_originalScheduledTask.Dispose();
		}

		/// <summary>
		/// Indicates if we work on a single report or not.
		/// </summary>
		private bool IsSingleReport
		{
			get
			{
				return _mode == ExportAndPrintWizardMode.SingleReport ||
						_mode == ExportAndPrintWizardMode.GeneralReport;
			}
		}

		/// <summary>
		/// Initializes the wizard pages.
		/// </summary>
		void Initialize()
		{
			//Check we have a task to initialize from
			if (_scheduledTask == null)
				return;

			//Get the book from the task
			IBookDefinition book = _scheduledTask.Task.Book.Definition;

			//Get the edit mode from the book
			BookEditMode bookMode = BookEditMode.None;
			// The edit rights set which optional pages are present. NoAccess hides both the report
			// page and the page setup pages.
			if (_mode == ExportAndPrintWizardMode.GeneralReport)
			{
				//If we are in a general report, we can edit everything, but not the book
				//(changes would be lost when saving the task anyway).
				bookMode = BookEditMode.Reports | BookEditMode.Parameters | BookEditMode.Layout;
			}
			else if (_mode == ExportAndPrintWizardMode.SingleBook ||
					 _mode == ExportAndPrintWizardMode.GeneralBook)
			{
				//If we are in a book editing, we can access what the book
				//allows us to access.
				bookMode = (book as IBook).ViewerEditMode;

				//If the book can be used for bursting, nothing can be edited.
				if ((book as IBook).CanUseForBursting)
					bookMode = BookEditMode.None;
			}

            // Keeps the book page in line with the task, for example after ScheduledTask was set.
            if (_pageBookSelection != null && _mode == ExportAndPrintWizardMode.GeneralBook)
            {
                _pageBookSelection.SelectedBook = _scheduledTask.Task.Book.Definition as IBook;
            }

            // The optional pages are inserted before the printer or export page, so that page
            // stays last.
            IWizardPage refPage;
            if (_scheduleType == ScheduleType.Print)
            {
                refPage = _pagePrinterSettings;
            }
            else
            {
                refPage = _pageExportSettings;
            }

            // pagesState combines View, Report or Book, and Printing or Export, and is passed to
            // every page created below.
            ReportBookEditorMode pagesState = ReportBookEditorMode.View;                /*always allow at least readonlyview*/
            // With a book page, its CurrentReport choice decides between Report and Book; without
            // one, the mode decides.
            pagesState |= (_pageBookSelection != null ? _pageBookSelection.CurrentReport : IsSingleReport)
                ? ReportBookEditorMode.Report : ReportBookEditorMode.Book;
            pagesState |= _scheduleType == ScheduleType.Print
                ? ReportBookEditorMode.Printing : ReportBookEditorMode.Export;

            //Setup the report selection page
            if ((bookMode & (BookEditMode.Reports | BookEditMode.Parameters)) != 0)
			{
				// Pages are created once and then reused or removed; they are not rebuilt when the
				// mode changes.
				if (_pageReportSelection == null)
				{
					//Create report selection page if not already done.
					var cstNonMemberModes = ReportBookEditorMode.View | ReportBookEditorMode.Book;
					// The report page is built with View|Book rather than with pagesState.
					_pageReportSelection = new ReportSelection(_connection, cstNonMemberModes);
				}

				_pageReportSelection.AllowEditReportSelection = (bookMode & BookEditMode.Reports) == BookEditMode.Reports;
				_pageReportSelection.AllowEditReportParameters = (bookMode & BookEditMode.Parameters) == BookEditMode.Parameters;
				_pageReportSelection.Mode = pagesState;

				//Insert it into the wizard if needed
				if (!ContainsPage(_pageReportSelection))
					InsertPage(_pageReportSelection, refPage);

				_pageReportSelection.ReportBook = book;
			}
			else
			{
				//Remove it from the wizard if needed
				if (ContainsPage(_pageReportSelection))
					RemovePage(_pageReportSelection);
			}

			//Setup the page setup and the header and footer pages
			if ((bookMode & BookEditMode.Layout) == BookEditMode.Layout)
			{
				// LayoutSettingsControl keeps the pagesState it was first built with; later calls
				// do not update it.
				if (_pagePageSetup == null)
					_pagePageSetup = new LayoutSettingsControl(_connection, _spreadsheetCallback, pagesState);

				//Insert it into the wizard if needed
				if (!ContainsPage(_pagePageSetup))
					InsertPage(_pagePageSetup, refPage);

				_pagePageSetup.ReportBook = book;

				//Create the page if needed
				if (_pageHeaderAndFooter == null)
					_pageHeaderAndFooter = new HeaderFooterControl(_connection, pagesState);

				//Insert it into the wizard if needed
				if (!ContainsPage(_pageHeaderAndFooter))
					InsertPage(_pageHeaderAndFooter, refPage);

				_pageHeaderAndFooter.ReportBook = book;
			} 
			else
			{
				//Remove it from the wizard if needed
				if (ContainsPage(_pagePageSetup))
					RemovePage(_pagePageSetup);
				if (ContainsPage(_pageHeaderAndFooter))
					RemovePage(_pageHeaderAndFooter);
			}            

			//Call initialize on pages
		    if (_scheduleType == ScheduleType.Print)
		    {                
                // Page settings are pushed last, after the set of pages has been decided.
                _pagePrinterSettings.ScheduledTask = _scheduledTask.Task;
            }
            else if (_scheduleType == ScheduleType.Export)
            {
                _pageExportSettings.ScheduledTask = _scheduledTask.Task;
		        _pageExportSettings.Options = _scheduledTask.Options as TaskExportOptions;

                // In GeneralReport mode, picking the whole book on the book page makes the export
                // page use SingleBook behaviour.
                if (_mode == ExportAndPrintWizardMode.GeneralReport)
                    _pageExportSettings.Mode = pagesState.HasFlag(ReportBookEditorMode.Book) ? ExportAndPrintWizardMode.SingleBook : _mode;
                else
                    _pageExportSettings.Mode = _mode;
            }
		}

		private System.Drawing.Printing.PaperSource OnShowDeviceDialog(string printer, System.Drawing.Printing.PaperSize size, System.Drawing.Printing.PaperSource source, bool landscape)
		{
			// The dialog may change size, source and landscape, but only the paper source is
			// returned.
			_spreadsheetCallback.ShowDeviceDialog(Handle, IsSingleReport, printer, ref size, ref source, ref landscape);

			return source;
		}
	}
}
