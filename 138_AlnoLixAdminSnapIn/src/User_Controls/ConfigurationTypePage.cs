using System;
using System.ComponentModel;
using System.Windows.Forms;
using QuateTo.Controls.Forms;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.Admin.SnapIn.User_Controls
{
    /// <summary>
    /// This is the wizard page that chooses the configuration source and then branches to that
    /// source's pages.
    /// </summary>
    internal class ConfigurationTypePage : UserControl, IWizardPage
    {
      
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _labelTitle;
        private System.Windows.Forms.RadioButton _radioButtonService;
        private System.Windows.Forms.RadioButton _radioButtonEnterprise;
        private System.Windows.Forms.Panel panelRadios;
        private readonly Forms.ConfigurationCreateWizard.WizardData _wizardData;

        #region Component Designer generated code
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationTypePage));
            this._labelTitle = new System.Windows.Forms.Label();
            this._radioButtonService = new System.Windows.Forms.RadioButton();
            this._radioButtonEnterprise = new System.Windows.Forms.RadioButton();
            this.panelRadios = new System.Windows.Forms.Panel();
            this.panelRadios.SuspendLayout();
            this.SuspendLayout();
            // 
            // _labelTitle
            // 
            resources.ApplyResources(this._labelTitle, "_labelTitle");
            this._labelTitle.Name = "_labelTitle";
            // 
            // _radioButtonService
            // 
            resources.ApplyResources(this._radioButtonService, "_radioButtonService");
            this._radioButtonService.Name = "_radioButtonService";
            this._radioButtonService.UseVisualStyleBackColor = true;
            // 
            // _radioButtonEnterprise
            // 
            resources.ApplyResources(this._radioButtonEnterprise, "_radioButtonEnterprise");
            this._radioButtonEnterprise.Checked = true;
            this._radioButtonEnterprise.Name = "_radioButtonEnterprise";
            this._radioButtonEnterprise.TabStop = true;
            this._radioButtonEnterprise.UseVisualStyleBackColor = true;
            // 
            // panelRadios
            // 
            resources.ApplyResources(this.panelRadios, "panelRadios");
            this.panelRadios.Controls.Add(this._radioButtonService);
            this.panelRadios.Controls.Add(this._radioButtonEnterprise);
            this.panelRadios.Name = "panelRadios";
            // 
            // ConfigurationTypePage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelRadios);
            this.Controls.Add(this._labelTitle);
            this.Name = "ConfigurationTypePage";
            this.panelRadios.ResumeLayout(false);
            this.panelRadios.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public ConfigurationTypePage(ref Forms.ConfigurationCreateWizard.WizardData wizardData)
        {
            // The wizard's shared data is kept here so Deactivate and NextPage can read and update
            // it.
            _wizardData = wizardData;
            InitializeComponent();
        }

        #region WizardPage Members

        /// <summary>
        /// Returns the number of the previous wizard page. Specifying a value of -1 tells the wizard that it should simply count downward from the current page's number.
        /// </summary>
        public int PreviousPage
        {
            get { return -1; }
        }

        /// <summary>
        /// Returns the number of the next wizard page. Specifying a value of -1 tells the wizard that it should simply count upward from the current page's number.
        /// </summary>
        public int NextPage
        {
            get
            {
                // Both choices jump to the first page of their own branch instead of the page that
                // follows.
                if (_radioButtonService.Checked)
                    return _wizardData.ServiceStartIndex;
                else
                    return _wizardData.EnterpriseStartIndex;
            }
        }

        /// <summary>
        /// Returns true if the wizard's Help button should be shown for this page, false if it shouldn't.
        /// </summary>
        public bool ShowHelpButton
        {
            get { return false; }
        }

        /// <summary>
        /// Returns true if the wizard's Finish button should be shown for this page, false if it shouldn't.
        /// </summary>
        public bool ShowFinishButton
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the caption to display at the top of the page.
        /// </summary>
        public string Caption
        {
            get { return Resource.Strings_Snapin_Forms.Label_ConfigurationSourceType; ; }
        }

        public string Description
        {
            get { return Resource.Strings_Snapin_Forms.Label_SelectConfigurationType; ; }
        }

        public string ErrorText
        {
            get { return String.Empty; }
        }

        public bool ErrorInBox
        {
            get { return true; }
        }

        /// <summary>
        /// Called when the user has clicked the wizard's Help button while this page is active.
        /// </summary>
        public void OnHelp()
        {
            
        }

        /// <summary>
        /// Called when the page is being made active, either the first time the user sees the page or when
        /// they return to the page from a subsequent page.
        /// </summary>
        /// <param name="firstTime">If true, the first time the user is seeing the page. Otherwise, the user is returning to the page.</param>
        /// <param name="previousPageData">Data returned from the previous page so it can be carried forward.</param>
        public void Activate(bool firstTime, object previousPageData)
        {
            
        }

        public bool Deactivate(bool advancing, out object nextPageData)
        {
            bool changed = false;

            // The Service radio selects the Service scope and the Enterprise radio the Enterprise
            // scope, the two that DWCoreConfiguration.AddConfiguration creates.
            if (_radioButtonService.Checked)
            {
                changed = _wizardData.ConfigurationType != ConfigurationScope.Service;
                _wizardData.ConfigurationType = ConfigurationScope.Service;
            }
            else if (_radioButtonEnterprise.Checked)
            {
                changed = _wizardData.ConfigurationType != ConfigurationScope.Enterprise;
                _wizardData.ConfigurationType = ConfigurationScope.Enterprise;
            }
            
            nextPageData = _wizardData;

            // Defaults are reset only when the choice changed, so going back and forward again
            // with the same choice keeps what was already entered.
            if (changed)
                _wizardData.SetDefaultValues();


            // The page never blocks leaving, in either direction.
            return true;
        }
        #endregion
        
        #region IWizardPage Members

#pragma warning disable 1591

        public void ForEachAction(object parameter, bool isActive)
        {

        }

 #pragma warning restore 1591

        #endregion
    }
}
