/*
 * Final wizard step that runs the repository conversion and shows its protocol. When the wizard
 * advances from this page, Deactivate calls Convert. Convert checks for checked-out objects, asks
 * the CreateConvertor handler for one convertor per step needed from the source version, runs them
 * in sequence inside a COS transaction, and then commits or rolls back. Convertor messages arrive
 * through convertor_EmitMessage and are appended to listProtocol, which the Save and Copy buttons
 * export. The afterConversion flag makes the next Finish press close the wizard instead of
 * converting again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using QuateTo.Controls;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.Forms;

namespace EltaNor.Convertor
{
	public partial class ConversionPage : UserControl, IWizardPage
	{
		public ConversionPage(ConversionContext _context)
		{
			this.context = _context;
			this.InitializeComponent();
			this.afterConversion = false;
		}

		public event EventHandler<CreateConvertorEventArgs> CreateConvertor;

		/// <summary>
		/// Returns 1 only for Team1C sources at version 0 or Version51; every other case gives -1.
		/// </summary>
		public int PreviousPage
		{
			get
			{
				if (context.Type == ApplicationType.Team1C)
				{
					if (context.Version == 0 || context.Version == SourceVersion.Version51)
						return 1;
				}
				return -1;
			}
		}

		public int NextPage
		{
			get
			{
				return -1;
			}
		}

		public string Caption
		{
			get
			{
				return Resources.Strings.Conversion_Caption;
			}
		}

		public string Description
		{
			get
			{
				return Resources.Strings.Conversion_Description;
			}
		}

		/// <summary>
		/// Resets the page for a new run: clears the protocol, relabels Finish as Start, and for
		/// Team1C sources at version 0 or Version51 asks the wizard to start at once.
		/// </summary>
		public void Activate(bool firstTime, object previousPageData)
		{
			this.listProtocol.Items.Clear();
			this.context.Wizard.FinishButtonCaption = Resources.Strings.Button_Start;
			this.afterConversion = false;

			if (context.Type == ApplicationType.Team1C)
			{
				if (context.Version == 0 || context.Version == SourceVersion.Version51)
					context.Wizard.StartImmediately = true;
			}
		}

		/// <summary>
		/// Runs the conversion on the first forward Finish. Cancel closes the wizard at once.
		/// WrongVersion returns false, so the page stays and the COS session stays logged in. Every
		/// other outcome logs out and returns true. After a run the Finish button reads Close and
		/// Cancel is disabled, so the next call takes the afterConversion branch.
		/// </summary>
		public bool Deactivate(bool advancing, out object nextPageData)
		{
			nextPageData = null;

			// Second press after a run: only let the wizard close.
			if (afterConversion)
			{
				context.Wizard.CloseOnFinish = true;
				return true;
			}

			if (!advancing)
				return true;


			// Buttons are disabled for the synchronous conversion and re-enabled below once it has
			// finished.
			context.Wizard.RestoreButtonsEnabled(false);

			ProgressWindow progress = new ProgressWindow();
			progress.Size = new System.Drawing.Size(350, 100);
			progress.ShowCancelButton = false;
			progress.TopMost = false;
			progress.TopLevel = true;
			progress.StartPosition = FormStartPosition.CenterScreen;
			progress.Owner = this.context.Wizard;

			ConversionResult conversionResult = Convert(progress);

            // ReportedError has no case here because Convert already wrote its protocol line; it
            // still sets afterConversion and logs out below.
            switch (conversionResult)
			{
				case ConversionResult.Cancel:
					context.Wizard.CloseOnFinish = true;
					LogoutCos();
					return true;
				case ConversionResult.WrongVersion:
					listProtocol.Items.Add(Resources.Strings.Error_WrongRepositoryVersion);
					context.Context.Messages.Error(Resources.Strings.Error_WrongRepositoryVersion);
					break;
				case ConversionResult.Success:
					listProtocol.Items.Add(Resources.Strings.Info_ConversionSucceeded);
					// Clears messages left over from the conversion before the summary is posted.
					context.Context.MessageStack.Clear();
					context.Context.Messages.Information(Resources.Strings.Info_ConversionSucceeded);
					break;
				case ConversionResult.Error:
				// PartialSuccess is reported as a failure here, although Convert commits its
				// transaction for it.
				case ConversionResult.PartialSuccess:
					listProtocol.Items.Add(Resources.Strings.Error_ConversionFailed);
					context.Context.MessageStack.Clear();
					context.Context.Messages.Error(Resources.Strings.Error_ConversionFailed);
					break;
			}
			afterConversion = true;

			context.Wizard.RestoreButtonsEnabled(true);
			context.Wizard.CloseOnFinish = false;
			context.Wizard.FinishButtonCaption = Resources.Strings.Button_Close;
			context.Wizard.CancelButtonEnabled = false;

			if (conversionResult != ConversionResult.WrongVersion)
				LogoutCos();

            return (conversionResult != ConversionResult.WrongVersion);
		}

		/// <summary>
		/// Logs out only when a COS session exists and is connected, so repeated calls do nothing.
		/// </summary>
		private void LogoutCos()
		{
			if (context.COS != null && context.COS.Connected)
				context.COS.Logout();
		}

		public bool ErrorInBox
		{
			get
			{
				return true;
			}
		}

		public string ErrorText
		{
			get
			{
				return null;
			}
		}

		public void OnHelp()
		{
			this.context.Context.ApplicationHelp.Open(HelpIDs.App_Stnd_Guid);
		}

		public bool ShowFinishButton
		{
			get
			{
				return true;
			}
		}

		public bool ShowHelpButton
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Reapplies the localized texts of the label and both buttons from resources so they
		/// follow the current UI culture; parameter and isActive are not used.
		/// </summary>
		public void ForEachAction(object parameter, bool isActive)
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ConversionPage));
			resources.ApplyResources(this.labelProtocol, "labelProtocol");
			resources.ApplyResources(this.buttonCopy, "buttonCopy");
			resources.ApplyResources(this.buttonSave, "buttonSave");
		}

		/// <summary>
		/// Sets context.RequestedConvertor before raising CreateConvertor so the handler knows
		/// which type to build, then returns what the handler stored in args.Convertor. With no
		/// subscriber it returns null, which Convert later turns into an Error result.
		/// </summary>
		public Convertor PrepareConvertor(ConvertorType convertorType, ProgressWindow progress)
		{
			EventHandler<CreateConvertorEventArgs> handler = this.CreateConvertor;

			if (handler != null)
			{
				CreateConvertorEventArgs args = new CreateConvertorEventArgs(progress);
				this.context.RequestedConvertor = convertorType;
				CreateConvertor(this, args);
				return args.Convertor;
			}
			else
				return null;
		}

		/// <summary>
		/// Check-in comes first. If objects are checked out, the user may check in the modified
		/// ones; objects still checked out afterwards give Error, and declining gives
		/// ReportedError. Both return before any convertor is created.
		/// </summary>
		ConversionResult Convert(ProgressWindow progress)
		{
			if (this.context.COS.GetTotalNumberOfCheckedOutObjects() > 0)
			{
				if (context.Context.Messages.Question(Resources.Strings.Question_CheckInObjects) == QuestionResult.Yes)
				{
					this.context.COS.ExecutePendingOperations(PendingOperationsAction.CheckinModified);
					if (this.context.COS.GetTotalNumberOfCheckedOutObjects() > 0)
					{
						listProtocol.Items.Add(Resources.Strings.Error_PendingOperations);
						listProtocol.Items.Add(Resources.Strings.Error_ForceCheckIn);
						return ConversionResult.Error;
					}
				}
				else
				{
					listProtocol.Items.Add(Resources.Strings.Error_PendingOperations);
					return ConversionResult.ReportedError;
				}
			}

			// Chain by source version: 0 or Version51 runs 51, 52 and 101; Version52 runs 52 and
			// 101; Version101 runs only 101. Any other version leaves the chain empty, so the loop
			// does nothing and the result stays Success.
			Dictionary<ConvertorType, Convertor> convertors = new Dictionary<ConvertorType, Convertor>();

			if (context.Version == 0 || context.Version == SourceVersion.Version51)
			{
				convertors.Add(ConvertorType.Convertor51, this.PrepareConvertor(ConvertorType.Convertor51, progress));
				convertors.Add(ConvertorType.Convertor52, this.PrepareConvertor(ConvertorType.Convertor52, progress));
				convertors.Add(ConvertorType.Convertor101, this.PrepareConvertor(ConvertorType.Convertor101, progress));
			}
			else if (context.Version == SourceVersion.Version52)
			{
				convertors.Add(ConvertorType.Convertor52, this.PrepareConvertor(ConvertorType.Convertor52, progress));
				convertors.Add(ConvertorType.Convertor101, this.PrepareConvertor(ConvertorType.Convertor101, progress));
			}
			else if (context.Version == SourceVersion.Version101)
			{
				convertors.Add(ConvertorType.Convertor101, this.PrepareConvertor(ConvertorType.Convertor101, progress));
			}

			// BeforeConversion runs for every non-null convertor before anything is changed; the
			// first false stops with Cancel, before the progress window or transaction.
			foreach (KeyValuePair<ConvertorType, Convertor> pair in convertors)
				if (pair.Value != null && !pair.Value.BeforeConversion(this.context.COS, this.context.Context.Messages))
					return ConversionResult.Cancel;
			ConversionResult result = ConversionResult.Success;
			bool isInTransaction = false;
			bool totalPhasesInitialized = false;

			progress.Reset();
			try
			{
				// Message boxes are suppressed during the conversion; the finally block turns them
				// back on.
				context.Context.Messages.ShowMessages = false;
				foreach (KeyValuePair<ConvertorType, Convertor> pair in convertors)
				{
                    // The phase total is computed once, on the first pass, and only when project
                    // information is available.
                    if (!totalPhasesInitialized && context.Projects != null)
                    {
                        progress.TotalPhases = GetTotalPhasesCount(convertors, context.Context.ApplicationInfo, context.Projects);
                        totalPhasesInitialized = true;
                    }

					if (pair.Value == null)
					{
						result = ConversionResult.Error;
						break;
					}

					// Only Convertor51 in an application that isn't Olap skips the progress
					// window; the same condition decides which convertors count in
					// GetTotalPhasesCount.
					if (pair.Key != ConvertorType.Convertor51 || (pair.Key == ConvertorType.Convertor51 && context.Context.ApplicationInfo.Type == ApplicationType.Olap))
					    {
							progress.Text = Resources.Strings.Info_Initialization;
							progress.Show();
							progress.NextPhase(Resources.Strings.Info_Initialization, 1);
					    }
					this.context.Wizard.Update();
					this.context.Context.MessageStack.Clear();

					// From here on this convertor's messages are routed into the protocol list.
					pair.Value.Message += convertor_EmitMessage;

					// The transaction opens before the first convertor other than Convertor51, so
					// a 51 step runs outside it. Holding Shift skips the CanConvert check; a
					// failed check gives WrongVersion before the transaction starts.
					if (!isInTransaction && pair.Key != ConvertorType.Convertor51)
					{
						if ((ModifierKeys & Keys.Shift) != Keys.Shift && !pair.Value.CanConvert())
						{
							result = ConversionResult.WrongVersion;
							break;
						}
						this.context.COS.BeginTransaction();
						isInTransaction = true;
					}

					switch (pair.Key)
					{
						case ConvertorType.Convertor51:
							listProtocol.Items.Add(Resources.Strings.Info_UpdateTo52);
							break;
						case ConvertorType.Convertor52:
							listProtocol.Items.Add(Resources.Strings.Info_UpdateTo10);
							break;
						case ConvertorType.Convertor101:
							listProtocol.Items.Add(Resources.Strings.Info_UpdateTo103);
							break;
						default:
							throw new ArgumentOutOfRangeException();
					}

					// Any result other than Success or PartialSuccess stops the chain;
					// PartialSuccess lets the next convertor run.
					result = pair.Value.Convert();
					if (result != ConversionResult.Success && result != ConversionResult.PartialSuccess)
						break;

					// Separator between steps; Convertor101 is last in every chain, so it gets
					// none.
					if (pair.Key != ConvertorType.Convertor101)
						listProtocol.Items.Add("---------------------------------------------------");
				}
			}
			catch (Exception)
			{
				// Any exception becomes Error, which the finally block turns into a rollback.
				result = ConversionResult.Error;
			}
			finally
			{
				progress.Close();
				context.Context.Messages.ShowMessages = true;

				// Only a transaction opened above is ended here: Success or PartialSuccess commits
				// it, anything else rolls it back.
				if (isInTransaction)
				{
					if (result != ConversionResult.Success && result != ConversionResult.PartialSuccess)
						this.context.COS.RollbackTransaction();
					else
						this.context.COS.CommitTransaction();
				}
			}
			return result;
		}

        /// <summary>
        /// For each counted convertor, adds projects times its project phases, catalogs times its
        /// catalog phases, and one initialization phase. Example: 2 projects with 3 and 1 catalogs
        /// and a convertor with 2 project phases and 1 catalog phase give 2*2 + 4*1 + 1 = 9.
        /// </summary>
        private static int GetTotalPhasesCount(IEnumerable<KeyValuePair<ConvertorType, Convertor>> convertors, IApplicationInfo applicationInfo, ICollection<ProjectConversionInfo> projects)
        {
            int totalPhases = 0;
            var totalProjects = projects.Count;
            var totalCatalogs = GetCatalogsCount(projects);
            foreach (var pair in convertors)
            {
                if (pair.Key != ConvertorType.Convertor51 || (pair.Key == ConvertorType.Convertor51 && applicationInfo.Type == ApplicationType.Olap))
                {
                    totalPhases += totalProjects * pair.Value.ConvertProjectPhases;
                    totalPhases += totalCatalogs * pair.Value.ConvertCatalogPhases;
                    totalPhases++; // convertor initialization phase
                }
            }
            return totalPhases;
        }

        /// <summary>
        /// Sums report catalogs over all projects; an empty collection gives 0.
        /// </summary>
        private static int GetCatalogsCount(IEnumerable<ProjectConversionInfo> projects)
		{
			int totalCatalogs = 0;

			foreach (ProjectConversionInfo project in projects)
				totalCatalogs += project.ReportCatalogs.Count;

			return totalCatalogs;
		}

		/// <summary>
		/// Writes each protocol line followed by a newline, and WriteLine adds one more at the end.
		/// FileMode.Create replaces an existing file; cancelling the dialog writes nothing.
		/// </summary>
		private void buttonSave_Click(object sender, EventArgs e)
		{
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = Resources.Strings.SaveDialog_Filter;
            if (dlg.ShowDialog() == DialogResult.OK)
			{
				StringBuilder builder = new StringBuilder();
				foreach (string item in this.listProtocol.Items)
				{
					builder.Append(item);
					builder.Append(Environment.NewLine);
				}

				using (FileStream stream = new FileStream(dlg.FileName, FileMode.Create))
				using (StreamWriter writer = new StreamWriter(stream))
				{
					writer.WriteLine(builder.ToString());
					writer.Flush();
					writer.Close();
				}
			}
		}

		private void buttonCopy_Click(object sender, EventArgs e)
		{
			StringBuilder builder = new StringBuilder();
			foreach (string item in this.listProtocol.Items)
			{
				builder.Append(item);
				builder.Append(Environment.NewLine);
			}

            // Passing true keeps the text on the clipboard after the application exits.
            Clipboard.SetDataObject(builder.ToString(), true);
		}

		/// <summary>
		/// Formats one convertor message by its level and splits it into lines on CRLF or LF. It
		/// appends them, selects the last line so the list scrolls to it, and repaints at once so
		/// it shows while the conversion call is still running.
		/// </summary>
		void convertor_EmitMessage(object sender, ConvertorMessageEventArgs e)
		{
			string msg;

			switch (e.Level)
			{
				case ConvertorMessageLevel.StartPhase:
					msg = e.Message + "...";
					break;
				case ConvertorMessageLevel.EndPhase:
					msg = e.Message + Resources.Strings.Info_PhaseDone;
					break;
				case ConvertorMessageLevel.EndPhaseTime:
					// Elapsed hours, minutes and seconds are inserted into the resource format
					// after the phase message.
					msg = string.Format(Resources.Strings.Info_PhaseDoneTime, e.Message, e.Time.Hours, e.Time.Minutes, e.Time.Seconds);
					break;
				case ConvertorMessageLevel.Warning:
					msg = string.Format(Resources.Strings.Warning_Warning, e.Message);
					break;
				case ConvertorMessageLevel.Error:
					msg = string.Format(Resources.Strings.Error_Error, e.Message);
					break;
				default:
					msg = e.Message;
					break;
			}

			string[] lines = msg.Replace("\r\n", "\n").Split('\n');
			this.listProtocol.Items.AddRange(lines);
			this.listProtocol.SelectedIndex = this.listProtocol.Items.Count - 1;
			this.Update();
		}

		readonly ConversionContext context;
		/// <summary>
		/// Set after a run so the next Deactivate closes the wizard; Activate clears it.
		/// </summary>
		bool afterConversion;
	}
}
