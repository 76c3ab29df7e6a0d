namespace QuateTo.Controls.CrashDump {
    partial class frmErrorContent {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( frmErrorContent ) );
            this.btnOK = new System.Windows.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            this.tbOutput = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources( this.btnOK, "btnOK" );
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            // 
            // lblInfo
            // 
            resources.ApplyResources( this.lblInfo, "lblInfo" );
            this.lblInfo.Name = "lblInfo";
            // 
            // tbOutput
            // 
            resources.ApplyResources( this.tbOutput, "tbOutput" );
            this.tbOutput.Name = "tbOutput";
            this.tbOutput.ReadOnly = true;
            // 
            // frmErrorContent
            // 
            resources.ApplyResources( this, "$this" );
            this.Controls.Add( this.tbOutput );
            this.Controls.Add( this.btnOK );
            this.Controls.Add( this.lblInfo );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmErrorContent";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.TextBox tbOutput;
    }
}
