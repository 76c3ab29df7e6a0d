namespace AlnoLix.Admin.SnapIn.User_Controls
{
    partial class ConfigurationEnterpriseGeneralPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationEnterpriseGeneralPage));
            this._labelTitle = new System.Windows.Forms.Label();
            this._checkBoxOverwrite = new System.Windows.Forms.CheckBox();
            this._buttonBrowseFolder = new System.Windows.Forms.Button();
            this._textBoxLocation = new System.Windows.Forms.TextBox();
            this._textBoxDescription = new System.Windows.Forms.TextBox();
            this._textBoxName = new System.Windows.Forms.TextBox();
            this._labelLocation = new System.Windows.Forms.Label();
            this._labelDescription = new System.Windows.Forms.Label();
            this._labelName = new System.Windows.Forms.Label();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._panelInputs = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this._panelInputs.SuspendLayout();
            this.SuspendLayout();
            // 
            // _labelTitle
            // 
            resources.ApplyResources(this._labelTitle, "_labelTitle");
            this._labelTitle.Name = "_labelTitle";
            // 
            // _checkBoxOverwrite
            // 
            resources.ApplyResources(this._checkBoxOverwrite, "_checkBoxOverwrite");
            this._checkBoxOverwrite.Name = "_checkBoxOverwrite";
            // 
            // _buttonBrowseFolder
            // 
            resources.ApplyResources(this._buttonBrowseFolder, "_buttonBrowseFolder");
            this._buttonBrowseFolder.Name = "_buttonBrowseFolder";
            this._buttonBrowseFolder.Click += new System.EventHandler(this.ButtonBrowseFolderClick);
            // 
            // _textBoxLocation
            // 
            resources.ApplyResources(this._textBoxLocation, "_textBoxLocation");
            this._textBoxLocation.Name = "_textBoxLocation";
            this._textBoxLocation.TextChanged += new System.EventHandler(this.TextBoxLocationTextChanged);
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
            // _labelLocation
            // 
            resources.ApplyResources(this._labelLocation, "_labelLocation");
            this._labelLocation.Name = "_labelLocation";
            // 
            // _labelDescription
            // 
            resources.ApplyResources(this._labelDescription, "_labelDescription");
            this._labelDescription.Name = "_labelDescription";
            // 
            // _labelName
            // 
            resources.ApplyResources(this._labelName, "_labelName");
            this._labelName.Name = "_labelName";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _panelInputs
            // 
            resources.ApplyResources(this._panelInputs, "_panelInputs");
            this._panelInputs.Controls.Add(this._checkBoxOverwrite);
            this._panelInputs.Controls.Add(this._buttonBrowseFolder);
            this._panelInputs.Controls.Add(this._textBoxLocation);
            this._panelInputs.Controls.Add(this._textBoxName);
            this._panelInputs.Controls.Add(this._textBoxDescription);
            this._panelInputs.Controls.Add(this._labelName);
            this._panelInputs.Controls.Add(this._labelDescription);
            this._panelInputs.Controls.Add(this._labelLocation);
            this._panelInputs.Name = "_panelInputs";
            // 
            // ConfigurationEnterpriseGeneralPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._panelInputs);
            this.Controls.Add(this._labelTitle);
            this.Name = "ConfigurationEnterpriseGeneralPage";
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this._panelInputs.ResumeLayout(false);
            this._panelInputs.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label _labelTitle;
        private System.Windows.Forms.CheckBox _checkBoxOverwrite;
        private System.Windows.Forms.Button _buttonBrowseFolder;
        private System.Windows.Forms.TextBox _textBoxLocation;
        private System.Windows.Forms.TextBox _textBoxDescription;
        private System.Windows.Forms.TextBox _textBoxName;
        private System.Windows.Forms.Label _labelLocation;
        private System.Windows.Forms.Label _labelDescription;
        private System.Windows.Forms.Label _labelName;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Panel _panelInputs;
    }
}
