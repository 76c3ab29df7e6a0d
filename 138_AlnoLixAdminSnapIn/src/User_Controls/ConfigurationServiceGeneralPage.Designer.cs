namespace AlnoLix.Admin.SnapIn.User_Controls
{
    partial class ConfigurationServiceGeneralPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationServiceGeneralPage));
            this._textBoxUrl = new System.Windows.Forms.TextBox();
            this._textBoxDescription = new System.Windows.Forms.TextBox();
            this._textBoxName = new System.Windows.Forms.TextBox();
            this._labelTitle = new System.Windows.Forms.Label();
            this._labelName = new System.Windows.Forms.Label();
            this._labelDescription = new System.Windows.Forms.Label();
            this._labelUrl = new System.Windows.Forms.Label();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._panelInputs = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this._panelInputs.SuspendLayout();
            this.SuspendLayout();
            // 
            // _textBoxUrl
            // 
            resources.ApplyResources(this._textBoxUrl, "_textBoxUrl");
            this._textBoxUrl.Name = "_textBoxUrl";
            this._textBoxUrl.TextChanged += new System.EventHandler(this.TextBoxUrlTextChanged);
            // 
            // _textBoxDescription
            // 
            resources.ApplyResources(this._textBoxDescription, "_textBoxDescription");
            this._textBoxDescription.Name = "_textBoxDescription";
            // 
            // _textBoxName
            // 
            resources.ApplyResources(this._textBoxName, "_textBoxName");
            this._textBoxName.Name = "_textBoxName";
            this._textBoxName.TextChanged += new System.EventHandler(this.TextBoxNameTextChanged);
            // 
            // _labelTitle
            // 
            resources.ApplyResources(this._labelTitle, "_labelTitle");
            this._labelTitle.Name = "_labelTitle";
            // 
            // _labelName
            // 
            resources.ApplyResources(this._labelName, "_labelName");
            this._labelName.Name = "_labelName";
            // 
            // _labelDescription
            // 
            resources.ApplyResources(this._labelDescription, "_labelDescription");
            this._labelDescription.Name = "_labelDescription";
            // 
            // _labelUrl
            // 
            resources.ApplyResources(this._labelUrl, "_labelUrl");
            this._labelUrl.Name = "_labelUrl";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _panelInputs
            // 
            resources.ApplyResources(this._panelInputs, "_panelInputs");
            this._panelInputs.Controls.Add(this._textBoxUrl);
            this._panelInputs.Controls.Add(this._textBoxDescription);
            this._panelInputs.Controls.Add(this._textBoxName);
            this._panelInputs.Controls.Add(this._labelName);
            this._panelInputs.Controls.Add(this._labelDescription);
            this._panelInputs.Controls.Add(this._labelUrl);
            this._panelInputs.Name = "_panelInputs";
            // 
            // ConfigurationServiceGeneralPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._panelInputs);
            this.Controls.Add(this._labelTitle);
            this.Name = "ConfigurationServiceGeneralPage";
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this._panelInputs.ResumeLayout(false);
            this._panelInputs.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox _textBoxUrl;
        private System.Windows.Forms.TextBox _textBoxDescription;
        private System.Windows.Forms.TextBox _textBoxName;
        private System.Windows.Forms.Label _labelTitle;
        private System.Windows.Forms.Label _labelName;
        private System.Windows.Forms.Label _labelDescription;
        private System.Windows.Forms.Label _labelUrl;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Panel _panelInputs;
        private bool _validServiceName;
        private bool _validUrl;
        private FormMode _formMode;
        private Forms.ConfigurationCreateWizard.WizardData _wizardData;
    }
}
