/*
 * Two public enums, both numbered from 1: toolbar buttons and option control kinds.
 */
namespace AlnoLix.Admin.SnapIn
{
	public enum CosToolBarButton
	{
		About		= 1,
		Option		= 2,
		Language	= 3
	}

	public enum OptionControlEnum
	{
		CheckBox	= 1,
		TextBox		= 2
	}
}
