using System.Drawing;
using System.Windows.Forms;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// The properties of a connected store's registration, read-only in a property grid.
	/// </summary>
	public class frmCosProperties : Form
	{
		public frmCosProperties(RepositoryConnection connection)
		{
			Text = connection.CommonObjectStore.Name;
			PropertyGrid grid = new PropertyGrid();
			grid.Dock = DockStyle.Fill;
			grid.HelpVisible = false;
			grid.ToolbarVisible = false;
			grid.Enabled = true;
			grid.SelectedObject = connection.CommonObjectStore;
			grid.PropertyValueChanged += delegate { grid.Refresh(); };
			Controls.Add(grid);
			ClientSize = new Size(420, 360);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}
	}
}
