/*
 * Lists the five error kinds, each of which ExceptionRangeError maps to a column index and a
 * message.
 */
namespace EltaNor.ObjectProperties
{
	public enum ExceptionRangeErrorType
	{
		lBoundPercent,
		uBoundPercent,
		lBoundHigher,
		uBoundLower,
		colorType,
	}
}
