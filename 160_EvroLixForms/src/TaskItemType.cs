/*
 * Lists task item kinds with explicit values: hyperlink 0, label 1, button 2.
 */
namespace EvroLix.Forms
{
	public enum TaskItemType
	{
		Hyperlink = 0,
		Label     = 1,
		Button    = 2
	}
}
