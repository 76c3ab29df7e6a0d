/*
 * Values are powers of two, so buttons combine bitwise: Left|Right is 3.
 */
namespace EvroLix.InteropSpreadsheet
{
	public enum MouseButton
	{
		mbLeft = 1,
		mbRight = 2,
		mbMiddle = 4
	}
}
