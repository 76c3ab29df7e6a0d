/*
 * Period has no state, so Clone just returns a new Period.
 */
namespace EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.PropertyInfo
{
	public class Period : PropertyInfo
	{
		public override PropertyInfo Clone()
		{
			return new Period();
		}
	}
}
