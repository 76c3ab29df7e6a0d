/*
 * Names ten comparison operators, numbered 0 to 9, with Unknown last.
 */
namespace AlnoLix.Tree
{
    public enum CompareLogic
    {
		Less = 0,
		LessOrEqual = 1,
		Equal = 2,
		GreaterOrEqual = 3,
		Greater = 4,
		NotEqual = 5,
		Like = 6,
		NotLike = 7,
		SelectIn = 8,
		/// <summary>
		/// Unknown is 9 rather than 0, so default(CompareLogic) is Less, not Unknown.
		/// </summary>
		Unknown = 9,
    }
}
