/*
 * Modal dialog for defining a new extended property on a named object type. The constructor
 * receives the allowed data types, reserved names and a repository connection, fills the data-type
 * list without the Unknown entry and puts the object name into the caption. On OK, the name is
 * checked against a pattern and the reserved list, then a COUNT query asks the repository whether
 * the object already has a property with that name. If not, a PropInfoExt is built from the inputs
 * and the dialog closes with OK; callers read it through ExtendedProperty.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using QuateTo.Controls;
using QuateTo.Resources;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Resource;


namespace AlnoLix.Admin.SnapIn
{
    public class frmExtendedProperty : Form
    {
        #region Variables

        private IContainer components;
        private Button btnHelp;
        private GroupBox groupBox3;
        private Button btnCancel;
        private Button btnOK;
        private ErrorProvider errorProvider;
		private Label lblDataType;
        private Label lblDescription;
        private ComboBox cboDataTypes;
        private Label lblName;
        private TextBox txtDescription;
        private TextBox txtObjectType;
        private string m_strObjectName;
        private SortedList m_slstDataTypes;
        private TextBox txtName;
        private SortedList m_slstReservedNames;
        private RepositoryConnection m_refRepositoryConnection;
        private ctlObjectExtendedProperty.PropInfoExt m_refExtendedProperty;
        #endregion


        #region Constructor


        /// <summary>
        /// The data-type list values must be ctlObjectExtendedProperty.DataType instances, since
        /// InitializeForm casts each one.
        /// </summary>
        public frmExtendedProperty(string objectName, SortedList dataTypes,SortedList reservedNames, 
            RepositoryConnection repositoryConnection)
		{
            InitializeComponent();
            m_strObjectName = objectName;
            m_slstDataTypes = dataTypes;
            m_slstReservedNames = reservedNames;
            m_refRepositoryConnection = repositoryConnection;
			InitializeForm();
		}
       

        #endregion

        #region Private Methods

        
        private void InitializeForm()
		{
            //Load combo boxes
            foreach (ctlObjectExtendedProperty.DataType type in m_slstDataTypes.Values)
            {
                // Entries whose Enum is Unknown are not offered to the user.
                if (type.Enum != (int)AlnoLix.ServerAPI.Database.ExtendedPropertyDataType.Unknown)
                {
                    this.cboDataTypes.Items.Add(type);
                }
            }

			// Needs at least one non-Unknown data type; with an empty list, setting index 0 throws
			// ArgumentOutOfRangeException. Because the combo box is sorted, index 0 is the first
			// type alphabetically.
			cboDataTypes.SelectedIndex = 0;
			
			LocalizeForm();
		}
		

        private void LocalizeForm()
        {
            // The caption from resources is used as a format string, with {0} replaced by the
            // object name.
            this.Text = String.Format(this.Text, m_strObjectName);
            this.btnOK.Text = StringResource.Singleton.GetString("Cap_OK");
            this.btnCancel.Text = StringResource.Singleton.GetString("Cap_Cancel");
            this.btnHelp.Text = StringResource.Singleton.GetString("Cap_Help");
        }

		
        private bool ValidateForm()
        {
            // The name error is cleared first so that a passing run leaves no old message.
            errorProvider.SetError(this.txtName, string.Empty);

            // The name must be 1 to 50 characters, start with a letter and contain only letters
            // and digits: "Prop1" passes, while "1Prop", "My_Prop" and an empty name fail.
            if (!Regex.IsMatch(this.txtName.Text, @"^[a-zA-Z]{1,1}[0-9a-zA-Z]{0,49}$"))
            {
                errorProvider.SetError(this.txtName,
                    StringResource.Singleton.GetString("Err_ExtendedProperty_InvalidName"));
                return false;
            }

            // A name from the reserved list cannot be used.
            if (m_slstReservedNames != null &&
                (m_slstReservedNames.Contains(this.txtName.Text) || m_slstReservedNames.ContainsValue(this.txtName.Text)))
            {
                errorProvider.SetError(this.txtName,
                    StringResource.Singleton.GetString("Err_ExtendedProperty_InvalidName"));
                return false;
            }

            return true;
        }

        private bool SaveData()
        {
            bool saved = true;
            
            try
            {
                DWFormsUtilities.SetClientBusy();

                //Save metadata
                m_refExtendedProperty = new ctlObjectExtendedProperty.PropInfoExt();
                m_refExtendedProperty.ObjectName = m_strObjectName;
                string propertyName = txtName.Text;
                m_refExtendedProperty.DataType = cboDataTypes.Text;
                m_refExtendedProperty.IDDataType = (cboDataTypes.SelectedItem as ctlObjectExtendedProperty.DataType).ID;
                m_refExtendedProperty.Description = txtDescription.Text.Trim();
                m_refExtendedProperty.Name = txtName.Text;
                m_refExtendedProperty.ID = String.Empty;
                IDWCoreAdministration dwCoreAdministration =
                m_refRepositoryConnection.FlatRoot as IDWCoreAdministration;
                
                try
                {
                    dwCoreAdministration.CreateExtendedProperty(m_strObjectName, propertyName, m_refExtendedProperty.DataType, m_refExtendedProperty.Name, m_refExtendedProperty.Description);
                    saved = true;
                }
                catch (Exception)
                {
                    saved = false;
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }

            return saved;
        }

        /// <summary>
        /// Only builds the PropInfoExt in memory from the current inputs; nothing is sent to the
        /// repository here. Returns false if anything throws, for example when no data type is
        /// selected.
        /// </summary>
        private bool CreateExtendedProperty()
        {
            bool saved = true;

            try
            {
                m_refExtendedProperty = new ctlObjectExtendedProperty.PropInfoExt();
                m_refExtendedProperty.ObjectName = m_strObjectName;
                m_refExtendedProperty.DataType = cboDataTypes.Text;
                m_refExtendedProperty.IDDataType = (cboDataTypes.SelectedItem as ctlObjectExtendedProperty.DataType).ID;
                m_refExtendedProperty.Description = txtDescription.Text.Trim();
                m_refExtendedProperty.Name = txtName.Text;
                m_refExtendedProperty.ID = String.Empty;
             }
            catch
            {
                saved = false;
            }

            return saved;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL string literal: it's
        /// becomes it''s. Returns null for null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Null until OK has succeeded, after which it holds the definition built by
        /// CreateExtendedProperty.
        /// </summary>
        internal ctlObjectExtendedProperty.PropInfoExt ExtendedProperty
        {
            get { return m_refExtendedProperty; }
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExtendedProperty));
            this.btnHelp = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.lblDataType = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.cboDataTypes = new System.Windows.Forms.ComboBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtObjectType = new System.Windows.Forms.TextBox();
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
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            resources.ApplyResources(this.errorProvider, "errorProvider");
            // 
            // lblDataType
            // 
            resources.ApplyResources(this.lblDataType, "lblDataType");
            this.lblDataType.Name = "lblDataType";
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // cboDataTypes
            // 
            resources.ApplyResources(this.cboDataTypes, "cboDataTypes");
            this.cboDataTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDataTypes.Name = "cboDataTypes";
            this.cboDataTypes.Sorted = true;
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // txtDescription
            // 
            resources.ApplyResources(this.txtDescription, "txtDescription");
            this.txtDescription.Name = "txtDescription";
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.Name = "txtName";
            // 
            // txtObjectType
            // 
            resources.ApplyResources(this.txtObjectType, "txtObjectType");
            this.txtObjectType.Name = "txtObjectType";
            // 
            // frmExtendedProperty
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.ControlBox = false;
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.cboDataTypes);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblDataType);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExtendedProperty";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmExtendedProperty_HelpButtonClicked);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        #region Event Handlers

        /// <summary>
        /// After local validation, the repository is asked whether the name is already in use for
        /// this object type; only a count of zero leads to creating the property and closing with
        /// OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.ValidateForm())
            {
                //Check if its ok to save
                IDWCoreSQL dwCoreSQL = (IDWCoreSQL)m_refRepositoryConnection.FlatRoot;

                //Check unique name
                String sTestExtPropertyName =
                    @"SELECT COUNT(*) FROM sObjExtProp #NOLOCKHINT# WHERE " +
                    "( (sObjExtProp.IDObjType=" +
                    "( Select IDObjType from sObjType #NOLOCKHINT# where (sObjType.Name='" + EscapeSqlLiteral(m_strObjectName) + @"'))) " +
                    "AND " +
                    "(sObjExtProp.Name='" + EscapeSqlLiteral(txtName.Text) + "'))";

                // The query counts properties with this name on the object type whose name matches
                // m_strObjectName; both values go through EscapeSqlLiteral because they are
                // concatenated into the SQL text.
                DataTable results = dwCoreSQL.Execute(sTestExtPropertyName);
                // If the query does not return exactly one row, nothing happens and the dialog
                // stays open.
                if (results.Rows.Count == 1)
                {
                    String strCount = results.Rows[0][0].ToString();
                    int iCount = int.Parse(strCount);
                    if (iCount > 0)
                    {
                        // When the name exists, answering No clears the inputs and returns focus
                        // to the name box for another try, while Yes closes the dialog with
                        // Cancel, so no property is created either way.
                        if ( CommonBox.ShowWarning(StringResource.Singleton.GetString("Cap_Extended_Property_Exists"),
                                                   StringResource.Singleton.GetString("Msg_Extended_Property_Exists"), 
                                                   CommonBoxButtons.YesNo, null) == CommonBoxResult.No)
                        {
                            txtDescription.Text = string.Empty;
                            txtName.Text = string.Empty;
                            txtName.Focus();
                            return;
                        }
                        DialogResult = DialogResult.Cancel;
                        this.Close();
                        return;
                    }
                    // If building the definition fails, the dialog stays open without a message.
                    if (this.CreateExtendedProperty())
                    {
                        DialogResult = DialogResult.OK;
                        this.Close();
                    }
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }


        private void ShowHelp()
        {
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.CreateExtendedProperty);
        }
        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// The caption-bar help button and the Help button both show the same help topic.
        /// </summary>
        private void frmExtendedProperty_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            ShowHelp();
        }
        #endregion
    }
}
