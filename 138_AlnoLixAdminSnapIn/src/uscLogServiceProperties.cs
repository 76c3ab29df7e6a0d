/*
 * Shows and edits the log service settings held in the machine configuration: a text file sink, an
 * event log sink, an optional custom sink taken from an assembly, and the listening port. It also
 * lets the user start, stop, pause and continue the log service on this machine. The constructor
 * builds the controls and loads the configuration into them while m_LoadInProgress is set, so
 * loading does not trigger saves. After that, each edit event runs CommitForm, which validates
 * every group and, if all pass, writes the values back and saves the configuration. Service state
 * is read through a ServiceController, and SetLogServiceStatus maps each status to the enabled
 * buttons and to whether the sink groups can be edited.
 */
#region Using Directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using QuateTo.Controls;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Resource;
using AlnoLix.Tools.Log;

using System.Reflection;
using System.IO;

#endregion

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// User control hosted by a uscFilterView. It keeps a live reference to the machine
	/// configuration, so saved edits change the same objects the rest of the snap-in reads.
	/// </summary>
	public class uscLogServiceProperties : System.Windows.Forms.UserControl
	{
		#region Fields

		/// <summary>
		/// Machine configuration fetched once in the constructor. SaveForm writes sinks through it
		/// and calls its Save.
		/// </summary>
		private IRepositoryConfiguration m_refConfiguration = null;
		/// <summary>
		/// Log service section of the same machine configuration. ValidateForm writes the listening
		/// port into it directly.
		/// </summary>
		private LogService m_refLogService = null;
		/// <summary>
		/// True only while the constructor runs. CommitForm checks it so that values assigned
		/// during setup do not start a validate-and-save pass.
		/// </summary>
		private bool m_LoadInProgress = false;
		/// <summary>
		/// Null when the hostname is empty or when creating or querying the controller threw.
		/// SetLogServiceStatus shows that case as not installed.
		/// </summary>
		private System.ServiceProcess.ServiceController m_LogServiceController = null;

		/// <summary>
		/// Counts consecutive pending readings across the recursive SetLogServiceStatus calls. Any
		/// settled status resets it to zero.
		/// </summary>
		private int m_PendingRetryCount = 0;
		/// <summary>
		/// Upper bound for m_PendingRetryCount. With the one-second wait per pending reading, a
		/// pending service is watched for about five seconds before the display stops updating.
		/// </summary>
		private int m_MaxPendiongRetryCount = 5;
		/// <summary>
		/// Owner view. It is repainted after every status update so the new label and button states
		/// are drawn at once.
		/// </summary>
		private uscFilterView m_Parent = null;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.GroupBox gbxEventViewer;
		private System.Windows.Forms.GroupBox gbxTextFile;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private System.Windows.Forms.GroupBox gbxLogService;
		private System.Windows.Forms.Label TextFile_lblFileSize;
		private System.Windows.Forms.Label TextFile_lblFileCount;
		private System.Windows.Forms.TextBox TextFile_txtPath;
		private System.Windows.Forms.TextBox TextFile_txtFileName;
		private System.Windows.Forms.Label TextFile_lblPath;
		private System.Windows.Forms.Label TextFile_lblName;
		private System.Windows.Forms.NumericUpDown TextFile_updFileCount;
		private System.Windows.Forms.NumericUpDown TextFile_updFileSize;
		private System.Windows.Forms.Button TextFile_btnBrowse;
		private System.Windows.Forms.Label SystemLog_lblName;
		private System.Windows.Forms.TextBox SystemLog_txtName;
		private System.Windows.Forms.TextBox LogService_tbtHostname;
		private System.Windows.Forms.Label LogService_lblHostname;
		private System.Windows.Forms.Label LogService_lblListeningPort;
		private System.Windows.Forms.NumericUpDown LogService_updListeningPort;
		private System.Windows.Forms.Label lblServiceStatus;
		private System.Windows.Forms.Label lblServiceStatusDesc;
		private System.Windows.Forms.Button btnContinue;
		private System.Windows.Forms.Button btnPause;
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.Panel plnMain;
		private System.Windows.Forms.Button TextFile_btnDelete;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.GroupBox gbxCustom;
		private System.Windows.Forms.RadioButton rdbCustomLog;
		private System.Windows.Forms.RadioButton rdbNoCustomLog;
		private System.Windows.Forms.ComboBox Custom_ClassName;
		private System.Windows.Forms.TextBox Custom_txtAssemblyPath;
		private System.Windows.Forms.Label Custom_lblAssembly;
		private System.Windows.Forms.Label Custom_lblClassName;
		private System.Windows.Forms.Button Custom_btnBrowse;

		#endregion

		#region Constructors

		public uscLogServiceProperties(uscFilterView oParent)
		{
			// Set before InitializeComponent because later steps assign text and values, which
			// raise the TextChanged and ValueChanged handlers that end in CommitForm.
			m_LoadInProgress = true;
			m_Parent = oParent;
			this.InitializeComponent();
			// Both references must be set before LoadForm, which reads the sinks and port from
			// m_refLogService.
			m_refConfiguration = DWCoreConfiguration.Singleton.MachineConfiguration;
			m_refLogService = DWCoreConfiguration.Singleton.MachineConfiguration.LogService;

			// The NumericUpDown ranges set here must be in place before LoadForm assigns stored
			// values. A value outside Minimum..Maximum makes the Value assignment throw.
			this.InitializeControls();
			this.LocalizeForm();
			this.LoadForm();
			// Cleared only after loading, so from here on every edit goes through CommitForm.
			m_LoadInProgress = false;
		}


		#endregion

		#region Initialization

		private void InitializeControls()
		{
			// Gives each service button its icon and localized caption. The icon is at the left
			// and the text is centred.
			this.btnStart.Image = ImageManager.Singleton.GetImage( Images.DWLiveBroker_GreenGo16x16 );
			this.btnStart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnStart.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnStart.Text = StringResource.Singleton.GetString("LogServiceProperties_Button_Start");

			this.btnStop.Image = ImageManager.Singleton.GetImage( Images.DWLiveBroker_RedStop16x16 );
			this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnStop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnStop.Text = StringResource.Singleton.GetString("LogServiceProperties_Button_Stop");

			this.btnPause.Image = ImageManager.Singleton.GetImage( Images.Note16x16 );
			this.btnPause.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnPause.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnPause.Text = StringResource.Singleton.GetString("LogServiceProperties_Button_Pause");

			this.btnContinue.Image = ImageManager.Singleton.GetImage( Images.DWLiveBroker_GreenEnable16x16 );
			this.btnContinue.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnContinue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnContinue.Text = StringResource.Singleton.GetString("LogServiceProperties_Button_Continue");

			// File count is limited to 2..100 and file size to 1..100. These limits are also the
			// only values ValidateForm can pass on to the TextFileSink setters.
			this.TextFile_updFileCount.Minimum = 2;
			this.TextFile_updFileCount.Maximum = 100;
			this.TextFile_updFileSize.Minimum = 1;
			this.TextFile_updFileSize.Maximum = 100;

			// Port range is 0 up to int.MaxValue, so any non-negative int stored in the
			// configuration can be loaded without a range error.
			this.LogService_updListeningPort.Minimum = 0;
			this.LogService_updListeningPort.Maximum = int.MaxValue;

			this.TextFile_txtFileName.MaxLength = SnapinEnvironment.Singleton.NameMaxLength;
			this.SystemLog_txtName.MaxLength = 64;
			this.Custom_ClassName.MaxLength = SnapinEnvironment.Singleton.NameMaxLength;

			// The hostname box is read-only and always holds the local machine name. It must be
			// filled before InitializeLogServiceWatch, which connects to the service on that host.
			this.LogService_tbtHostname.Text = Environment.MachineName;

			// Sink groups start disabled when the watch reports true, meaning a controller exists
			// and the service can be stopped. They start enabled when the service is missing or
			// cannot be stopped.
			this.EnableLogServiceProperties(!this.InitializeLogServiceWatch());
		}

		/// <summary>
		/// Returns true only when a controller was created and the service reports CanStop. It
		/// returns false for an empty hostname or any failure, and in that case
		/// m_LogServiceController is left null.
		/// </summary>
		private bool InitializeLogServiceWatch()
		{
            bool bException = true;

            try
            {
                if (this.LogService_tbtHostname.Text.Length > 0)
                {
                    // Binds to the named service on the host in the hostname box. Reading CanStop
                    // then queries the service manager, which throws when the service does not
                    // exist, so a missing service falls into the catch.
                    m_LogServiceController = new System.ServiceProcess.ServiceController("DorverenRepositoryLogService", this.LogService_tbtHostname.Text);
                    bException = m_LogServiceController.CanStop;

                }
                else
                {
                    bException = false;
                }
            }
            catch
            {
                bException = false;
                // A failed lookup leaves no controller, so every later status or button handler
                // sees null and does nothing.
                m_LogServiceController = null;
            }
            finally
            {
                // Runs in every outcome, so the status label and buttons always reflect the
                // result, including the not-installed case.
                this.SetLogServiceStatus();
            }
            return bException;
		}

		/// <summary>
		/// Toggles the text file, event log and custom sink groups together. The log service group
		/// with the control buttons is never disabled here.
		/// </summary>
		private void EnableLogServiceProperties(bool bEnabled)
		{
			this.gbxTextFile.Enabled = bEnabled;
			this.gbxEventViewer.Enabled = bEnabled;
            this.gbxCustom.Enabled = bEnabled;
		}
		#endregion

		#region Internals

		/// <summary>
		/// Reads the current service status and updates the status label, the four buttons and the
		/// sink groups to match. Stopped and Paused enable the sink groups, Running disables them,
		/// and pending states leave them unchanged.
		/// </summary>
		private void SetLogServiceStatus()
		{
			// Without a controller, all four buttons are disabled and the status text says not
			// installed. The parent is not repainted in this case.
			if (m_LogServiceController == null)
			{
                this.lblServiceStatus.Text = StringResource.Singleton.GetString("LogServiceProperties_LogServiceStatus_NotInstalled");
				this.btnStart.Enabled = false;
				this.btnStop.Enabled = false;
				this.btnPause.Enabled = false;
				this.btnContinue.Enabled = false;
                return;
			}

			// Refresh discards the cached Status, so the switch sees the service's current state
			// rather than the one read earlier.
			m_LogServiceController.Refresh();

			// Each pending state waits up to a second for the state it leads to, then recurses
			// and bumps the counter. After five consecutive pending readings the guard skips the
			// update, the last pending text stays shown, and the counter is reset so the next call
			// reads the status afresh. A Stopped, Running or Paused reading also resets it.
			if (m_PendingRetryCount < m_MaxPendiongRetryCount)
			{
				// Example: Stopped enables only Start. Running enables Stop and Pause. Paused
				// enables only Continue.
				switch(m_LogServiceController.Status)
				{
					case System.ServiceProcess.ServiceControllerStatus.Stopped:
						this.lblServiceStatus.Text = StringResource.Singleton.GetString("LogServiceProperties_LogServiceStatus_Stopped");
						this.btnStart.Enabled = true;
						this.btnStop.Enabled = false;
						this.btnPause.Enabled = false;
						this.btnContinue.Enabled = false;
						m_PendingRetryCount = 0;
						this.EnableLogServiceProperties(true);
						break;

					case System.ServiceProcess.ServiceControllerStatus.StopPending:
						this.lblServiceStatus.Text = StringResource.Singleton.GetString("LogServiceProperties_LogServiceStatus_StopPending");
						this.btnStart.Enabled = false;
						this.btnStop.Enabled = false;
						this.btnPause.Enabled = false;
						this.btnContinue.Enabled = false;
						m_PendingRetryCount ++;
						// After at most a second's wait, the recursive call re-reads the status.
						// If the stop has finished by then, it reaches the Stopped case and resets
						// the counter.
						this.WaitForPendingStatus(System.ServiceProcess.ServiceControllerStatus.Stopped);
						this.SetLogServiceStatus();
						break;

					case System.ServiceProcess.ServiceControllerStatus.Running:
						this.lblServiceStatus.Text = StringResource.Singleton.GetString("LogServiceProperties_LogServiceStatus_Running");
						this.btnStart.Enabled = false;
						this.btnStop.Enabled = true;
						this.btnPause.Enabled = true;
						this.btnContinue.Enabled = false;
						m_PendingRetryCount = 0;
						this.EnableLogServiceProperties(false);
						break;

					case System.ServiceProcess.ServiceControllerStatus.StartPending:
						this.lblServiceStatus.Text = StringResource.Singleton.GetString("LogServiceProperties_LogServiceStatus_StartPending");
						this.btnStart.Enabled = false;
						this.btnStop.Enabled = false;
						this.btnPause.Enabled = false;
						this.btnContinue.Enabled = false;
						m_PendingRetryCount ++;
						this.WaitForPendingStatus(System.ServiceProcess.ServiceControllerStatus.Running);
						this.SetLogServiceStatus();
						break;

					case System.ServiceProcess.ServiceControllerStatus.Paused:
						this.lblServiceStatus.Text = StringResource.Singleton.GetString("LogServiceProperties_LogServiceStatus_Paused");
						this.btnStart.Enabled = false;
						this.btnStop.Enabled = false;
						this.btnPause.Enabled = false;
						this.btnContinue.Enabled = true;
						this.EnableLogServiceProperties(true);
						m_PendingRetryCount = 0;
						break;

					case System.ServiceProcess.ServiceControllerStatus.PausePending:
						this.lblServiceStatus.Text = StringResource.Singleton.GetString("LogServiceProperties_LogServiceStatus_PausePending");
						this.btnStart.Enabled = false;
						this.btnStop.Enabled = false;
						this.btnPause.Enabled = false;
						this.btnContinue.Enabled = false;
						m_PendingRetryCount ++;
						this.WaitForPendingStatus(System.ServiceProcess.ServiceControllerStatus.Paused);
						this.SetLogServiceStatus();
						break;

					case System.ServiceProcess.ServiceControllerStatus.ContinuePending:
						this.lblServiceStatus.Text = StringResource.Singleton.GetString("LogServiceProperties_LogServiceStatus_ContinuePending");
						this.btnStart.Enabled = false;
						this.btnStop.Enabled = false;
						this.btnPause.Enabled = false;
						this.btnContinue.Enabled = true;
						m_PendingRetryCount ++;
						this.WaitForPendingStatus(System.ServiceProcess.ServiceControllerStatus.Running);
						this.SetLogServiceStatus();
						break;
				}

				// Repaints the owner view after each pass. During a pending sequence this happens
				// once per recursive call as well.
				m_Parent.Refresh();
			}
			else
			{
				// Reached on the fifth consecutive pending reading. The reset means a later call,
				// such as one from a button handler, starts counting afresh.
				m_PendingRetryCount = 0;
			}
		}

		/// <summary>
		/// Blocks the UI thread for at most one second waiting for eTarget. The timeout is
		/// swallowed because the caller re-reads the status anyway.
		/// </summary>
		private void WaitForPendingStatus(System.ServiceProcess.ServiceControllerStatus eTarget)
		{
			try
			{
				m_LogServiceController.WaitForStatus(eTarget, new TimeSpan(0, 0, 1));
			}
			catch (System.ServiceProcess.TimeoutException)
			{
			}
		}

		/// <summary>
		/// Sets the captions and icons that are not already set in InitializeControls: the
		/// custom-log radio buttons and the three browse and delete buttons.
		/// </summary>
		private void LocalizeForm()
		{
            this.rdbCustomLog.Text              = StringResource.Singleton.GetString("Dialog_RadioButton_LogProperties_CustomLog");
            this.rdbNoCustomLog.Text            = StringResource.Singleton.GetString("Dialog_RadioButton_LogProperties_NoCustomLog");
            this.Custom_btnBrowse.Image         = ImageManager.Singleton.GetImage( Images.FileFolder );
            this.TextFile_btnBrowse.Image       = ImageManager.Singleton.GetImage( Images.FileFolder );
            this.TextFile_btnDelete.Image       = ImageManager.Singleton.GetImage( Images.RemoveProperty );
		}

		/// <summary>
		/// Copies each configured sink into its group and leaves a group at its designer defaults
		/// when that sink is null. Every assignment here raises change events, which CommitForm
		/// ignores while m_LoadInProgress is set.
		/// </summary>
		private void LoadForm()
		{
			if (m_refLogService.LogServiceSinks.TextFileSink != null)
			{
				this.TextFile_txtFileName.Text = m_refLogService.LogServiceSinks.TextFileSink.FileName;
				this.TextFile_txtPath.Text = m_refLogService.LogServiceSinks.TextFileSink.FileFolder;
				this.TextFile_updFileCount.Value = m_refLogService.LogServiceSinks.TextFileSink.MaximumFileCount;
				this.TextFile_updFileSize.Value = m_refLogService.LogServiceSinks.TextFileSink.MaximumFileSize;
			}
			if (m_refLogService.LogServiceSinks.SystemLogSink != null)
			{
				this.SystemLog_txtName.Text = m_refLogService.LogServiceSinks.SystemLogSink.LogName;
			}
			// A custom sink counts as configured only when it has an assembly path. A sink object
			// with an empty path shows as no custom log.
			if (m_refLogService.LogServiceSinks.CustomSink != null && !string.IsNullOrEmpty(m_refLogService.LogServiceSinks.CustomSink.AssemblyPath))
			{
                this.rdbCustomLog.Checked               = true;
                this.Custom_btnBrowse.Enabled           = true;
                this.Custom_ClassName.Enabled           = true;
                this.Custom_txtAssemblyPath.Enabled     = true;
				Custom_txtAssemblyPath.Text             = m_refLogService.LogServiceSinks.CustomSink.AssemblyPath;
				
                // Only the stored class name is listed; the assembly is not scanned here. The list
                // therefore has exactly one entry, which is then selected.
                Custom_ClassName.Items.Add(m_refLogService.LogServiceSinks.CustomSink.AssemblyClassName);
				if (Custom_ClassName.Items.Count > 0)
					Custom_ClassName.SelectedIndex = 0;
			}
            else
            {
                this.rdbNoCustomLog.Checked = true;
                this.Custom_btnBrowse.Enabled = false;
                this.Custom_ClassName.Enabled = false;
                this.Custom_txtAssemblyPath.Enabled = false;
            }
			// The port is loaded for every configuration, whichever sinks exist.
			this.LogService_updListeningPort.Value = m_refLogService.ListeningPort;
		}

		/// <summary>
		/// A null result means the folder dialog was cancelled, and the path is left unchanged. A
		/// chosen path goes through TextFile_txtPath_TextChanged, which checks that it exists
		/// before committing.
		/// </summary>
		private void TextFile_BrowseLocation()
		{
            string strSelectedPath = FolderBrowser.ShowFolders(StringResource.Singleton.GetString("Cap_LogProperties_BrowseFolder"), BrowserFolders.MyComputer, BrowserStyles.ShowNewFolder);
            if (strSelectedPath != null)
            {
                this.TextFile_txtPath.Text = strSelectedPath;
            }
		}

		private void TextFile_FileCountChanged()
		{
		}

		#region Custom Browse

		/// <summary>
		/// Only fills the assembly path box. If the dialog is cancelled, the previous path remains,
		/// and Custom_btnBrowse_Click scans that path again.
		/// </summary>
		private void Custom_BrowseAssembly()
		{
			OpenFileDialog oOpenFileDialog = new OpenFileDialog();

			oOpenFileDialog.AddExtension = true;
			oOpenFileDialog.DefaultExt = "dll";
			oOpenFileDialog.Filter = "Assembly files (*.dll)|*.dll";
			oOpenFileDialog.Title = StringResource.Singleton.GetString("Cap_LogProperties_SelectAssembly");

			if (oOpenFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				this.Custom_txtAssemblyPath.Text = oOpenFileDialog.FileName;
			}
		}

		#endregion

		/// <summary>
		/// Checks every group against the sink types' own rules and returns false at the first
		/// failure, so only one error marker is shown at a time. Each sink is built as a throwaway
		/// object, and its exception message becomes the error text.
		/// </summary>
		private bool ValidateForm()
		{
			// Clears markers left by an earlier pass; otherwise a corrected field would keep
			// showing its old error.
			this.errorProvider.SetError(this.TextFile_txtFileName, string.Empty);
			this.errorProvider.SetError(this.TextFile_txtPath, string.Empty);
			this.errorProvider.SetError(this.TextFile_updFileCount, string.Empty);
			this.errorProvider.SetError(this.TextFile_updFileSize, string.Empty);
			this.errorProvider.SetError(this.Custom_btnBrowse, string.Empty);
			this.errorProvider.SetError(this.TextFile_btnBrowse, string.Empty);
			this.errorProvider.SetError(this.SystemLog_txtName, string.Empty);

			// Writing trimmed text back raises TextChanged only when whitespace was removed. That
			// re-enters CommitForm with the trimmed value.
			this.TextFile_txtFileName.Text = TextFile_txtFileName.Text.Trim();
			this.TextFile_txtPath.Text = TextFile_txtPath.Text.Trim();
			// An empty file name means no text file sink. The whole group is skipped, so path,
			// count and size are not checked at all.
			if (string.IsNullOrEmpty(this.TextFile_txtFileName.Text) == false)
			{
				TextFileSink oTextFileSink = null;

				try
				{
					oTextFileSink = new TextFileSink(TextFile_txtFileName.Text);
				}
				catch (Exception oException)
				{
					this.errorProvider.SetError(TextFile_txtFileName, oException.Message);
					return false;
				}
				try
				{
					oTextFileSink.FileFolder = TextFile_txtPath.Text;
				}
				catch (Exception oException)
				{
					// Folder errors are placed on the browse button rather than on the path box.
					this.errorProvider.SetError(TextFile_btnBrowse, oException.Message);
					return false;
				}
				// The folder must already exist. Example: a path accepted by the FileFolder setter
				// but not yet created still fails here with the folder-does-not-exist message.
				if (System.IO.Directory.Exists(TextFile_txtPath.Text)==false)
				{
                    this.errorProvider.SetError(TextFile_btnBrowse, AlnoLix.Resource.Strings_Snapin_Forms.Error_FolderDoesNotExist);
					return false;
				}
				try
				{
					oTextFileSink.MaximumFileCount = (int) TextFile_updFileCount.Value;
				}
				catch (Exception oException)
				{
					this.errorProvider.SetError(TextFile_updFileCount, oException.Message);
					return false;
				}
				try
				{
					oTextFileSink.MaximumFileSize = (int) TextFile_updFileSize.Value;
				}
				catch (Exception oException)
				{
					this.errorProvider.SetError(TextFile_updFileSize, oException.Message);
					return false;
				}
			}
			if (string.IsNullOrEmpty(this.SystemLog_txtName.Text) == false)
			{
				try
				{
					// Built only so the SystemLogSink constructor checks the name. The object
					// itself is discarded.
					SystemLogSink oSystemLog = new SystemLogSink(this.SystemLog_txtName.Text);
				}
				catch (Exception oException)
				{
					this.errorProvider.SetError(this.SystemLog_txtName, oException.Message);
					return false;
				}
			}
			// With the custom option chosen, both an assembly path and a selected class are
			// required before the CustomSink constructor is tried.
			if (rdbCustomLog.Checked)
			{
				if ((this.Custom_ClassName.SelectedItem == null) ||
						(string.IsNullOrEmpty(this.Custom_txtAssemblyPath.Text)))
				{
					this.errorProvider.SetError(this.Custom_btnBrowse, StringResource.Singleton.GetString( "Msg_Error_No_CustomLog_Class_Defined" ));
					return false;
				}

				try
				{
                    CustomSink oCustomSinkInfo = new CustomSink(Custom_txtAssemblyPath.Text, Custom_ClassName.SelectedItem.ToString());
				}
				catch (Exception oException)
				{
					this.errorProvider.SetError(Custom_txtAssemblyPath, oException.Message);
					return false;
				}
			}
			try
			{
				// Unlike the other checks, this one assigns the port straight into the live
				// configuration. A value accepted here is already in place before SaveForm runs.
				m_refLogService.ListeningPort = (int) this.LogService_updListeningPort.Value;
			}
			catch (Exception oException)
			{
				this.errorProvider.SetError(this.LogService_updListeningPort, oException.Message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Makes the configuration match the form. An existing sink is updated in place, a missing
		/// one is created, and an empty name or the no-custom choice sets that sink to null. The
		/// configuration is saved only if all of this succeeds.
		/// </summary>
		private bool SaveForm()
		{
			try
			{
				if (string.IsNullOrEmpty(this.TextFile_txtFileName.Text) == false)
				{
					if (m_refConfiguration.LogService.LogServiceSinks.TextFileSink == null)
					{
						m_refConfiguration.LogService.LogServiceSinks.TextFileSink = new TextFileSink(this.TextFile_txtFileName.Text, this.TextFile_txtPath.Text,
							(int) this.TextFile_updFileCount.Value, (int) this.TextFile_updFileSize.Value);
					}
					else
					{
						m_refLogService.LogServiceSinks.TextFileSink.FileName = this.TextFile_txtFileName.Text;
						m_refLogService.LogServiceSinks.TextFileSink.FileFolder = this.TextFile_txtPath.Text;
						m_refLogService.LogServiceSinks.TextFileSink.MaximumFileCount = (int) this.TextFile_updFileCount.Value;
						m_refLogService.LogServiceSinks.TextFileSink.MaximumFileSize = (int) this.TextFile_updFileSize.Value;

					}
				}
				else
				{
					// Clearing the file name removes the text file sink from the configuration on
					// the next successful commit.
					m_refConfiguration.LogService.LogServiceSinks.TextFileSink = null;
				}
				if (string.IsNullOrEmpty(this.SystemLog_txtName.Text) == false)
				{
					if (m_refConfiguration.LogService.LogServiceSinks.SystemLogSink == null)
					{
						m_refConfiguration.LogService.LogServiceSinks.SystemLogSink = new SystemLogSink(this.SystemLog_txtName.Text);
					}
					else
					{
						m_refConfiguration.LogService.LogServiceSinks.SystemLogSink.LogName = this.SystemLog_txtName.Text;
					}
				}
				else
				{
					m_refConfiguration.LogService.LogServiceSinks.SystemLogSink = null;
				}
				if (rdbCustomLog.Checked == true)
				{
					if (m_refConfiguration.LogService.LogServiceSinks.CustomSink == null)
					{
                        // SelectedItem is not null here because ValidateForm has already required
                        // it when the custom option is checked.
                        m_refConfiguration.LogService.LogServiceSinks.CustomSink = new CustomSink(Custom_txtAssemblyPath.Text, Custom_ClassName.SelectedItem.ToString());
					}
					else
					{
						m_refConfiguration.LogService.LogServiceSinks.CustomSink.AssemblyPath = Custom_txtAssemblyPath.Text;
						m_refConfiguration.LogService.LogServiceSinks.CustomSink.AssemblyClassName = Custom_ClassName.SelectedItem.ToString();
					}
				}
				else
				{
					m_refConfiguration.LogService.LogServiceSinks.CustomSink = null;
				}
				m_refLogService.ListeningPort = (int) this.LogService_updListeningPort.Value;
				// Persists the whole machine configuration. Any exception from the sink setters or
				// from Save is reported in a critical message box, and false is returned.
				m_refConfiguration.Save();
			    return true;
            }
            catch (Exception oException)
            {
                CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName, oException.Message, oException, null);
                return false;
            }

        }

        /// <summary>
        /// Shared end point of all edit handlers. It does nothing during construction, and
        /// otherwise validates and saves while the busy state is shown. The finally block restores
        /// the ready state even if validation or saving throws.
        /// </summary>
        private void CommitForm()
        {
            try
            {
                if (m_LoadInProgress) return;

                DWFormsUtilities.SetClientBusy();
                if (this.ValidateForm())
                {
                    this.SaveForm();
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

		#endregion

		#region Events

		/// <summary>
		/// Both help handlers open the same topic, so F1 anywhere on the control or its panel lands
		/// there.
		/// </summary>
		private void uscLogServiceProperties_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.Admin_Configuring_the_Repository_Service);
		}

		private void TextFile_btnBrowse_Click(object sender, System.EventArgs e)
		{
			this.TextFile_BrowseLocation();
		}

		/// <summary>
		/// Passes the folder and file name currently typed in the boxes, which may differ from the
		/// saved configuration.
		/// </summary>
		private void TextFile_btnDelete_Click(object sender, System.EventArgs e)
		{
			TextPoolSink.DeleteLogFiles(this.TextFile_txtPath.Text, this.TextFile_txtFileName.Text);
		}

		private void Custom_btnBrowse_Click(object sender, System.EventArgs e)
		{
            // Clears the earlier error and the class list before browsing, so the list only ever
            // holds classes from the assembly just scanned.
            this.errorProvider.SetError(this.Custom_btnBrowse, string.Empty);
			Custom_ClassName.Items.Clear();
			Custom_BrowseAssembly();
			if (Custom_txtAssemblyPath.Text != string.Empty)
			{
				DWFormsUtilities.SetClientBusy();
				try
				{
					// Loads the chosen assembly into the snap-in's process and lists every type
					// that implements an interface whose simple name is ILogSink. Example: a type
					// Sink in namespace A.B is listed as A.B.Sink.
					Assembly theAssembly = Assembly.LoadFrom(Custom_txtAssemblyPath.Text);
					foreach (Type newObjectType in theAssembly.GetTypes())
					{
						foreach (Type newObjectInterface in newObjectType.GetInterfaces())
							if (newObjectInterface.Name == "ILogSink")
								Custom_ClassName.Items.Add( newObjectType.Namespace + '.' + newObjectType.Name);
					}
					// The first match is selected, which raises Custom_ClassName_TextChanged and
					// so commits. With no matches, an error is set on the browse button instead.
					if (Custom_ClassName.Items.Count > 0)
						Custom_ClassName.SelectedIndex = 0;
					else
                        this.errorProvider.SetError(this.Custom_btnBrowse, StringResource.Singleton.GetString("Msg_Error_No_CustomLog_Class_Defined"));
                }
				catch
				{
					// Any load or reflection failure is reported with the same no-class message as
					// an empty scan.
					DWFormsUtilities.SetClientReady();
                    this.errorProvider.SetError(this.Custom_btnBrowse, StringResource.Singleton.GetString("Msg_Error_No_CustomLog_Class_Defined"));
                }
			}
			DWFormsUtilities.SetClientReady();
        }

		/// <summary>
		/// Each numeric or text change commits the whole form, not only the changed field.
		/// </summary>
		private void TextFile_updFileCount_ValueChanged(object sender, System.EventArgs e)
		{
			TextFile_FileCountChanged();

			CommitForm();
		}

		/// <summary>
		/// Only the no-custom radio button has a handler. Because both buttons share one group box,
		/// checking either one changes this button's state, so the handler runs in both directions.
		/// </summary>
		private void rdbNoCustomLog_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rdbCustomLog.Checked)
			{
				Custom_btnBrowse.Enabled = true;
				Custom_txtAssemblyPath.Enabled = true;
				Custom_ClassName.Enabled = true;
			}
			else
			{
				Custom_btnBrowse.Enabled = false;
				Custom_txtAssemblyPath.Enabled = false;
				Custom_ClassName.Enabled = false;
			}
			CommitForm();
		}

		private void TextFile_txtFileName_TextChanged(object sender, System.EventArgs e)
		{
			CommitForm();
		}

		/// <summary>
		/// The path is resolved to its UNC form first. An empty result or a missing folder marks
		/// the browse button and skips the commit, so the configuration keeps its previous folder.
		/// </summary>
		private void TextFile_txtPath_TextChanged(object sender, EventArgs e)
		{
            string strFolderUNCPath = FolderUNCPath.GetFolderUNCPath(TextFile_txtPath.Text);
            if (string.IsNullOrEmpty(strFolderUNCPath) || System.IO.Directory.Exists(strFolderUNCPath) == false)
            {
                this.errorProvider.SetError(this.TextFile_btnBrowse, AlnoLix.Resource.Strings_Snapin_Forms.Error_FolderDoesNotExist);
                return;
            }
            CommitForm();

        }

        private void TextFile_updFileSize_ValueChanged(object sender, System.EventArgs e)
		{
			CommitForm();
		}

		private void SystemLog_txtName_TextChanged(object sender, System.EventArgs e)
		{
			CommitForm();
		}

		private void LogService_updListeningPort_ValueChanged(object sender, System.EventArgs e)
		{
			CommitForm();
		}

		/// <summary>
		/// The hostname box is read-only and filled only in InitializeControls, where
		/// m_LoadInProgress blocks the commit.
		/// </summary>
		private void LogService_tbtHostname_TextChanged(object sender, System.EventArgs e)
		{
			CommitForm();
		}

		/// <summary>
		/// The assembly path box is read-only, so this runs only when Custom_BrowseAssembly sets a
		/// new path.
		/// </summary>
		private void Custom_txtAssemblyPath_TextChanged(object sender, System.EventArgs e)
		{
			CommitForm();
		}

		private void Custom_ClassName_TextChanged(object sender, System.EventArgs e)
		{
			CommitForm();
		}
		#endregion

		#region Service Control

		/// <summary>
		/// Starts the service and waits up to five seconds for Running. It then saves both the user
		/// and machine configurations. A wait timeout throws, which is caught and reported, and the
		/// save is skipped.
		/// </summary>
		private void btnStart_Click(object sender, System.EventArgs e)
		{
			if (m_LogServiceController != null)
			{
				DWFormsUtilities.SetClientBusy();
				try
				{
					m_LogServiceController.Start();
					m_LogServiceController.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, new TimeSpan(0, 0, 5));
					DWCoreConfiguration.Singleton.UserConfiguration.Save();
					DWCoreConfiguration.Singleton.MachineConfiguration.Save();
				}
				catch(Exception oException)
				{
					CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName, oException.Message, oException, null);
				}
				finally
				{
					// Refreshes the status in every case, so the buttons match the real state even
					// after an error.
					this.SetLogServiceStatus();
					DWFormsUtilities.SetClientReady();
				}
			}
		}

		/// <summary>
		/// Stops the service only if it accepts stop requests, then waits up to 5000 ms for
		/// Stopped. If CanStop is false, the click only refreshes the status.
		/// </summary>
		private void btnStop_Click(object sender, System.EventArgs e)
		{
			if (m_LogServiceController != null)
			{
				DWFormsUtilities.SetClientBusy();
				try
				{
					if (m_LogServiceController.CanStop)
					{
						m_LogServiceController.Stop();
						m_LogServiceController.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 0, 0, 5000));
					}
				}
				catch(Exception oException)
				{
					CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName, oException.Message, oException, null);
				}
				finally
				{
					this.SetLogServiceStatus();
					DWFormsUtilities.SetClientReady();
				}
			}
		}
	
		/// <summary>
		/// Pause and Continue both depend on CanPauseAndContinue. When it is false, either click
		/// just refreshes the status display.
		/// </summary>
		private void btnPause_Click(object sender, System.EventArgs e)
		{
			if (m_LogServiceController != null)
			{
				DWFormsUtilities.SetClientBusy();
				try
				{
					if (m_LogServiceController.CanPauseAndContinue)
					{
						m_LogServiceController.Pause();
						m_LogServiceController.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Paused, new TimeSpan(0, 0, 5));
					}
				}
				catch(Exception oException)
				{
					CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName, oException.Message, oException, null);
				}
				finally
				{
					this.SetLogServiceStatus();
					DWFormsUtilities.SetClientReady();
				}
			}
		}

		/// <summary>
		/// Waits up to five seconds for Running after continuing. A timeout is reported like any
		/// other failure.
		/// </summary>
		private void btnContinue_Click(object sender, System.EventArgs e)
		{
			if (m_LogServiceController != null)
			{
				DWFormsUtilities.SetClientBusy();
				try
				{
					if (m_LogServiceController.CanPauseAndContinue)
					{
						m_LogServiceController.Continue();
						m_LogServiceController.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, new TimeSpan(0, 0, 5));
					}
				}
				catch(Exception oException)
				{
					CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName, oException.Message, oException, null);
				}
				finally
				{
					this.SetLogServiceStatus();
					DWFormsUtilities.SetClientReady();
				}
			}
		}
		#endregion

		private void plnMain_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.Admin_Configuring_the_Repository_Service);
		}

		/// <summary>
		/// When focus leaves the path box and a text file sink exists, the box is reset to the
		/// sink's saved folder. Any typed path that was not committed is discarded. With no sink,
		/// the typed text stays.
		/// </summary>
		private void TextFile_txtPath_Validating(object sender, CancelEventArgs e)
		{
			if (m_refLogService.LogServiceSinks.TextFileSink != null)
				TextFile_txtPath.Text = m_refLogService.LogServiceSinks.TextFileSink.FileFolder;
		}
  
		#region Windows Forms template stuff

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns the error provider and the tool tip created with it in
			// InitializeComponent, so disposing it releases both.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uscLogServiceProperties));
			this.gbxEventViewer = new System.Windows.Forms.GroupBox();
			this.SystemLog_lblName = new System.Windows.Forms.Label();
			this.SystemLog_txtName = new System.Windows.Forms.TextBox();
			this.gbxTextFile = new System.Windows.Forms.GroupBox();
			this.TextFile_btnDelete = new System.Windows.Forms.Button();
			this.TextFile_lblFileSize = new System.Windows.Forms.Label();
			this.TextFile_lblFileCount = new System.Windows.Forms.Label();
			this.TextFile_txtPath = new System.Windows.Forms.TextBox();
			this.TextFile_txtFileName = new System.Windows.Forms.TextBox();
			this.TextFile_lblPath = new System.Windows.Forms.Label();
			this.TextFile_lblName = new System.Windows.Forms.Label();
			this.TextFile_updFileCount = new System.Windows.Forms.NumericUpDown();
			this.TextFile_updFileSize = new System.Windows.Forms.NumericUpDown();
			this.TextFile_btnBrowse = new System.Windows.Forms.Button();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.gbxLogService = new System.Windows.Forms.GroupBox();
			this.btnContinue = new System.Windows.Forms.Button();
			this.btnPause = new System.Windows.Forms.Button();
			this.btnStop = new System.Windows.Forms.Button();
			this.btnStart = new System.Windows.Forms.Button();
			this.lblServiceStatus = new System.Windows.Forms.Label();
			this.lblServiceStatusDesc = new System.Windows.Forms.Label();
			this.LogService_tbtHostname = new System.Windows.Forms.TextBox();
			this.LogService_lblHostname = new System.Windows.Forms.Label();
			this.LogService_lblListeningPort = new System.Windows.Forms.Label();
			this.LogService_updListeningPort = new System.Windows.Forms.NumericUpDown();
			this.plnMain = new System.Windows.Forms.Panel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.Custom_btnBrowse = new System.Windows.Forms.Button();
			this.Custom_lblClassName = new System.Windows.Forms.Label();
			this.Custom_lblAssembly = new System.Windows.Forms.Label();
			this.Custom_txtAssemblyPath = new System.Windows.Forms.TextBox();
			this.Custom_ClassName = new System.Windows.Forms.ComboBox();
			this.rdbNoCustomLog = new System.Windows.Forms.RadioButton();
			this.rdbCustomLog = new System.Windows.Forms.RadioButton();
			this.gbxCustom = new System.Windows.Forms.GroupBox();
			this.gbxEventViewer.SuspendLayout();
			this.gbxTextFile.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TextFile_updFileCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TextFile_updFileSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.gbxLogService.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.LogService_updListeningPort)).BeginInit();
			this.plnMain.SuspendLayout();
			this.gbxCustom.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbxEventViewer
			// 
			this.gbxEventViewer.Controls.Add(this.SystemLog_lblName);
			this.gbxEventViewer.Controls.Add(this.SystemLog_txtName);
			resources.ApplyResources(this.gbxEventViewer, "gbxEventViewer");
			this.gbxEventViewer.Name = "gbxEventViewer";
			this.gbxEventViewer.TabStop = false;
			// 
			// SystemLog_lblName
			// 
			resources.ApplyResources(this.SystemLog_lblName, "SystemLog_lblName");
			this.SystemLog_lblName.Name = "SystemLog_lblName";
			// 
			// SystemLog_txtName
			// 
			resources.ApplyResources(this.SystemLog_txtName, "SystemLog_txtName");
			this.SystemLog_txtName.Name = "SystemLog_txtName";
			this.SystemLog_txtName.TextChanged += new System.EventHandler(this.SystemLog_txtName_TextChanged);
			// 
			// gbxTextFile
			// 
			this.gbxTextFile.Controls.Add(this.TextFile_btnDelete);
			this.gbxTextFile.Controls.Add(this.TextFile_lblFileSize);
			this.gbxTextFile.Controls.Add(this.TextFile_lblFileCount);
			this.gbxTextFile.Controls.Add(this.TextFile_txtPath);
			this.gbxTextFile.Controls.Add(this.TextFile_txtFileName);
			this.gbxTextFile.Controls.Add(this.TextFile_lblPath);
			this.gbxTextFile.Controls.Add(this.TextFile_lblName);
			this.gbxTextFile.Controls.Add(this.TextFile_updFileCount);
			this.gbxTextFile.Controls.Add(this.TextFile_updFileSize);
			this.gbxTextFile.Controls.Add(this.TextFile_btnBrowse);
			resources.ApplyResources(this.gbxTextFile, "gbxTextFile");
			this.gbxTextFile.Name = "gbxTextFile";
			this.gbxTextFile.TabStop = false;
			// 
			// TextFile_btnDelete
			// 
			resources.ApplyResources(this.TextFile_btnDelete, "TextFile_btnDelete");
			this.TextFile_btnDelete.Name = "TextFile_btnDelete";
			this.toolTip1.SetToolTip(this.TextFile_btnDelete, resources.GetString("TextFile_btnDelete.ToolTip"));
			this.TextFile_btnDelete.UseVisualStyleBackColor = true;
			this.TextFile_btnDelete.Click += new System.EventHandler(this.TextFile_btnDelete_Click);
			// 
			// TextFile_lblFileSize
			// 
			resources.ApplyResources(this.TextFile_lblFileSize, "TextFile_lblFileSize");
			this.TextFile_lblFileSize.Name = "TextFile_lblFileSize";
			// 
			// TextFile_lblFileCount
			// 
			resources.ApplyResources(this.TextFile_lblFileCount, "TextFile_lblFileCount");
			this.TextFile_lblFileCount.Name = "TextFile_lblFileCount";
			// 
			// TextFile_txtPath
			// 
			resources.ApplyResources(this.TextFile_txtPath, "TextFile_txtPath");
			this.TextFile_txtPath.Name = "TextFile_txtPath";
			this.TextFile_txtPath.TextChanged += new System.EventHandler(this.TextFile_txtPath_TextChanged);
			this.TextFile_txtPath.Validating += new CancelEventHandler(this.TextFile_txtPath_Validating);
			// 
			// TextFile_txtFileName
			// 
			resources.ApplyResources(this.TextFile_txtFileName, "TextFile_txtFileName");
			this.TextFile_txtFileName.Name = "TextFile_txtFileName";
			this.TextFile_txtFileName.TextChanged += new System.EventHandler(this.TextFile_txtFileName_TextChanged);
			// 
			// TextFile_lblPath
			// 
			resources.ApplyResources(this.TextFile_lblPath, "TextFile_lblPath");
			this.TextFile_lblPath.Name = "TextFile_lblPath";
			// 
			// TextFile_lblName
			// 
			resources.ApplyResources(this.TextFile_lblName, "TextFile_lblName");
			this.TextFile_lblName.Name = "TextFile_lblName";
			// 
			// TextFile_updFileCount
			// 
			resources.ApplyResources(this.TextFile_updFileCount, "TextFile_updFileCount");
			this.TextFile_updFileCount.Name = "TextFile_updFileCount";
			this.TextFile_updFileCount.ValueChanged += new System.EventHandler(this.TextFile_updFileCount_ValueChanged);
			// 
			// TextFile_updFileSize
			// 
			resources.ApplyResources(this.TextFile_updFileSize, "TextFile_updFileSize");
			this.TextFile_updFileSize.Name = "TextFile_updFileSize";
			this.TextFile_updFileSize.ValueChanged += new System.EventHandler(this.TextFile_updFileSize_ValueChanged);
			// 
			// TextFile_btnBrowse
			// 
			resources.ApplyResources(this.TextFile_btnBrowse, "TextFile_btnBrowse");
			this.TextFile_btnBrowse.Name = "TextFile_btnBrowse";
			this.toolTip1.SetToolTip(this.TextFile_btnBrowse, resources.GetString("TextFile_btnBrowse.ToolTip"));
			this.TextFile_btnBrowse.Click += new System.EventHandler(this.TextFile_btnBrowse_Click);
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// gbxLogService
			// 
			this.gbxLogService.Controls.Add(this.btnContinue);
			this.gbxLogService.Controls.Add(this.btnPause);
			this.gbxLogService.Controls.Add(this.btnStop);
			this.gbxLogService.Controls.Add(this.btnStart);
			this.gbxLogService.Controls.Add(this.lblServiceStatus);
			this.gbxLogService.Controls.Add(this.lblServiceStatusDesc);
			this.gbxLogService.Controls.Add(this.LogService_tbtHostname);
			this.gbxLogService.Controls.Add(this.LogService_lblHostname);
			this.gbxLogService.Controls.Add(this.LogService_lblListeningPort);
			this.gbxLogService.Controls.Add(this.LogService_updListeningPort);
			resources.ApplyResources(this.gbxLogService, "gbxLogService");
			this.gbxLogService.Name = "gbxLogService";
			this.gbxLogService.TabStop = false;
			// 
			// btnContinue
			// 
			resources.ApplyResources(this.btnContinue, "btnContinue");
			this.btnContinue.Name = "btnContinue";
			this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
			// 
			// btnPause
			// 
			resources.ApplyResources(this.btnPause, "btnPause");
			this.btnPause.Name = "btnPause";
			this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
			// 
			// btnStop
			// 
			resources.ApplyResources(this.btnStop, "btnStop");
			this.btnStop.Name = "btnStop";
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// btnStart
			// 
			resources.ApplyResources(this.btnStart, "btnStart");
			this.btnStart.Name = "btnStart";
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// lblServiceStatus
			// 
			resources.ApplyResources(this.lblServiceStatus, "lblServiceStatus");
			this.lblServiceStatus.Name = "lblServiceStatus";
			// 
			// lblServiceStatusDesc
			// 
			resources.ApplyResources(this.lblServiceStatusDesc, "lblServiceStatusDesc");
			this.lblServiceStatusDesc.Name = "lblServiceStatusDesc";
			// 
			// LogService_tbtHostname
			// 
			resources.ApplyResources(this.LogService_tbtHostname, "LogService_tbtHostname");
			this.LogService_tbtHostname.Name = "LogService_tbtHostname";
			this.LogService_tbtHostname.ReadOnly = true;
			this.LogService_tbtHostname.TextChanged += new System.EventHandler(this.LogService_tbtHostname_TextChanged);
			// 
			// LogService_lblHostname
			// 
			resources.ApplyResources(this.LogService_lblHostname, "LogService_lblHostname");
			this.LogService_lblHostname.Name = "LogService_lblHostname";
			// 
			// LogService_lblListeningPort
			// 
			resources.ApplyResources(this.LogService_lblListeningPort, "LogService_lblListeningPort");
			this.LogService_lblListeningPort.Name = "LogService_lblListeningPort";
			// 
			// LogService_updListeningPort
			// 
			resources.ApplyResources(this.LogService_updListeningPort, "LogService_updListeningPort");
			this.LogService_updListeningPort.Name = "LogService_updListeningPort";
			this.LogService_updListeningPort.ValueChanged += new System.EventHandler(this.LogService_updListeningPort_ValueChanged);
			// 
			// plnMain
			// 
			resources.ApplyResources(this.plnMain, "plnMain");
			this.plnMain.Controls.Add(this.gbxTextFile);
			this.plnMain.Controls.Add(this.gbxEventViewer);
			this.plnMain.Controls.Add(this.gbxLogService);
			this.plnMain.Controls.Add(this.gbxCustom);
			this.plnMain.Name = "plnMain";
			this.plnMain.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.plnMain_HelpRequested);
			// 
			// Custom_btnBrowse
			// 
			resources.ApplyResources(this.Custom_btnBrowse, "Custom_btnBrowse");
			this.Custom_btnBrowse.Name = "Custom_btnBrowse";
            this.toolTip1.SetToolTip(this.Custom_btnBrowse, resources.GetString("Custom_btnBrowse.ToolTip"));
			this.Custom_btnBrowse.Click += new System.EventHandler(this.Custom_btnBrowse_Click);
			// 
			// Custom_lblClassName
			// 
			resources.ApplyResources(this.Custom_lblClassName, "Custom_lblClassName");
			this.Custom_lblClassName.Name = "Custom_lblClassName";
			// 
			// Custom_lblAssembly
			// 
			resources.ApplyResources(this.Custom_lblAssembly, "Custom_lblAssembly");
			this.Custom_lblAssembly.Name = "Custom_lblAssembly";
			// 
			// Custom_txtAssemblyPath
			// 
			resources.ApplyResources(this.Custom_txtAssemblyPath, "Custom_txtAssemblyPath");
			this.Custom_txtAssemblyPath.Name = "Custom_txtAssemblyPath";
			this.Custom_txtAssemblyPath.ReadOnly = true;
			this.Custom_txtAssemblyPath.TextChanged += new System.EventHandler(this.Custom_txtAssemblyPath_TextChanged);
			// 
			// Custom_ClassName
			// 
			resources.ApplyResources(this.Custom_ClassName, "Custom_ClassName");
			this.Custom_ClassName.Name = "Custom_ClassName";
			this.Custom_ClassName.TextChanged += new System.EventHandler(this.Custom_ClassName_TextChanged);
			// 
			// rdbNoCustomLog
			// 
			resources.ApplyResources(this.rdbNoCustomLog, "rdbNoCustomLog");
			this.rdbNoCustomLog.Name = "rdbNoCustomLog";
			this.rdbNoCustomLog.CheckedChanged += new System.EventHandler(this.rdbNoCustomLog_CheckedChanged);
			// 
			// rdbCustomLog
			// 
			resources.ApplyResources(this.rdbCustomLog, "rdbCustomLog");
			this.rdbCustomLog.Name = "rdbCustomLog";
			// 
			// gbxCustom
			// 
			this.gbxCustom.Controls.Add(this.rdbCustomLog);
			this.gbxCustom.Controls.Add(this.rdbNoCustomLog);
			this.gbxCustom.Controls.Add(this.Custom_ClassName);
			this.gbxCustom.Controls.Add(this.Custom_txtAssemblyPath);
			this.gbxCustom.Controls.Add(this.Custom_lblAssembly);
			this.gbxCustom.Controls.Add(this.Custom_lblClassName);
			this.gbxCustom.Controls.Add(this.Custom_btnBrowse);
			resources.ApplyResources(this.gbxCustom, "gbxCustom");
			this.gbxCustom.Name = "gbxCustom";
			this.gbxCustom.TabStop = false;
			// 
			// uscLogServiceProperties
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.plnMain);
			resources.ApplyResources(this, "$this");
			this.Name = "uscLogServiceProperties";
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.uscLogServiceProperties_HelpRequested);
			this.gbxEventViewer.ResumeLayout(false);
			this.gbxEventViewer.PerformLayout();
			this.gbxTextFile.ResumeLayout(false);
			this.gbxTextFile.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.TextFile_updFileCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TextFile_updFileSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.gbxLogService.ResumeLayout(false);
			this.gbxLogService.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.LogService_updListeningPort)).EndInit();
			this.plnMain.ResumeLayout(false);
			this.gbxCustom.ResumeLayout(false);
			this.gbxCustom.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

        #endregion

    }
}
