/*
 * Presents Oracle connection options (enlistment, security-info persistence, timeout, lifetime and
 * pool sizing) and exposes them as read-only properties for the connection-string builder control.
 * The constructors lay out the controls, widen the pool-size ranges and then load values taken
 * from an optional connection string. The pooling check box enables or disables the pool-size
 * inputs through its CheckedChanged handler.
 */
using System;
using System.Windows.Forms;

using AlnoLix.Resource;

namespace AlnoLix.ProviderODP
{
    public partial class uscOracleOptionsPage : UserControl
    {
        #region Properties
        public bool Enlist { get { return cbxEnlist.Checked; } }
        /// <summary>
        /// Each int property parses the control's displayed Text rather than its Value. Int32.Parse
        /// throws FormatException if that text is not a plain integer.
        /// </summary>
        public int MinPoolSize { get { return Int32.Parse(numMinPoolSize.Text); } }
        public int MaxPoolSize { get { return Int32.Parse(numMaxPoolSize.Text); } }

        public bool PersistSecInfo { get { return cbxPersistSecInfo.Checked; } }
        public int ConnTimeout { get { return Int32.Parse(numConnTimeout.Text); } }

        public int DecPoolSize { get { return Int32.Parse(numDecPoolSize.Text); } }
        public int IncPoolSize { get { return Int32.Parse(numIncPoolSize.Text); } }

        public bool Pooling { get { return cbxPooling.Checked; } }
        public int LifeTime { get { return Int32.Parse(numLifetime.Text); } }
        #endregion

        public uscOracleOptionsPage()
        {
            InitializeComponent();
            Localize();
            // InitiliazeControls must run before loading. It raises the min, increment and
            // decrement maxima to 9999. With the NumericUpDown default maximum of 100, a stored
            // MinPoolSize of 150 would throw.
            InitiliazeControls();
            LoadOracleConnectionStringValues(null);
        }

        public uscOracleOptionsPage(string sConnectionString)
        {
            InitializeComponent();
            Localize();
            InitiliazeControls();
            LoadOracleConnectionStringValues(sConnectionString);
        }
        /// <summary>
        /// A null string loads the builder's defaults. Setting Value outside a NumericUpDown's
        /// range throws ArgumentOutOfRangeException. The min, increment and decrement pool size
        /// fields take the max pool size field's Maximum. Timeout, lifetime and max pool
        /// size allow up to 9999.
        /// </summary>
        public void LoadOracleConnectionStringValues(string connectionString)
        {
            var oBuilder = new DWCoreOracleConnectionStringBuilder(connectionString);
            if (oBuilder != null)
            {
                cbxPersistSecInfo.Checked = oBuilder.PersistSecurityInfo;
                numConnTimeout.Value = Convert.ToDecimal(oBuilder.ConnectTimeout);
                numLifetime.Value = Convert.ToDecimal(oBuilder.ConnectionLifetime);

                // The pool inputs are disabled first because assigning Checked raises
                // CheckedChanged only when the value changes. If Pooling is false and the box is
                // already clear, no event fires and the inputs stay disabled. If Pooling is true,
                // the event enables them.
                EnablePooling(false);
                cbxPooling.Checked = oBuilder.Pooling;
                numIncPoolSize.Value = Convert.ToDecimal(oBuilder.IncrPoolSize);
                numDecPoolSize.Value = Convert.ToDecimal(oBuilder.DecrPoolSize);
                numMaxPoolSize.Value = Convert.ToDecimal(oBuilder.MaxPoolSize);
                numMinPoolSize.Value = Convert.ToDecimal(oBuilder.MinPoolSize);
            }
        }

        #region Methods
        private void Localize() { }
        /// <summary>
        /// This leaves the pool inputs disabled, which matches the initial unchecked pooling box.
        /// The labels are left enabled until EnablePooling runs.
        /// </summary>
        private void InitiliazeControls()
        {
            Dock = DockStyle.Fill;
            numMinPoolSize.Maximum = numMaxPoolSize.Maximum;
            numIncPoolSize.Maximum = numMaxPoolSize.Maximum;
            numDecPoolSize.Maximum = numMaxPoolSize.Maximum;
            numDecPoolSize.Enabled = false;
            numIncPoolSize.Enabled = false;
            numMaxPoolSize.Enabled = false;
            numMinPoolSize.Enabled = false;
        }

        /// <summary>
        /// Toggles the pool labels and inputs together. It is called both from loading and from the
        /// check box handler.
        /// </summary>
        private void EnablePooling(bool bEnable)
        {
            lblDecPoolSize.Enabled = bEnable;
            lblIncrPoolSize.Enabled = bEnable;
            lblMaxPoolSize.Enabled = bEnable;
            lblMinPoolSize.Enabled = bEnable;

            numDecPoolSize.Enabled = bEnable;
            numIncPoolSize.Enabled = bEnable;
            numMaxPoolSize.Enabled = bEnable;
            numMinPoolSize.Enabled = bEnable;
        }
        #endregion

        #region Events
        private void cbxPooling_CheckedChanged(object sender, EventArgs e)
        {
            EnablePooling(cbxPooling.Checked);
        }
        #endregion
    }
}
