/*
 * One event log entry: its id, text, type, source, level and culture, plus the user context it
 * inherits.
 */
using System;

namespace AlnoLix.ServerAPI.Log
{
	public interface IDWCoreEventLog : IDWCoreEventLogContext
	{
		long Id { get; }
		string Description { get; }
		EEventLogType Type { get; }
		string Source { get; }
		int Level { get; }
		string Culture { get; }
	}
}
