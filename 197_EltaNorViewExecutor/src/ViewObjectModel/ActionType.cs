/*
 * Kinds of change carried by view-change events; the array FireEvent overloads default to
 * Modified.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
	public enum ActionType
	{
		Added,
		Modified,
		Removed,
	}
}
