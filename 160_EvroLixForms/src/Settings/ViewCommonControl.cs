/*
 * Base page for the view settings. It builds nine checkboxes in two group boxes and exposes them
 * as protected fields. LoadView and SaveView copy them to and from any IViewSettings object, so a
 * derived page only has to choose which view's settings to pass.
 */
using EltaNor.ObjectModel.bridaLor;
using System.ComponentModel;
using System.Windows.Forms;
using EvroLix.Forms.Resources;

namespace EvroLix.Forms.Settings
{
    /// <summary>
    /// Common part of the view setting panels.
    /// </summary>
    public class ViewCommonControl : OnVisionSettingsControl
    {
        public ViewCommonControl()
        {
            InitializeComponent();
        }

        #region Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private GroupBox groupBox1;
        private GroupBox groupBox2;
        /// <summary>
        /// Protected so that derived pages can read and set the boxes directly.
        /// </summary>
        protected CheckBox cbGrid;
        protected CheckBox cbDrawingObjects;
        protected CheckBox cbVerticalScrollBar;
        protected CheckBox cbHorizontalScrollBar;
        protected CheckBox cbColumnHeaders;
        protected CheckBox cbRowHeaders;
        protected CheckBox cbComments;
        protected CheckBox cbZeroValues;
        protected CheckBox cbFormulas;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        /// <summary>
        /// Shows and stores the flags every view has; the pages of the other views use these.
        /// </summary>
        protected void LoadView(IViewSettings view)
        {
            // Each checkbox maps to one flag; cbComments carries ShowNoteIndicators. A null view
            // throws on the first read.
            cbGrid.Checked = view.ShowGridLines;
            cbDrawingObjects.Checked = view.ShowDrawingObjects;
            cbVerticalScrollBar.Checked = view.ShowVerticalScrollbar;
            cbHorizontalScrollBar.Checked = view.ShowHorizontalScrollbar;
            cbColumnHeaders.Checked = view.ShowColumnHeader;
            cbRowHeaders.Checked = view.ShowRowHeader;
            cbComments.Checked = view.ShowNoteIndicators;
            cbZeroValues.Checked = view.ShowZeroValues;
            cbFormulas.Checked = view.ShowFormulas;
        }

        protected void SaveView(IViewSettings view)
        {
            // The exact inverse of LoadView, so loading and then saving unchanged boxes writes
            // back the same nine values.
            view.ShowGridLines = cbGrid.Checked;
            view.ShowDrawingObjects = cbDrawingObjects.Checked;
            view.ShowVerticalScrollbar = cbVerticalScrollBar.Checked;
            view.ShowHorizontalScrollbar = cbHorizontalScrollBar.Checked;
            view.ShowColumnHeader = cbColumnHeaders.Checked;
            view.ShowRowHeader = cbRowHeaders.Checked;
            view.ShowNoteIndicators = cbComments.Checked;
            view.ShowZeroValues = cbZeroValues.Checked;
            view.ShowFormulas = cbFormulas.Checked;
        }

        /// <summary>
        /// Only the designer container is disposed here; the checkboxes are disposed with the base
        /// Control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ViewCommonControl));
            this.groupBox1 = new GroupBox();
            this.cbGrid = new CheckBox();
            this.cbDrawingObjects = new CheckBox();
            this.cbVerticalScrollBar = new CheckBox();
            this.cbHorizontalScrollBar = new CheckBox();
            this.cbColumnHeaders = new CheckBox();
            this.cbRowHeaders = new CheckBox();
            this.groupBox2 = new GroupBox();
            this.cbComments = new CheckBox();
            this.cbZeroValues = new CheckBox();
            this.cbFormulas = new CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBox1
            //
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.cbGrid);
            this.groupBox1.Controls.Add(this.cbDrawingObjects);
            this.groupBox1.Controls.Add(this.cbVerticalScrollBar);
            this.groupBox1.Controls.Add(this.cbHorizontalScrollBar);
            this.groupBox1.Controls.Add(this.cbColumnHeaders);
            this.groupBox1.Controls.Add(this.cbRowHeaders);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            //
            // cbGrid
            //
            resources.ApplyResources(this.cbGrid, "cbGrid");
            this.cbGrid.Name = "cbGrid";
            this.cbGrid.UseVisualStyleBackColor = true;
            //
            // cbDrawingObjects
            //
            resources.ApplyResources(this.cbDrawingObjects, "cbDrawingObjects");
            this.cbDrawingObjects.Name = "cbDrawingObjects";
            this.cbDrawingObjects.UseVisualStyleBackColor = true;
            //
            // cbVerticalScrollBar
            //
            resources.ApplyResources(this.cbVerticalScrollBar, "cbVerticalScrollBar");
            this.cbVerticalScrollBar.Name = "cbVerticalScrollBar";
            this.cbVerticalScrollBar.UseVisualStyleBackColor = true;
            //
            // cbHorizontalScrollBar
            //
            resources.ApplyResources(this.cbHorizontalScrollBar, "cbHorizontalScrollBar");
            this.cbHorizontalScrollBar.Name = "cbHorizontalScrollBar";
            this.cbHorizontalScrollBar.UseVisualStyleBackColor = true;
            //
            // cbColumnHeaders
            //
            resources.ApplyResources(this.cbColumnHeaders, "cbColumnHeaders");
            this.cbColumnHeaders.Name = "cbColumnHeaders";
            this.cbColumnHeaders.UseVisualStyleBackColor = true;
            //
            // cbRowHeaders
            //
            resources.ApplyResources(this.cbRowHeaders, "cbRowHeaders");
            this.cbRowHeaders.Name = "cbRowHeaders";
            this.cbRowHeaders.UseVisualStyleBackColor = true;
            //
            // groupBox2
            //
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.cbComments);
            this.groupBox2.Controls.Add(this.cbZeroValues);
            this.groupBox2.Controls.Add(this.cbFormulas);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            //
            // cbComments
            //
            resources.ApplyResources(this.cbComments, "cbComments");
            this.cbComments.Name = "cbComments";
            this.cbComments.UseVisualStyleBackColor = true;
            //
            // cbZeroValues
            //
            resources.ApplyResources(this.cbZeroValues, "cbZeroValues");
            this.cbZeroValues.Name = "cbZeroValues";
            this.cbZeroValues.UseVisualStyleBackColor = true;
            //
            // cbFormulas
            //
            resources.ApplyResources(this.cbFormulas, "cbFormulas");
            this.cbFormulas.Name = "cbFormulas";
            this.cbFormulas.UseVisualStyleBackColor = true;
            //
            // ViewCommonControl
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "ViewCommonControl";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
