/*
 * User, session, culture and application type that each event log entry carries.
 */
namespace AlnoLix.ServerAPI.Log
{
	public interface IDWCoreEventLogContext
	{
		string UserName { get;}
		long SessionId { get; }
		string UserCulture { get; }
		string AppType { get; }
	}
}
