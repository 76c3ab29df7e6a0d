/*
 * Shows a caption over an OlapBrowser restricted to single selection, so the user can pick one
 * dimension or list as a source. Appearance and BorderStyle are passed straight through to the
 * browser. The selected dimension or list is read fresh from the browser on each access as the
 * first item of its selection, and a selection counts as valid when either kind is present.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.ObjectModel;
using EltaNor.Controls;
using IDimension = Torvodex.Olap.ObjectModel.IDimension;
using IList = Torvodex.Olap.ObjectModel.IList;
using EltaNor.Forms.Resources;
using System.Windows.Forms;

namespace EltaNor.Forms.InsertElements
{
    /// <summary>
    /// User control used to select source object (dimension or list)
    /// </summary>
    public class SelectSourceControl : UserControl
    {
        private IContainer components;
        private Label labelSelectDimOrList;
        private Label separator;
        private OlapBrowser olapBrowser;

        public SelectSourceControl()
        {
            InitializeComponent();

            // Replaces the caption set in InitializeComponent with the localized string from
            // Strings.
            labelSelectDimOrList.Text = Strings.InsertElementsForm_SelectDimOrList;

            // Only one selection possible to add an object
            olapBrowser.SelectionMode = SelectionMode.One;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelSelectDimOrList = new Label();
            this.separator = new Label();
            this.olapBrowser = new OlapBrowser();
            this.SuspendLayout();
            // 
            // labelSelectDimOrList
            // 
            this.labelSelectDimOrList.AutoSize = true;
            this.labelSelectDimOrList.ImeMode = ImeMode.NoControl;
            this.labelSelectDimOrList.Location = new Point(21, 3);
            this.labelSelectDimOrList.Name = "labelSelectDimOrList";
            this.labelSelectDimOrList.Size = new Size(114, 13);
            this.labelSelectDimOrList.TabIndex = 3;
            this.labelSelectDimOrList.Text = "&Select dimension or list";
            this.labelSelectDimOrList.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // separator
            // 
            this.separator.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.separator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.separator.ImeMode = ImeMode.NoControl;
            this.separator.Location = new Point(3, 10);
            this.separator.Name = "separator";
            this.separator.Size = new Size(168, 1);
            this.separator.TabIndex = 4;
            // 
            // olapBrowser
            // 
            this.olapBrowser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.olapBrowser.CheckboxSelectionMode = false;
            this.olapBrowser.Location = new Point(3, 19);
            this.olapBrowser.Name = "olapBrowser";
            this.olapBrowser.Size = new Size(168, 74);
            this.olapBrowser.TabIndex = 5;
            this.olapBrowser.Text = "Olap Browser";
            // 
            // SelectSourceControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.labelSelectDimOrList);
            this.Controls.Add(this.separator);
            this.Controls.Add(this.olapBrowser);
            this.Name = "SelectSourceControl";
            this.Size = new Size(174, 96);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Forwards to the embedded browser; the surrounding control's own look is unchanged.
        /// </summary>
        public XPStyle Appearance
        {
            get { return olapBrowser.Appearance; }
            set { olapBrowser.Appearance = value; }
        }
        public BorderStyle BorderStyle
        {
            get { return olapBrowser.BorderStyle; }
            set { olapBrowser.BorderStyle = value; }
        }

        /// <summary>
        /// Hidden from the designer because the value exists only once the user has selected
        /// something.
        /// </summary>
        [Browsable(false)]
        public IList SelectedList
        {
            get
            {
                List<IList> selection = olapBrowser.SelectedLists;
                return GetSelection(selection);
            }
        }
        [Browsable(false)]
        public IDimension SelectedDimension
        {
            get
            {
                List<IDimension> selection = olapBrowser.SelectedDimensions;
                return GetSelection(selection);
            }
        }
        [Browsable(false)]
        public bool IsValidSelection
        {
            get
            {
                // Either kind is enough; with one selectable item, normally only one of the two is
                // non-null.
                return SelectedDimension != null || SelectedList != null;
            }
        }

        /// <summary>
        /// Returns the first element, or null when the list is null or empty; for example [dimA]
        /// gives dimA and [] gives null.
        /// </summary>
        private T GetSelection<T> (List<T> selection) where T : class
        {
            if (selection != null && selection.Count > 0)
                return selection[0];
            else
                return null;
        }
    }
}
