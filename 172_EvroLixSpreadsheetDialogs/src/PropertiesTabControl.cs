using System.Windows.Forms;

namespace EvroLix.SpreadsheetDialogs
{
	/// <summary>
	/// The Properties page of an object's properties dialog: the object's ActiveX properties in a property grid,
	/// edited in place.
	/// </summary>
	public class PropertiesTabControl : UserControl
	{
		private readonly PropertyGrid propertyGrid = new PropertyGrid();

		public PropertiesTabControl(ActiveXObjectProperties properties)
		{
			propertyGrid.Dock = DockStyle.Fill;
			propertyGrid.ToolbarVisible = false;
			propertyGrid.SelectedObject = properties;
			Controls.Add(propertyGrid);
		}
	}
}
