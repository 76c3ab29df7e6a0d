/*
 * Values are powers of two, so keys combine bitwise: Shift|Ctrl is 3.
 */
namespace EvroLix.InteropSpreadsheet
{
	public enum ModifierKey
	{
		mkShift = 1,
		mkCtrl = 2,
		mkAlt = 4
	}
}
