/*
 * Dialog that asks for one string, using a title, label, maximum length, optional icon and a list
 * of disallowed values supplied by the caller. Pressing OK trims the text and checks that it is
 * not empty and not in that list, and only then closes with DialogResult.OK. A failed check shows
 * an ErrorProvider message beside the text box and keeps the dialog open. The caller reads the
 * result through StringValue.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using QuateTo.Resources;
using AlnoLix.Resource;

namespace AlnoLix.Controls 
{
	/// <summary>
	/// Summary description for frmInputString.
	/// </summary>
	public class frmInputString : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ErrorProvider errProvider;
		
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.TextBox txtValue;
		private System.Collections.ArrayList m_alstInvalidValues;

		public frmInputString(string title, string textBoxLabel, int valueMaxLength, 
			System.Drawing.Icon dialogIcon, System.Collections.ArrayList invalidValues)
		{
			InitializeComponent();

			// The designer code turns ShowIcon off, so it is switched back on only when an icon is
			// supplied.
			if(dialogIcon != null)
			{
				ShowIcon = true;
				this.Icon = dialogIcon;
			}
			this.Text = title;
			lblName.Text = textBoxLabel;
			txtValue.MaxLength = valueMaxLength;
			m_alstInvalidValues = invalidValues;

			btnOK.Text = StringResource.Singleton.GetString("Btn_OK");
			btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
		}

		private bool ValidateForm()
		{
			// Trimming writes back into the box, so after a successful OK StringValue returns the
			// trimmed text.
			txtValue.Text = txtValue.Text.Trim();
			// Clears any error left from an earlier attempt before checking again.
			errProvider.SetError(txtValue, String.Empty);

			if (txtValue.Text == String.Empty)
			{
				errProvider.SetError(txtValue, AlnoLix.Resource.Strings_Controls.Error_NameCannotBeEmpty);
				return false;
			}

			if (!IsNameValid())
			{
				errProvider.SetError(txtValue, AlnoLix.Resource.Strings_Controls.Error_NameAlreadyExists);
				return false;
			}

			return true;
		}

		private bool IsNameValid()
		{
			foreach (string sInValidName in m_alstInvalidValues)
			{
				// The true argument makes the match case-insensitive, so with "Main" in the list
				// "main" is rejected. The list must be non-null and hold only strings, or the
				// foreach throws.
				if (String.Compare(sInValidName, txtValue.Text, true) == 0)
				{
					return false;				
				}
			}
			return true;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInputString));
            lblName = new System.Windows.Forms.Label();
            btnCancel = new System.Windows.Forms.Button();
            btnOK = new System.Windows.Forms.Button();
            groupBox1 = new System.Windows.Forms.GroupBox();
            txtValue = new System.Windows.Forms.TextBox();
            errProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.SuspendLayout(); 
			// 
			// lblName
			// 
            resources.ApplyResources(lblName, "lblName");
            lblName.Name = "lblName";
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
			// txtValue
			// 
            resources.ApplyResources(txtValue, "txtValue");
            txtValue.Name = "txtValue";
			// 
			// errProvider
			// 
            errProvider.ContainerControl = this;
            resources.ApplyResources(errProvider, "errProvider");
			// 
			// frmInputString
			// 
            this.AcceptButton = btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = btnCancel;
            this.Controls.Add(lblName);
            this.Controls.Add(btnCancel);
            this.Controls.Add(btnOK);
            this.Controls.Add(groupBox1);
            this.Controls.Add(txtValue);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInputString";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region Public Properties
		// the string from txtValue
		public string StringValue
		{
			get{return txtValue.Text;}
			set{txtValue.Text = value;}
		}

		#endregion

		#region Events

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if(ValidateForm())
			{
				DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			this.Close();
		}
		#endregion
	}
}
