/*
 * Hosts the printer page of a scheduled-task wizard. It is active only for print tasks and is
 * bound to the task's IScheduledTaskPrint definition. LoadContent copies the definition into the
 * printer, paper source, copies, duplex, page range and print-to-file controls. ValidateContent
 * checks the page range and the output file, and SaveContent writes the controls back. The control
 * sets itself to print to a file when the configured PDF printer name is picked, and remembers the
 * user's own print-to-file choice so it can be restored later. Two static fields keep the last
 * printer and output file, shared by every instance in the process, to prefill new tasks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Windows.Forms;

using QuateTo.Controls;
using QuaneRa.Executor;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Forms;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EvroLix.Forms.Resources;

namespace EvroLix.Forms.ScheduledTaskProperties
{
	class PrinterSettingsControl : BaseControl
	{
        #region Statics

        /// <summary>
        /// Compared case-insensitively with the chosen printer name. A match forces print-to-file
        /// on and disables the printer properties button.
        /// </summary>
        protected const string TorvodexPdfPrinter = "torvodex pdf converter";
        /// <summary>
        /// Static, so it is shared by every instance of this control. It is seeded with the system
        /// default printer by the connection constructor and updated by SaveContent only while
        /// printing to file is enabled.
        /// </summary>
        private static string lastUsedPrinter;          // last printer used to print server reports via sechedule
        /// <summary>
        /// Static. It prefills the empty file-name box when print-to-file is toggled, and is
        /// updated by SaveContent only for a non-empty file while printing to file is enabled.
        /// </summary>
        private static string lastUsedPrintFile;        // last output filename used for storing files

        #endregion

        public PrinterSettingsControl()
        {
            // The parameterless constructor builds the child controls at once. The connection
            // constructor only seeds lastUsedPrinter and leaves control creation to Initialize.
            InitializeComponent();
        }

        public PrinterSettingsControl(IApplicationConnection connection)
            : base(connection)
        {
            if (string.IsNullOrEmpty(lastUsedPrinter))
            {
                // A new PrinterSettings points at the system default printer. Its name is the
                // starting value until a print task is saved.
                lastUsedPrinter = new PrinterSettings().PrinterName;
            }
        }

        protected override void Initialize()
		{
			base.Initialize();

			InitializeComponent();

            // Every installed printer is listed. cbPrinters is sorted, so the list order is
            // alphabetical, not system order.
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                cbPrinters.Items.Add(printer);
            }

            // The handler is hooked after the list is filled, so adding printers does not reload
            // paper sources.
            cbPrinters.SelectedIndexChanged += OnPrinterSelectionChanged;

            cbDuplex.Items.AddRange(new[]
                {
                    new EnumNodeItem<Duplex>(Duplex.Default, Strings.Duplex_Default),
                    new EnumNodeItem<Duplex>(Duplex.Simplex, Strings.Duplex_Simplex),
                    new EnumNodeItem<Duplex>(Duplex.Horizontal, Strings.Duplex_Horizontal),
                    new EnumNodeItem<Duplex>(Duplex.Vertical, Strings.Duplex_Vertical)
                });

            cbWhat.Items.AddRange(new[] {
					new EnumNodeItem<PageMode>(PageMode.All, Strings.PrinterSettings_AllPages),
					new EnumNodeItem<PageMode>(PageMode.Even, Strings.PrinterSettings_EvenPages),
					new EnumNodeItem<PageMode>(PageMode.Odd, Strings.PrinterSettings_OddPages)
				});
		}

        // Callback for showing device dialog and getting selected paper source
        public Func<string, PaperSize, PaperSource, bool, PaperSource> ShowDeviceDialog { get; set; }

        /// <summary>
        /// The setter changes the button directly. OnPrinterSelectionChanged also uses this value,
        /// so the button stays disabled for the PDF printer even when this is true.
        /// </summary>
        public bool PrinterPropertiesEnabled
        {
            get { return _printerPropertiesEnabled; }
            set
            {
                _printerPropertiesEnabled = value;
                bPrinterProps.Enabled = _printerPropertiesEnabled;
            }
        }

        /// <summary>
        /// When false, the file controls stay disabled and ValidateContent skips the file check.
        /// SaveContent also stops updating the static last-used values and LoadContent uses the
        /// system default printer instead of lastUsedPrinter.
        /// </summary>
        public bool PrintingToFileEnabled
        {
            get { return _printingToFileEnabled; }
            set
            {
                _printingToFileEnabled = value;
                cbPrintToFile.Enabled = _printingToFileEnabled;
                tbFileName.Enabled = _printingToFileEnabled;
                bBrowse.Enabled = _printingToFileEnabled;
            }
        }

        private bool _printingToFileEnabled = true;
        private bool _printerPropertiesEnabled = true;

		protected override string PageCaption
		{
			get { return Strings.PrinterSettings_Caption; }
		}

		protected override string PageTitle
		{
			get { return Strings.PrinterSettings_Title; }
		}

		protected override string PageDescription
		{
			get { return Strings.PrinterSettings_Desc; }
		}

		protected override HelpIDs HelpContext
		{
            get { return HelpIDs.IDH_Tasks__Wizard_task_pg3___Printer_settings; }
		}

		protected override void LoadContent()
		{
            // Non-print tasks leave the page untouched. ValidateContent and SaveContent make the
            // same early exit, since Definition is only meaningful for print tasks.
            if (ScheduledTask.Type != ScheduleType.Print)
            {
                return;
            }

            string selectedPrinter = Definition.Printer;

            if (string.IsNullOrEmpty(selectedPrinter))
            {
                // With no stored printer, a new task gets the remembered printer, or the system
                // default when printing to file is disabled.
                selectedPrinter = _printingToFileEnabled ? lastUsedPrinter : new PrinterSettings().PrinterName;
            }

            // The match ignores case. Changing the selection can raise SelectedIndexChanged, which
            // runs OnPrinterSelectionChanged before the paper source is set again below.
            cbPrinters.SelectedItem = cbPrinters.Items.Cast<string>().
                FirstOrFirstOrDefault(x => String.Compare(x, selectedPrinter, true) == 0);

            if (cbPrinters.SelectedIndex != -1)
            {
                ReloadPaperSources(cbPrinters.SelectedItem as string);
                // Selecting again here respects UseDefaultPaperSource. The change handler only
                // restores Definition.PaperSource, so for a default-source task this replaces that
                // choice with the default entry.
                this.SelectComboItem(cbPaperSources,
                    Definition.UseDefaultPaperSource ? PaperSources.DefaultSource : Definition.PaperSource,
                    PaperSources.Equals);
            }

            cbCollate.Checked = Definition.Collate;
			this.SelectComboItem(cbDuplex, Definition.DuplexMode);
			udCopies.Text = Definition.NumberOfCopies.ToString();

			switch (Definition.PagesMode)
			{
				case PrintPagesMode.All:
					rbAllPages.Checked = true;
					break;
				case PrintPagesMode.FromTo:
					rbPages.Checked = true;
					udFromPage.Text = Definition.FromPage.ToString();
					udToPage.Text = Definition.ToPage.ToString();
					break;
				default:
					// Only All and FromTo are handled. Any other stored mode stops loading with an
					// exception.
					throw new ArgumentOutOfRangeException();
			}

            if (!string.IsNullOrEmpty(Definition.File))
            {
                // Records a stored file as the user's own choice, so switching to the PDF printer
                // and back leaves print-to-file checked.
                _lastPrintToFile = true;
                cbPrintToFile.Checked = true;
                tbFileName.Text = Definition.File;
            }

			this.SelectComboItem(cbWhat, Definition.PageMode);

            UpdateControls();
		}

		protected override void UpdateContent()
		{
            // The page is disabled when the editor is read-only or the task is not a print task. A
            // missing Editor counts as editable.
            Enabled = (Editor == null || !Editor.ReadOnly) &&
                ScheduledTask.Type == ScheduleType.Print;
        }

        protected override bool ValidateContent()
        {
            if (ScheduledTask.Type != ScheduleType.Print)
            {
                return true;
            }

		    if (_printingToFileEnabled && cbPrintToFile.Checked)
		    {
				string fullFilePath, error;

                // VerifyFilePath may add an extension and creates the file. On success the box
                // shows the full path that will be saved.
                if (VerifyFilePath(tbFileName.Text.Trim(), out fullFilePath, out error))
                {
                    tbFileName.Text = fullFilePath;
                }
                else
                {
                    // A "No" to the overwrite question also lands here, with an empty message, so
                    // validation still fails and the user must pick another name.
                    AddError(cbPrintToFile, error);
                }
            }

            // Cross-field check, made even when "all pages" is chosen. For example, From 5 and To
            // 3 marks udToPage as an error.
            if (udToPage.Value < udFromPage.Value)
            {
                AddError(udToPage);
            }
            return ErrorsCount == 0;
        }

		protected override bool SaveContent(bool fullSave)
		{
            if (ScheduledTask.Type != ScheduleType.Print)
            {
                return true;
            }

			// An empty string is stored when no printer is selected. This happens when no printer
			// is installed or the saved name matched none.
			Definition.Printer = cbPrinters.SelectedItem == null ? string.Empty : (string)cbPrinters.SelectedItem;
			// Falls back to the default source when nothing is selected in the paper source list.
			Definition.PaperSource = this.GetComboSelection(cbPaperSources, PaperSources.DefaultSource);
            Definition.Collate = cbCollate.Checked;
			Definition.DuplexMode = this.GetComboSelection(cbDuplex, default(Duplex));
			Definition.NumberOfCopies = (int)udCopies.Value;

			Definition.PagesMode = rbAllPages.Checked ? PrintPagesMode.All : PrintPagesMode.FromTo;

			// The page bounds are written only for a range. With "all pages" the previous FromPage
			// and ToPage values stay in the definition.
			if (rbPages.Checked)
			{
				Definition.FromPage = (int)udFromPage.Value;
				Definition.ToPage = (int)udToPage.Value;
			}

		    if (cbPrintToFile.Checked)
            {
                // The text is trimmed but not made into a full path here. ValidateContent already
                // replaced it with the full path when printing to file is enabled.
                Definition.File = tbFileName.Text.Trim();
            }
            else
            {
                Definition.File = string.Empty;
            }

            Definition.PageMode = this.GetComboSelection(cbWhat, default(PageMode));

            if (_printingToFileEnabled)
            {
                if (!string.IsNullOrEmpty(Definition.Printer))
                {
                    lastUsedPrinter = Definition.Printer;
                }

                if (!string.IsNullOrEmpty(Definition.File))
                {
                    lastUsedPrintFile = Definition.File;
                }
            }

		    return true;
		}

		protected override void ClearContent()
		{
			base.ClearContent();
			rbAllPages.Checked = true;
		}

        protected override void SinkFieldChangedEvents()
        {
            base.SinkFieldChangedEvents();

            // Handlers are attached here, not in Initialize, so that LoadContent's programmatic
            // changes are not seen by them.
            cbPrintToFile.CheckedChanged += (a, b) =>
            {
                // While OnPrinterSelectionChanged forces the box, the forced value must not
                // overwrite the user's remembered choice.
                if (!_changingPrintToFile)
                {
                    _lastPrintToFile = cbPrintToFile.Checked;
                }

                if (string.IsNullOrEmpty(tbFileName.Text))
                {
                    // Prefills an empty name with the file last saved from any instance. The value
                    // may still be null before the first save.
                    tbFileName.Text = lastUsedPrintFile;
                }

                UpdateControls();
            };

            rbPages.CheckedChanged += (a, b) => { UpdateControls(); };
        }

        private void OnButtonPropertiesClick(object sender, EventArgs e)
        {
            if (ShowDeviceDialog != null)
            {
                // The report layout supplies the page size and orientation shown in the device
                // dialog, together with the chosen printer and the saved paper source.
                var layout = ScheduledTask.Book.Definition.ReportLayout;
                PaperSize pageSize = layout.PaperSize;

                PaperSource paperSource = ShowDeviceDialog(
                    cbPrinters.SelectedItem as string, pageSize, Definition.PaperSource, layout.Landscape);

                // A null result, such as a cancelled dialog, keeps the current paper source.
                if (paperSource != null)
                {
                    this.SelectComboItem(cbPaperSources, paperSource);
                }
            }
        }

        /// <summary>
        /// The current text seeds the dialog. The box changes only when the dialog returns OK.
        /// </summary>
        private void OnButtonPrintToFileClick(object sender, EventArgs e)
        {
            string fileName = tbFileName.Text;

            if (ShowFileNameDialog(ref fileName))
            {
                tbFileName.Text = fileName;
            }
        }

        private void OnPrinterSelectionChanged(object sender, EventArgs e)
        {
            // The paper source list depends on the printer, so it is rebuilt on every change. The
            // saved source is reselected when a print definition exists, otherwise the default
            // entry.
            ReloadPaperSources(cbPrinters.Text);
            this.SelectComboItem(cbPaperSources,
                ScheduledTask != null && Definition != null ? Definition.PaperSource : PaperSources.DefaultSource);
            OnValueFieldChanged(this, EventArgs.Empty);

            bool isDefaultPdfPrinter = false;

            if (String.Compare(cbPrinters.Text, TorvodexPdfPrinter, true) == 0)
            {
                isDefaultPdfPrinter = true;
            }

            bPrinterProps.Enabled = PrinterPropertiesEnabled && !isDefaultPdfPrinter;

            if (PrintingToFileEnabled)
            {
                try
                {
                    _changingPrintToFile = true;

                    if (isDefaultPdfPrinter)
                    {
                        cbPrintToFile.Checked = true;
                    }
                    else if (!cbPrintToFile.Enabled)
                    {
                        cbPrintToFile.Checked = _lastPrintToFile;
                    }
                }
                finally
                {
                    // Reset in finally so the guard cannot stay set if the CheckedChanged handler
                    // throws.
                    _changingPrintToFile = false;
                }

                cbPrintToFile.Enabled = !isDefaultPdfPrinter;
            }
        }
        
		#region Helper properties

		/// <summary>
		/// Null when the task definition is not a print definition. Callers reach it only after
		/// checking ScheduleType.Print, except the printer change handler, which tests for null
		/// itself.
		/// </summary>
		private IScheduledTaskPrint Definition
		{
			get { return ScheduledTask.Definition as IScheduledTaskPrint; }
		}

		#endregion

		#region Paper sources

		/// <summary>
		/// Rebuilds the list for one printer. An empty name yields only the default entry.
		/// </summary>
		private void ReloadPaperSources(string printerName)
		{
			cbPaperSources.Items.Clear();

			if (!string.IsNullOrEmpty(printerName))
			{
			    var printerInfo = new PrinterSettings {PrinterName = printerName};

                foreach (PaperSource printerSource in printerInfo.PaperSources)
				{
				    cbPaperSources.Items.Add(
                        new NodeItem<PaperSource>(printerSource, s => s.SourceName));
				}

                // Setting Sorted sorts the printer's sources by name. It is switched off before
                // the insert, so the default entry stays first instead of being sorted in.
                cbPaperSources.Sorted = true;
			}

            cbPaperSources.Sorted = false;
            cbPaperSources.Items.Insert(0, new NodeItem<PaperSource>(PaperSources.DefaultSource, source => source.SourceName));
		}

		#endregion

		#region Print to file

        private bool _lastPrintToFile;
        private bool _changingPrintToFile;

		#region Helper dialogs

        /// <summary>
        /// Shows a save dialog seeded from the current text. outputName is replaced only when the
        /// user confirms, and the method returns true only for OK.
        /// </summary>
        private static bool ShowFileNameDialog(ref string outputName)
        {
            bool promptToOverwrite = true;

            bool allowPdf = true;
            // FilterIndex is 1-based into the filter list built below: 1 is all files, 2 is .prn
            // and 3 is .pdf. For example, "out.prn" picks index 2 and "out.txt" picks index 1.
            int filterIndex = allowPdf ? 3 : 2;

            const char filterSeparator = '|';

            var directoryOnlyInput = false;

            // checking input size for getting correct path info
            if (outputName.Length > 0)
            {
                try
                {
                    // 1. Check file name
                    var inputFileName = Path.GetFileName(outputName);
                    if (!string.IsNullOrEmpty(inputFileName))
                    {
                        // Important: for GetExtension file name should contain last part after last dot
                        var inputExtension = Path.GetExtension(inputFileName);
                        if (!string.IsNullOrEmpty(inputExtension))
                        {
                            // 2. Check extension
                            if (inputExtension.Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                            {
                                allowPdf = true;
                                filterIndex = 3;
                            }
                            else if (inputExtension.Equals(".prn", StringComparison.OrdinalIgnoreCase))
                            {
                                filterIndex = 2;
                            }
                            else
                            {
                                filterIndex = 1;
                            }
                        }
                    }
                    else
                    {
                        // supposing directory only
                        directoryOnlyInput = true;
                    }

                    // 3. Verify full path
                    outputName = Path.GetFullPath(outputName);

                    if (directoryOnlyInput)
                    {
                        // checking input directory
                        var inputDirectory = new DirectoryInfo(outputName);
                        // Only the root of the path (the drive) is tested. A missing subfolder
                        // still reaches the dialog, while a missing drive clears outputName so the
                        // dialog opens without an initial path.
                        if (inputDirectory.Root != null)
                        {
                            inputDirectory = inputDirectory.Root;
                        }

                        if (!inputDirectory.Exists)
                        {
                            outputName = null;
                        }
                    }
                    else
                    {
                        // checking input file and directory
                        var inputFile = new FileInfo(outputName);
                        var inputDirectory = inputFile.Directory;

                        if (inputDirectory != null && inputDirectory.Root != null)
                        {
                            inputDirectory = inputDirectory.Root;
                        }

                        // The same root-only test applies to file input. A file name with no
                        // directory part also clears the seed.
                        if (inputDirectory == null || !inputDirectory.Exists)
                        {
                            outputName = null;
                        }
                    }
                }
                catch // Don't care about exceptions for path only failed
                {
                    // Any path-parsing failure, such as illegal characters, opens the dialog with
                    // no initial path instead of failing.
                    outputName = null;
                }
            }

            // Create filter
            var outputFilter = new StringBuilder(128);

            // Each entry is "label (pattern)|pattern", and entries are joined with '|', which is
            // the SaveFileDialog filter format.
            outputFilter.Append(Strings.FileFilter_AllFiles);
            outputFilter.Append(" (*.*)|*.*");

            outputFilter.Append(filterSeparator);
            outputFilter.Append(Strings.FileFilter_PrinterFiles);
            outputFilter.Append(" (*.prn)|*.prn");

            if (allowPdf)
            {
                outputFilter.Append(filterSeparator);
                outputFilter.Append(Strings.FileFilter_PdfFiles);
                outputFilter.Append(" (*.pdf)|*.pdf");
            }

            var dialog = new SaveFileDialog();
            dialog.Filter = outputFilter.ToString();
            dialog.FilterIndex = filterIndex;
            if (!string.IsNullOrEmpty(outputName))
            {
                // A directory-only input sets the starting folder. A file input sets the suggested
                // name, which also decides the folder.
                if (directoryOnlyInput)
                {
                    dialog.InitialDirectory = outputName;
                }
                else
                {
                    dialog.FileName = outputName;
                }
            }
            dialog.AddExtension = true;
            // RestoreDirectory puts back the process current directory after the dialog. This
            // matters because VerifyFilePath resolves relative names against that directory.
            dialog.RestoreDirectory = true;
            dialog.CheckPathExists = true;
            dialog.OverwritePrompt = promptToOverwrite;
            dialog.ShowHelp = false;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                outputName = dialog.FileName;
                return true;
            }

            return false;
        }

		#endregion

        /// <summary>
        /// Resolves filePath to a full path and adds a default extension when none is given. It
        /// asks before replacing an existing file, then creates the file. Access failures map to
        /// the access-denied text and any other failure to the invalid-name text.
        /// </summary>
        private bool VerifyFilePath(string filePath, out string fullFilePath, out string error)
        {
            error = string.Empty;
            bool promptToOverwrite = true;
            bool allowPdf = true;

            var isValid = true;
            fullFilePath = string.Empty;

            if (string.IsNullOrEmpty(filePath))
            {
                error = Strings.PrinterSettings_Error_NoPrintFileName;
                return false;
            }

            try
            {
                fullFilePath = Path.GetFullPath(filePath);

                var fileInfo = new FileInfo(fullFilePath);
                if (!string.IsNullOrEmpty(fileInfo.Name))
                {
                    if (string.IsNullOrEmpty(fileInfo.Extension))
                    {
                        // For example, "report" run from C:\work becomes C:\work\report.pdf.
                        fullFilePath = Path.ChangeExtension(fullFilePath, allowPdf ? "pdf" : "prn");
                    }
                }

                if (promptToOverwrite && File.Exists(fullFilePath))
                {
                    if (Connection.Parent.Messages.Question(Strings.Question_ReplaceExistingFile, fullFilePath) == QuestionResult.No)
                    {
                        return false;
                    }
                }

                // Creates the file, or truncates an existing one to zero length. Any I/O failure
                // here is reported by the catches below.
                using (var file = File.Create(fullFilePath))
                {
                    file.Close();
                }

            }
            catch (UnauthorizedAccessException)
            {
                error = Strings.PrinterSettings_Error_AccessDenied;
                isValid = false;
            }
            catch (SecurityException)
            {
                error = Strings.PrinterSettings_Error_AccessDenied;
                isValid = false;
            }
            catch
            {
                error = Strings.PrinterSettings_Error_InvalidPrintFileName;
                isValid = false;
            }

            return isValid;
        }

        private void UpdateControls()
        {
            // The page-number fields are usable only for a range. The file fields need both the
            // checkbox and PrintingToFileEnabled.
            txFrom.Enabled = rbPages.Checked;
            udFromPage.Enabled = rbPages.Checked;
            txTo.Enabled = rbPages.Checked;
            udToPage.Enabled = rbPages.Checked;

            tbFileName.Enabled = cbPrintToFile.Checked && _printingToFileEnabled;
            bBrowse.Enabled = cbPrintToFile.Checked && _printingToFileEnabled;
        }

        #endregion

        #region Components

        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the child controls and applies their resources. udCopies has a minimum of 1, and
		/// both page spinners allow values from 1 to 1000, starting at 1.
		/// </summary>
		private void InitializeComponent()
		{
            var resources = new ComponentResourceManager(typeof(PrinterSettingsControl));
            this.groupBox1 = new GroupBox();
            this.cbPaperSources = new ComboBox();
            this.label2 = new Label();
            this.bBrowse = new Button();
            this.cbPrintToFile = new CheckBox();
            this.tbFileName = new TextBox();
            this.bPrinterProps = new Button();
            this.label1 = new Label();
            this.cbPrinters = new ComboBox();
            this.udCopies = new NumericUpDown();
            this.cbCollate = new CheckBox();
            this.groupCopies = new GroupBox();
            this.cbDuplex = new ComboBox();
            this.labelCopies = new Label();
            this.labelDuplexMode = new Label();
            this.labelPrint = new Label();
            this.cbWhat = new ComboBox();
            this.udToPage = new NumericUpDown();
            this.udFromPage = new NumericUpDown();
            this.txTo = new Label();
            this.rbPages = new RadioButton();
            this.rbAllPages = new RadioButton();
            this.groupPrintRange = new GroupBox();
            this.txFrom = new Label();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)(this.udCopies)).BeginInit();
            this.groupCopies.SuspendLayout();
            ((ISupportInitialize)(this.udToPage)).BeginInit();
            ((ISupportInitialize)(this.udFromPage)).BeginInit();
            this.groupPrintRange.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbPaperSources);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.bBrowse);
            this.groupBox1.Controls.Add(this.cbPrintToFile);
            this.groupBox1.Controls.Add(this.tbFileName);
            this.groupBox1.Controls.Add(this.bPrinterProps);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cbPrinters);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cbPaperSources
            // 
            this.cbPaperSources.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbPaperSources.FormattingEnabled = true;
            resources.ApplyResources(this.cbPaperSources, "cbPaperSources");
            this.cbPaperSources.Name = "cbPaperSources";
            this.cbPaperSources.Sorted = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // bBrowse
            // 
            resources.ApplyResources(this.bBrowse, "bBrowse");
            this.bBrowse.Name = "bBrowse";
            this.bBrowse.UseVisualStyleBackColor = true;
            this.bBrowse.Click += this.OnButtonPrintToFileClick;
            // 
            // cbPrintToFile
            // 
            resources.ApplyResources(this.cbPrintToFile, "cbPrintToFile");
            this.cbPrintToFile.Name = "cbPrintToFile";
            this.cbPrintToFile.UseVisualStyleBackColor = true;
            // 
            // tbFileName
            // 
            resources.ApplyResources(this.tbFileName, "tbFileName");
            this.tbFileName.Name = "tbFileName";
            // 
            // bPrinterProps
            // 
            resources.ApplyResources(this.bPrinterProps, "bPrinterProps");
            this.bPrinterProps.Name = "bPrinterProps";
            this.bPrinterProps.UseVisualStyleBackColor = true;
            this.bPrinterProps.Click += this.OnButtonPropertiesClick;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbPrinters
            // 
            this.cbPrinters.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbPrinters.FormattingEnabled = true;
            resources.ApplyResources(this.cbPrinters, "cbPrinters");
            this.cbPrinters.Name = "cbPrinters";
            this.cbPrinters.Sorted = true;
            // 
            // udCopies
            // 
            resources.ApplyResources(this.udCopies, "udCopies");
            this.udCopies.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.udCopies.Name = "udCopies";
            this.udCopies.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // cbCollate
            // 
            resources.ApplyResources(this.cbCollate, "cbCollate");
            this.cbCollate.Name = "cbCollate";
            this.cbCollate.UseVisualStyleBackColor = true;
            // 
            // groupCopies
            // 
            this.groupCopies.Controls.Add(this.cbDuplex);
            this.groupCopies.Controls.Add(this.labelCopies);
            this.groupCopies.Controls.Add(this.labelDuplexMode);
            this.groupCopies.Controls.Add(this.cbCollate);
            this.groupCopies.Controls.Add(this.udCopies);
            resources.ApplyResources(this.groupCopies, "groupCopies");
            this.groupCopies.Name = "groupCopies";
            this.groupCopies.TabStop = false;
            // 
            // cbDuplex
            // 
            this.cbDuplex.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDuplex.FormattingEnabled = true;
            resources.ApplyResources(this.cbDuplex, "cbDuplex");
            this.cbDuplex.Name = "cbDuplex";
            // 
            // labelCopies
            // 
            resources.ApplyResources(this.labelCopies, "labelCopies");
            this.labelCopies.Name = "labelCopies";
            // 
            // labelDuplexMode
            // 
            resources.ApplyResources(this.labelDuplexMode, "labelDuplexMode");
            this.labelDuplexMode.Name = "labelDuplexMode";
            // 
            // labelPrint
            // 
            resources.ApplyResources(this.labelPrint, "labelPrint");
            this.labelPrint.Name = "labelPrint";
            // 
            // cbWhat
            // 
            this.cbWhat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbWhat.FormattingEnabled = true;
            resources.ApplyResources(this.cbWhat, "cbWhat");
            this.cbWhat.Name = "cbWhat";
            // 
            // udToPage
            // 
            resources.ApplyResources(this.udToPage, "udToPage");
            this.udToPage.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.udToPage.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.udToPage.Name = "udToPage";
            this.udToPage.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // udFromPage
            // 
            resources.ApplyResources(this.udFromPage, "udFromPage");
            this.udFromPage.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.udFromPage.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.udFromPage.Name = "udFromPage";
            this.udFromPage.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // txTo
            // 
            resources.ApplyResources(this.txTo, "txTo");
            this.txTo.Name = "txTo";
            // 
            // rbPages
            // 
            resources.ApplyResources(this.rbPages, "rbPages");
            this.rbPages.Name = "rbPages";
            this.rbPages.TabStop = true;
            this.rbPages.UseVisualStyleBackColor = true;
            // 
            // rbAllPages
            // 
            resources.ApplyResources(this.rbAllPages, "rbAllPages");
            this.rbAllPages.Name = "rbAllPages";
            this.rbAllPages.TabStop = true;
            this.rbAllPages.UseVisualStyleBackColor = true;
            // 
            // groupPrintRange
            // 
            this.groupPrintRange.Controls.Add(this.txFrom);
            this.groupPrintRange.Controls.Add(this.udToPage);
            this.groupPrintRange.Controls.Add(this.rbAllPages);
            this.groupPrintRange.Controls.Add(this.rbPages);
            this.groupPrintRange.Controls.Add(this.udFromPage);
            this.groupPrintRange.Controls.Add(this.txTo);
            resources.ApplyResources(this.groupPrintRange, "groupPrintRange");
            this.groupPrintRange.Name = "groupPrintRange";
            this.groupPrintRange.TabStop = false;
            // 
            // txFrom
            // 
            resources.ApplyResources(this.txFrom, "txFrom");
            this.txFrom.Name = "txFrom";
            // 
            // PrinterSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.labelPrint);
            this.Controls.Add(this.groupPrintRange);
            this.Controls.Add(this.cbWhat);
            this.Controls.Add(this.groupCopies);
            this.Controls.Add(this.groupBox1);
            this.Name = "PrinterSettingsControl";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)(this.udCopies)).EndInit();
            this.groupCopies.ResumeLayout(false);
            this.groupCopies.PerformLayout();
            ((ISupportInitialize)(this.udToPage)).EndInit();
            ((ISupportInitialize)(this.udFromPage)).EndInit();
            this.groupPrintRange.ResumeLayout(false);
            this.groupPrintRange.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        private IContainer components;
        private GroupBox groupBox1;
        private CheckBox cbPrintToFile;
        private Button bPrinterProps;
        private Label label1;
        private ComboBox cbPrinters;
        private NumericUpDown udCopies;
        private CheckBox cbCollate;
        private TextBox tbFileName;
        private Button bBrowse;
        private GroupBox groupCopies;
        private RadioButton rbPages;
        private RadioButton rbAllPages;
        private Label txTo;
        private NumericUpDown udToPage;
        private NumericUpDown udFromPage;
        private Label labelPrint;
        private ComboBox cbWhat;
        private Label label2;
        private ComboBox cbPaperSources;
        private GroupBox groupPrintRange;
        private Label txFrom;
        private Label labelDuplexMode;
        private ComboBox cbDuplex;
        private Label labelCopies;

		#endregion
	}
}
