/*
 * Integer-backed log identifiers, with one explicitly numbered entry, LogAllExceptions.
 */
namespace EltaNor.ViewExecutor
{
	enum LogId : int
	{
		LogAllExceptions = 500020,
	}
}
