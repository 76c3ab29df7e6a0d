/*
 * No ranking, or the top or last N taken over rows, columns, or the whole table.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
	public enum RankingType {
		NoRanking,
		TopNOfRows,
		LastNOfRows,
		TopNOfColumns,
		LastNOfColumns,
		TopNOfTable,
		LastNOfTable,
	};
}
