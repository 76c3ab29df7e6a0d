/*
 * Enumerates four values, numbered 0 to 3 in declaration order.
 */
namespace EvroLix.InteropSpreadsheet
{
	public enum JPEGQuality
	{
		jpegqDefault,
		jpegqGood,
		jpegqMedium,
		jpegqLow
	}
}
