/*
 * Event log entry severities, numbered from 1, so no member is 0.
 */
namespace AlnoLix.ServerAPI.Log
{
	public enum EEventLogType
	{
		Error = 1,
		Warning = 2,
		Info = 3,
		SuccessAudit = 4,
		FailAudit = 5
	}
}
