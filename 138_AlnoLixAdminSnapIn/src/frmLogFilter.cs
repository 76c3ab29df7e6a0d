/*
 * Dialog that adds or edits a single log filter in a repository configuration. The constructor
 * chooses the log-service or the log filter collection by a flag, then fills the type and level
 * combos, sets input limits, localizes, and in Edit mode loads the filter's values. Changing the
 * level enables the IDs box only for Debug. OK runs CommitForm, which in Add mode creates a new
 * Filter and then ValidateAndSaveForm checks the name for duplicates, writes each field
 * separately, adds a new filter to the collection and saves the configuration. Help from F1 or the
 * button picks its topic by the same flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuateTo.Controls;
using HelpProvider = QuateTo.Controls.HelpProvider;
using AlnoLix.Controls;
using AlnoLix.LogAPI;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.Admin.SnapIn
{
	public class frmLogFilter : Form
	{
		private System.ComponentModel.IContainer components;

    private Button btnHelp;
    private GroupBox groupBox3;
    private Button btnCancel;
    private Button btnOK;
    private TextBox txtName;
    private Label lblName;
    private Label lblDescription;
    private TextBox txtDescription;
    private Label lblFilterType;
    private ErrorProvider errorProvider;
    private TextBox txtIDs;
    private Label lblIDs;
    private Label lblFilterLevel;
    private CheckBox chkEnabled;
    private Label lblEnabled;
    private ComboBox cboLevel;
    private ToolTip toolTip;
		
    FormMode m_enmFormMode;
    Filter m_refFilter;
    /// <summary>
    /// Collection used for the duplicate-name check and as the target for new filters; chosen in
    /// the constructor by logServiceFilter.
    /// </summary>
    Filters m_refFilters;
    IRepositoryConfiguration m_refConfiguraiton;
    private ComboBox cboType;

    /// <summary>
    /// When true, the LogService entry is left out of the type combo and the log-service help topic
    /// is used.
    /// </summary>
    bool m_blnLogServiceFilter;

    #region constructor

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="formMode">mode of this form</param>
    /// <param name="filter">filter involved</param>
    /// <param name="config">link to the repository configuration</param>
    /// <param name="logServiceFilter">indicates if this filter is for the log service; this means that the log type is fixed to "LogService"</param>
    public frmLogFilter(FormMode formMode, Filter filter,
      IRepositoryConfiguration config, bool logServiceFilter)
    {
      // The designer controls must exist before the members below are set and Initialize uses
      // them.
      InitializeComponent();
      
      // Members.
      m_enmFormMode = formMode;
      m_refFilter = filter;
      m_refConfiguraiton = config;
      m_blnLogServiceFilter = logServiceFilter;

      // config must be non-null here, since both branches read from it.
      if (logServiceFilter)
        m_refFilters = m_refConfiguraiton.LogService.Filters;
      else
        m_refFilters = m_refConfiguraiton.Log.Filters;

      // Form initialization.
      Initialize();
    }

    #endregion

    #region private methods

    /// <summary>
    /// Initializes the form.
    /// </summary>
    private void Initialize()
    {
      // The combos are filled before LoadForm so that its Set...ComboBox calls have items to
      // select.
      InitializeFilterTypeCombo();
      InitializeLogLevelComboBox();

			txtName.Enabled = true;

      txtName.MaxLength = SnapinEnvironment.Singleton.NameMaxLength;
      txtDescription.MaxLength = SnapinEnvironment.Singleton.DescriptionMaxLength;
      // Limits the IDs text to 1024 characters.
      txtIDs.MaxLength = 1024;

			// In Edit mode Localize reads m_refFilter.Name, so a filter must be passed for Edit;
			// Add mode does not read it here.
			Localize();
			LoadForm();
    }

    /// <summary>
    /// Initializes the filter type combo .
    /// </summary>
    private void InitializeFilterTypeCombo()
    {
      cboType.Items.Clear();

      // Keyed by LogType so the combo can show the localized text and return the enum as
      // SelectedValue.
      Dictionary<LogType, string> operators = new Dictionary<LogType, string>
      {
        {LogType.TextFilePool, StringResource.Singleton.GetString("Dialog_LogFilter_FilterType_TextFile")},
        {LogType.SystemEventLog, StringResource.Singleton.GetString("Dialog_LogFilter_FilterType_SystemLog")},
        {LogType.Custom, StringResource.Singleton.GetString("Dialog_LogFilter_FilterType_Custom")},
        {LogType.DebugOutput, StringResource.Singleton.GetString("Dialog_LogFilter_FilterType_DebugOutput")},
      };

      // logservice sink not possible for logservice-filters
      if (!m_blnLogServiceFilter)
        operators.Add(LogType.LogService, StringResource.Singleton.GetString("Dialog_LogFilter_FilterType_LogService"));

      // The BindingSource exposes the dictionary's KeyValuePair entries, which is why the member
      // names are "Value" and "Key".
      cboType.DataSource = new BindingSource(operators, null);
      cboType.DisplayMember = "Value";
      cboType.ValueMember = "Key";
      // Gives Add mode a preselected type.
      cboType.SelectedIndex = 0;
    }

    /// <summary>
    /// Initializes the log level combo box.
    /// </summary>
    private void InitializeLogLevelComboBox()
    {
      // The order of these items is tied to LogLevelType through an offset of one:
      // GetFromLogLevelComboBox returns index + 1, so index 4 (the Debug caption) becomes
      // (LogLevelType)5.
      cboLevel.Items.Add(StringResource.Singleton.GetString("Cap_CriticalError"));
      cboLevel.Items.Add(StringResource.Singleton.GetString("Cap_Error"));
      cboLevel.Items.Add(StringResource.Singleton.GetString("Cap_Warning"));
      cboLevel.Items.Add(StringResource.Singleton.GetString("Cap_Info"));
      cboLevel.Items.Add(StringResource.Singleton.GetString("Cap_Debug"));
            
      // Setting the index raises SelectedIndexChanged, which is already hooked, so EnableDisable
      // sets the IDs box state here.
      cboLevel.SelectedIndex = 0;
    }

		/// <summary>
    /// Shows the help page.
    /// </summary>
		private void ShowHelp()
		{
      if(m_blnLogServiceFilter)
        HelpProvider.Singleton.ShowHelp(HelpTopics.Log_LogService_Filter);
      else
        HelpProvider.Singleton.ShowHelp(HelpTopics.Log_Filter);
		}

      private LogLevelType GetFromLogLevelComboBox()
      {
          // Index 0 maps to value 1; with no selection (-1) the result is 0.
          return (LogLevelType) (cboLevel.SelectedIndex + 1);
      }

      private void SetLogLevelComboBox(LogLevelType logLevel)
      {
          // Inverse of GetFromLogLevelComboBox: value 5 selects index 4.
          cboLevel.SelectedIndex = (int) logLevel - 1;
      }

      private LogType GetFromLogTypeComboBox()
      {
          // SelectedValue is the dictionary key, unboxed to LogType.
          return (LogType) cboType.SelectedValue;
      }

      private void SetLogTypeComboBox(LogType logType)
      {
          cboType.SelectedValue = logType;
      }

		/// <summary>
    /// Loads the form with the values from the filter.
    /// </summary>
    private void LoadForm()
    {
        // In Add mode the defaults stay: first type, first level and the checked Enabled box from
        // the designer.
        if (m_enmFormMode == FormMode.Edit)
      {
				txtName.Text = m_refFilter.Name;
				txtDescription.Text = m_refFilter.Description;

        SetLogTypeComboBox(m_refFilter.LogType);
        SetLogLevelComboBox(m_refFilter.LogLevel);
				
				chkEnabled.Checked = m_refFilter.Enabled;
        // The IDs are shown as their DisplayName text, the same form that ValidateAndSaveForm
        // writes back for Debug.
        txtIDs.Text = m_refFilter.IDs.DisplayName;
        // Called directly because SetLogLevelComboBox raises SelectedIndexChanged only when the
        // index actually changes.
        EnableDisable();
      }
    }

		/// <summary>
    /// Localizes the form.
    /// </summary>
    private void Localize()
    {
        // Add mode shows a fixed caption; Edit mode appends the filter's current name.
        if (m_enmFormMode == FormMode.Add)
        this.Text = StringResource.Singleton.GetString("Cap_New_Filter");
      else
        this.Text = string.Format(StringResource.Singleton.GetString("Cap_Filter_Properties") + " - {0}", m_refFilter.Name);
            
      btnOK.Text = StringResource.Singleton.GetString("Btn_OK");
      btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
      btnHelp.Text = StringResource.Singleton.GetString("Btn_Help");
    }

    private void EnableDisable()
    {
        // Only Debug enables the IDs box; a value outside these cases leaves its state unchanged.
        switch (GetFromLogLevelComboBox())
        {
            case LogLevelType.CriticalError:
            case LogLevelType.Error:
            case LogLevelType.Info:
            case LogLevelType.Warning:
                txtIDs.Enabled = false;
                break;

            case LogLevelType.Debug:
                txtIDs.Enabled = true;
                break;
        }
    }

		/// <summary>
    /// Validates and saves the form.
    /// </summary>
    /// <returns>Returns true if form is valid, otherwise false.</returns>
    private bool ValidateAndSaveForm()
    {
      // Clears the errors an earlier attempt left on the name and IDs boxes.
      errorProvider.SetError(txtName, string.Empty);
      errorProvider.SetError(txtIDs, string.Empty);

        if (m_enmFormMode == FormMode.Add)
      {
        // The indexer returns null when no filter has this name, so any match is a duplicate in
        // Add mode.
        if (m_refFilters[txtName.Text] != null)
        {
          errorProvider.SetError(txtName, Strings_Controls.Error_NameAlreadyExists);
          return false;
        }
      }
      else if (m_enmFormMode == FormMode.Edit)
      {
        // In Edit mode the filter may keep its own name: renaming "A" to "A" passes, while "A" to
        // "B" fails if "B" exists; the comparison is case-sensitive.
        if (!m_refFilter.Name.Equals(txtName.Text) && m_refFilters[txtName.Text] != null)
        {
          errorProvider.SetError(txtName, Strings_Controls.Error_NameAlreadyExists);
          return false;
        }
      }
        
      #region problems from UserControl

      try
      {
        // Each setter has its own try so the error icon lands on the control whose value was
        // rejected; setters that ran earlier have already changed the filter when a later one
        // fails.
        m_refFilter.Name = txtName.Text;
      }
      catch (Exception ex)
      {
        errorProvider.SetError(txtName, ex.Message);
        return false;
      }

      try
      {
        m_refFilter.Description = txtDescription.Text;
      }
      catch (Exception ex)
      {
        errorProvider.SetError(txtDescription, ex.Message);
        return false;
      }

      try
      {
        m_refFilter.Enabled = chkEnabled.Checked;
      }
      catch (Exception ex)
      {
        errorProvider.SetError(chkEnabled, ex.Message);
        return false;
      }
      
			try
      {
        // For an enabled LogService filter the log service is contacted; a failed test is reported
        // but does not stop the save.
        m_refFilter.LogType = GetFromLogTypeComboBox();
				if (m_refFilter.Enabled)
				{
		      if (m_refFilter.LogType == LogType.LogService)
					{
						try
						{
							// The test goes through the Log sinks' LogServiceSink whichever
							// collection this dialog edits.
							m_refConfiguraiton.Log.Sinks.LogServiceSink.TestLogService();
						}
						catch (Exception ex)
						{
							SnapinEnvironment.Singleton.MessageStack.Add(ex);
							SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_CouldNotContactLogService);
						}
					
					}
				}
      }
      catch (Exception ex)
      {
        errorProvider.SetError(cboType, ex.Message);
        return false;
      }

      try
      {
          m_refFilter.LogLevel = GetFromLogLevelComboBox();
      }
      catch (Exception ex)
      {
        errorProvider.SetError(cboLevel, ex.Message);
        return false;
      }
        
      try
      {
        // Debug keeps the trimmed IDs text; every other level clears the IDs.
        switch (m_refFilter.LogLevel)
        {
            case LogLevelType.CriticalError:
            case LogLevelType.Error:
            case LogLevelType.Info:
            case LogLevelType.Warning:
                m_refFilter.IDs.Clear();
                break;

            case LogLevelType.Debug:
                m_refFilter.IDs.DisplayName = txtIDs.Text.Trim();
                break;
        }
      }
      catch (Exception ex)
      {
        errorProvider.SetError(txtIDs, ex.Message);
        return false;
      }
        
      #endregion

      try
      {
          // Only Add mode inserts the filter; in Edit mode it is already in the collection, so
          // Save alone stores the changes.
          if (m_enmFormMode == FormMode.Add)
          m_refFilters.Add(m_refFilter);
          m_refConfiguraiton.Save();
      }
      catch (Exception ex)
      {
        SnapinEnvironment.Singleton.MessageStack.Add(ex);
        SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_SaveFilters);
          // A failed save keeps the dialog open after reporting the error.
          return false;
      }
      return true;
    }

		/// <summary>
    /// Commits the form.
    /// </summary>
    private void CommitForm()
    {
      try
      {
          DWFormsUtilities.SetClientBusy();

          // A new filter is made on each OK press in Add mode; its initial name, level and type
          // are replaced by the form's values in ValidateAndSaveForm.
          if (m_enmFormMode == FormMode.Add)
          m_refFilter = new Filter("Namne", null, LogLevelType.Error, LogType.TextFilePool);

          if (ValidateAndSaveForm())
          {
            // The dialog closes with OK only after validation and the save succeed; otherwise it
            // stays open with the errors shown.
            this.DialogResult = DialogResult.OK;
            this.Close();
          }
      }
      finally
      {
          // Clears the busy state even when validation or saving throws.
          DWFormsUtilities.SetClientReady();
      }
    }

    #endregion

    #region Windows Form Designer generated code
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the components container that owns the error provider and the tooltip.
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		/// <summary>
    /// Initializes the control.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLogFilter));
        this.btnHelp = new System.Windows.Forms.Button();
        this.groupBox3 = new System.Windows.Forms.GroupBox();
        this.btnCancel = new System.Windows.Forms.Button();
        this.btnOK = new System.Windows.Forms.Button();
        this.txtName = new System.Windows.Forms.TextBox();
        this.lblName = new System.Windows.Forms.Label();
        this.lblDescription = new System.Windows.Forms.Label();
        this.txtDescription = new System.Windows.Forms.TextBox();
        this.lblFilterType = new System.Windows.Forms.Label();
        this.txtIDs = new System.Windows.Forms.TextBox();
        this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
        this.lblIDs = new System.Windows.Forms.Label();
        this.lblFilterLevel = new System.Windows.Forms.Label();
        this.chkEnabled = new System.Windows.Forms.CheckBox();
        this.lblEnabled = new System.Windows.Forms.Label();
        this.cboLevel = new System.Windows.Forms.ComboBox();
        this.cboType = new System.Windows.Forms.ComboBox();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
        this.SuspendLayout();
        // 
        // btnHelp
        // 
        resources.ApplyResources(this.btnHelp, "btnHelp");
        this.btnHelp.Name = "btnHelp";
        this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
        // 
        // groupBox3
        // 
        resources.ApplyResources(this.groupBox3, "groupBox3");
        this.groupBox3.Name = "groupBox3";
        this.groupBox3.TabStop = false;
        // 
        // btnCancel
        // 
        resources.ApplyResources(this.btnCancel, "btnCancel");
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // btnOK
        // 
        resources.ApplyResources(this.btnOK, "btnOK");
        this.btnOK.Name = "btnOK";
        this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        // 
        // txtName
        // 
        resources.ApplyResources(this.txtName, "txtName");
        this.txtName.Name = "txtName";
        // 
        // lblName
        // 
        resources.ApplyResources(this.lblName, "lblName");
        this.lblName.Name = "lblName";
        // 
        // lblDescription
        // 
        resources.ApplyResources(this.lblDescription, "lblDescription");
        this.lblDescription.Name = "lblDescription";
        // 
        // txtDescription
        // 
        resources.ApplyResources(this.txtDescription, "txtDescription");
        this.txtDescription.Name = "txtDescription";
        // 
        // lblFilterType
        // 
        resources.ApplyResources(this.lblFilterType, "lblFilterType");
        this.lblFilterType.Name = "lblFilterType";
        // 
        // txtIDs
        // 
        resources.ApplyResources(this.txtIDs, "txtIDs");
        this.txtIDs.Name = "txtIDs";
        // 
        // errorProvider
        // 
        this.errorProvider.ContainerControl = this;
        resources.ApplyResources(this.errorProvider, "errorProvider");
        // 
        // lblIDs
        // 
        resources.ApplyResources(this.lblIDs, "lblIDs");
        this.lblIDs.Name = "lblIDs";
        // 
        // lblFilterLevel
        // 
        resources.ApplyResources(this.lblFilterLevel, "lblFilterLevel");
        this.lblFilterLevel.Name = "lblFilterLevel";
        // 
        // chkEnabled
        // 
        this.chkEnabled.Checked = true;
        this.chkEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
        resources.ApplyResources(this.chkEnabled, "chkEnabled");
        this.chkEnabled.Name = "chkEnabled";
        // 
        // lblEnabled
        // 
        resources.ApplyResources(this.lblEnabled, "lblEnabled");
        this.lblEnabled.Name = "lblEnabled";
        // 
        // cboLevel
        // 
        resources.ApplyResources(this.cboLevel, "cboLevel");
        this.cboLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cboLevel.Name = "cboLevel";
        this.cboLevel.SelectedIndexChanged += new System.EventHandler(this.cboLevel_SelectedIndexChanged);
        // 
        // cboType
        // 
        resources.ApplyResources(this.cboType, "cboType");
        this.cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cboType.Name = "cboType";
        // 
        // frmLogFilter
        // 
        this.AcceptButton = this.btnOK;
        resources.ApplyResources(this, "$this");
        this.CancelButton = this.btnCancel;
        this.Controls.Add(this.cboType);
        this.Controls.Add(this.cboLevel);
        this.Controls.Add(this.lblEnabled);
        this.Controls.Add(this.chkEnabled);
        this.Controls.Add(this.lblFilterLevel);
        this.Controls.Add(this.lblIDs);
        this.Controls.Add(this.txtIDs);
        this.Controls.Add(this.txtDescription);
        this.Controls.Add(this.txtName);
        this.Controls.Add(this.lblFilterType);
        this.Controls.Add(this.lblDescription);
        this.Controls.Add(this.lblName);
        this.Controls.Add(this.btnHelp);
        this.Controls.Add(this.groupBox3);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnOK);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmLogFilter";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmLogFilter_HelpRequested);
        ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

		#endregion
		
		#region event Handling

		/// <summary>
    /// Invoked when the OK button is clicked.
    /// </summary>
    /// <param name="sender">The object that triggered the event.</param>
    /// <param name="e">The event data.</param>
    private void btnOK_Click(object sender, System.EventArgs e)
    {
        // Validation, saving and closing all run in CommitForm.
        this.CommitForm();
    }

		/// <summary>
    /// Invoked when the Cancel button is clicked.
    /// </summary>
    /// <param name="sender">The object that triggered the event.</param>
    /// <param name="e">The event data.</param>
    private void btnCancel_Click(object sender, System.EventArgs e)
    {
        // Leaves the filter and the configuration as they are.
        DialogResult = DialogResult.Cancel;
        Close();
    }

		#endregion

    /// <summary>
    /// Invoked by "F1" or any from the Microsoft Management console
    /// initiated help request
    /// </summary>
    /// <param name="sender">The object that triggered the event.</param>
    /// <param name="hlpevent">The help event arguments.</param>
    private void frmLogFilter_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
    {
      // Gives F1 the same topic choice as the Help button.
      this.ShowHelp();
    }
		
    /// <summary>
    /// Invoked by the help button
    /// </summary>
    /// <param name="sender">The object that triggered the event.</param>
    /// <param name="e">The event data.</param>
    private void btnHelp_Click(object sender, System.EventArgs e)
    {
      this.ShowHelp();
    }

    private void cboLevel_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Updates the IDs box each time the user changes the level.
        EnableDisable();
    }
  }
}
