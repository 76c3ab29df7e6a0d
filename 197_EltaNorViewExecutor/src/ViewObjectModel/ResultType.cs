/*
 * Result shown: the plain value, a percent of row, column or table, or an index of expected
 * values.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
	public enum ResultType
	{
		Result,
		PercentOfRows,
		PercentOfColumns,
		PercentOfTable,
		IndexOfExpectedValues,
	}
}
