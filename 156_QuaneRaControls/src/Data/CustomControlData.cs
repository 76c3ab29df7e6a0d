using System.Windows.Forms;

namespace QuaneRaControls.Data
{
	/// <summary>
	/// Settings of a custom control column: the control shown in the cell and whether it is
	/// shown always or only while the cell is edited.
	/// </summary>
	internal class CustomControlData : ExtraControlData
	{
		public Control CustomControl { get; set; }
		public bool ShowAlways { get; set; }

		public override ExtraControlData Clone(ExtraControlData clone)
		{
			var rc = clone as CustomControlData ?? new CustomControlData();
			rc.CustomControl = CustomControl;
			rc.ShowAlways = ShowAlways;
			return rc;
		}
	}
}
