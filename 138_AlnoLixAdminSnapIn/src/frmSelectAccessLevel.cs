/*
 * Shows a modal dialog in which the user picks an access level from a combo box that is added in
 * code below the description label. Callers read Configuration for the choice after the dialog
 * closes. The result is OK only after the OK button is pressed, because the closing handler turns
 * every other way of closing into Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using QuateTo.Controls;
using AlnoLix.Resource;

namespace AlnoLix.Admin.SnapIn
{
	public class frmSelectAccessLevel : System.Windows.Forms.Form
	{
        #region Private Variables
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblDescription;
		/// <summary>
		/// Created in InitializeControls rather than in the designer code, so it exists only once
		/// the constructor has finished.
		/// </summary>
		private AlnoLix.Tools.Configuration.AccessLevelComboBox _accessLevelComboBox;
        /// <summary>
        /// Set only by the OK button; FormClosing reads it to decide whether to keep the OK result.
        /// </summary>
        private bool m_ButtonOkPushed;
        #endregion

        #region Constructors/Dispose
        /// <summary>
        /// Localize runs before InitializeControls so the label has its final text when the combo
        /// box is placed from the label's bounds.
        /// </summary>
        public frmSelectAccessLevel()
		{
			InitializeComponent();
			Localize();
			InitializeControls();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectAccessLevel));
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblDescription = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblDescription
			// 
			resources.ApplyResources(this.lblDescription, "lblDescription");
			this.lblDescription.MinimumSize = new System.Drawing.Size(250, 35);
			this.lblDescription.Name = "lblDescription";
			// 
			// frmSelectAccessLevel
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSelectAccessLevel";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSelectAccessLevel_FormClosing);
			this.ResumeLayout(false);

		}
        #endregion

        #region Public Properties
		public AlnoLix.Tools.Configuration.IRepositoryConfiguration Configuration
		{
			get
			{
				return _accessLevelComboBox.SelectedConfiguration;
			}
		}
		#endregion

		#region Private Methods

		private void Localize()
		{
            this.lblDescription.Text = StringResource.Singleton.GetString("Dialog_SelectAccessLevel_Description");
            this.btnOK.Text = StringResource.Singleton.GetString("Btn_OK");
            this.btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
		}

		private void InitializeControls()
		{
			this._accessLevelComboBox = new AlnoLix.Tools.Configuration.AccessLevelComboBox();
			this._accessLevelComboBox.Dock = DockStyle.None;
			// Placed five pixels below the description label and made as wide as it, so moving or
			// resizing the label moves the combo with it.
			this._accessLevelComboBox.Location = new System.Drawing.Point( this.lblDescription.Left, this.lblDescription.Bottom + 5 );
            this._accessLevelComboBox.Width = this.lblDescription.Width;
            this.Controls.Add( this._accessLevelComboBox );
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
            this.m_ButtonOkPushed = true;
            // Setting DialogResult on a modal form closes it, which raises FormClosing with the
            // flag already set.
            this.DialogResult = DialogResult.OK;
		}

        /// <summary>
        /// Forces Cancel for any close that did not come through OK, such as the title-bar close
        /// button.
        /// </summary>
        private void frmSelectAccessLevel_FormClosing( object sender, FormClosingEventArgs e )
        {
            if( !m_ButtonOkPushed )
                this.DialogResult = DialogResult.Cancel;
        }

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
            this.DialogResult = DialogResult.Cancel;
		}
		#endregion


	}
}
