using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
	/// <summary>
	/// An entry of the image position list: its shown name and the position.
	/// </summary>
	public class ImagePositionValue
	{
		public ImagePositionValue(string name, ImagePositionType type)
		{
			Name = name;
			Type = type;
		}

		public string Name { get; private set; }

		public ImagePositionType Type { get; private set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
