/*
 * Wizard page that edits the export settings of a scheduled export task: destination path, output
 * format, overwrite flag and open-after-export flag. LoadContent fills the controls from the task
 * definition, falling back to static values remembered from the last save. The browse, format and
 * options handlers then adjust the path text. ValidateContent checks the path's shape, and
 * SaveContent splits the path back into the task's destination folder and, for a single report,
 * the per-report file name. Mode decides whether the path names one file (single report) or a
 * folder (all reports), and this choice runs through every step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Controls;
using EvroLix.Forms.ReportBooks;
using EvroLix.Forms.Resources;
using Strings = EvroLix.Forms.Resources.Strings;

namespace EvroLix.Forms.ScheduledTaskProperties
{
	/// <summary>
	/// Control that provides settings about the export process.
	/// </summary>
	internal class ExportSettingsControl : BaseControl
	{
		/// <summary>
		/// Static, so the last saved folder is shared by every instance in the process; it is kept
		/// with a trailing backslash so a file name can be appended directly.
		/// </summary>
		private static string _lastUsedDestination;
		/// <summary>
		/// Static, so the checkbox state chosen at the last save is offered again the next time the
		/// page loads.
		/// </summary>
		private static bool _openAfterExport;
		private ExportAndPrintWizardMode _mode;

		/// <summary>
		/// Initializes a new instance of the <see cref="ExportSettingsControl"/> class.
		/// </summary>
		public ExportSettingsControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ExportSettingsControl"/> class.
		/// </summary>
		/// <param name="connection">The connection.</param>
		/// <param name="mode">The mode.</param>
		public ExportSettingsControl(IApplicationConnection connection, ExportAndPrintWizardMode mode)
			: base(connection)
		{
			// The setter runs ApplyMode, which reads Options at that moment; assigning Options
			// later does not change the control visibility until Mode is set again.
			Mode = mode;

			if (String.IsNullOrEmpty(_lastUsedDestination))
			{
				// Defaults to the user's documents folder plus a backslash, so LoadContent can
				// append a report file name to it without a separator.
				_lastUsedDestination = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\";
			}
		}

		/// <summary>
		/// Initializes the control.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			// The combo must be filled here before LoadContent runs, because LoadContent selects
			// an existing item by its format value.
			InitializeComponent();

			// Fill combo box
			comboOutputFormat.Items.AddRange(new EnumNodeItem<ScheduleOutputFormat>[]
			                                 	{
			                                 		new EnumNodeItem<ScheduleOutputFormat>(ScheduleOutputFormat.Html,
			                                 		                                       EnumExtender.Caption(
			                                 		                                       	ScheduleOutputFormat.Html)),
			                                 		new EnumNodeItem<ScheduleOutputFormat>(ScheduleOutputFormat.Pdf,
			                                 		                                       EnumExtender.Caption(
			                                 		                                       	ScheduleOutputFormat.Pdf)),
			                                 		new EnumNodeItem<ScheduleOutputFormat>(ScheduleOutputFormat.Csv,
			                                 		                                       EnumExtender.Caption(
			                                 		                                       	ScheduleOutputFormat.Csv)),
			                                 		new EnumNodeItem<ScheduleOutputFormat>(ScheduleOutputFormat.Excel,
			                                 		                                       EnumExtender.Caption(
			                                 		                                       	ScheduleOutputFormat.Excel)),
			                                 	});

			// Connect controls
			comboOutputFormat.SelectedIndexChanged += (a, b) => OnFormatChanged();
			buttonBrowse.Click += (a, b) => BrowseOutputPath();
			buttonOptions.Click += (a, b) => OnFormatOptions();
		}

		/// <summary>
		/// Gets or sets the mode.
		/// </summary>
		/// <value>The mode.</value>
		public ExportAndPrintWizardMode Mode
		{
			get { return _mode; }
			set
			{
				_mode = value;
				ApplyMode();
			}
		}

		/// <summary>
		/// Gets or sets the task options.
		/// </summary>
		/// <value>The task options.</value>
		public TaskExportOptions Options { get; set; }

		#region Base Control Abstract Members

		/// <summary>
		/// Gets the page title.
		/// </summary>
		/// <value>The page title.</value>
		protected override string PageTitle
		{
			get { return Strings.PageExportSettings_Title; }
		}

		/// <summary>
		/// Gets the page description.
		/// </summary>
		/// <value>The page description.</value>
		protected override string PageDescription
		{
			get { return Strings.PageExportSettings_Desc; }
		}

		/// <summary>
		/// Gets the help context.
		/// </summary>
		/// <value>The help context.</value>
		protected override HelpIDs HelpContext
		{
			get { return HelpIDs.ExportAndPrintWizardScheduledTaskExportSettingsControl; }
		}

		/// <summary>
		/// Loads the content.
		/// </summary>
		protected override void LoadContent()
		{
			// Since we're getting called here, the scheduled task type is an export
			if (ScheduledTask.Type != ScheduleType.Export)
				return;

			IScheduledTaskExport task;

			task = ScheduledTask.Definition as IScheduledTaskExport;

			// set overwrite files checkbox
			this.checkOverwriteFiles.Checked = task.OverwriteFiles;

			// Set open after export enabled.
			this.checkOpen.Checked = _openAfterExport;

			// Select correct output format:
			this.comboOutputFormat.SelectedItem =
				this.comboOutputFormat.Items
					.Cast<EnumNodeItem<ScheduleOutputFormat>>()
					.FirstOrDefault(x => x.Value == ScheduledTask.OutputFormat);

			// Only a file-system target fills the path box; any other target leaves the text as it
			// was.
			if (task.DeliveryTarget == FileDeliveryTarget.FileSystem)
			{
				// Fill the textbox containing the output path:
				// If there is no destination given, we provide one.
				String destination = task.Destination;

				if (String.IsNullOrEmpty(destination))
				{
					destination = _lastUsedDestination;

					// In case we're exporting single report, add title of the (single) report:
					if (IsSingleReport)
					{
						// The format was selected just above, so GetFileExtension reads the task's
						// current format. Example: last folder "C:\Exports\" and a report named
						// Sales, with embedded HTML, give "C:\Exports\Sales.mht".
						destination += FilePathHelper.MakeValidFileName(ScheduledTask.Book.Definition.Reports[0].Report.LocalizedName) +
						               GetFileExtension();
					}
				}

				this.textOutputPath.Text = destination;
			}
		}

		/// <summary>
		/// Validates the content.
		/// </summary>
		/// <returns></returns>
		protected override bool ValidateContent()
		{
			String destination = this.textOutputPath.Text;

			// Validate destination path:
			bool hasError = false;
			// Set only on the all-reports branch, where it picks the folder-specific message
			// instead of the general one.
			bool addFolderNameError = false;

			try
			{
				String destinationPath = Path.GetDirectoryName(destination);
				String destinationName = Path.GetFileName(destination);

				// Despite its name, the flag holds true when the path passes every check, and it
				// is the value the method returns.
				hasError = FilePathHelper.IsValidAbsolutePath(destination);

				if (IsSingleReport)
				{
					// A single report needs both a folder and a file name: "C:\Exports\Sales.pdf"
					// passes, "C:\Exports\" fails.
					hasError &= !String.IsNullOrEmpty(destinationPath) && !String.IsNullOrEmpty(destinationName);
				}
				else
				{
					//gibt es kein directory gefunden, von root erzeugen
					if ( String.IsNullOrEmpty(destinationPath) )
					{
						// A root such as "C:\" has no directory part, so its root is used and
						// still counts as a folder.
						destinationPath = Directory.GetDirectoryRoot(destination);
					}
					// All reports need a folder path with no file name, so "C:\Exports\" passes
					// but "C:\Exports" fails, because "Exports" is read as a file name.
					hasError &= !String.IsNullOrEmpty(destinationPath) && String.IsNullOrEmpty(destinationName);
					addFolderNameError = hasError == false;
				}
			}
			catch { }

			// An exception before the flag is set leaves it false, so that path also gets an error
			// message.
			if (!hasError)
			{
				if(addFolderNameError)
					AddError(labelDestination, Strings.ExportSettings_Error_OutputPathFolder);
				else
					AddError(labelDestination, Strings.ExportSettings_Error_OutputPath);
			}

			return hasError;
		}

		/// <summary>
		/// Saves the content.
		/// </summary>
		/// <param name="fullSave">if set to <c>true</c> [full save].</param>
		/// <returns></returns>
		protected override bool SaveContent(bool fullSave)
		{
			IScheduledTaskExport task;

			task = ScheduledTask.Definition as IScheduledTaskExport;

			task.DeliveryTarget = FileDeliveryTarget.FileSystem;

			String destination = textOutputPath.Text;

			// Example: "C:\Exports\Sales.pdf" stores destination "C:\Exports" and gives every
			// report in the book the file name "Sales.pdf".
			if (IsSingleReport)
			{
				// Export a single report, extract the directory name and file name:
				String reportFileName;

				try
				{
					reportFileName = Path.GetFileName(destination);

					if (String.IsNullOrEmpty(Path.GetDirectoryName(destination)))
					{
						//gibt es kein directory gefunden, von root erzeugen
						destination = Directory.GetDirectoryRoot(destination);
					}
					else
					{
						destination = Path.GetDirectoryName(destination);
					}
				}
				catch (Exception)
				{
					// If path parsing throws, both parts are cleared, so the task gets an empty
					// destination and empty file names.
					reportFileName = String.Empty;
					destination = String.Empty;
				}

				task.Destination = destination;

				foreach (IBookReport report in ScheduledTask.Book.Definition.Reports)
				{
					report.ReportFileName = reportFileName;
				}
			}
			else
			{
				// Export all reports, extract directory name only:
				try
				{
					// For all reports only the folder is kept; "C:\Exports\" becomes "C:\Exports",
					// and a bare root is kept through GetDirectoryRoot.
					if (String.IsNullOrEmpty(Path.GetDirectoryName(destination)))
					{
						//gibt es kein directory gefunden, von root erzeugen
						destination = Directory.GetDirectoryRoot(destination);
					}
					else
					{
						destination = Path.GetDirectoryName(destination);
					}
					
				}
				catch (Exception)
				{
					destination = String.Empty;
				}

				task.Destination = destination;
			}

			task.OverwriteFiles = checkOverwriteFiles.Checked;

			ScheduledTask.OutputFormat = ((EnumNodeItem<ScheduleOutputFormat>) this.comboOutputFormat.SelectedItem).Value;

			// Export settings
			Options.OpenAfterExport = checkOpen.Checked;
			// Graphics are written under the same folder as the exported reports.
			Options.GraphicsRootFolder = task.Destination;

			// Save last used settings for future use
			if (!String.IsNullOrEmpty(task.Destination))
			{
				_lastUsedDestination = task.Destination;

				// Example: "C:\Exports" is remembered as "C:\Exports\" so a later default path can
				// append a file name.
				if (_lastUsedDestination.Last() != '\\')
				{
					_lastUsedDestination += '\\';
				}
			}

			_openAfterExport = checkOpen.Checked;

			return true;
		}

		#endregion Base Control Abstract Members

		#region Utility functions

		/// <summary>
		/// Reads the combo selection, so an item must be selected first. HTML becomes ".mht" when
		/// embedded HTML is chosen; every other case uses the format's own extension.
		/// </summary>
		private string GetFileExtension()
		{
			ScheduleOutputFormat format = ((EnumNodeItem<ScheduleOutputFormat>)this.comboOutputFormat.SelectedItem).Value;
			String value = EnumExtender.FileExtension(format);

			if (format == ScheduleOutputFormat.Html)
			{
				if (Options != null && Options.EmbeddedHtml)
					value = ".mht";
			}

			return value;
		}

		/// <summary>
		/// Format selection is always shown for all reports; for a single report it is shown only
		/// when Options allows it. The overwrite checkbox is shown only for all reports. The
		/// checkbox and options button move up to fill the space when the format row is hidden.
		/// </summary>
		private void ApplyMode()
		{
			bool showFormat = !IsSingleReport || (Options != null && Options.AllowFormatSelection);

			this.labelOutputFormat.Visible = showFormat;
			this.comboOutputFormat.Visible = showFormat;
			this.checkOverwriteFiles.Visible = !IsSingleReport;

			// Adjust position of checkbox
			if (showFormat)
			{
				this.checkOpen.Top = this.checkOverwriteFiles.Bottom + 2;

				this.buttonOptions.Top = this.comboOutputFormat.Top;
			}
			else
			{
				this.checkOpen.Top = this.labelOutputFormat.Top;

				this.buttonOptions.Top = this.buttonBrowse.Bottom + 5;
			}
		}

		/// <summary>
		/// Opens a dialog to specify the output path.
		/// </summary>
		private void BrowseOutputPath()
		{
			// A single report needs a file name, so a save dialog is used; otherwise a folder
			// browser picks only the directory.
			if (IsSingleReport)
			{
				// Certainly, generate a file name:
				StringBuilder filter = new StringBuilder(128);
				filter.Append(Strings.FileFilter_AllFiles);
				filter.Append(" (*.*)|*.*");
				filter.Append('|');
				filter.Append(Strings.FileFilter_PdfFiles);
				filter.Append(" (*.pdf)|*.pdf");

				SaveFileDialog dlg = new SaveFileDialog();
				dlg.Filter = filter.ToString();
				dlg.FilterIndex = 0;

				if (!String.IsNullOrEmpty(this.textOutputPath.Text))
				{
					dlg.FileName = this.textOutputPath.Text;
				}

				dlg.AddExtension = true;
				dlg.RestoreDirectory = true;
				dlg.CheckPathExists = true;
				dlg.OverwritePrompt = true;
				dlg.ShowHelp = false;

				if (dlg.ShowDialog(this.FindForm()) == DialogResult.OK)
				{
					this.textOutputPath.Text = dlg.FileName;
				}
			}
			else
			{
				FolderBrowserDialog dlg = new FolderBrowserDialog();
				dlg.Description = Strings.ExportSettings_FolderBrowserDescription;
				dlg.ShowNewFolderButton = true;

				if (!String.IsNullOrEmpty(this.textOutputPath.Text))
				{
					dlg.SelectedPath = this.textOutputPath.Text;
				}

				if (dlg.ShowDialog(this.FindForm()) == DialogResult.OK && dlg.SelectedPath != null)
				{
					if (dlg.SelectedPath.IndexOf(@"\") != (dlg.SelectedPath.Length - 1) )
					{
						// The trailing backslash makes the text read as a folder, which the
						// all-reports check in ValidateContent requires (empty file name).
						this.textOutputPath.Text = dlg.SelectedPath + @"\";
					}
					else
					{
						this.textOutputPath.Text = dlg.SelectedPath;
					}
				}
			}
		}

		private void OnFormatChanged()
		{
			if (this.comboOutputFormat.SelectedIndex >= 0)
			{
				ScheduleOutputFormat format = ((EnumNodeItem<ScheduleOutputFormat>) this.comboOutputFormat.SelectedItem).Value;

				// Only HTML has an options dialog, so the button is enabled only for that format.
				this.buttonOptions.Enabled = format == ScheduleOutputFormat.Html;

				// In single-report mode the file name follows the format. Example:
				// "C:\Exports\Sales.pdf" becomes "C:\Exports\Sales.mht" when HTML with embedded
				// output is chosen.
				if (_mode == ExportAndPrintWizardMode.SingleReport)
				{
					// Attempt to change extension:
					String fileName = Path.ChangeExtension(this.textOutputPath.Text, GetFileExtension());

					this.textOutputPath.Text = fileName;
				}
			}
			else
				this.buttonOptions.Enabled = false;
		}

		/// <summary>
		/// Opens a dialog to specify format options.
		/// </summary>
		private void OnFormatOptions()
		{
			ScheduleOutputFormat format = ((EnumNodeItem<ScheduleOutputFormat>) this.comboOutputFormat.SelectedItem).Value;

			if (format == ScheduleOutputFormat.Html)
			{
				using (HtmlOptionsForm dlg = new HtmlOptionsForm(Options, IsSingleReport))
				{
					if (dlg.ShowDialog() == DialogResult.OK)
					{
						// The dialog may switch embedded HTML on or off, which changes
						// GetFileExtension's result, so the single-report path is given the
						// extension again.
						if (_mode == ExportAndPrintWizardMode.SingleReport)
						{
							// Something may have changed concerning extension:
							this.textOutputPath.Text =
								Path.ChangeExtension(this.textOutputPath.Text, GetFileExtension());
						}
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// True only for the single-report mode; every other mode is treated as exporting all
		/// reports to a folder.
		/// </summary>
		private bool IsSingleReport
		{
			get { return _mode == ExportAndPrintWizardMode.SingleReport; }
		}

		#region Windows Forms Designer generated code
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelDestination;
		private System.Windows.Forms.TextBox textOutputPath;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.Label labelOutputFormat;
		private System.Windows.Forms.ComboBox comboOutputFormat;
		private System.Windows.Forms.CheckBox checkOverwriteFiles;
		/// <summary>
		/// Created with the components container, so Dispose releases it together with that
		/// container.
		/// </summary>
		private System.Windows.Forms.ErrorProvider errorOutputPath;
		private System.Windows.Forms.CheckBox checkOpen;
		private System.Windows.Forms.Button buttonOptions;

		/// <summary>
		/// Disposes the designer container and the components it holds before the base control
		/// cleans up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportSettingsControl));
			this.labelDestination = new System.Windows.Forms.Label();
			this.textOutputPath = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.labelOutputFormat = new System.Windows.Forms.Label();
			this.comboOutputFormat = new System.Windows.Forms.ComboBox();
			this.checkOverwriteFiles = new System.Windows.Forms.CheckBox();
			this.errorOutputPath = new System.Windows.Forms.ErrorProvider(this.components);
			this.checkOpen = new System.Windows.Forms.CheckBox();
			this.buttonOptions = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.errorOutputPath)).BeginInit();
			this.SuspendLayout();
			// 
			// labelDestination
			// 
			resources.ApplyResources(this.labelDestination, "labelDestination");
			this.labelDestination.Name = "labelDestination";
			// 
			// textOutputPath
			// 
			resources.ApplyResources(this.textOutputPath, "textOutputPath");
			this.textOutputPath.Name = "textOutputPath";
			// 
			// buttonBrowse
			// 
			resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.UseVisualStyleBackColor = true;
			// 
			// labelOutputFormat
			// 
			resources.ApplyResources(this.labelOutputFormat, "labelOutputFormat");
			this.labelOutputFormat.Name = "labelOutputFormat";
			// 
			// comboOutputFormat
			// 
			this.comboOutputFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboOutputFormat.FormattingEnabled = true;
			resources.ApplyResources(this.comboOutputFormat, "comboOutputFormat");
			this.comboOutputFormat.Name = "comboOutputFormat";
			// 
			// checkOverwriteFiles
			// 
			resources.ApplyResources(this.checkOverwriteFiles, "checkOverwriteFiles");
			this.checkOverwriteFiles.Name = "checkOverwriteFiles";
			this.checkOverwriteFiles.UseVisualStyleBackColor = true;
			// 
			// errorOutputPath
			// 
			this.errorOutputPath.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
			this.errorOutputPath.ContainerControl = this;
			// 
			// checkOpen
			// 
			resources.ApplyResources(this.checkOpen, "checkOpen");
			this.checkOpen.Name = "checkOpen";
			this.checkOpen.UseVisualStyleBackColor = true;
			// 
			// buttonOptions
			// 
			resources.ApplyResources(this.buttonOptions, "buttonOptions");
			this.buttonOptions.Name = "buttonOptions";
			this.buttonOptions.UseVisualStyleBackColor = true;
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buttonOptions);
			this.Controls.Add(this.checkOpen);
			this.Controls.Add(this.checkOverwriteFiles);
			this.Controls.Add(this.comboOutputFormat);
			this.Controls.Add(this.labelOutputFormat);
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.textOutputPath);
			this.Controls.Add(this.labelDestination);
			this.Name = "ExportSettingsControl";
			((System.ComponentModel.ISupportInitialize)(this.errorOutputPath)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
