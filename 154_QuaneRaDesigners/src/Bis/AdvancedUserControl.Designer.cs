namespace QuaneRa.Designers.Bis
{
    partial class AdvancedUserControl
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuaneRa.Designers.Bis.AdvancedUserControl));
            this.lvAdvanced = new QuaneRaControls.ListViewTree();
            this.SuspendLayout();
            // 
            // lvAdvanced
            // 
            this.lvAdvanced.Caption = false;
            this.lvAdvanced.ClientAreaColumnSizing = true;
            resources.ApplyResources(this.lvAdvanced, "lvAdvanced");
            this.lvAdvanced.Indent = 0;
            this.lvAdvanced.Name = "lvAdvanced";
            this.lvAdvanced.NodeEdited += new System.EventHandler<QuaneRaControls.ListControlTreeEventArgs>(this.OnNodeEdited);
            this.lvAdvanced.ButtonSubControlClick += new System.EventHandler<QuaneRaControls.ListControlTreeEventArgs>(this.OnButtonSubControlClick);
            this.lvAdvanced.SelectionChanging += new System.EventHandler<QuaneRaControls.ListControlCancelEventArgs>(this.OnSelectionChanging);
            this.lvAdvanced.BranchClosing += new System.EventHandler<QuaneRaControls.ListControlCancelEventArgs>(this.OnBranchClosing);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvAdvanced);
            this.Name = "AdvancedUserControl";
            this.ResumeLayout(false);

        }

        #endregion

        private QuaneRaControls.ListViewTree lvAdvanced;
    }
}
