namespace EvroLix.SpreadsheetDialogs.ChartForms
{
    partial class FillGradientsForm
    {
        #region IDisposable implementation

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FillGradientsForm));
            EvroLix.Forms.Colors.ColorTableEmpty colorTableEmpty1 = new EvroLix.Forms.Colors.ColorTableEmpty();
            this.pnlLayers = new System.Windows.Forms.Panel();
            this.layersEditor = new LayersEditor();
            this.pnlPreview = new System.Windows.Forms.Panel();
            this.layersPreview = new PreviewControl();
            this.pnlType = new System.Windows.Forms.Panel();
            this.fillTypeControl = new FillTypeControl();
            this.pnlFillSettings = new System.Windows.Forms.Panel();
            this.fillSettingsControl = new FillSettings();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.pnlLayers.SuspendLayout();
            this.pnlPreview.SuspendLayout();
            this.pnlType.SuspendLayout();
            this.pnlFillSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlLayers
            // 
            resources.ApplyResources(this.pnlLayers, "pnlLayers");
            this.pnlLayers.Controls.Add(this.layersEditor);
            this.pnlLayers.Name = "pnlLayers";
            // 
            // layersEditor
            // 
            resources.ApplyResources(this.layersEditor, "layersEditor");
            this.layersEditor.Factory = null;
            this.layersEditor.Interiors = null;
            this.layersEditor.Name = "layersEditor";
            // 
            // pnlPreview
            // 
            resources.ApplyResources(this.pnlPreview, "pnlPreview");
            this.pnlPreview.Controls.Add(this.layersPreview);
            this.pnlPreview.Name = "pnlPreview";
            // 
            // layersPreview
            // 
            resources.ApplyResources(this.layersPreview, "layersPreview");
            this.layersPreview.Name = "layersPreview";
            this.layersPreview.WhiteBackground = false;
            // 
            // pnlType
            // 
            resources.ApplyResources(this.pnlType, "pnlType");
            this.pnlType.Controls.Add(this.fillTypeControl);
            this.pnlType.Name = "pnlType";
            // 
            // fillTypeControl
            // 
            resources.ApplyResources(this.fillTypeControl, "fillTypeControl");
            this.fillTypeControl.Name = "fillTypeControl";
            this.fillTypeControl.Type = EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition.InteriorDefinitionType.Automatic;
            // 
            // pnlFillSettings
            // 
            resources.ApplyResources(this.pnlFillSettings, "pnlFillSettings");
            this.pnlFillSettings.Controls.Add(this.fillSettingsControl);
            this.pnlFillSettings.Name = "pnlFillSettings";
            // 
            // fillSettingsControl
            // 
            this.fillSettingsControl.ColorTable = colorTableEmpty1;
            resources.ApplyResources(this.fillSettingsControl, "fillSettingsControl");
            this.fillSettingsControl.Name = "fillSettingsControl";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // FillGradientsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.pnlFillSettings);
            this.Controls.Add(this.pnlType);
            this.Controls.Add(this.pnlPreview);
            this.Controls.Add(this.pnlLayers);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FillGradientsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.pnlLayers.ResumeLayout(false);
            this.pnlPreview.ResumeLayout(false);
            this.pnlType.ResumeLayout(false);
            this.pnlFillSettings.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlLayers;
        private System.Windows.Forms.Panel pnlPreview;
        private System.Windows.Forms.Panel pnlType;
        private System.Windows.Forms.Panel pnlFillSettings;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private FillTypeControl fillTypeControl;
        private FillSettings fillSettingsControl;
        private PreviewControl layersPreview;
        private LayersEditor layersEditor;
        private System.Windows.Forms.Button btnHelp;
    }
}
