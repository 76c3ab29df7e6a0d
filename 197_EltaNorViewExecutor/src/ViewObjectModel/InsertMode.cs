/*
 * Where an inserted item goes: before, after, or swapped with the target.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
	public enum InsertMode
	{
		Before,
		After,
		Swap,
	}
}
