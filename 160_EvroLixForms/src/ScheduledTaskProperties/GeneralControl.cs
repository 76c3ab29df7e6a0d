/*
 * Edits the general settings of a scheduled task in a WinForms property page: enabled flag,
 * localized name and description, print or export type, output format, run-as credentials, and
 * what runs, either a report book or a single report. Initialize builds the controls and fills the
 * lists, LoadContent copies the task into them, ValidateContent collects errors and SaveContent
 * writes the simple fields back. The browser and radio-button handlers write the chosen content
 * into ScheduledTask.Book as soon as it changes, not at save. After each change, UpdateControls
 * enables or disables controls from the task's current state rather than from the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using ReportType = EltaNor.ObjectModel.bridaLor.ReportType;
using EvroLix.Application;
using EvroLix.Forms.ReportBooks;
using EvroLix.Forms.Resources;
using ReportBook = EltaNor.ObjectModel.bridaLor.IBook;
using ReportDefinition = EltaNor.ObjectModel.bridaLor.IReportBase;

namespace EvroLix.Forms.ScheduledTaskProperties
{
	/// <summary>
	/// General page of scheduled task properties
	/// </summary>
	internal class GeneralControl : BaseControl
	{
		#region Private data members

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Passed to the report book editor opened by the settings buttons.
		/// </summary>
		private readonly ISpreadsheetCallback _spreadsheetCallback;
		/// <summary>
		/// Called before a single report's book is edited, with the report and the book's layout;
		/// it may be null, in which case the call is skipped.
		/// </summary>
		private readonly Action<ReportDefinition, IBookReportLayout> _getLayout;

		#endregion

		#region UI elements

		#region Security

		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox tbPassword;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.TextBox tbUserName;
		private System.Windows.Forms.Label labelUserName;
		private System.Windows.Forms.ComboBox cbAuthenticationType;
		private System.Windows.Forms.Label label5;

		#endregion

		#region Properties

		private System.Windows.Forms.GroupBox gbProperties;
		private System.Windows.Forms.ComboBox cbOutputFormat;
		private System.Windows.Forms.Label txOutputFormat;
		private TextsEditor textsEditorName;

		#endregion

		#region Content

		private System.Windows.Forms.GroupBox gbContent;
		private System.Windows.Forms.Button bSingleReportSettings;
		private ReportBrowserComboBox browserSingleReport;
		private System.Windows.Forms.RadioButton rbContentReportBook;
		private System.Windows.Forms.RadioButton rbContentSingleReport;
		private System.Windows.Forms.Button bReportBookSettings;
		private System.Windows.Forms.ComboBox cbType;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox cbEnabled;
		private System.Windows.Forms.Label labelFileName;
		private System.Windows.Forms.TextBox tbFileName;
		private BookBrowserCombo bookBrowser;

		#endregion

		#endregion

		#region Overrides

		/// <summary>
		/// Clean-up any resources being used.
		/// </summary>
		protected override void Dispose(Boolean disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralControl));
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tbPassword = new System.Windows.Forms.TextBox();
			this.labelPassword = new System.Windows.Forms.Label();
			this.tbUserName = new System.Windows.Forms.TextBox();
			this.labelUserName = new System.Windows.Forms.Label();
			this.cbAuthenticationType = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.gbProperties = new System.Windows.Forms.GroupBox();
			this.cbType = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.cbEnabled = new System.Windows.Forms.CheckBox();
			this.cbOutputFormat = new System.Windows.Forms.ComboBox();
			this.txOutputFormat = new System.Windows.Forms.Label();
			this.textsEditorName = new EltaNor.Controls.TextsEditor();
			this.gbContent = new System.Windows.Forms.GroupBox();
			this.bookBrowser = new EltaNor.Controls.BookBrowserCombo();
			this.labelFileName = new System.Windows.Forms.Label();
			this.tbFileName = new System.Windows.Forms.TextBox();
			this.bReportBookSettings = new System.Windows.Forms.Button();
			this.bSingleReportSettings = new System.Windows.Forms.Button();
			this.browserSingleReport = new EltaNor.Controls.ReportBrowserComboBox();
			this.rbContentReportBook = new System.Windows.Forms.RadioButton();
			this.rbContentSingleReport = new System.Windows.Forms.RadioButton();
			this.groupBox2.SuspendLayout();
			this.gbProperties.SuspendLayout();
			this.gbContent.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.tbPassword);
			this.groupBox2.Controls.Add(this.labelPassword);
			this.groupBox2.Controls.Add(this.tbUserName);
			this.groupBox2.Controls.Add(this.labelUserName);
			this.groupBox2.Controls.Add(this.cbAuthenticationType);
			this.groupBox2.Controls.Add(this.label5);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// tbPassword
			// 
			resources.ApplyResources(this.tbPassword, "tbPassword");
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.UseSystemPasswordChar = true;
			// 
			// labelPassword
			// 
			resources.ApplyResources(this.labelPassword, "labelPassword");
			this.labelPassword.Name = "labelPassword";
			// 
			// tbUserName
			// 
			resources.ApplyResources(this.tbUserName, "tbUserName");
			this.tbUserName.Name = "tbUserName";
			// 
			// labelUserName
			// 
			resources.ApplyResources(this.labelUserName, "labelUserName");
			this.labelUserName.Name = "labelUserName";
			// 
			// cbAuthenticationType
			// 
			this.cbAuthenticationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAuthenticationType.FormattingEnabled = true;
			resources.ApplyResources(this.cbAuthenticationType, "cbAuthenticationType");
			this.cbAuthenticationType.Name = "cbAuthenticationType";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// gbProperties
			// 
			this.gbProperties.Controls.Add(this.cbType);
			this.gbProperties.Controls.Add(this.label4);
			this.gbProperties.Controls.Add(this.cbEnabled);
			this.gbProperties.Controls.Add(this.cbOutputFormat);
			this.gbProperties.Controls.Add(this.txOutputFormat);
			this.gbProperties.Controls.Add(this.textsEditorName);
			resources.ApplyResources(this.gbProperties, "gbProperties");
			this.gbProperties.Name = "gbProperties";
			this.gbProperties.TabStop = false;
			// 
			// cbType
			// 
			this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbType.FormattingEnabled = true;
			resources.ApplyResources(this.cbType, "cbType");
			this.cbType.Name = "cbType";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// cbEnabled
			// 
			resources.ApplyResources(this.cbEnabled, "cbEnabled");
			this.cbEnabled.Name = "cbEnabled";
			this.cbEnabled.UseVisualStyleBackColor = true;
			// 
			// cbOutputFormat
			// 
			this.cbOutputFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOutputFormat.FormattingEnabled = true;
			resources.ApplyResources(this.cbOutputFormat, "cbOutputFormat");
			this.cbOutputFormat.Name = "cbOutputFormat";
			// 
			// txOutputFormat
			// 
			resources.ApplyResources(this.txOutputFormat, "txOutputFormat");
			this.txOutputFormat.Name = "txOutputFormat";
			// 
			// textsEditorName
			// 
			resources.ApplyResources(this.textsEditorName, "textsEditorName");
			this.textsEditorName.ApplicationContext = null;
			this.textsEditorName.BackColor = System.Drawing.SystemColors.Window;
			this.textsEditorName.CommonSubSystem = null;
			this.textsEditorName.FullModeOnly = false;
			this.textsEditorName.Name = "textsEditorName";
			// 
			// gbContent
			// 
			this.gbContent.Controls.Add(this.bookBrowser);
			this.gbContent.Controls.Add(this.labelFileName);
			this.gbContent.Controls.Add(this.tbFileName);
			this.gbContent.Controls.Add(this.bReportBookSettings);
			this.gbContent.Controls.Add(this.bSingleReportSettings);
			this.gbContent.Controls.Add(this.browserSingleReport);
			this.gbContent.Controls.Add(this.rbContentReportBook);
			this.gbContent.Controls.Add(this.rbContentSingleReport);
			resources.ApplyResources(this.gbContent, "gbContent");
			this.gbContent.Name = "gbContent";
			this.gbContent.TabStop = false;
			// 
			// bookBrowser
			// 
			resources.ApplyResources(this.bookBrowser, "bookBrowser");
			this.bookBrowser.Name = "bookBrowser";
			// 
			// labelFileName
			// 
			resources.ApplyResources(this.labelFileName, "labelFileName");
			this.labelFileName.Name = "labelFileName";
			// 
			// tbFileName
			// 
			resources.ApplyResources(this.tbFileName, "tbFileName");
			this.tbFileName.Name = "tbFileName";
			// 
			// bReportBookSettings
			// 
			resources.ApplyResources(this.bReportBookSettings, "bReportBookSettings");
			this.bReportBookSettings.Name = "bReportBookSettings";
			this.bReportBookSettings.UseVisualStyleBackColor = true;
			this.bReportBookSettings.Click += new System.EventHandler(OnReportBookSettingsClick);
			// 
			// bSingleReportSettings
			// 
			resources.ApplyResources(this.bSingleReportSettings, "bSingleReportSettings");
			this.bSingleReportSettings.Name = "bSingleReportSettings";
			this.bSingleReportSettings.UseVisualStyleBackColor = true;
			this.bSingleReportSettings.Click += new System.EventHandler(OnReportBookSettingsClick);
			// 
			// browserSingleReport
			// 
			this.browserSingleReport.CheckboxSelectionMode = false;
			this.browserSingleReport.CheckSpecialPermission = false;
			resources.ApplyResources(this.browserSingleReport, "browserSingleReport");
			this.browserSingleReport.Name = "browserSingleReport";
			// 
			// rbContentReportBook
			// 
			resources.ApplyResources(this.rbContentReportBook, "rbContentReportBook");
			this.rbContentReportBook.Name = "rbContentReportBook";
			this.rbContentReportBook.TabStop = true;
			this.rbContentReportBook.UseVisualStyleBackColor = true;
			// 
			// rbContentSingleReport
			// 
			resources.ApplyResources(this.rbContentSingleReport, "rbContentSingleReport");
			this.rbContentSingleReport.Name = "rbContentSingleReport";
			this.rbContentSingleReport.TabStop = true;
			this.rbContentSingleReport.UseVisualStyleBackColor = true;
			// 
			// GeneralControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.gbContent);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.gbProperties);
			this.Name = "GeneralControl";
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.gbProperties.ResumeLayout(false);
			this.gbProperties.PerformLayout();
			this.gbContent.ResumeLayout(false);
			this.gbContent.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public GeneralControl()
		{
			// Only this constructor builds the controls directly; the other one leaves that to
			// Initialize, so its control fields stay null until Initialize has run.
			InitializeComponent();
		}

		/// <summary>
		/// Constructor intializes object
		/// </summary>
		/// <param name="connection">Application connection</param>
		/// <param name="spreadsheetCallback">Spreadsheet callback</param>
		/// <param name="getLayout">Get layout action</param>
		public GeneralControl(IApplicationConnection connection, ISpreadsheetCallback spreadsheetCallback,
							  Action<ReportDefinition, IBookReportLayout> getLayout)
			: base(connection)
		{
			// Neither field is set by the default constructor, so a page created that way opens
			// the editor without a callback and skips the layout call.
			_spreadsheetCallback = spreadsheetCallback;
			_getLayout = getLayout;
		}

		/// <summary>
		/// Initialize control
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			// Every combo fill and browser setting below needs the controls that this call
			// creates. Neither list offers an Unknown entry; SaveContent falls back to Unknown
			// only when nothing is selected.
			InitializeComponent();
			// Output format
			cbOutputFormat.Items.AddRange(new[]
			                              	{
												new EnumNodeItem<ScheduleOutputFormat>(ScheduleOutputFormat.Text, ScheduleOutputFormat.Text.Caption()),
												new EnumNodeItem<ScheduleOutputFormat>(ScheduleOutputFormat.Csv, ScheduleOutputFormat.Csv.Caption()),
												new EnumNodeItem<ScheduleOutputFormat>(ScheduleOutputFormat.Excel, ScheduleOutputFormat.Excel.Caption()),
			                              		new EnumNodeItem<ScheduleOutputFormat>(ScheduleOutputFormat.Pdf, ScheduleOutputFormat.Pdf.Caption())
			                              	});
			// Security
			cbAuthenticationType.Items.AddRange(Connection.Connection.SsoProviders.Select(p => new NodeItem<ISsoProvider>(p, x => x.Name)).ToArray());
			// Type
			cbType.Items.AddRange(new[]
			                      	{
										new EnumNodeItem<ScheduleType>(ScheduleType.Print, Strings.ScheduleTypePrint),
										new EnumNodeItem<ScheduleType>(ScheduleType.Export, Strings.ScheduleTypeExport)
			                      	});

			// Initialize controls
			browserSingleReport.ApplicationConnection = Connection;
			// Shows standard reports and their paths and allows selecting both;
			// SetSingleReportSelection later accepts only Standard, Link and Snapshot reports.
			browserSingleReport.Document.StructureMode = ReportingStructureMode.None
			                                             | ReportingStructureMode.StandardReport
			                                             | ReportingStructureMode.StandardReportPath;
			browserSingleReport.Document.SelectionStructureMode = ReportingStructureMode.None | ReportingStructureMode.StandardReportPath | ReportingStructureMode.StandardReport;
			// Reloads after the modes are set so the tree is built with them.
			browserSingleReport.Reload(true);

			bookBrowser.Connection = Connection;
			bookBrowser.Document.ExpandRootElements = true;
			// Set initial structure mode
			bookBrowser.Document.StructureMode = BookStructureMode.None | BookStructureMode.ReportBook | BookStructureMode.BookFolder;
			bookBrowser.Document.SelectionStructureMode = BookStructureMode.None | BookStructureMode.ReportBook | BookStructureMode.BookFolder;
			// Hides every book that cannot be used for scheduling; ValidateContent checks the same
			// flag again for a global book already assigned.
			bookBrowser.Document.CustomBookFilter = b => b.CanUseForScheduling;
			// Subscribed here, not in SinkFieldChangedEvents; the handler itself checks
			// SkipUpdating.
			bookBrowser.SelectionChanged += OnReportBookSelectionChanged;

			// Set text editor context
			textsEditorName.SetMode(TextsEditor.Mode.Light);
		}

		#endregion

		#region Page content

		/// <summary>
		/// Page caption
		/// </summary>
		protected override string PageCaption
		{
			get { return Strings.ScheduledTaskProperties_GeneralPage; }
		}

		/// <summary>
		/// Help context id
		/// </summary>
		protected override HelpIDs HelpContext
		{
			get { return HelpIDs.ScheduledTaskGeneralTab; }
		}

		/// <summary>
		/// Load object propeties into the tab controls
		/// </summary>
		protected override void LoadContent()
		{
			cbEnabled.Checked = ScheduledTask.IsEnabled;
			textsEditorName.CommonSubSystem = Connection.CommonSubSystem;
			textsEditorName.ApplicationContext = Connection.Parent;
			// The texts editor is initialized from LocalizedDescription, so when that is null the
			// task is written with its own Description and updated before the editor is
			// initialized.
			if (ScheduledTask.LocalizedDescription == null)
			{
				ScheduledTask.Description = ScheduledTask.Description;
				ScheduledTask.Update();
			}
			textsEditorName.Initialize(ScheduledTask.Name, ScheduledTask.LocalizedDescription);
			SelectComboItem(cbOutputFormat, ScheduledTask.OutputFormat);
			SelectComboItem(cbAuthenticationType, ScheduledTask.RunAsUserAuthentication);
			SelectComboItem(cbType, ScheduledTask.Type);
			cbEnabled.Checked = ScheduledTask.IsEnabled;
			tbUserName.Text = ScheduledTask.RunAsUserName;
			tbPassword.Text = ScheduledTask.RunAsUserPassword;
			// Both browsers are reloaded before the task's content is selected in them below.
			browserSingleReport.Reload(true);
			bookBrowser.Reload();
			// A global book is selected in the tree; a local book has no tree entry, so only a
			// placeholder text is shown; a single report selects the first report of the book. If
			// the type is Unknown, no radio button changes.
			if (ScheduledTask.Book.Definition != null)
			{
				switch (ScheduledTask.Book.Type)
				{
					case ScheduledTaskBookType.GlobalBook:
						rbContentReportBook.Checked = true;
						bookBrowser.Document.Select(ScheduledTask.Book.Definition as ReportBook);
						break;
					case ScheduledTaskBookType.LocalBook:
						rbContentReportBook.Checked = true;
						bookBrowser.Text = Strings.LocalBookSelection;
						break;
					case ScheduledTaskBookType.SingleReport:
						rbContentSingleReport.Checked = true;
						browserSingleReport.SelectItem(ScheduledTask.Book.Definition.Reports.First().Report);
						break;
				}
			}
			else
			{
				// Without content neither mode is checked, so ValidateContent reports the
				// group-level error.
				rbContentSingleReport.Checked = false;
				rbContentReportBook.Checked = false;
			}

			// Runs after the radio buttons are set, so UpdateControls then enables the file name
			// box only in single-report mode.
			LoadSingleReportFileName();
			UpdateControls();
		}

		/// <summary>
		/// Validate control content
		/// </summary>
		/// <returns>True if checks are passed, false otherwise</returns>
		protected override bool ValidateContent()
		{
			// Errors are collected with AddError and the result is taken from ErrorsCount at the
			// end, so every failing rule is reported, not just the first.
			if (!textsEditorName.HasDefaultLanguageName)
			{
				AddError(gbProperties, Strings.Error_ScheduledTask_EmptyDefaultName);
			}

			// Trim makes a user name of only spaces count as empty.
			if (String.IsNullOrEmpty(tbUserName.Text.Trim()))
			{
				AddError(tbUserName, Strings.Error_ScheduledTask_EmptyUserName);
			}

			// With no content, the error is attached to the checked radio button; for example,
			// single report checked but nothing picked gives NoReportSelected on that button, and
			// neither checked gives the group error.
			if (ScheduledTask.Book.Definition == null)
			{
				if (rbContentReportBook.Checked)
				{
					AddError(rbContentReportBook, Strings.Error_ScheduledTask_NoBookSelected);
				}
				else if (rbContentSingleReport.Checked)
				{
					AddError(rbContentSingleReport, Strings.Error_ScheduledTask_NoReportSelected);
				}
				else
				{
					AddError(gbContent, Strings.Error_ScheduledTask_NoBookOrReportSelected);
				}
			}
			else if (rbContentReportBook.Checked)
			{
				// Report-book mode can still hold a single report, for example when the radio was
				// switched while no book was selected in the browser, because the switch keeps the
				// previous content.
				if (ScheduledTask.Book.Type != ScheduledTaskBookType.LocalBook
						&& ScheduledTask.Book.Type != ScheduledTaskBookType.GlobalBook)
				{
					AddError(rbContentReportBook, Strings.Error_ScheduledTask_NoBookSelected);
				}
				// Assumes a global book's definition is an IBook, and rechecks whether it can be
				// used for scheduling.
				if ((ScheduledTask.Book.Type == ScheduledTaskBookType.GlobalBook) && !((IBook)ScheduledTask.Book.Definition).CanUseForScheduling)
				{
					AddError(rbContentReportBook, Strings.Error_ScheduledTask_InvalidBookSelected);
				}
			}
			else if (rbContentSingleReport.Checked && ScheduledTask.Book.Type != ScheduledTaskBookType.SingleReport)
			{
				// Single-report mode while the task still holds a book.
				AddError(rbContentSingleReport, Strings.Error_ScheduledTask_NoReportSelected);
			}

			// The box is enabled only in single-report mode, so this rule applies only there.
			if (tbFileName.Enabled && String.IsNullOrEmpty(tbFileName.Text.Trim()))
			{
				AddError(tbFileName, Strings.Error_ScheduledTask_EmptyFileName);
			}

			return (ErrorsCount == 0);
		}

		/// <summary>
		/// Save content into the associated object
		/// </summary>
		/// <param name="fullSave">FullSave flag</param>
		protected override bool SaveContent(bool fullSave)
		{
			// Names and descriptions are written only when the editor reports changes.
			if (textsEditorName.ModifiedNames.Count() > 0)
			{
				textsEditorName.SaveName(ScheduledTask.Name);
			}
			if (textsEditorName.ModifiedDescriptions.Count() > 0)
			{
				textsEditorName.SaveDescription(ScheduledTask.LocalizedDescription);
			}
			ScheduledTask.IsEnabled = cbEnabled.Checked;
			// With no selection, the type and output format become Unknown and the authentication
			// becomes null.
			ScheduledTask.Type = GetComboSelection(cbType, ScheduleType.Unknown);
			ScheduledTask.OutputFormat = GetComboSelection(cbOutputFormat, ScheduleOutputFormat.Unknown);
			ScheduledTask.RunAsUserAuthentication = GetComboSelection<ISsoProvider>(cbAuthenticationType, null);
			ScheduledTask.RunAsUserName = tbUserName.Text;
			ScheduledTask.RunAsUserPassword = tbPassword.Text;
			// Content is not saved here because the handlers already assigned it; only the file
			// name of the single report is written.
			SaveSingleReportFileName();
			UpdateControls();
			// Always reports success; validation is done in ValidateContent.
			return true;
		}

		/// <summary>
		/// Clear control content
		/// </summary>
		protected override void ClearContent()
		{
		}

		/// <summary>
		/// Sink property change events
		/// </summary>
		protected override void SinkFieldChangedEvents()
		{
			// Text edits only mark the page changed, while the radio buttons and the report
			// browser also write content into the task.
			textsEditorName.TextModified += OnValueFieldChanged;
			rbContentReportBook.CheckedChanged += OnContentReportBookCheckedChanged;
			rbContentSingleReport.CheckedChanged += OnContentSingleReportCheckedChanged;
			browserSingleReport.SelectionChanged += OnSingleReportSelectionChanged;
			base.SinkFieldChangedEvents();
			// UpdateControls reads the task's Type, which SaveContent writes from this combo.
			cbType.SelectedIndexChanged += (a, b) => UpdateControls();
		}

		protected override void PropertyChangedExternal(string property, object value)
		{
			// Reloads the editor when Name or Description is changed elsewhere, so that this page
			// shows the current values.
			if (property == "Name" || property == "Description")
			{
				textsEditorName.Initialize(ScheduledTask.Name, ScheduledTask.LocalizedDescription);
			}
		}

		#endregion

		#region UI event handlers

		/// <summary>
		/// Report book selection changed
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event data</param>
		private void OnReportBookSelectionChanged(object sender, EventArgs e)
		{
			// While SkipUpdating is set, the selection is not written into the task.
			if (!SkipUpdating)
			{
				// Replaces the task's content right away; OnValueFieldChanged then marks the page
				// changed.
				ScheduledTask.Book.AssignBook(bookBrowser.Document.SelectedBook);
				OnValueFieldChanged(this, EventArgs.Empty);
				UpdateControls();
			}
		}

		/// <summary>
		/// Handle single report selection event
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event data</param>
		void OnSingleReportSelectionChanged(object sender, EventArgs e)
		{
			if (SkipUpdating) return;
			SetSingleReportSelection();
			OnValueFieldChanged(this, EventArgs.Empty);
			UpdateControls();
		}

		/// <summary>
		/// Handle content single report checked changed event
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event data</param>
		void OnContentSingleReportCheckedChanged(object sender, EventArgs e)
		{
			if (SkipUpdating) return;
			// CheckedChanged fires on both the newly checked and the unchecked button, so content
			// is assigned only on becoming checked.
			if (rbContentSingleReport.Checked)
			{
				SetSingleReportSelection();
			}
			UpdateControls();
		}

		/// <summary>
		/// Handle content reportbook checked changed event
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event data</param>
		void OnContentReportBookCheckedChanged(object sender, EventArgs e)
		{
			if (SkipUpdating) return;
			if (rbContentReportBook.Checked)
			{
				// Assign the selected book
				ReportBook book = bookBrowser.Document.SelectedBook;
				// With no book selected, the task keeps its previous content, which
				// ValidateContent then flags.
				if (book != null)
				{
					ScheduledTask.Book.AssignBook(book);
				}
			}
			UpdateControls();
		}

		/// <summary>
		/// Handle report book settings click event on report/report book buttons
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event data</param>
		void OnReportBookSettingsClick(object sender, EventArgs e)
		{
			// With no content assigned, the button does nothing.
			if (ScheduledTask.Book.Definition != null)
			{
				if (ScheduledTask.Book.Type == ScheduledTaskBookType.GlobalBook)
				{
					// Make local to allow modifying the report book without affecting report book object in the Repository
					ScheduledTask.Book.MakeBookLocal();
					// The combo shows the placeholder because a local book has no entry in the
					// browser.
					bookBrowser.Text = Strings.LocalBookSelection;
				}

				// Before showing the editor, copy the original layout because editor will change under it
				if (ScheduledTask.Book.Type == ScheduledTaskBookType.SingleReport
					&& ScheduledTask.Book.Definition.ReportLayoutMode == ReportLayoutMode.FromBook)
				{
					// The FromBook layout mode is set by SetSingleReportSelection when a single
					// report is picked.
					if (_getLayout != null)
					{
						_getLayout(ScheduledTask.Book.Definition.Reports[0].Report, ScheduledTask.Book.Definition.ReportLayout);
					}
				}

				// Edit local copy of the report book
				ScheduledTask.Book.StartEdit();

				bool isSingleReportMode = ScheduledTask.Book != null
												&& ScheduledTask.Book.Definition != null
												&& ScheduledTask.Book.Type == ScheduledTaskBookType.SingleReport;

				// For example, exporting a single report gives PageSetupExporting,
				// OperationCancelling and ReportBookCaptionHidden; printing a book gives
				// PageSetupPrinting, OperationCancelling and CommonSetupRowsHidden.
				ReportBookEditorMode mode = ((ScheduledTask.Type == ScheduleType.Export) ? ReportBookEditorMode.PageSetupExporting : ReportBookEditorMode.PageSetupPrinting)
					| ReportBookEditorMode.OperationCancelling
					| (isSingleReportMode ? ReportBookEditorMode.ReportBookCaptionHidden : ReportBookEditorMode.CommonSetupRowsHidden);
				// The using block disposes the form after the dialog closes.
				using (var form = new ReportBookEditorForm(Connection, _spreadsheetCallback, mode))
				{
					form.ReportBook = ScheduledTask.Book.Definition;
					form.ShowOkCancelButton = false;
					// Only OK marks the page changed.
					if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						OnValueFieldChanged(this, EventArgs.Empty);
					}
				}
			}
		}
		#endregion

		#region UI helper functions

		/// <summary>
		/// Enable/disable controls depending on their context
		/// </summary>
		void UpdateControls()
		{
			// Uses the task's Type, so the output format stays in step with the last saved type,
			// not with the current combo selection.
			cbOutputFormat.Enabled = (ScheduledTask.Type == ScheduleType.Export);
			txOutputFormat.Enabled = (ScheduledTask.Type == ScheduleType.Export);
			browserSingleReport.Enabled = rbContentSingleReport.Checked;
			bookBrowser.Enabled = rbContentReportBook.Checked;
			// Update configuration button state only if document is selected
			bSingleReportSettings.Enabled = false;
			// Both buttons start disabled and are enabled below only when the task has content.
			bReportBookSettings.Enabled = false;
			if (ScheduledTask.Book != null && ScheduledTask.Book.Definition != null)
			{
				switch (ScheduledTask.Book.Type)
				{
					case ScheduledTaskBookType.Unknown:
						break;
					case ScheduledTaskBookType.GlobalBook:
					case ScheduledTaskBookType.LocalBook:
						// A book with a bursting report cannot be opened from here.
						bReportBookSettings.Enabled = (ScheduledTask.Book.Definition.BurstingReport == null);
						break;
					case ScheduledTaskBookType.SingleReport:
						bSingleReportSettings.Enabled = true;
						break;
					default:
						// A new ScheduledTaskBookType value without a case here throws each time
						// the controls are updated.
						throw new ArgumentOutOfRangeException();
				}
			}
			// The file name belongs to a single report only, matching the check in
			// ValidateContent.
			tbFileName.Enabled = rbContentSingleReport.Checked;
			labelFileName.Enabled = rbContentSingleReport.Checked;
		}

		/// <summary>
		/// Set selected single report as a scheduled task target
		/// </summary>
		private void SetSingleReportSelection()
		{
			// Only the first selected report of an accepted type is used; if none matches, the
			// task keeps its previous content.
			if (browserSingleReport.SelectedReports != null)
			{
				ReportDefinition report = browserSingleReport.SelectedReports.FirstOrDefault(x => new[] {ReportType.Standard, ReportType.Link, ReportType.Snapshot }.Any(y => y == x.Type));
				if (report != null)
				{
					ScheduledTask.Book.Assign(report);
					// This mode is what makes the settings button pass the layout to the layout
					// action before editing.
					ScheduledTask.Book.Definition.ReportLayoutMode = ReportLayoutMode.FromBook;
				}
			}
			// Clearing first means the box is empty whenever the task does not end up holding a
			// single report.
			tbFileName.Text = string.Empty;
			LoadSingleReportFileName();
		}

		/// <summary>
		/// Initialize output file name control with the data from the scheduled task
		/// </summary>
		private void LoadSingleReportFileName()
		{
			if (ScheduledTask.Book.Definition != null && ScheduledTask.Book.Type == ScheduledTaskBookType.SingleReport
				&& ScheduledTask.Book.Definition.Reports.Count > 0)
			{
				IBookReport reportInBook = ScheduledTask.Book.Definition.Reports.First();
				string fileName = reportInBook.ReportFileName;
				// For example, a newly picked report with no stored file name shows its localized
				// name, so the file name check passes without typing.
				tbFileName.Text = String.IsNullOrEmpty(fileName) ? reportInBook.Report.LocalizedName : fileName;
			}
			else
			{
				tbFileName.Text = string.Empty;
			}
		}

		/// <summary>
		/// Save output file name into the scheduled task
		/// </summary>
		private void SaveSingleReportFileName()
		{
			// When the task holds no single report, the typed file name is not stored.
			if (ScheduledTask.Book.Definition != null && ScheduledTask.Book.Type == ScheduledTaskBookType.SingleReport
				&& ScheduledTask.Book.Definition.Reports.Count > 0)
			{
				ScheduledTask.Book.Definition.Reports.First().ReportFileName = tbFileName.Text;
			}
		}

		#endregion
	}
}
