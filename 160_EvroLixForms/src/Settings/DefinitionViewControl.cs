using System.ComponentModel;
using System.Windows.Forms;
using EvroLix.Forms.Resources;

namespace EvroLix.Forms.Settings
{
    /// <summary>
    /// Definition view settings control class.
    /// </summary>
    public class DefinitionViewControl : ViewCommonControl
    {
        /// <summary>
        /// The base constructor has already built the shared checkboxes. This InitializeComponent
        /// only applies this page's own resources.
        /// </summary>
        public DefinitionViewControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads settings to the control.
        /// </summary>
        public override void LoadSettings()
        {
            // Each checkbox maps to exactly one DefinitionView flag; cbComments maps to
            // ShowNoteIndicators.
            cbGrid.Checked = Settings.DefinitionView.ShowGridLines;
            cbDrawingObjects.Checked = Settings.DefinitionView.ShowDrawingObjects;
            cbVerticalScrollBar.Checked = Settings.DefinitionView.ShowVerticalScrollbar;
            cbHorizontalScrollBar.Checked = Settings.DefinitionView.ShowHorizontalScrollbar;
            cbColumnHeaders.Checked = Settings.DefinitionView.ShowColumnHeader;
            cbRowHeaders.Checked = Settings.DefinitionView.ShowRowHeader;
            cbComments.Checked = Settings.DefinitionView.ShowNoteIndicators;
            cbZeroValues.Checked = Settings.DefinitionView.ShowZeroValues;
            cbFormulas.Checked = Settings.DefinitionView.ShowFormulas;
        }

        /// <summary>
        /// Saves user changes.
        /// </summary>
        public override void SaveSettings()
        {
            // These assignments must mirror LoadSettings one to one. A checkbox added to the base
            // needs a line in both methods, or its value is shown but never stored.
            Settings.DefinitionView.ShowGridLines = cbGrid.Checked;
            Settings.DefinitionView.ShowDrawingObjects = cbDrawingObjects.Checked;
            Settings.DefinitionView.ShowVerticalScrollbar = cbVerticalScrollBar.Checked;
            Settings.DefinitionView.ShowHorizontalScrollbar = cbHorizontalScrollBar.Checked;
            Settings.DefinitionView.ShowColumnHeader = cbColumnHeaders.Checked;
            Settings.DefinitionView.ShowRowHeader = cbRowHeaders.Checked;
            Settings.DefinitionView.ShowNoteIndicators = cbComments.Checked;
            Settings.DefinitionView.ShowZeroValues = cbZeroValues.Checked;
            Settings.DefinitionView.ShowFormulas = cbFormulas.Checked;
        }

        #region Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // This components field is separate from the base class's own. The base one is
            // disposed by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DefinitionViewControl));
            this.SuspendLayout();
            //
            // DefinitionViewControl
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "DefinitionViewControl";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
