/*
 * Edits the logging settings of a repository configuration: an optional text file sink, system log
 * sink, log service sink and custom assembly sink. The constructor fills the controls from the
 * configuration while m_LoadInProgress is set, so change events raised during loading write
 * nothing back. After that, each editable field's change event calls CommitForm. CommitForm checks
 * every sink section by building throwaway sink objects, and if all pass, SaveForm copies the
 * values into the shared configuration and calls Save. For the custom sink, the user picks an
 * assembly, and the class list is filled with its types that implement an interface named
 * ILogSink.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Reflection;


using QuateTo.Resources;
using QuateTo.Controls;

using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.Tools.Configuration;
using AlnoLix.Resource;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// Summary description for uscLogProperties.
	/// </summary>
	public class uscLogProperties : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox gbxCustom;
		private System.Windows.Forms.RadioButton rdbCustomLog;
		private System.Windows.Forms.RadioButton rdbNoCustomLog;
		private System.Windows.Forms.ComboBox Custom_ClassName;
		private System.Windows.Forms.TextBox Custom_txtAssemblyPath;
		private System.Windows.Forms.Label Custom_lblAssembly;
		private System.Windows.Forms.Label Custom_lblClassName;
		private System.Windows.Forms.Button Custom_btnBrowse;
		private System.Windows.Forms.GroupBox gbxLogService;
		private System.Windows.Forms.Label LogService_lblComputerName;
		private System.Windows.Forms.Label LogService_lblTcpPort;
		private System.Windows.Forms.TextBox LogService_txtComputerName;
        private System.Windows.Forms.NumericUpDown LogService_updTcpPort;
		private System.Windows.Forms.GroupBox gbxEventViewer;
		private System.Windows.Forms.Label SystemLog_lblName;
		private System.Windows.Forms.TextBox SystemLog_txtName;
		private System.Windows.Forms.GroupBox gbxTextFile;
		private System.Windows.Forms.Label TextFile_lblFileSize;
		private System.Windows.Forms.Label TextFile_lblFileCount;
		private System.Windows.Forms.TextBox TextFile_txtPath;
		private System.Windows.Forms.TextBox TextFile_txtFileName;
		private System.Windows.Forms.Label TextFile_lblPath;
		private System.Windows.Forms.Label TextFile_lblName;
        private System.Windows.Forms.NumericUpDown TextFile_updFileCount;
        private System.Windows.Forms.NumericUpDown TextFile_updFileSize;
		private System.Windows.Forms.Button TextFile_btnBrowse;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private System.Windows.Forms.Panel plnMain;
		private System.Windows.Forms.Button TextFile_btnDelete;
        private ToolTip toolTip1;
		/// <summary>
		/// The configuration object shared with the caller; LoadForm reads its Log.Sinks and
		/// SaveForm changes them in place and then saves the whole configuration.
		/// </summary>
		private IRepositoryConfiguration m_refConfiguration;
		/// <summary>
		/// True only while the constructor runs; CommitForm returns at once while it is set, so the
		/// TextChanged and ValueChanged events raised by LoadForm do not validate or save a
		/// half-filled form.
		/// </summary>
		private bool m_LoadInProgress;
        private System.ComponentModel.IContainer components;		
		#region Constructor
		/// <param name="configuration"></param>
        public uscLogProperties(IRepositoryConfiguration configuration)
		{
			// Set before InitializeComponent wires the change handlers, so no event can commit
			// before loading is complete.
			m_LoadInProgress = true;
			// Must run first, because every later step reads or writes the controls it creates.
			InitializeComponent();
			// Repository configuration member
			m_refConfiguration = configuration;
			// Export strings to resource files
			LocalizeForm();	
			// Initialize contorls 
			InitializeControls();	
			// Load configuration
			LoadForm();
			// Cleared only once loading is finished, so each user edit after construction reaches
			// SaveForm.
			m_LoadInProgress = false;
		}
		#endregion

		#region Private methods : Profile Management
		/// <summary>
		/// Must run before LoadForm, because assigning NumericUpDown.Value outside [Minimum,
		/// Maximum] throws; a stored port such as 8080 only fits once Maximum has been raised here.
		/// </summary>
		private void InitializeControls()
		{
			// Defines value interval
			TextFile_updFileCount.Minimum = 2;
			// File count is limited to 2..100 and file size to 1..100, and ValidateForm later
			// passes these values to the sink setters.
			TextFile_updFileCount.Maximum = 100;
			TextFile_updFileSize.Minimum = 1;
			TextFile_updFileSize.Maximum = 100;
			LogService_updTcpPort.Minimum = 1;
			// The port box accepts 1 up to int.MaxValue; any further range check is left to the
			// LogServerSink TcpPort setter during validation.
			LogService_updTcpPort.Maximum = int.MaxValue;
            //
            // Defines textbox max length
			SystemLog_txtName.MaxLength = 64;
            // Name lengths come from the shared snap-in environment, so these boxes follow one
            // limit set elsewhere.
            TextFile_txtFileName.MaxLength = SnapinEnvironment.Singleton.NameMaxLength;
            SystemLog_txtName.MaxLength = 64;
            LogService_txtComputerName.MaxLength = SnapinEnvironment.Singleton.NameMaxLength;
            Custom_ClassName.MaxLength = SnapinEnvironment.Singleton.NameMaxLength;
		}
		/// <summary>
		/// Sets the radio button captions from the string resource and the button images from the
		/// image manager.
		/// </summary>
		private void LocalizeForm()
		{
			// Export strings to resource files
            rdbCustomLog.Text = StringResource.Singleton.GetString("Dialog_RadioButton_LogProperties_CustomLog");
            rdbNoCustomLog.Text = StringResource.Singleton.GetString("Dialog_RadioButton_LogProperties_NoCustomLog");
			// Define controls' icon 
			Custom_btnBrowse.Image     = ImageManager.Singleton.GetImage(Images.FolderSearch);
			TextFile_btnBrowse.Image   = ImageManager.Singleton.GetImage(Images.FolderSearch);
			TextFile_btnDelete.Image   = ImageManager.Singleton.GetImage(Images.Delete);
		}
		/// <summary>
		/// Each sink is optional; when a sink is null its controls keep their designer defaults,
		/// and an empty field is later read as "sink disabled".
		/// </summary>
		private void LoadForm()
		{
			// Load text file sink parameters
			if (m_refConfiguration.Log.Sinks.TextFileSink != null)
			{
				TextFile_txtFileName.Text = m_refConfiguration.Log.Sinks.TextFileSink.FileName;
				TextFile_txtPath.Text = m_refConfiguration.Log.Sinks.TextFileSink.FileFolder;
				// The stored count and size must fall inside the ranges set by InitializeControls,
				// or this assignment throws.
				TextFile_updFileCount.Value = m_refConfiguration.Log.Sinks.TextFileSink.MaximumFileCount;
				TextFile_updFileSize.Value = m_refConfiguration.Log.Sinks.TextFileSink.MaximumFileSize;
			}
			// Load system log sink parameters
			if (m_refConfiguration.Log.Sinks.SystemLogSink != null)
			{
				SystemLog_txtName.Text = m_refConfiguration.Log.Sinks.SystemLogSink.LogName;
			}		
			// Load log server sink parameters
			if (m_refConfiguration.Log.Sinks.LogServiceSink != null)
			{
				LogService_txtComputerName.Text = m_refConfiguration.Log.Sinks.LogServiceSink.ComputerName;
				LogService_updTcpPort.Value = m_refConfiguration.Log.Sinks.LogServiceSink.TcpPort;
			}
			// The custom sink counts as configured only when it exists and has a non-empty
			// assembly path; an existing sink with an empty path loads as "no custom log".
			if (m_refConfiguration.Log.Sinks.CustomSink != null && !string.IsNullOrEmpty(m_refConfiguration.Log.Sinks.CustomSink.AssemblyPath))
			{
				// Checking this radio button unchecks rdbNoCustomLog in the same group, which
				// raises rdbNoCustomLog_CheckedChanged; its CommitForm call is skipped because
				// loading is still in progress.
				rdbCustomLog.Checked = true;
				Custom_btnBrowse.Enabled = true;
				Custom_ClassName.Enabled = true;
				Custom_txtAssemblyPath.Enabled =true;
				Custom_txtAssemblyPath.Text = m_refConfiguration.Log.Sinks.CustomSink.AssemblyPath;
                // Only the stored class name is listed, without reading the assembly again; the
                // full list is rebuilt only when the user browses.
                Custom_ClassName.Items.Add(m_refConfiguration.Log.Sinks.CustomSink.AssemblyClassName);
                if (Custom_ClassName.Items.Count > 0)
                    Custom_ClassName.SelectedIndex = 0;
			}
			else // No custom log defined
			{
				rdbNoCustomLog.Checked = true;
				Custom_btnBrowse.Enabled = false;
				Custom_ClassName.Enabled = false;
				Custom_txtAssemblyPath.Enabled =false;
			}
		}
		#endregion
		#region Private methods : Custom Sink Management
		/// <summary>
		/// A null folder means the dialog was cancelled, and the current path is kept.
		/// </summary>
		private void TextFile_BrowseLocation()
		{
			string folder = FolderBrowser.ShowFolders(StringResource.Singleton.GetString("Cap_LogProperties_BrowseFolder"),
				BrowserFolders.MyComputer, BrowserStyles.ShowTextBox);
			if (folder != null)
                TextFile_txtPath.Text = folder;
		}
		private void TextFile_FileCountChanged()
		{		
			int value = Convert.ToInt32(TextFile_updFileCount.Value);
		}
		private void Custom_BrowseAssembly()
		{
			// Unlike the folder browser, cancelling here clears the assembly path;
			// Custom_btnBrowse_Click reads the empty path and skips loading any assembly.
			OpenFileDialog dlg = new OpenFileDialog();
			//Set some styles.
			dlg.AddExtension = true;
			dlg.DefaultExt = "dll";
			dlg.Filter = "Assembly files (*.dll)|*.dll";
            dlg.Title = StringResource.Singleton.GetString("Cap_LogProperties_SelectAssembly");
			// Display dialog box
			if (dlg.ShowDialog(this) == DialogResult.OK)
				Custom_txtAssemblyPath.Text = dlg.FileName;
			else 
				Custom_txtAssemblyPath.Text = string.Empty;
		}
		#endregion
		#region Private methods : Properties Validation and Save
		/// <returns></returns>
		private bool ValidateForm()
		{
			// Clear errors
			errorProvider.SetError(TextFile_txtFileName, string.Empty);
			errorProvider.SetError(TextFile_updFileCount, string.Empty);
			errorProvider.SetError(TextFile_updFileSize, string.Empty);
			errorProvider.SetError(TextFile_btnBrowse, string.Empty);
			errorProvider.SetError(Custom_btnBrowse, string.Empty);			
			errorProvider.SetError(SystemLog_txtName, string.Empty);

			// Validate text file sink parameters, skip if no file name
			string fileName = TextFile_txtFileName.Text.Trim();
			// Each sink is checked by building a temporary sink and relying on its constructor and
			// setters to throw. The first failure puts the exception message on the matching
			// control and returns false, so later sections are not checked until it is corrected.
			string fileFolder = TextFile_txtPath.Text.Trim();
			// An empty trimmed file name disables the text file sink, so its folder, count and
			// size are not checked.
			if (!string.IsNullOrEmpty(fileName))
			{
                // One temporary object is shared by the following tries, so the folder, count and
                // size setters are each tried in turn and each error goes on its own control.
                TextFileSink temp = null;
				try 
				{		
					// Temporary store name if can't set file name property, because of invalid folder
					temp = new TextFileSink(fileName);
				}
				catch(Exception ex) 
				{
					errorProvider.SetError(TextFile_txtFileName, ex.Message);
					return false;
				}
				try 
				{
                    temp.FileFolder = fileFolder;
				}
				catch(Exception ex) 
				{
					errorProvider.SetError(TextFile_btnBrowse, ex.Message);
					return false;
				}
				// The folder must already exist; the setter alone is not relied on for this, and
				// the error is shown beside the browse button.
				if (!Directory.Exists(fileFolder))
				{
                    errorProvider.SetError(TextFile_btnBrowse, AlnoLix.Resource.Strings_Snapin_Forms.Error_FolderDoesNotExist);
					return false;
				}			
				try 
				{
                    temp.MaximumFileCount = (int)TextFile_updFileCount.Value;
				}
				catch(Exception ex) 
				{
					errorProvider.SetError(TextFile_updFileCount, ex.Message);
					return false;
				}
				try 
				{
                    temp.MaximumFileSize = (int)TextFile_updFileSize.Value;
				}
				catch(Exception ex) 
				{
					errorProvider.SetError(TextFile_updFileSize, ex.Message);
					return false;
				}
			}		
			// Validate system log sink parameters, skip if no log name
			if (!string.IsNullOrEmpty(SystemLog_txtName.Text))
			{
				try 
				{
                    new SystemLogSink(SystemLog_txtName.Text);
				}
				catch(Exception ex) 
				{
					errorProvider.SetError(SystemLog_txtName, ex.Message);
					return false;
				}
			}		
			// Validate log server sink parameters, skip if no computer name
			if (!string.IsNullOrEmpty(LogService_txtComputerName.Text))
			{
                // The constructor gets port 1, the lowest value the port box allows, and the
                // chosen port is applied through TcpPort afterwards, so a name failure and a port
                // failure are each reported on their own control.
                LogServerSink temp = null;
				try 
				{
					// Temporary store name if can't set computer name property
					temp = new LogServerSink(LogService_txtComputerName.Text, 1);
				}
				catch(Exception ex) 
				{
					errorProvider.SetError(LogService_txtComputerName, ex.Message);
					return false;
				}
				try 
				{
                    temp.TcpPort = (int)LogService_updTcpPort.Value;
				}
				catch(Exception ex) 
				{
					errorProvider.SetError(LogService_updTcpPort, ex.Message);
					return false;
				}	
			}			
			// Validate custom sink 
			if (rdbCustomLog.Checked)
			{
				// A custom sink needs both an assembly path and a selected class; a browse that
				// found no ILogSink types leaves SelectedItem null and stops here.
				if (Custom_ClassName.SelectedItem == null || string.IsNullOrEmpty(Custom_txtAssemblyPath.Text))
				{
                    errorProvider.SetError(Custom_btnBrowse, StringResource.Singleton.GetString("Msg_Error_No_CustomLog_Class_Defined"));
					return false;
				}
				// The constructed sink is discarded; only whether the constructor throws for this
				// path and class pair matters.
				try 
				{		
					// Do not care for temporary variable
                    new CustomSink(Custom_txtAssemblyPath.Text, Custom_ClassName.SelectedItem.ToString());
				}
				catch(Exception ex) 
				{
					errorProvider.SetError(Custom_txtAssemblyPath, ex.Message);
					return false;
				}		
			}
			return true;
		}
		/// <returns></returns>
		private bool SaveForm()
		{
			// after the validation, save the property change in memory
			try
			{
				// Text File
				string fileName = TextFile_txtFileName.Text.Trim();
				// Every sink follows one pattern: a non-empty key field updates the existing sink
				// in place or creates a new one, and an empty field sets the sink to null,
				// removing it from the configuration.
				string fileFolder = TextFile_txtPath.Text.Trim();
				if (!string.IsNullOrEmpty(fileName))			
				{					
					if (m_refConfiguration.Log.Sinks.TextFileSink == null)					
                        m_refConfiguration.Log.Sinks.TextFileSink = new TextFileSink(fileName,
													fileFolder, (int)TextFile_updFileCount.Value, 
													(int)TextFile_updFileSize.Value);						
					else						
					{						
						m_refConfiguration.Log.Sinks.TextFileSink.FileName = fileName;						
						m_refConfiguration.Log.Sinks.TextFileSink.FileFolder = fileFolder;
                        m_refConfiguration.Log.Sinks.TextFileSink.MaximumFileCount = (int)TextFile_updFileCount.Value;
                        m_refConfiguration.Log.Sinks.TextFileSink.MaximumFileSize = (int)TextFile_updFileSize.Value;
					}				
				}				
				else
				{					
					m_refConfiguration.Log.Sinks.TextFileSink = null;				
				}			
				// System log
				if (!string.IsNullOrEmpty(SystemLog_txtName.Text))
				{
					if (m_refConfiguration.Log.Sinks.SystemLogSink == null)
                        m_refConfiguration.Log.Sinks.SystemLogSink = new SystemLogSink(SystemLog_txtName.Text);
					else
					{
						m_refConfiguration.Log.Sinks.SystemLogSink.LogName = SystemLog_txtName.Text;
					}
				}
				else
				{
					m_refConfiguration.Log.Sinks.SystemLogSink = null;
				}		
				// Log service 
				if (!string.IsNullOrEmpty(LogService_txtComputerName.Text))
				{
					if (m_refConfiguration.Log.Sinks.LogServiceSink == null)
                        m_refConfiguration.Log.Sinks.LogServiceSink = new LogServerSink(LogService_txtComputerName.Text,
																	(int)LogService_updTcpPort.Value);
					else
					{
						m_refConfiguration.Log.Sinks.LogServiceSink.ComputerName = LogService_txtComputerName.Text;
						m_refConfiguration.Log.Sinks.LogServiceSink.TcpPort = (int)LogService_updTcpPort.Value;
					}
				}
				else
				{
					m_refConfiguration.Log.Sinks.LogServiceSink = null;
				}		
				// Custom Sink
				if (rdbCustomLog.Checked)
				{
					// ValidateForm has already ensured SelectedItem is not null when the custom
					// radio button is checked, so ToString is reached only with a selection.
					if (m_refConfiguration.Log.Sinks.CustomSink == null)
                        m_refConfiguration.Log.Sinks.CustomSink = new CustomSink(Custom_txtAssemblyPath.Text,
								Custom_ClassName.SelectedItem.ToString());
					else
					{
						m_refConfiguration.Log.Sinks.CustomSink.AssemblyPath = Custom_txtAssemblyPath.Text;
						m_refConfiguration.Log.Sinks.CustomSink.AssemblyClassName = Custom_ClassName.SelectedItem.ToString();
					}
				}
				else
				{
					m_refConfiguration.Log.Sinks.CustomSink = null;
				}			
				// Save configuration
				m_refConfiguration.Save();
				return true;
			}
			catch (Exception exc)
			{
                // Any exception from a setter, constructor or Save is shown in a critical box.
                // Sinks updated before the failure stay changed in memory, even though the save
                // did not complete.
                CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName, exc.Message, exc, null);
				return false;
            }
        }
		private void CommitForm()
		{
			try
			{
				// The early return sits inside the try, so the finally block still calls
				// SetClientReady during loading.
				if (m_LoadInProgress)
					return;
				// Set form busy
                DWFormsUtilities.SetClientBusy();
				// Validate form
				if (ValidateForm())
					// Save current define settings
					SaveForm();
			}
			finally
			{
				// Set form ready
                DWFormsUtilities.SetClientReady();
			}
		}
		#endregion
		#region Allow/Deny Swtich Event and Value Changes
		/// <param name="sender"></param>
		/// <param name="hlpevent"></param>
        private void uscLogProperties_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.fctLogPropertiesForm);
		}
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TextFile_btnBrowse_Click(object sender, System.EventArgs e)
		{
			TextFile_BrowseLocation();
		}
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TextFile_btnDelete_Click(object sender, System.EventArgs e)
		{
			// Deletes through TextPoolSink using the current contents of the path and name boxes,
			// untrimmed, whether or not they have been saved.
			TextPoolSink.DeleteLogFiles(TextFile_txtPath.Text, TextFile_txtFileName.Text);
		}
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Custom_btnBrowse_Click(object sender, System.EventArgs e)
		{
			// The old error and class list are cleared first, so a cancelled or failed browse
			// leaves no stale class to save. Changing the path raises its TextChanged, which
			// commits before the list is refilled; selecting the first class then changes the
			// combo text and commits again.
			errorProvider.SetError(Custom_btnBrowse, string.Empty);
			Custom_ClassName.Items.Clear();
			Custom_BrowseAssembly();
			if (Custom_txtAssemblyPath.Text != string.Empty)
			{
                DWFormsUtilities.SetClientBusy();				
				// Read Assembly library and load services present
				try
				{					
					// Loading or reading the types can throw, for example for a file that is not a
					// .NET assembly; the catch below reports any such failure with the same "no
					// class defined" message.
					Assembly assembly = Assembly.LoadFrom(Custom_txtAssemblyPath.Text);					
					foreach (Type type in assembly.GetTypes())
					{
						foreach (Type inter in type.GetInterfaces())
						{
							// The interface is matched by simple name only, so an ILogSink from
							// any namespace qualifies. Each matching type is listed as
							// Namespace.Name.
							if (inter.Name == "ILogSink")
                                Custom_ClassName.Items.Add(type.Namespace + '.' + type.Name);
						}
					}					
					if (Custom_ClassName.Items.Count > 0)
						Custom_ClassName.SelectedIndex = 0;
					else
                        errorProvider.SetError(Custom_btnBrowse, StringResource.Singleton.GetString("Msg_Error_No_CustomLog_Class_Defined"));
				}
				catch
				{
                    DWFormsUtilities.SetClientReady();
                    errorProvider.SetError(Custom_btnBrowse, StringResource.Singleton.GetString("Msg_Error_No_CustomLog_Class_Defined"));
				}
			}
            DWFormsUtilities.SetClientReady();
		}
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TextFile_updFileCount_ValueChanged(object sender, System.EventArgs e)
		{
			// The count change goes through TextFile_FileCountChanged and is then committed like
			// the other fields.
			TextFile_FileCountChanged();
			CommitForm();
		}
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void rdbNoCustomLog_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only rdbNoCustomLog has this handler, but it fires whenever either button toggles,
            // because checking one unchecks the other; the custom controls follow
            // rdbCustomLog.Checked.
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
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TextFile_updFileSize_ValueChanged(object sender, System.EventArgs e)
		{
			CommitForm();
		}
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LogService_updTcpPort_ValueChanged(object sender, System.EventArgs e)
		{
			CommitForm();
		}
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Custom_txtAssemblyPath_TextChanged(object sender, System.EventArgs e)
		{
			CommitForm();
		}
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void Custom_ClassName_TextChanged(object sender, System.EventArgs e)
        {
            // Raised when the selected class changes, including when the browse code sets
            // SelectedIndex.
            CommitForm();
        }
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LogService_txtComputerName_TextChanged(object sender, System.EventArgs e)
		{
			CommitForm();
		}
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SystemLog_txtName_TextChanged(object sender, System.EventArgs e)
		{
			CommitForm();
		}
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TextFile_txtPath_TextChanged(object sender, System.EventArgs e)
		{
			CommitForm();
		}
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextFile_txtFileName_TextChanged(object sender, System.EventArgs e)
        {
            CommitForm();
        }
        /// <param name="sender"></param>
        /// <param name="hlpevent"></param>
        private void plnMain_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            // Help requested from the panel opens the same topic as help requested from the
            // control itself.
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.fctLogPropertiesForm);
        }
		#endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container holds errorProvider and toolTip1, which InitializeComponent created
            // with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uscLogProperties));
            this.gbxCustom = new System.Windows.Forms.GroupBox();
            this.rdbCustomLog = new System.Windows.Forms.RadioButton();
            this.rdbNoCustomLog = new System.Windows.Forms.RadioButton();
            this.Custom_ClassName = new System.Windows.Forms.ComboBox();
            this.Custom_txtAssemblyPath = new System.Windows.Forms.TextBox();
            this.Custom_lblAssembly = new System.Windows.Forms.Label();
            this.Custom_lblClassName = new System.Windows.Forms.Label();
            this.Custom_btnBrowse = new System.Windows.Forms.Button();
            this.gbxLogService = new System.Windows.Forms.GroupBox();
            this.LogService_lblComputerName = new System.Windows.Forms.Label();
            this.LogService_lblTcpPort = new System.Windows.Forms.Label();
            this.LogService_txtComputerName = new System.Windows.Forms.TextBox();
            this.LogService_updTcpPort = new System.Windows.Forms.NumericUpDown();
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
            this.plnMain = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gbxCustom.SuspendLayout();
            this.gbxLogService.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogService_updTcpPort)).BeginInit();
            this.gbxEventViewer.SuspendLayout();
            this.gbxTextFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TextFile_updFileCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextFile_updFileSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.plnMain.SuspendLayout();
            this.SuspendLayout();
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
            // rdbCustomLog
            // 
            resources.ApplyResources(this.rdbCustomLog, "rdbCustomLog");
            this.rdbCustomLog.Name = "rdbCustomLog";
            // 
            // rdbNoCustomLog
            // 
            this.rdbNoCustomLog.Checked = true;
            resources.ApplyResources(this.rdbNoCustomLog, "rdbNoCustomLog");
            this.rdbNoCustomLog.Name = "rdbNoCustomLog";
            this.rdbNoCustomLog.TabStop = true;
            this.rdbNoCustomLog.CheckedChanged += new System.EventHandler(this.rdbNoCustomLog_CheckedChanged);
            // 
            // Custom_ClassName
            // 
            this.Custom_ClassName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.Custom_ClassName, "Custom_ClassName");
            this.Custom_ClassName.Name = "Custom_ClassName";
            this.Custom_ClassName.TextChanged += new System.EventHandler(this.Custom_ClassName_TextChanged);
            // 
            // Custom_txtAssemblyPath
            // 
            resources.ApplyResources(this.Custom_txtAssemblyPath, "Custom_txtAssemblyPath");
            this.Custom_txtAssemblyPath.Name = "Custom_txtAssemblyPath";
            this.Custom_txtAssemblyPath.ReadOnly = true;
            this.Custom_txtAssemblyPath.TextChanged += new System.EventHandler(this.Custom_txtAssemblyPath_TextChanged);
            // 
            // Custom_lblAssembly
            // 
            resources.ApplyResources(this.Custom_lblAssembly, "Custom_lblAssembly");
            this.Custom_lblAssembly.Name = "Custom_lblAssembly";
            // 
            // Custom_lblClassName
            // 
            resources.ApplyResources(this.Custom_lblClassName, "Custom_lblClassName");
            this.Custom_lblClassName.Name = "Custom_lblClassName";
            // 
            // Custom_btnBrowse
            // 
            resources.ApplyResources(this.Custom_btnBrowse, "Custom_btnBrowse");
            this.Custom_btnBrowse.Name = "Custom_btnBrowse";
            this.toolTip1.SetToolTip(this.Custom_btnBrowse, resources.GetString("Custom_btnBrowse.ToolTip"));
            this.Custom_btnBrowse.Click += new System.EventHandler(this.Custom_btnBrowse_Click);
            // 
            // gbxLogService
            // 
            this.gbxLogService.Controls.Add(this.LogService_lblComputerName);
            this.gbxLogService.Controls.Add(this.LogService_lblTcpPort);
            this.gbxLogService.Controls.Add(this.LogService_txtComputerName);
            this.gbxLogService.Controls.Add(this.LogService_updTcpPort);
            resources.ApplyResources(this.gbxLogService, "gbxLogService");
            this.gbxLogService.Name = "gbxLogService";
            this.gbxLogService.TabStop = false;
            // 
            // LogService_lblComputerName
            // 
            resources.ApplyResources(this.LogService_lblComputerName, "LogService_lblComputerName");
            this.LogService_lblComputerName.Name = "LogService_lblComputerName";
            // 
            // LogService_lblTcpPort
            // 
            resources.ApplyResources(this.LogService_lblTcpPort, "LogService_lblTcpPort");
            this.LogService_lblTcpPort.Name = "LogService_lblTcpPort";
            // 
            // LogService_txtComputerName
            // 
            resources.ApplyResources(this.LogService_txtComputerName, "LogService_txtComputerName");
            this.LogService_txtComputerName.Name = "LogService_txtComputerName";
            this.LogService_txtComputerName.TextChanged += new System.EventHandler(this.LogService_txtComputerName_TextChanged);
            // 
            // LogService_updTcpPort
            // 
            resources.ApplyResources(this.LogService_updTcpPort, "LogService_updTcpPort");
            this.LogService_updTcpPort.Name = "LogService_updTcpPort";
            this.LogService_updTcpPort.ValueChanged += new System.EventHandler(this.LogService_updTcpPort_ValueChanged);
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
            // plnMain
            // 
            resources.ApplyResources(this.plnMain, "plnMain");
            this.plnMain.Controls.Add(this.gbxTextFile);
            this.plnMain.Controls.Add(this.gbxCustom);
            this.plnMain.Controls.Add(this.gbxEventViewer);
            this.plnMain.Controls.Add(this.gbxLogService);
            this.plnMain.Name = "plnMain";
            this.plnMain.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.plnMain_HelpRequested);
            // 
            // uscLogProperties
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.plnMain);
            resources.ApplyResources(this, "$this");
            this.Name = "uscLogProperties";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.uscLogProperties_HelpRequested);
            this.gbxCustom.ResumeLayout(false);
            this.gbxCustom.PerformLayout();
            this.gbxLogService.ResumeLayout(false);
            this.gbxLogService.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogService_updTcpPort)).EndInit();
            this.gbxEventViewer.ResumeLayout(false);
            this.gbxEventViewer.PerformLayout();
            this.gbxTextFile.ResumeLayout(false);
            this.gbxTextFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TextFile_updFileCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextFile_updFileSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.plnMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
