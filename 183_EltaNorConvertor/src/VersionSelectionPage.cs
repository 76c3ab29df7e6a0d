/*
 * Wizard page where the user picks the source version to convert from, with one radio button per
 * SourceVersion. The versions dictionary decides how each button appears: a missing key hides the
 * button and moves the buttons below it up, and a false value disables it. When advancing,
 * Deactivate copies the checked button into ConversionContext.Version. ForEachAction reapplies the
 * resources and then runs the layout logic again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.Convertor.Resources;
using EltaNor.Forms;

namespace EltaNor.Convertor
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class VersionSelectionPage : UserControl, IWizardPage
    {
        #region private fields

        private System.ComponentModel.IContainer components;
        private RadioButton radioVersion4;
        private RadioButton radioVersion51;
        private Label labelVersion;
        private RadioButton radioVersion52;
        private Label labelInfo;
        private RadioButton radioVersion101;
        private readonly ConversionContext _context;
        /// <summary>
        /// The key is present when that version is offered at all; the value tells whether its
        /// button can be selected.
        /// </summary>
        private readonly Dictionary<SourceVersion, bool> _versions;
        #endregion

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VersionSelectionPage));
            this.radioVersion4 = new System.Windows.Forms.RadioButton();
            this.radioVersion51 = new System.Windows.Forms.RadioButton();
            this.labelVersion = new System.Windows.Forms.Label();
            this.radioVersion52 = new System.Windows.Forms.RadioButton();
            this.labelInfo = new System.Windows.Forms.Label();
            this.radioVersion101 = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // radioVersion4
            // 
            resources.ApplyResources(this.radioVersion4, "radioVersion4");
            this.radioVersion4.Name = "radioVersion4";
            this.radioVersion4.UseVisualStyleBackColor = true;
            // 
            // radioVersion51
            // 
            resources.ApplyResources(this.radioVersion51, "radioVersion51");
            this.radioVersion51.Name = "radioVersion51";
            this.radioVersion51.UseVisualStyleBackColor = true;
            // 
            // labelVersion
            // 
            resources.ApplyResources(this.labelVersion, "labelVersion");
            this.labelVersion.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelVersion.Name = "labelVersion";
            // 
            // radioVersion52
            // 
            resources.ApplyResources(this.radioVersion52, "radioVersion52");
            this.radioVersion52.Name = "radioVersion52";
            this.radioVersion52.UseVisualStyleBackColor = true;
            // 
            // labelInfo
            // 
            this.labelInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.labelInfo, "labelInfo");
            this.labelInfo.Name = "labelInfo";
            // 
            // radioVersion101
            // 
            resources.ApplyResources(this.radioVersion101, "radioVersion101");
            this.radioVersion101.Checked = true;
            this.radioVersion101.Name = "radioVersion101";
            this.radioVersion101.TabStop = true;
            this.radioVersion101.UseVisualStyleBackColor = true;
            // 
            // VersionSelectionPage
            // 
            this.Controls.Add(this.radioVersion101);
            this.Controls.Add(this.radioVersion52);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.radioVersion51);
            this.Controls.Add(this.radioVersion4);
            this.Name = "VersionSelectionPage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="VersionSelectionPage"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="versions">What source channel versions exist in the target ChannelOS?</param>
        public VersionSelectionPage(ConversionContext context, Dictionary<SourceVersion, bool> versions)
        {
            _context = context;
            _versions = versions;
            InitializeComponent();

            // This must run after InitializeComponent, since it moves and hides the controls
            // created there.
            UpdateControls();
        }

        /// <summary>
        /// Steps run top to bottom, and each missing version pulls the buttons below it up one
        /// slot. Example: with Version4 and Version51 both missing, the first step moves 51, 52 and
        /// 101 to the slots of 4, 51 and 52. The second step then moves 52 and 101 to the new tops
        /// of 51 and 52, which are the original slots of 4 and 51.
        /// </summary>
        private void UpdateControls()
        {
            if (!_versions.ContainsKey(SourceVersion.Version4))
            {
                // Bottom-up order matters: each button copies the Top of the one above it before
                // that one moves.
                this.radioVersion101.Top = this.radioVersion52.Top;
                this.radioVersion52.Top = radioVersion51.Top;
                this.radioVersion51.Top = this.radioVersion4.Top;
                this.radioVersion4.Visible = false;
            }
            else
            {
                this.radioVersion4.Enabled = _versions[SourceVersion.Version4];
                // labelInfo is made visible only here, when Version4 is listed but false.
                if (!_versions[SourceVersion.Version4]) this.labelInfo.Visible = true;
            }

            if (!_versions.ContainsKey(SourceVersion.Version51))
            {
                this.radioVersion101.Top = this.radioVersion52.Top;
                this.radioVersion52.Top = this.radioVersion51.Top;
                this.radioVersion51.Visible = false;
            }
            else
            {
                this.radioVersion51.Enabled = _versions[SourceVersion.Version51];
            }

            if (!_versions.ContainsKey(SourceVersion.Version52))
            {
                this.radioVersion101.Top = this.radioVersion52.Top;
                this.radioVersion52.Visible = false;
            }
            else
            {
                this.radioVersion52.Enabled = _versions[SourceVersion.Version52];
            }

            // Version101 is the last button, so hiding it moves nothing else.
            if (!_versions.ContainsKey(SourceVersion.Version101))
            {
                this.radioVersion101.Visible = false;
            }
            else
            {
                this.radioVersion101.Enabled = _versions[SourceVersion.Version101];
            }
        }

        #endregion

        #region IWizardPage Members

        public int PreviousPage
        {
            get { return -1; }
        }
        public int NextPage
        {
            get { return -1; }
        }
        public string Caption
        {
            get { return Strings.VersionSelection_Caption; }
        }

        public string Description
        {
            get { return Strings.VersionSelection_Description; }
        }

        /// <summary>
        /// Nothing is refreshed per visit; the choices are fixed once in the constructor.
        /// </summary>
        public void Activate(bool firstTime, object previousPageData)
        {
        }

        public bool Deactivate(bool advancing, out object nextPageData)
        {
            nextPageData = null;
            if (advancing)
            {
                // Any state in which none of the first three buttons is checked maps to
                // Version101, even when that button is hidden or disabled. The designer checks
                // radioVersion101 by default.
                if (radioVersion4.Checked)
                    _context.Version = SourceVersion.Version4;
                else if (radioVersion51.Checked)
                    _context.Version = SourceVersion.Version51;
                else if (radioVersion52.Checked)
                    _context.Version = SourceVersion.Version52;
                else
                    _context.Version = SourceVersion.Version101;
            }

            // Always returns true, so no error path exists. ErrorInBox and ErrorText below return
            // false and null to match.
            return true;
        }

        public bool ErrorInBox
        {
            get { return false; }
        }

        public string ErrorText
        {
            get { return null; }
        }

        public void OnHelp()
        {
            _context.Context.ApplicationHelp.Open(HelpIDs.ID_INTRO_CHOOSE_VERSION);
        }

        public bool ShowFinishButton
        {
            get { return false; }
        }

        public bool ShowHelpButton
        {
            get { return true; }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "System.ComponentModel.ComponentResourceManager.#ctor(System.Type)")]
        public void ForEachAction(object parameter, bool isActive)
        {
            // ApplyResources can restore the layout values held in resources, so UpdateControls
            // runs afterwards to reapply the hiding, disabling and shifting.
            ComponentResourceManager rm = new ComponentResourceManager(typeof(VersionSelectionPage));
            rm.ApplyResources(this.labelVersion, "labelVersion");
            rm.ApplyResources(this.labelInfo, "labelInfo");
            rm.ApplyResources(this.radioVersion4, "radioVersion4");
            rm.ApplyResources(this.radioVersion51, "radioVersion51");
            rm.ApplyResources(this.radioVersion52, "radioVersion52");
            rm.ApplyResources(this.radioVersion101, "radioVersion101");
            UpdateControls();
        }

        #endregion
    }
}
