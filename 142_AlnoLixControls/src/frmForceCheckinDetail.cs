using System;
using System.Data;
using System.Windows.Forms;

namespace AlnoLix.Controls
{
	/// <summary>
	/// The properties of a checked-out object side by side: one column for its private (checked-out)
	/// version and one for its public version, each headed by the name the version was read under.
	/// A version whose row is null leaves its column empty.
	/// </summary>
	internal class frmForceCheckinDetail : Form
	{
		private ListView lvwProperties = new ListView();
		private Button btnClose = new Button();

		public frmForceCheckinDetail(ctlForceCheckin.ObjectData data, DataRow privateRow, string privateName, DataRow publicRow, string publicName, System.Drawing.Icon dialogIcon)
		{
			this.Text = data.ObjectName;
			if (dialogIcon != null)
			{
				this.Icon = dialogIcon;
			}
			else
			{
				this.ShowIcon = false;
			}
			lvwProperties.View = View.Details;
			lvwProperties.FullRowSelect = true;
			lvwProperties.Dock = DockStyle.Fill;
			lvwProperties.Columns.Add(String.Empty, 160);
			lvwProperties.Columns.Add(privateName ?? String.Empty, 200);
			lvwProperties.Columns.Add(publicName ?? String.Empty, 200);
			DataTable table = privateRow != null ? privateRow.Table : (publicRow != null ? publicRow.Table : null);
			if (table != null)
			{
				foreach (DataColumn column in table.Columns)
				{
					lvwProperties.Items.Add(new ListViewItem(new string[] {
						column.ColumnName,
						privateRow != null ? Convert.ToString(privateRow[column.ColumnName]) : String.Empty,
						publicRow != null && publicRow.Table.Columns.Contains(column.ColumnName) ? Convert.ToString(publicRow[column.ColumnName]) : String.Empty }));
				}
			}
			btnClose.Text = AlnoLix.Resource.StringResource.Singleton.GetString("Btn_OK");
			btnClose.Dock = DockStyle.Bottom;
			btnClose.DialogResult = DialogResult.OK;
			this.Controls.Add(lvwProperties);
			this.Controls.Add(btnClose);
			this.AcceptButton = btnClose;
			this.CancelButton = btnClose;
			this.ClientSize = new System.Drawing.Size(580, 400);
			this.StartPosition = FormStartPosition.CenterParent;
			this.ShowInTaskbar = false;
		}
	}
}
