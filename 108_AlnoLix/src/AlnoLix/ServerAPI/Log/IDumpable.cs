/*
 * Lets an object render its state as a single string.
 */
namespace AlnoLix.ServerAPI.Log
{
	public interface IDumpable
	{
		string DumpAsString();
	}
}
