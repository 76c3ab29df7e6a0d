/*
 * Dialog for creating, editing or viewing a manual group, depending on the FormMode passed in. The
 * constructor places a ctlValidity editor in pnlValidity, sets the captions, enables fields for
 * the mode and copies the group's values into the controls. OK runs SaveForm, which validates the
 * input. In Add or Edit mode it then writes the name, description, account flag and serialized
 * validity onto the group object the caller passed in. It then closes with DialogResult.OK. Help
 * requests go to the caller through the HelpClicked event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuateTo.Resources;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using AlnoLix.Tree;

namespace AlnoLix.Controls 
{
	/// <summary>
	/// Summary description for frmManualGroup.
	/// </summary>
	public class frmManualGroup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblDescription;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.ErrorProvider errProvider;

		// if txtName has a ErrorBar, m_btxtName_Error is true
		private bool m_btxtName_Error = false;

		private FormMode m_enumFormMode;

		private SsoManualGroup m_refSsoManualGroup;
		private System.Windows.Forms.CheckBox cb_AccountEnabled;
		private System.Windows.Forms.Panel pnlValidity;
		/// <summary>
		/// Supplies the name-uniqueness check used when adding.
		/// </summary>
		internal DWCoreTreeWrapper m_refDWCoreTreeWrapper;
        private System.Windows.Forms.Button btnHelp;
        private ctlValidity m_ctlValidity;
		
        public delegate void OnButtonHelp(object sender, EventArgs e);

		public frmManualGroup(FormMode enumFormMode, 
			DWCoreTreeWrapper treeWrapper, SsoManualGroup ssoGroup, System.Drawing.Icon dialogIcon)
		{
			InitializeComponent();
			
			// Created here rather than in the designer code; it must exist before
			// InitializeControls and LoadForm, which both use it.
			m_ctlValidity = new ctlValidity();
			m_ctlValidity.Dock = DockStyle.Fill;
			pnlValidity.Controls.Add(m_ctlValidity);

			if (dialogIcon != null)
			{
				ShowIcon = true;
				this.Icon = dialogIcon;
			}

			m_enumFormMode = enumFormMode;
			m_refDWCoreTreeWrapper = treeWrapper;
			m_refSsoManualGroup = ssoGroup;

			// The order matters: these calls read the mode and the group, which are assigned just
			// above.
			LocalizeForm();
			InitializeControls();
			LoadForm();
		}

		private void InitializeControls()
		{
			// The name can be edited only when adding; View mode also locks the checkbox and the
			// validity editor.
			switch (m_enumFormMode)
			{
				case FormMode.Add:
					txtName.Enabled = true;
					txtDescription.Enabled = true;
					break;

				case FormMode.Edit:
					txtName.Enabled = false;
					txtDescription.Enabled = true;
					break;

				case FormMode.View:
					txtName.Enabled = false;
					txtDescription.Enabled = false;
					cb_AccountEnabled.Enabled = false;
					m_ctlValidity.Enabled = false;
					break;
			} // end of switch

			// The text box limits come from the lengths recorded for the group's Name and
			// Description properties.
			txtName.MaxLength = DWCorePropertyAttributes.GetPropertyLength(SsoManualGroup.ObjectName(), "Name");
			txtDescription.MaxLength = DWCorePropertyAttributes.GetPropertyLength(SsoManualGroup.ObjectName(), "Description");
		}

		private void LocalizeForm()
		{
			if (this.m_enumFormMode == FormMode.Add)
			{
				this.Text = StringResource.Singleton.GetString("Cap_NewGroup");
			}
			else
			{
				this.Text = StringResource.Singleton.GetString("Cap_GroupProperties");
			}

			btnOK.Text = StringResource.Singleton.GetString("Btn_OK");
			btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
            btnHelp.Text = StringResource.Singleton.GetString("Btn_Help");
		}

		private void LoadForm()
		{
			if(m_enumFormMode == FormMode.View)
			{
				txtName.Enabled = false;
				txtDescription.Enabled = false;
				cb_AccountEnabled.Enabled = false;
			}

			// Add mode keeps the designer defaults, while Edit and View fill the fields from the
			// group.
			if ((m_enumFormMode == FormMode.Edit) || (m_enumFormMode == FormMode.View))
			{
				txtName.Text = m_refSsoManualGroup.Name;
				txtDescription.Text = m_refSsoManualGroup.Description;

				// The checkbox is bound to AccountDisabled here and when saving, so a ticked box
				// means that property is true.
				cb_AccountEnabled.Checked = m_refSsoManualGroup.AccountDisabled;
				m_ctlValidity.Value = m_refSsoManualGroup.ValidityDate;
			}
		}

		private bool ValidateForm()
		{
			errProvider.SetError(txtName, String.Empty);
			// Restores the full name width first, so a new error shrinks it only once.
			ManageTextFieldLength(false);
			txtName.Text = txtName.Text.Trim();
			txtDescription.Text = txtDescription.Text.Trim();

			errProvider.SetError(txtName, String.Empty);

			// Name checks run only in Add mode, where the name can change; every mode must still
			// pass the validity editor's own check.
			if (m_enumFormMode == FormMode.Add)
			{
				if (txtName.Text == String.Empty)
				{
					errProvider.SetError(txtName, AlnoLix.Resource.Strings_Controls.Error_NameCannotBeEmpty);
					ManageTextFieldLength(true);
					return false;
				}

                if (!m_refDWCoreTreeWrapper.IsManualGroupNameValid(txtName.Text))
				{
					errProvider.SetError(txtName, AlnoLix.Resource.Strings_Controls.Error_NameAlreadyExists);
					ManageTextFieldLength(true);
					return false;
				}
			}

			return m_ctlValidity.ValidateData();
		}

		private void SaveForm()
		{
			try
			{
				// The busy state is cleared in finally, so it is released even if validation or a
				// property setter throws.
				DWFormsUtilities.SetClientBusy();

				if (ValidateForm())
				{
					if (m_enumFormMode == FormMode.Add)
					{
						m_refSsoManualGroup.Name = txtName.Text;
						m_refSsoManualGroup.Description = txtDescription.Text;
                        m_refSsoManualGroup.AccountDisabled = cb_AccountEnabled.Checked;
						m_refSsoManualGroup.Validity = m_ctlValidity.Value.Serialize();
					}

					// In View mode neither branch runs, so OK still closes with DialogResult.OK
					// but writes nothing.
					if (m_enumFormMode == FormMode.Edit)
					{
						m_refSsoManualGroup.Name = txtName.Text;
						m_refSsoManualGroup.Description = txtDescription.Text;
						m_refSsoManualGroup.AccountDisabled = cb_AccountEnabled.Checked;
						m_refSsoManualGroup.Validity = m_ctlValidity.Value.Serialize();
					}

					DialogResult = DialogResult.OK;
					this.Close();
				}
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		/// <summary>
		/// Narrows txtName by 16 pixels while an error is shown and widens it again when the error
		/// clears. The flag makes a repeated call with the same value do nothing, so each change
		/// happens at most once.
		/// </summary>
		private void ManageTextFieldLength(bool witherror)
		{
			if (m_btxtName_Error != witherror)
			{
				if (witherror)
				{
					txtName.Width = txtName.Width - 16;
					m_btxtName_Error = true;
				}
				else
				{
					txtName.Width = txtName.Width + 16;
					m_btxtName_Error = false;
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManualGroup));
            btnCancel = new System.Windows.Forms.Button();
            btnOK = new System.Windows.Forms.Button();
            groupBox1 = new System.Windows.Forms.GroupBox();
            txtDescription = new System.Windows.Forms.TextBox();
            txtName = new System.Windows.Forms.TextBox();
            lblDescription = new System.Windows.Forms.Label();
            lblName = new System.Windows.Forms.Label();
            errProvider = new System.Windows.Forms.ErrorProvider(this.components);
            cb_AccountEnabled = new System.Windows.Forms.CheckBox();
            pnlValidity = new System.Windows.Forms.Panel();
            btnHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.SuspendLayout(); 
			// 
			// btnCancel
			// 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.Name = "btnOK";
            btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// groupBox1
			// 
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
			// 
			// txtDescription
			// 
            resources.ApplyResources(txtDescription, "txtDescription");
            txtDescription.Name = "txtDescription";
			// 
			// txtName
			// 
            resources.ApplyResources(txtName, "txtName");
            txtName.Name = "txtName";
			// 
			// lblDescription
			// 
            resources.ApplyResources(lblDescription, "lblDescription");
            lblDescription.Name = "lblDescription";
			// 
			// lblName
			// 
            resources.ApplyResources(lblName, "lblName");
            lblName.Name = "lblName";
			// 
			// errProvider
			// 
            errProvider.ContainerControl = this;
            resources.ApplyResources(errProvider, "errProvider");
			// 
			// cb_AccountEnabled
			// 
            resources.ApplyResources(cb_AccountEnabled, "cb_AccountEnabled");
            cb_AccountEnabled.Name = "cb_AccountEnabled";
            cb_AccountEnabled.UseVisualStyleBackColor = true;
			// 
			// pnlValidity
			// 
            resources.ApplyResources(pnlValidity, "pnlValidity");
            pnlValidity.Name = "pnlValidity";
			// 
			// btnHelp
			// 
            resources.ApplyResources(btnHelp, "btnHelp");
            btnHelp.Name = "btnHelp";
            btnHelp.Click += new System.EventHandler(this.btnHelp_Click_1);
            btnHelp.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.btnHelp_HelpRequested);
			// 
			// frmManualGroup
			// 
            this.AcceptButton = btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = btnCancel;
            this.Controls.Add(btnHelp);
            this.Controls.Add(pnlValidity);
            this.Controls.Add(cb_AccountEnabled);
            this.Controls.Add(lblName);
            this.Controls.Add(btnCancel);
            this.Controls.Add(btnOK);
            this.Controls.Add(groupBox1);
            this.Controls.Add(txtDescription);
            this.Controls.Add(txtName);
            this.Controls.Add(lblDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmManualGroup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        // Button Help
        public event OnButtonHelp HelpClicked;
		#endregion

		#region Events

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			SaveForm();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
		}

        private void btnHelp_Click_1(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void btnHelp_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        private void ShowHelp()
        {
            // Raised for both a Help click and F1 help on the button; with no subscribers nothing
            // happens.
            if (HelpClicked !=null)
                HelpClicked(this, new EventArgs());
        }

		#endregion

	} // end of frmManualGroup

} // end of namespace AlnoLix.Controls
