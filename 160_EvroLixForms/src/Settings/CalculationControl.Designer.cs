namespace EvroLix.Forms.Settings
{
    partial class CalculationControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalculationControl));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.bClientCacheRemove = new System.Windows.Forms.Button();
            this.cbClientCachePeriod = new System.Windows.Forms.ComboBox();
            this.udClientCacheCount = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.cbClientCacheEnabled = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbCalcManually = new System.Windows.Forms.RadioButton();
            this.rbAutoCalculate = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.udServerCacheSize = new System.Windows.Forms.NumericUpDown();
            this.txServerCacheSize = new System.Windows.Forms.Label();
            this.cbServerCacheEnabled = new System.Windows.Forms.CheckBox();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udClientCacheCount)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udServerCacheSize)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.bClientCacheRemove);
            this.groupBox2.Controls.Add(this.cbClientCachePeriod);
            this.groupBox2.Controls.Add(this.udClientCacheCount);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.cbClientCacheEnabled);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // bClientCacheRemove
            // 
            resources.ApplyResources(this.bClientCacheRemove, "bClientCacheRemove");
            this.bClientCacheRemove.Name = "bClientCacheRemove";
            this.bClientCacheRemove.UseVisualStyleBackColor = true;
            this.bClientCacheRemove.Click += new System.EventHandler(this.OnClientCacheRemoveClick);
            // 
            // cbClientCachePeriod
            // 
            this.cbClientCachePeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbClientCachePeriod.FormattingEnabled = true;
            resources.ApplyResources(this.cbClientCachePeriod, "cbClientCachePeriod");
            this.cbClientCachePeriod.Name = "cbClientCachePeriod";
            // 
            // udClientCacheCount
            // 
            resources.ApplyResources(this.udClientCacheCount, "udClientCacheCount");
            this.udClientCacheCount.Maximum = new decimal(new int[] {
            512,
            0,
            0,
            0});
            this.udClientCacheCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udClientCacheCount.Name = "udClientCacheCount";
            this.udClientCacheCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbClientCacheEnabled
            // 
            resources.ApplyResources(this.cbClientCacheEnabled, "cbClientCacheEnabled");
            this.cbClientCacheEnabled.Name = "cbClientCacheEnabled";
            this.cbClientCacheEnabled.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.rbCalcManually);
            this.groupBox1.Controls.Add(this.rbAutoCalculate);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // rbCalcManually
            // 
            resources.ApplyResources(this.rbCalcManually, "rbCalcManually");
            this.rbCalcManually.Name = "rbCalcManually";
            this.rbCalcManually.TabStop = true;
            this.rbCalcManually.UseVisualStyleBackColor = true;
            // 
            // rbAutoCalculate
            // 
            resources.ApplyResources(this.rbAutoCalculate, "rbAutoCalculate");
            this.rbAutoCalculate.Name = "rbAutoCalculate";
            this.rbAutoCalculate.TabStop = true;
            this.rbAutoCalculate.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.udServerCacheSize);
            this.groupBox3.Controls.Add(this.txServerCacheSize);
            this.groupBox3.Controls.Add(this.cbServerCacheEnabled);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // udServerCacheSize
            // 
            resources.ApplyResources(this.udServerCacheSize, "udServerCacheSize");
            this.udServerCacheSize.Maximum = new decimal(new int[] {
            512,
            0,
            0,
            0});
            this.udServerCacheSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udServerCacheSize.Name = "udServerCacheSize";
            this.udServerCacheSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // txServerCacheSize
            // 
            resources.ApplyResources(this.txServerCacheSize, "txServerCacheSize");
            this.txServerCacheSize.Name = "txServerCacheSize";
            // 
            // cbServerCacheEnabled
            // 
            resources.ApplyResources(this.cbServerCacheEnabled, "cbServerCacheEnabled");
            this.cbServerCacheEnabled.Name = "cbServerCacheEnabled";
            this.cbServerCacheEnabled.UseVisualStyleBackColor = true;
            this.cbServerCacheEnabled.CheckedChanged += new System.EventHandler(this.OnServerCacheEnabledCheckedChanged);
            // 
            // CalculationControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "CalculationControl";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udClientCacheCount)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udServerCacheSize)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbCalcManually;
        private System.Windows.Forms.RadioButton rbAutoCalculate;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox cbClientCacheEnabled;
        private System.Windows.Forms.Button bClientCacheRemove;
        private System.Windows.Forms.ComboBox cbClientCachePeriod;
        private System.Windows.Forms.NumericUpDown udClientCacheCount;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox cbServerCacheEnabled;
        private System.Windows.Forms.NumericUpDown udServerCacheSize;
        private System.Windows.Forms.Label txServerCacheSize;
    }
}
