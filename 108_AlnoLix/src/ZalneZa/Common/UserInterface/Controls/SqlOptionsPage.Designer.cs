namespace ZalneZa.Common.UserInterface.Controls
{
    partial class SqlOptionsPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlOptionsPage));
            this._checkBoxEncrypt = new System.Windows.Forms.CheckBox();
            this._checkBoxConnectionReset = new System.Windows.Forms.CheckBox();
            this._checkBoxEnlist = new System.Windows.Forms.CheckBox();
            this._labelMinPoolSize = new System.Windows.Forms.Label();
            this._labelMaxPoolSize = new System.Windows.Forms.Label();
            this._checkBoxPersistSecInfo = new System.Windows.Forms.CheckBox();
            this._numericConnTimeout = new System.Windows.Forms.NumericUpDown();
            this._labelConnTimeout = new System.Windows.Forms.Label();
            this._numericMaxPoolSize = new System.Windows.Forms.NumericUpDown();
            this._numericMinPoolSize = new System.Windows.Forms.NumericUpDown();
            this._checkBoxPooling = new System.Windows.Forms.CheckBox();
            this._numericLifetime = new System.Windows.Forms.NumericUpDown();
            this._labelLifetime = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._numericConnTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericMaxPoolSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericMinPoolSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericLifetime)).BeginInit();
            this.SuspendLayout();
            // 
            // _checkBoxEncrypt
            // 
            resources.ApplyResources(this._checkBoxEncrypt, "_checkBoxEncrypt");
            this._checkBoxEncrypt.Name = "_checkBoxEncrypt";
            this._checkBoxEncrypt.UseVisualStyleBackColor = true;
            // 
            // _checkBoxConnectionReset
            // 
            resources.ApplyResources(this._checkBoxConnectionReset, "_checkBoxConnectionReset");
            this._checkBoxConnectionReset.Checked = true;
            this._checkBoxConnectionReset.CheckState = System.Windows.Forms.CheckState.Checked;
            this._checkBoxConnectionReset.Name = "_checkBoxConnectionReset";
            this._checkBoxConnectionReset.UseVisualStyleBackColor = true;
            // 
            // _checkBoxEnlist
            // 
            resources.ApplyResources(this._checkBoxEnlist, "_checkBoxEnlist");
            this._checkBoxEnlist.Name = "_checkBoxEnlist";
            this._checkBoxEnlist.UseVisualStyleBackColor = true;
            // 
            // _labelMinPoolSize
            // 
            resources.ApplyResources(this._labelMinPoolSize, "_labelMinPoolSize");
            this._labelMinPoolSize.Name = "_labelMinPoolSize";
            // 
            // _labelMaxPoolSize
            // 
            resources.ApplyResources(this._labelMaxPoolSize, "_labelMaxPoolSize");
            this._labelMaxPoolSize.Name = "_labelMaxPoolSize";
            // 
            // _checkBoxPersistSecInfo
            // 
            resources.ApplyResources(this._checkBoxPersistSecInfo, "_checkBoxPersistSecInfo");
            this._checkBoxPersistSecInfo.Checked = true;
            this._checkBoxPersistSecInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this._checkBoxPersistSecInfo.Name = "_checkBoxPersistSecInfo";
            this._checkBoxPersistSecInfo.UseVisualStyleBackColor = true;
            // 
            // _numericConnTimeout
            // 
            resources.ApplyResources(this._numericConnTimeout, "_numericConnTimeout");
            this._numericConnTimeout.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this._numericConnTimeout.Name = "_numericConnTimeout";
            this._numericConnTimeout.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // _labelConnTimeout
            // 
            resources.ApplyResources(this._labelConnTimeout, "_labelConnTimeout");
            this._labelConnTimeout.Name = "_labelConnTimeout";
            // 
            // _numericMaxPoolSize
            // 
            resources.ApplyResources(this._numericMaxPoolSize, "_numericMaxPoolSize");
            this._numericMaxPoolSize.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this._numericMaxPoolSize.Name = "_numericMaxPoolSize";
            this._numericMaxPoolSize.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // _numericMinPoolSize
            // 
            resources.ApplyResources(this._numericMinPoolSize, "_numericMinPoolSize");
            this._numericMinPoolSize.Name = "_numericMinPoolSize";
            this._numericMinPoolSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // _checkBoxPooling
            // 
            resources.ApplyResources(this._checkBoxPooling, "_checkBoxPooling");
            this._checkBoxPooling.Name = "_checkBoxPooling";
            this._checkBoxPooling.UseVisualStyleBackColor = true;
            this._checkBoxPooling.CheckedChanged += new System.EventHandler(this.PoolingCheckedChanged);
            // 
            // _numericLifetime
            // 
            resources.ApplyResources(this._numericLifetime, "_numericLifetime");
            this._numericLifetime.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this._numericLifetime.Name = "_numericLifetime";
            // 
            // _labelLifetime
            // 
            resources.ApplyResources(this._labelLifetime, "_labelLifetime");
            this._labelLifetime.Name = "_labelLifetime";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._checkBoxEncrypt);
            this.Controls.Add(this._checkBoxConnectionReset);
            this.Controls.Add(this._checkBoxEnlist);
            this.Controls.Add(this._labelMinPoolSize);
            this.Controls.Add(this._labelMaxPoolSize);
            this.Controls.Add(this._checkBoxPersistSecInfo);
            this.Controls.Add(this._numericConnTimeout);
            this.Controls.Add(this._labelConnTimeout);
            this.Controls.Add(this._numericMaxPoolSize);
            this.Controls.Add(this._numericMinPoolSize);
            this.Controls.Add(this._checkBoxPooling);
            this.Controls.Add(this._numericLifetime);
            this.Controls.Add(this._labelLifetime);
            this.MaximumSize = new System.Drawing.Size(768, 614);
            this.MinimumSize = new System.Drawing.Size(265, 222);
            this.Name = "uscSQLConnectionOptionsPage";
            ((System.ComponentModel.ISupportInitialize)(this._numericConnTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericMaxPoolSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericMinPoolSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericLifetime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox _checkBoxEncrypt;
        private System.Windows.Forms.CheckBox _checkBoxConnectionReset;
        private System.Windows.Forms.CheckBox _checkBoxEnlist;
        private System.Windows.Forms.Label _labelMinPoolSize;
        private System.Windows.Forms.Label _labelMaxPoolSize;
        private System.Windows.Forms.CheckBox _checkBoxPersistSecInfo;
        private System.Windows.Forms.NumericUpDown _numericConnTimeout;
        private System.Windows.Forms.Label _labelConnTimeout;
        private System.Windows.Forms.NumericUpDown _numericMaxPoolSize;
        private System.Windows.Forms.NumericUpDown _numericMinPoolSize;
        private System.Windows.Forms.CheckBox _checkBoxPooling;
        private System.Windows.Forms.NumericUpDown _numericLifetime;
        private System.Windows.Forms.Label _labelLifetime;
    }
}
