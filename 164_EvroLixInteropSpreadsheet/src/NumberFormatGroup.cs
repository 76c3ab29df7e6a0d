/*
 * Values are explicit, from 0 to 10, and no member has the value 1.
 */
namespace EvroLix.InteropSpreadsheet
{
	public enum NumberFormatGroup
	{
		ngStandard = 0,
		ngNumber = 2,
		ngBookKeeping = 3,
		ngDate = 4,
		ngTime = 5,
		ngPercent = 6,
		ngFraction = 7,
		ngScience = 8,
		ngText = 9,
		ngCurrency = 10
	}
}
