/*
 * Shows the options of a SQL connection string as check boxes and numeric spinners, filled from a
 * builder built on the given string. Read-only properties report the current choices back from the
 * controls. The pool-size spinners and labels are enabled only while pooling is checked.
 * EnablePooling keeps them in step, both during loading and when the user toggles the box.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using AlnoLix.Tools;
using System.Resources;
using QuateTo.Tools;
using QuateTo.Controls;


namespace AlnoLix.ServerLibrary
{
	public partial class uscSQLOptionsPage : UserControl
	{
		#region constructor
		public uscSQLOptionsPage()
		{
			InitializeComponent();
			Localize();
			InitiliazeControls();
			LoadSqlConnectionStringValues(null);
		}
		public uscSQLOptionsPage(string sConnectionString)
		{
			InitializeComponent();
			Localize();
			InitiliazeControls();
			LoadSqlConnectionStringValues(sConnectionString);
		}
		#endregion

		#region public properties
		public int ConnLifeTime
		{
			// Parses the displayed Text rather than Value, and int.Parse throws if that text is
			// not a whole number.
			get { return int.Parse(numLifetime.Text); }
		}
		public int ConnTimeout
		{
			get { return int.Parse(numConnTimeout.Text); }
		}
		public bool ConnReset
		{
			get { return cbxConnectionReset.Checked; }
		}
		public bool PersistSecInfo
		{
			get { return cbxPersistSecInfo.Checked; }
		}
		public bool Enlist
		{
			get { return cbxEnlist.Checked; }
		}
		public bool Encrypt
		{
			get { return cbxEncrypt.Checked; }
		}
		public bool Pooling
		{
			get { return cbxPooling.Checked; }
		}
		public int MinPoolSize
		{
			get { return int.Parse(numMinPoolSize.Text); }
		}
		public int MaxPoolSize
		{
			get { return int.Parse(numMaxPoolSize.Text); }
		}
		#endregion

		#region private methods
		#region initializations
		private void Localize()
		{
		}
		private void InitiliazeControls()
		{
			this.Dock = DockStyle.Fill;
			// These start disabled to match the unchecked pooling box set by the designer, until a
			// load or a toggle calls EnablePooling.
			numMaxPoolSize.Enabled = false;
			numMinPoolSize.Enabled = false;
			// The minimum spinner gets the same upper limit as the maximum one (9999), but it is
			// not tied to the maximum's current value.
			numMinPoolSize.Maximum = numMaxPoolSize.Maximum;
		}
		#endregion
		public void LoadSqlConnectionStringValues(string connString)
		{
			var SqlConnStrBuilder = new DWCoreSqlConnectionStringBuilder(connString);
			if (SqlConnStrBuilder != null)
			{
				// NumericUpDown throws ArgumentOutOfRangeException on values outside its range,
				// such as a timeout of 10000 against the 9999 maximum.
				numConnTimeout.Value = Convert.ToDecimal(SqlConnStrBuilder.ConnectTimeout);
				numLifetime.Value = Convert.ToDecimal(SqlConnStrBuilder.ConnectionLifetime);
				cbxConnectionReset.Checked = SqlConnStrBuilder.ConnectionReset;
				cbxPersistSecInfo.Checked = SqlConnStrBuilder.PersistSecurityInfo;
				cbxEnlist.Checked = SqlConnStrBuilder.Enlist;
				cbxEncrypt.Checked = SqlConnStrBuilder.Encrypt;
				// CheckedChanged fires only when the value changes. If the box already matches
				// Pooling, no event would update the pool-size controls, so they are set first.
				EnablePooling(SqlConnStrBuilder.Pooling);
				cbxPooling.Checked = SqlConnStrBuilder.Pooling;
				numMaxPoolSize.Value= Convert.ToDecimal(SqlConnStrBuilder.MaxPoolSize);
				numMinPoolSize.Value=Convert.ToDecimal(SqlConnStrBuilder.MinPoolSize);
			}
		}
		private void EnablePooling(bool bEnable)
		{
			lblMaxPoolSize.Enabled = bEnable;
			lblMinPoolSize.Enabled = bEnable;
			numMaxPoolSize.Enabled = bEnable;
			numMinPoolSize.Enabled = bEnable;
		}
		#endregion

		#region events
		private void cbxPooling_CheckedChanged(object sender, EventArgs e)
		{
			// Re-enables or disables the pool-size controls whenever the user changes the pooling
			// box.
			EnablePooling(cbxPooling.Checked);
		}
		#endregion
	}
}
