/*
 * Dialog for entering or viewing an object's name and description, a validity value and an
 * account-disabled checkbox. Each constructor builds the form, embeds a ctlValidity control in
 * pnlValidity, sets localized texts and length limits, and then calls Initialize, which enables or
 * disables fields according to the FormMode. Pressing OK runs ValidateForm, and the dialog closes
 * with DialogResult.OK only if it passes. Callers read the results through ObjectName,
 * ObjectDescription, Validity and AccountDisabled.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Resources;
using System.Windows.Forms;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Zusammenfassung für frmCustomGroup.
	/// </summary>
	public class frmCustomGroup : System.Windows.Forms.Form
	{
		#region private Membervariablen
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.ErrorProvider errProvider;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private FormMode m_enumFormMode;
		private System.Windows.Forms.CheckBox cb_AccountEnabled;
		/// <summary>
		/// Holds names the user may not choose, compared case-insensitively in IsNameValid.
		/// </summary>
		private System.Collections.ArrayList m_alstInvalidNames;
		private System.Windows.Forms.Panel pnlValidity;
		private bool m_AccountDisabled;
		private ctlValidity m_ctlValidity;
		/// <summary>
		/// Read only by Initialize in Edit mode.
		/// </summary>
		private bool m_enableDescription = true;
		#endregion
		public frmCustomGroup(string title
			, FormMode formMode
			, int nameMaxLength
			, int descriptionMaxLength
            , Icon dialogIcon)
		{
			//
			// Erforderlich für die Unterstützung des Windows Form-Designers
			//
			InitializeComponent();
			m_ctlValidity = new ctlValidity();
			m_ctlValidity.Dock = DockStyle.Fill;
			pnlValidity.Controls.Add(m_ctlValidity);

            if (dialogIcon != null)
            {
                ShowIcon = true;
                Icon = dialogIcon;
            }
			this.Text = title;
            lblName.Text = Resource.StringResource.Singleton.GetString("Dialog_NameDescription_Lable");
            lblDescription.Text = Resource.StringResource.Singleton.GetString("Dialog_NameDescription_Description_Lable");
			m_enumFormMode = formMode;
            // This constructor starts with an empty list, so every non-empty name passes the
            // duplicate check. Unlike the other constructor, it does not set the checkbox text.
            m_alstInvalidNames = new System.Collections.ArrayList();
			txtName.MaxLength = nameMaxLength;
			txtDescription.MaxLength = descriptionMaxLength;
			Initialize();
		}

		public frmCustomGroup(string title
			, FormMode formMode
			, ArrayList invalidNames
			, int nameMaxLength
			, int descriptionMaxLength
            , Icon dialogIcon)
		{
			//
			// Erforderlich für die Unterstützung des Windows Form-Designers
			//
			InitializeComponent();
			m_ctlValidity = new ctlValidity();
			m_ctlValidity.Dock = DockStyle.Fill;
			pnlValidity.Controls.Add(m_ctlValidity);

            if (dialogIcon != null)
            {
                ShowIcon = true;
                Icon = dialogIcon;
            }
			this.Text = title;
            lblName.Text = Resource.StringResource.Singleton.GetString("Dialog_NameDescription_Lable");
            lblDescription.Text = Resource.StringResource.Singleton.GetString("Dialog_NameDescription_Description_Lable");
            cb_AccountEnabled.Text = Resource.StringResource.Singleton.GetString("Dialog_NameDescription_DisableAccount");
			m_enumFormMode = formMode;
			// The caller's list is kept by reference and must not be null, because IsNameValid
			// enumerates it.
			m_alstInvalidNames = invalidNames;
			txtName.MaxLength = nameMaxLength;
			txtDescription.MaxLength = descriptionMaxLength;
			Initialize();
		}
		
		public void DisableDescription()
		{
			// Initialize is re-run so the flag takes effect, and it changes the description box
			// only in Edit mode.
			m_enableDescription = false;
			Initialize();
		}

		#region private Operationen
		private void Initialize()
		{
			// Add mode changes nothing. Rename mode only re-enables the name box and leaves the
			// other controls as they are.
			switch(m_enumFormMode)
			{
			case FormMode.Edit:
				txtName.Enabled = false;
				txtDescription.Enabled = m_enableDescription;
				break;
			case FormMode.Rename:
				txtName.Enabled = true;
				break;
			case FormMode.View:
				txtName.Enabled = false;
				txtDescription.Enabled = false;
				cb_AccountEnabled.Enabled = false;
				m_ctlValidity.Enabled = false;
				break;
			case FormMode.Add:
			default:
				break;
			}
            btnOK.Text = Resource.StringResource.Singleton.GetString("Btn_OK");
            btnCancel.Text = Resource.StringResource.Singleton.GetString("Btn_Cancel");
		}

		private bool ValidateForm()
		{
			// Trimming writes back into the boxes, so a name made only of spaces becomes empty and
			// is rejected, and ObjectName later returns the trimmed text.
			txtName.Text = txtName.Text.Trim();
			txtDescription.Text = txtDescription.Text.Trim();
			// An earlier error is cleared before the checks, so a corrected name loses its marker.
			errProvider.SetError(txtName, string.Empty);
			if(txtName.Text == string.Empty)
			{
				errProvider.SetError(txtName, Resource.Strings_Controls.Error_NameCannotBeEmpty);	
				return false;
			}
                        
			if(!IsNameValid())
			{
				errProvider.SetError(txtName, Resource.Strings_Controls.Error_NameAlreadyExists);	
				return false;
			}
			
			// The validity check runs last, so it is reached only when the name has passed both
			// earlier checks.
			if (!m_ctlValidity.ValidateData())
			{
                return false;
			}

			return true;
		}

		private bool IsNameValid()
		{
			foreach(string invalidName in m_alstInvalidNames)
			{
				// For example, with "Admins" in the list, a typed "admins" matches because
				// ignoreCase is true, so the name is rejected.
				if(string.Compare(invalidName, txtName.Text,true) == 0)
				{
					return false;
				}
			}
			return true;
		}
		#endregion


		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCustomGroup));
			this.lblName = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.errProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.cb_AccountEnabled = new System.Windows.Forms.CheckBox();
			this.pnlValidity = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// lblName
			// 
            resources.ApplyResources(this.lblName, "lblName");
			this.lblName.Name = "lblName";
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
			// groupBox1
			// 
            resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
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
			// lblDescription
			// 
            resources.ApplyResources(this.lblDescription, "lblDescription");
			this.lblDescription.Name = "lblDescription";
			// 
			// errProvider
			// 
			this.errProvider.ContainerControl = this;
            resources.ApplyResources(this.errProvider, "errProvider");
			// 
			// cb_AccountEnabled
			// 
            resources.ApplyResources(this.cb_AccountEnabled, "cb_AccountEnabled");
			this.cb_AccountEnabled.Name = "cb_AccountEnabled";
			this.cb_AccountEnabled.UseVisualStyleBackColor = true;
			// 
			// pnlValidity
			// 
            resources.ApplyResources(this.pnlValidity, "pnlValidity");
			this.pnlValidity.Name = "pnlValidity";
			// 
			// frmCustomGroup
			// 
			this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.pnlValidity);
			this.Controls.Add(this.cb_AccountEnabled);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblDescription);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCustomGroup";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region public properties
		public string Validity
		{
			get
			{
				// The getter serializes the control's current value to a string. The setter
				// deserializes the string into a new ValidityDate and hands it to the control.
				return m_ctlValidity.Value.Serialize();
			}
			set
			{
				AlnoLix.Tools.SSO.ValidityDate val = new AlnoLix.Tools.SSO.ValidityDate();
				val.Deserialize(value);
				m_ctlValidity.Value = val;
			}
		}
		public bool AccountDisabled
		{
			get
			{
				// The checkbox is read on every get, and a checked box means AccountDisabled is
				// true.
				m_AccountDisabled = cb_AccountEnabled.Checked;
				return m_AccountDisabled;
			}
			set
			{
				m_AccountDisabled = value;
				cb_AccountEnabled.Checked = m_AccountDisabled;
			}
		}
		public string ObjectName
		{
			get
			{
				return txtName.Text;
			}
			set
			{
				txtName.Text = value;
			}
		}
		public string ObjectDescription
		{
			get
			{
				return txtDescription.Text;
			}
			set
			{
				txtDescription.Text = value;
			}
		}
		#endregion

		#region event Handling
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Invalid input keeps the dialog open, and the DialogResult is not set.
			if(ValidateForm())
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
		}
		#endregion
	}
}
