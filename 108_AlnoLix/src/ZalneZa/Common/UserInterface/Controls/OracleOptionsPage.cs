/*
 * Edits the pooling, enlistment, security-info and timeout options of an Oracle connection string
 * builder through check boxes and NumericUpDown spinners. Every constructor ends in the builder
 * overload. That overload builds the designer controls, disables the pool-size spinners and copies
 * the builder's values in through LoadData, so the page opens showing the builder it was given.
 * The public properties read and write the controls directly, and Save copies them back into
 * whatever builder the caller passes, which need not be the one that was loaded. The Pooling check
 * box decides whether the pool-size labels and spinners are enabled, both when loading and on
 * every later change.
 */
using ZalneZa.Common.Database;
using ZalneZa.Common.Validation;
using System;

namespace ZalneZa.Common.UserInterface.Controls
{
    public class OracleOptionsPage : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The base call also disposes the child controls in Controls, while the components
        /// container is disposed only when it is non-null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OracleOptionsPage));
            this._checkBoxEnlist = new System.Windows.Forms.CheckBox();
            this._labelMinPoolSize = new System.Windows.Forms.Label();
            this._labelMaxPoolSize = new System.Windows.Forms.Label();
            this._labelDecPoolSize = new System.Windows.Forms.Label();
            this._labelIncrPoolSize = new System.Windows.Forms.Label();
            this._checkBoxPersistSecInfo = new System.Windows.Forms.CheckBox();
            this._numericConnTimeout = new System.Windows.Forms.NumericUpDown();
            this._labelConnTimeout = new System.Windows.Forms.Label();
            this._numericMaxPoolSize = new System.Windows.Forms.NumericUpDown();
            this._numericMinPoolSize = new System.Windows.Forms.NumericUpDown();
            this._numericDecPoolSize = new System.Windows.Forms.NumericUpDown();
            this._numericIncPoolSize = new System.Windows.Forms.NumericUpDown();
            this._checkBoxPooling = new System.Windows.Forms.CheckBox();
            this._numericLifetime = new System.Windows.Forms.NumericUpDown();
            this._labelLifetime = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._numericConnTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericMaxPoolSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericMinPoolSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericDecPoolSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericIncPoolSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericLifetime)).BeginInit();
            this.SuspendLayout();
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
            // _labelDecPoolSize
            // 
            resources.ApplyResources(this._labelDecPoolSize, "_labelDecPoolSize");
            this._labelDecPoolSize.Name = "_labelDecPoolSize";
            // 
            // _labelIncrPoolSize
            // 
            resources.ApplyResources(this._labelIncrPoolSize, "_labelIncrPoolSize");
            this._labelIncrPoolSize.Name = "_labelIncrPoolSize";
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
            // _numericDecPoolSize
            // 
            resources.ApplyResources(this._numericDecPoolSize, "_numericDecPoolSize");
            this._numericDecPoolSize.Name = "_numericDecPoolSize";
            this._numericDecPoolSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // _numericIncPoolSize
            // 
            resources.ApplyResources(this._numericIncPoolSize, "_numericIncPoolSize");
            this._numericIncPoolSize.Name = "_numericIncPoolSize";
            this._numericIncPoolSize.Value = new decimal(new int[] {
            5,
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
            // OracleOptionsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._checkBoxEnlist);
            this.Controls.Add(this._labelMinPoolSize);
            this.Controls.Add(this._labelMaxPoolSize);
            this.Controls.Add(this._labelDecPoolSize);
            this.Controls.Add(this._labelIncrPoolSize);
            this.Controls.Add(this._checkBoxPersistSecInfo);
            this.Controls.Add(this._numericConnTimeout);
            this.Controls.Add(this._labelConnTimeout);
            this.Controls.Add(this._numericMaxPoolSize);
            this.Controls.Add(this._numericMinPoolSize);
            this.Controls.Add(this._numericDecPoolSize);
            this.Controls.Add(this._numericIncPoolSize);
            this.Controls.Add(this._checkBoxPooling);
            this.Controls.Add(this._numericLifetime);
            this.Controls.Add(this._labelLifetime);
            this.MaximumSize = new System.Drawing.Size(768, 614);
            this.MinimumSize = new System.Drawing.Size(347, 217);
            this.Name = "OracleOptionsPage";
            ((System.ComponentModel.ISupportInitialize)(this._numericConnTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericMaxPoolSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericMinPoolSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericDecPoolSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericIncPoolSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericLifetime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();



        }
        #endregion

        /// <summary>
        /// Class constructor.
        /// </summary>
        public OracleOptionsPage()
            : this(null as string)
        {
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        public OracleOptionsPage(string connectionString)
            :this(CommonDatabase.GetOracleConnectionStringBuilder(connectionString))
        {
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="connectionStringBuilder">Connection string builder object.</param>
        public OracleOptionsPage(IOracleConnectionStringBuilder connectionStringBuilder)
        {
            ArgumentValidator.IsNotNull("connectionStringBuilder", connectionStringBuilder, null);

            // This must come before InitiliazeControls and LoadData, because both use the control
            // fields it creates and would otherwise find them null.
            this.InitializeComponent();
            
            // This disables only the four pool spinners and leaves their labels enabled; LoadData
            // then calls EnablePooling, which sets labels and spinners together from the Pooling
            // box.
            this.InitiliazeControls();

            this.LoadData(connectionStringBuilder);
        }


        /// <summary>
        /// Gets/Sets the Enlist flag.
        /// </summary>
        public bool Enlist
        {
            get
            {
                return this._checkBoxEnlist.Checked;
            }
            set
            {
                this._checkBoxEnlist.Checked = value;
            }
        }

        /// <summary>
        /// Gets/Sets the Min Pool Size value.
        /// </summary>
        public int MinPoolSize
        {
            get
            {
                // Reads the displayed Text rather than Value and parses it with int.Parse, so text
                // that is not a plain integer, such as an empty box, throws FormatException; the
                // other int getters behave the same way.
                return (int.Parse(this._numericMinPoolSize.Text));
            }
            set
            {
                this._numericMinPoolSize.Text = value.ToString();
            }
        }

        /// <summary>
        /// Gets/Sets the Max Pool Size value.
        /// </summary>
        public int MaxPoolSize
        {
            get
            {
                // InitializeComponent caps this spinner at 9999 and starts it at 100 until
                // LoadData overwrites it.
                return (int.Parse(this._numericMaxPoolSize.Text));
            }
            set
            {
                this._numericMaxPoolSize.Text = value.ToString();
            }
        }

        /// <summary>
        /// Gets/Sets the Persist Sec Info flag.
        /// </summary>
        public bool PersistSecInfo
        {
            get
            {
                return this._checkBoxPersistSecInfo.Checked;
            }
            set
            {
                this._checkBoxPersistSecInfo.Checked = value;
            }
        }

        /// <summary>
        /// Gets/Sets the Connection Timeout value.
        /// </summary>
        public int ConnTimeout
        {
            get
            {
                // Capped at 9999 and preset to 15 by InitializeComponent, then replaced by the
                // builder's ConnectTimeout on load.
                return (int.Parse(this._numericConnTimeout.Text));
            }
            set
            {
                this._numericConnTimeout.Text = value.ToString();
            }
        }

        /// <summary>
        /// Gets/Sets the Decremental Pool Size value.
        /// </summary>
        public int DecPoolSize
        {
            get
            {
                // InitializeComponent sets no Maximum for the decrement, increment and minimum
                // spinners, only their starting values.
                return (int.Parse(this._numericDecPoolSize.Text));
            }
            set
            {
                this._numericDecPoolSize.Text = value.ToString();
            }
        }

        /// <summary>
        /// Gets/Sets the Incremental Pool Size value.
        /// </summary>
        public int IncPoolSize
        {
            get
            {
                return (int.Parse(this._numericIncPoolSize.Text));
            }
            set
            {
                this._numericIncPoolSize.Text = value.ToString();
            }
        }

        /// <summary>
        /// Gets/Sets the Pooling flag.
        /// </summary>
        public bool Pooling
        {
            get
            {
                return this._checkBoxPooling.Checked;
            }
            set
            {
                // Assigning a different value raises CheckedChanged, so the pool controls follow
                // at once; assigning the current value raises nothing.
                this._checkBoxPooling.Checked = value;
            }
        }

        /// <summary>
        /// Gets/Sets the Life Time value.
        /// </summary>
        public int LifeTime
        {
            get
            {
                return (int.Parse(this._numericLifetime.Text));
            }
            set
            {
                this._numericLifetime.Text = value.ToString();
            }
        }

        /// <summary>
        /// Set data into controls.
        /// </summary>
        /// <param name="source">Source object.</param>
        public void LoadData(IOracleConnectionStringBuilder source)
        {
            ArgumentValidator.IsNotNull("source", source, null);

            // The check boxes are set directly, so loading raises no handler except the Pooling
            // one when its state changes.
            this._checkBoxPersistSecInfo.Checked = source.PersistSecurityInfo;
            this._checkBoxEnlist.Checked = source.Enlist;

            // NumericUpDown.Value throws ArgumentOutOfRangeException for numbers outside the
            // spinner's Minimum and Maximum, for example a ConnectTimeout of 10000 against the
            // 9999 cap.
            this._numericConnTimeout.Value = System.Convert.ToDecimal(source.ConnectTimeout);
            this._numericLifetime.Value = System.Convert.ToDecimal(source.ConnectionLifetime);

            // The pool controls are set to match the box after Checked is set, as
            // PoolingCheckedChanged does not fire when Checked is unchanged.
            this._checkBoxPooling.Checked = source.Pooling;
            EnablePooling(this._checkBoxPooling.Checked);
            // Pool sizes are loaded even when pooling is off, so the disabled spinners still hold
            // the builder's numbers and Save writes them back unchanged.
            this._numericIncPoolSize.Value = System.Convert.ToDecimal(source.IncrPoolSize);
            this._numericDecPoolSize.Value = System.Convert.ToDecimal(source.DecrPoolSize);
            this._numericMaxPoolSize.Value = System.Convert.ToDecimal(source.MaxPoolSize);
            this._numericMinPoolSize.Value = System.Convert.ToDecimal(source.MinPoolSize);
        }

        /// <summary>
        /// Save data into <see cref="IOracleConnectionStringBuilder"/> object.
        /// </summary>
        /// <param name="target">Connection string builder.</param>
        public void Save(IOracleConnectionStringBuilder target)
        {
            ArgumentValidator.IsNotNull("target", target, null);

            // Assignments run top to bottom, and each int property parses control text. A parse
            // failure therefore stops the copy part way, after Enlist and any earlier fields have
            // already been written to target.
            target.Enlist = this.Enlist;
            // Pool sizes are saved whatever the Pooling state.
            target.MinPoolSize = this.MinPoolSize;
            target.MaxPoolSize = this.MaxPoolSize;
            target.PersistSecurityInfo = this.PersistSecInfo;
            target.ConnectTimeout = this.ConnTimeout;
            target.DecrPoolSize = this.DecPoolSize;
            target.IncrPoolSize = this.IncPoolSize;
            target.Pooling = this.Pooling;
            target.ConnectionLifetime = this.LifeTime;
        }

        /// <summary>
        /// Initializes controls.
        /// </summary>
        private void InitiliazeControls()
        {
            this._numericDecPoolSize.Enabled = false;
            this._numericIncPoolSize.Enabled = false;
            this._numericMaxPoolSize.Enabled = false;
            this._numericMinPoolSize.Enabled = false;
        }

        /// <summary>
        /// Enables/Disables pool parameters.
        /// </summary>
        /// <param name="enable"></param>
        private void EnablePooling(bool enable)
        {
            // The four labels and four spinners are switched as one group, so their enabled state
            // always matches the argument.
            this._labelDecPoolSize.Enabled = enable;
            this._labelIncrPoolSize.Enabled = enable;
            this._labelMaxPoolSize.Enabled = enable;
            this._labelMinPoolSize.Enabled = enable;
            this._numericDecPoolSize.Enabled = enable;
            this._numericIncPoolSize.Enabled = enable;
            this._numericMaxPoolSize.Enabled = enable;
            this._numericMinPoolSize.Enabled = enable;
        }

        #region Event Handlers

        private void PoolingCheckedChanged(object sender, EventArgs e)
        {
            // Wired to CheckedChanged in InitializeComponent, so it runs only when the box
            // actually changes state.
            EnablePooling(this._checkBoxPooling.Checked);
        }

        #endregion

        #region Private Fields
        /// <summary>
        /// Created and laid out in InitializeComponent; the pool-size labels and spinners are the
        /// group that EnablePooling toggles.
        /// </summary>
        private System.Windows.Forms.CheckBox _checkBoxEnlist;
        private System.Windows.Forms.Label _labelMinPoolSize;
        private System.Windows.Forms.Label _labelMaxPoolSize;
        private System.Windows.Forms.Label _labelDecPoolSize;
        private System.Windows.Forms.Label _labelIncrPoolSize;
        private System.Windows.Forms.CheckBox _checkBoxPersistSecInfo;
        private System.Windows.Forms.NumericUpDown _numericConnTimeout;
        private System.Windows.Forms.Label _labelConnTimeout;
        private System.Windows.Forms.NumericUpDown _numericMaxPoolSize;
        private System.Windows.Forms.NumericUpDown _numericMinPoolSize;
        private System.Windows.Forms.NumericUpDown _numericDecPoolSize;
        private System.Windows.Forms.NumericUpDown _numericIncPoolSize;
        private System.Windows.Forms.CheckBox _checkBoxPooling;
        private System.Windows.Forms.NumericUpDown _numericLifetime;
        private System.Windows.Forms.Label _labelLifetime;
        #endregion
    }
}
