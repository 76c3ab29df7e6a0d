using System.Windows.Forms;
using QuateTo.Tools;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Forms;

namespace EvroLix.Forms.ContentPackageWizard {
    /// <summary>
    /// Templates page. All behaviour comes from StructureBaseControl, and modeFolder decides what
    /// the tree shows.
    /// </summary>
    internal class TemplatesPage : StructureBaseControl {
        private System.ComponentModel.IContainer components;

        #region IContainer Members

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion


        /// <summary>
        /// The base constructor loads the tree and builds the toolbar before this class's
        /// InitializeComponent runs.
        /// </summary>
        internal TemplatesPage(ref WizardPagesData pageData,     IApplicationConnection sourceConnection,
                                    ReportingStructureMode modeFolder, ReportingStructureMode modeReport) 
            : base(ref pageData, sourceConnection, modeFolder, modeReport) {
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
    }
}
}
