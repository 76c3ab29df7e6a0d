/*
 * Parameter filter conditions with explicit values from 0 to 20. IsFalse takes 20, after Includes
 * at 19, so no two names share a value.
 */
namespace Torvodex.Olap.ObjectModel
{
	public enum ParameterCondition
	{
		Unknown				= 0,
		Equal				= 1,
		NotEqual			= 2,
		IsNull				= 3,
		IsNotNull			= 4,
		IsTrue				= 5,
		GreaterThan			= 6,
		GreaterThanOrEqual	= 7,
		LessThan			= 8,
		LessThanOrEqual		= 9,
		/// <summary>
		/// Between and NotBetween each come in an inclusive and a non-inclusive form, numbered 10
		/// to 13.
		/// </summary>
		Between				= 10,
		BetweenNonInclusive	= 11,
		NotBetween			= 12,
		NotBetweenNonInclusive = 13,
		InList				= 14,
		NotInList			= 15,
		Like				= 16,
		StartsWith			= 17,
		EndsWith			= 18,
		Includes			= 19,
		// The names the list designers (154) use.
		IsFalse = 20,
	}
}
