/*
 * A WinForms property page that edits a report book's general settings: its localized name and
 * description, unique name, layout mode, and the usage and viewer-edit flags. LoadContent copies
 * values from the book into the controls, ValidateContent checks the two required names, and
 * SaveContent writes the control values back to the same book. Change handlers keep the dependent
 * checkboxes consistent: bursting needs scheduling, and layout editing needs the layout to come
 * from the book. All members share one book object, reached through ReportBookEx, which is
 * ReportBook cast to IBook.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using QuateTo.ObjectModel;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using AlnoLix.ServerAPI;
using AlnoLix.Tree;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EvroLix.Forms.Resources;
using EvroLix.ObjectModel;

namespace EvroLix.Forms.ReportBooks
{
    internal class ReportBookProperties : BaseControl
    {
        #region construction & initialization

        /// <summary>
        /// Builds the controls immediately. The connection constructor below does not; there
        /// Initialize calls InitializeComponent.
        /// </summary>
        public ReportBookProperties()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        public ReportBookProperties(IApplicationConnection connection, ReportBookEditorMode mode)
            : base(connection, mode)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            
            // This call is required by the Windows Form Designer.
            this.InitializeComponent();

            // set the mode for the name editor
            nameEditor.SetMode(TextsEditor.Mode.Light);
        }

        protected override string PageCaption
        {
            get { return Strings.PageGeneral_Caption; }
        }

        protected override string PageDescription
        {
            get { return null; }
        }

        protected override HelpIDs HelpContext
        {
            get { return HelpIDs.IDDlgEditReportBookEditorPage; }
        }
        #endregion

        #region	base overrides

        protected override void LoadContent()
        {
            nameEditor.CommonSubSystem = Connection.CommonSubSystem;
            nameEditor.ApplicationContext = Connection.Parent;

            // The reassignment runs only for a book with status CheckedOutByMe. For any other
            // status LocalizedDescription can stay null, and the next branch then loads the name
            // alone.
            if (ReportBookEx.CheckStatus == CheckStatus.CheckedOutByMe && ReportBookEx.LocalizedDescription == null)
            {
                // forced update and 'Description' always to 'LocalizedDescription'
                ReportBookEx.Description = ReportBookEx.Description;
            }
            // With no localized description, only the name texts are shown.
            if (ReportBookEx.LocalizedDescription == null)
            {
                nameEditor.InitializeName(ReportBookEx.Name);
            }
            else
            {
                nameEditor.Initialize(ReportBookEx.Name, ReportBookEx.LocalizedDescription);
            }

            txtUniqueName.Text = ReportBookEx.UniqueName;

            // Load the report layout mode.
            this.radioReportLayoutFromBook.Checked = (this.ReportBook.ReportLayoutMode == ReportLayoutMode.FromBook);
            // Each radio button is set by equality, so a mode of Unknown leaves both unchecked.
            this.radioReportLayoutFromReport.Checked = (this.ReportBook.ReportLayoutMode == ReportLayoutMode.FromReport);

            // settings
            checkUseForPrinting.Checked = ReportBookEx.CanUseForPrinting;
            checkUseForScheduling.Checked = ReportBookEx.CanUseForScheduling;
            // Applies the same rule as OnUseForSchedulingCheckedChanged. When scheduling is off,
            // bursting is shown unchecked and disabled whatever the stored value is.
            if (ReportBookEx.CanUseForScheduling)
            {
                checkUseForBursting.Enabled = true;
                checkUseForBursting.Checked = ReportBookEx.CanUseForBursting;
            }
            else
            {
                checkUseForBursting.Enabled = false;
                checkUseForBursting.Checked = false;
            }
            // Each checkbox tests one flag of the ViewerEditMode mask. For example, Reports|Layout
            // checks selection, leaves parameters unchecked, and checks layout only if the mode is
            // FromBook.
            checkCanEditReportSelection.Checked =
                (ReportBookEx.ViewerEditMode & BookEditMode.Reports) == BookEditMode.Reports;
            checkCanEditReportParameters.Checked =
                (ReportBookEx.ViewerEditMode & BookEditMode.Parameters) == BookEditMode.Parameters;
            checkCanEditReportLayout.Checked =
                this.ReportBook.ReportLayoutMode == ReportLayoutMode.FromBook &&
                (ReportBookEx.ViewerEditMode & BookEditMode.Layout) == BookEditMode.Layout;
        }

        /// <summary>
        /// Adds one error per failed rule through AddError and reports success only if ErrorsCount
        /// is zero afterwards.
        /// </summary>
        protected override bool ValidateContent()
        {
            // name must be valid even if the tab isn't active on save
            if (!nameEditor.HasDefaultLanguageName)
                AddError(gbReportBook, Strings.Error_ReportBook_EmptyDefaultName);

            // IsNullOrEmpty rejects only null or "", so a unique name made only of spaces passes.
            if (String.IsNullOrEmpty(txtUniqueName.Text))
                AddError(labelUniqueName, Strings.Error_ReportBook_EmptyUniqueName);

            return ErrorsCount == 0;
        }

        protected override bool SaveContent(bool fullSave)
        {
            // Name texts are written to the book only when the editor reports at least one
            // modified entry; descriptions are handled the same way below.
            if (nameEditor.ModifiedNames.Count() > 0)
                nameEditor.SaveName(ReportBookEx.Name);

            if (nameEditor.ModifiedDescriptions.Count() > 0)
                nameEditor.SaveDescription(ReportBookEx.LocalizedDescription);

            // save the unique name
            ReportBookEx.UniqueName = txtUniqueName.Text;

            // Save the report layout mode.
            if (this.radioReportLayoutFromBook.Checked)
            {
                ReportBookEx.ReportLayoutMode = ReportLayoutMode.FromBook;
            }
            else if (this.radioReportLayoutFromReport.Checked)
            {
                ReportBookEx.ReportLayoutMode = ReportLayoutMode.FromReport;
            }
            else
            {
                // Reached when neither radio button is checked, for example after loading a book
                // whose mode was Unknown.
                ReportBookEx.ReportLayoutMode = ReportLayoutMode.Unknown;
            }


            // setting
            ReportBookEx.CanUseForPrinting = checkUseForPrinting.Checked;
            ReportBookEx.CanUseForScheduling = checkUseForScheduling.Checked;
            ReportBookEx.CanUseForBursting = checkUseForBursting.Checked;

            // The mask is rebuilt from None so that a cleared checkbox removes its flag. Selection
            // and parameters checked with layout cleared gives Reports|Parameters.
            ReportBookEx.ViewerEditMode = BookEditMode.None;
            if (checkCanEditReportSelection.Checked)
                ReportBookEx.ViewerEditMode |= BookEditMode.Reports;
            if (checkCanEditReportParameters.Checked)
                ReportBookEx.ViewerEditMode |= BookEditMode.Parameters;
            // Reads the mode through ReportBook after it was written through ReportBookEx above;
            // both name the same object, so the layout flag survives only if FromBook was just
            // saved.
            if (checkCanEditReportLayout.Checked && this.ReportBook.ReportLayoutMode == ReportLayoutMode.FromBook)
                ReportBookEx.ViewerEditMode |= BookEditMode.Layout;

            return true;
        }

        /// <summary>
        /// When the page's read-only state changes, this repeats LoadContent's forced description
        /// update. It then reloads both name and description into the editor.
        /// </summary>
        protected override void OnReadOnlyChanged()
        {
            if (ReportBookEx.CheckStatus == CheckStatus.CheckedOutByMe
                && ReportBookEx.LocalizedDescription == null)
            {
                // refresh the name editors
                // forced update and 'Description' always to 'LocalizedDescription'
                ReportBookEx.Description = ReportBookEx.Description;
                nameEditor.Initialize(ReportBookEx.Name, ReportBookEx.LocalizedDescription);
            }
        }

        protected override void ClearContent()
        {
            base.ClearContent();

            nameEditor.Clear();
        }

        /// <summary>
        /// Name edits go to the base OnValueFieldChanged. The scheduling checkbox and the layout
        /// radio buttons go to the local handlers that enforce the checkbox dependencies.
        /// </summary>
        protected override void SinkFieldChangedEvents()
        {
            nameEditor.TextModified += OnValueFieldChanged;
            checkUseForScheduling.CheckedChanged += OnUseForSchedulingCheckedChanged;
            radioReportLayoutFromBook.CheckedChanged += OnReportLayoutModeChanged;
            radioReportLayoutFromReport.CheckedChanged += OnReportLayoutModeChanged;

            base.SinkFieldChangedEvents();
        }
        #endregion

        #region event handlers

        /// <summary>
        /// Keeps bursting dependent on scheduling. Unchecking scheduling also clears bursting, so
        /// SaveContent cannot store bursting without scheduling.
        /// </summary>
        private void OnUseForSchedulingCheckedChanged(object sender, EventArgs e)
        {
            if (checkUseForScheduling.Checked)
            {
                checkUseForBursting.Enabled = true;
            }
            else
            {
                checkUseForBursting.Enabled = false;
                checkUseForBursting.Checked = false;
            }
        }

        /// <summary>
        /// Handles changes made to the book elsewhere. Name or Description rebinds the editor's
        /// context and reloads both texts; UniqueName refreshes the text box; any other property
        /// name is ignored.
        /// </summary>
        protected override void PropertyChangedExternal(string property, object value)
        {
            if (property == "Name" || property == "Description")
            {
                nameEditor.CommonSubSystem = Connection.CommonSubSystem;
                nameEditor.ApplicationContext = Connection.Parent;
                nameEditor.Initialize(ReportBookEx.Name, ReportBookEx.LocalizedDescription);
            }
            else if (property == "UniqueName")
            {
                txtUniqueName.Text = ReportBookEx.UniqueName;
            }
        }

        /// <summary>
        /// Both radio buttons share this handler, so one switch raises it twice. The result depends
        /// only on whether FromBook is checked at that moment, and leaving FromBook clears and
        /// disables layout editing.
        /// </summary>
        private void OnReportLayoutModeChanged(object sender, EventArgs e)
        {
            if (radioReportLayoutFromBook.Checked)
                checkCanEditReportLayout.Enabled = true;
            else
            {
                checkCanEditReportLayout.Checked = false;
                checkCanEditReportLayout.Enabled = false;
            }
        }
        #endregion

        #region private properties

        /// <summary>
        /// The as cast yields null when ReportBook is not an IBook. Every use dereferences it
        /// directly, so the page requires an IBook.
        /// </summary>
        private IBook ReportBookEx
        {
            get { return ReportBook as IBook; }
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbReportBook;
        private System.Windows.Forms.Label labelUniqueName;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkUseForBursting;
        private System.Windows.Forms.CheckBox checkUseForScheduling;
        private System.Windows.Forms.CheckBox checkUseForPrinting;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox checkCanEditReportSelection;
        private System.Windows.Forms.CheckBox checkCanEditReportParameters;
        private System.Windows.Forms.CheckBox checkCanEditReportLayout;
        private System.Windows.Forms.TextBox txtUniqueName;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RadioButton radioReportLayoutFromReport;
        private System.Windows.Forms.RadioButton radioReportLayoutFromBook;
        private EltaNor.Controls.TextsEditor nameEditor;

        /// <summary>
        /// Disposes the components container only on an explicit dispose and only if it exists,
        /// then lets the base class release the rest.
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
        /// Creates the group boxes and their child controls with layout suspended. Positions and
        /// texts are applied from the class's resources through ApplyResources, and layout is
        /// resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportBookProperties));
            this.gbReportBook = new System.Windows.Forms.GroupBox();
            this.nameEditor = new EltaNor.Controls.TextsEditor();
            this.txtUniqueName = new System.Windows.Forms.TextBox();
            this.labelUniqueName = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkUseForBursting = new System.Windows.Forms.CheckBox();
            this.checkUseForScheduling = new System.Windows.Forms.CheckBox();
            this.checkUseForPrinting = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkCanEditReportLayout = new System.Windows.Forms.CheckBox();
            this.checkCanEditReportParameters = new System.Windows.Forms.CheckBox();
            this.checkCanEditReportSelection = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.radioReportLayoutFromReport = new System.Windows.Forms.RadioButton();
            this.radioReportLayoutFromBook = new System.Windows.Forms.RadioButton();
            this.gbReportBook.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbReportBook
            // 
            this.gbReportBook.Controls.Add(this.nameEditor);
            this.gbReportBook.Controls.Add(this.txtUniqueName);
            this.gbReportBook.Controls.Add(this.labelUniqueName);
            resources.ApplyResources(this.gbReportBook, "gbReportBook");
            this.gbReportBook.Name = "gbReportBook";
            this.gbReportBook.TabStop = false;
            // 
            // nameEditor
            // 
            this.nameEditor.ApplicationContext = null;
            this.nameEditor.BackColor = System.Drawing.SystemColors.Control;
            this.nameEditor.CommonSubSystem = null;
            this.nameEditor.FullModeOnly = false;
            resources.ApplyResources(this.nameEditor, "nameEditor");
            this.nameEditor.Name = "nameEditor";
            // 
            // txtUniqueName
            // 
            resources.ApplyResources(this.txtUniqueName, "txtUniqueName");
            this.txtUniqueName.Name = "txtUniqueName";
            // 
            // labelUniqueName
            // 
            resources.ApplyResources(this.labelUniqueName, "labelUniqueName");
            this.labelUniqueName.Name = "labelUniqueName";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkUseForBursting);
            this.groupBox2.Controls.Add(this.checkUseForScheduling);
            this.groupBox2.Controls.Add(this.checkUseForPrinting);
            this.groupBox2.Controls.Add(this.label4);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // checkUseForBursting
            // 
            resources.ApplyResources(this.checkUseForBursting, "checkUseForBursting");
            this.checkUseForBursting.Name = "checkUseForBursting";
            this.checkUseForBursting.UseVisualStyleBackColor = true;
            // 
            // checkUseForScheduling
            // 
            resources.ApplyResources(this.checkUseForScheduling, "checkUseForScheduling");
            this.checkUseForScheduling.Name = "checkUseForScheduling";
            this.checkUseForScheduling.UseVisualStyleBackColor = true;
            // 
            // checkUseForPrinting
            // 
            resources.ApplyResources(this.checkUseForPrinting, "checkUseForPrinting");
            this.checkUseForPrinting.Name = "checkUseForPrinting";
            this.checkUseForPrinting.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.checkCanEditReportLayout);
            this.groupBox3.Controls.Add(this.checkCanEditReportParameters);
            this.groupBox3.Controls.Add(this.checkCanEditReportSelection);
            this.groupBox3.Controls.Add(this.label5);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // checkCanEditReportLayout
            // 
            resources.ApplyResources(this.checkCanEditReportLayout, "checkCanEditReportLayout");
            this.checkCanEditReportLayout.Name = "checkCanEditReportLayout";
            this.checkCanEditReportLayout.UseVisualStyleBackColor = true;
            // 
            // checkCanEditReportParameters
            // 
            resources.ApplyResources(this.checkCanEditReportParameters, "checkCanEditReportParameters");
            this.checkCanEditReportParameters.Name = "checkCanEditReportParameters";
            this.checkCanEditReportParameters.UseVisualStyleBackColor = true;
            // 
            // checkCanEditReportSelection
            // 
            resources.ApplyResources(this.checkCanEditReportSelection, "checkCanEditReportSelection");
            this.checkCanEditReportSelection.Name = "checkCanEditReportSelection";
            this.checkCanEditReportSelection.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.radioReportLayoutFromReport);
            this.groupBox4.Controls.Add(this.radioReportLayoutFromBook);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // radioReportLayoutFromReport
            // 
            resources.ApplyResources(this.radioReportLayoutFromReport, "radioReportLayoutFromReport");
            this.radioReportLayoutFromReport.Name = "radioReportLayoutFromReport";
            this.radioReportLayoutFromReport.TabStop = true;
            this.radioReportLayoutFromReport.UseVisualStyleBackColor = true;
            // 
            // radioReportLayoutFromBook
            // 
            resources.ApplyResources(this.radioReportLayoutFromBook, "radioReportLayoutFromBook");
            this.radioReportLayoutFromBook.Name = "radioReportLayoutFromBook";
            this.radioReportLayoutFromBook.TabStop = true;
            this.radioReportLayoutFromBook.UseVisualStyleBackColor = true;
            // 
            // ReportBookProperties
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.gbReportBook);
            this.Name = "ReportBookProperties";
            this.gbReportBook.ResumeLayout(false);
            this.gbReportBook.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

    }
}
