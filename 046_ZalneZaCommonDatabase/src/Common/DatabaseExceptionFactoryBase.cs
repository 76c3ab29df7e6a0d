/*
 * Maps provider-specific error codes to numeric event ids, and event ids to log messages, then
 * wraps database errors in DatabaseException objects that carry the id. Init must run before
 * anything else: it fills the message table first and then calls the subclass's InitErrorMapping,
 * which fills the code-to-id table. Throw, IsDeadlockException and IsServerNotRunningException
 * read both tables. They also depend on the subclass's GetErrorCode to pull a comparable code
 * string out of the provider exception.
 */
namespace ZalneZa.Common.Database.Common
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Data.Common;
	using System.Linq;
	using Exceptions;

	public abstract class DatabaseExceptionFactoryBase : IDatabaseExceptionFactory
	{
		private readonly ConcurrentDictionary<string, int> _errorMapping;
		private readonly ConcurrentDictionary<int, string> _logMessages;

		protected DatabaseExceptionFactoryBase()
		{
			_errorMapping = new ConcurrentDictionary<string, int>();
			_logMessages = new ConcurrentDictionary<int, string>();
		}

		protected abstract void InitErrorMapping();
		protected abstract string GetErrorCode(DbException exception);
		protected abstract DatabaseException CreateException(Type type, int eventId, DbException exception, string message);
		protected abstract DatabaseException CreateException(Type type, int eventId, Exception exception, string message);

		public bool IsDeadlockException(DbException exception)
		{
			var errorCode = GetErrorCode(exception);
			// True only when the exception's code is mapped to event 1004, the deadlock message;
			// an unmapped code gives false.
			return _errorMapping.Where(i => i.Value == 1004).Any(i => i.Key == errorCode);
		}

		public bool IsServerNotRunningException(DbException exception)
		{
			var errorCode = GetErrorCode(exception);
			// True only when the code is mapped to event 1002, the server-not-running message.
			return _errorMapping.Where(i => i.Value == 1002).Any(i => i.Key == errorCode);
		}

		public DatabaseException Throw(Type type, DbException exception)
		{
			var eventId = GetEventId(exception);
			// Event 1014 is registered with a null message, so for it the provider exception's own
			// message is used instead.
			return CreateException(type, eventId, exception, _logMessages[eventId] ?? exception.Message);
		}

		public DatabaseException Throw(Type type, Exception exception)
		{
			// Every non-database exception gets event 1012, the generic client-error message.
			return CreateException(type, 1012, exception, _logMessages[1012]);
		}

		internal void Init()
		{
			AddLogMessage(1013, "Unique key constraint error. Item with this key already exists in database.");
			AddLogMessage(1001, "Foreign key constraint error.");
			AddLogMessage(1002, "Cannot connect to the database. Database server is not running.");
			AddLogMessage(1003, "Cannot connect to the database. Wrong authentication, username or password.");
			AddLogMessage(1004, "A deadlock occurs when more processes attempt to access a resource.");
			AddLogMessage(1005, "Cannot open requested database.");
			AddLogMessage(1007, "The permission was denied.");
			AddLogMessage(1008, "Requested stored procedure doesnt exists.");
			AddLogMessage(1009, "Sql command has incorrect syntax.");
			AddLogMessage(1015, "Database already exists.");
			AddLogMessage(1014, null);
			AddLogMessage(1011, "Other database server error during accessing database data.");
			AddLogMessage(1012, "Other client error during accessinging database data.");
			// Runs after the messages are registered, so an AddLogMessage call made inside
			// InitErrorMapping for an id above cannot replace its text.
			InitErrorMapping();
		}

		protected void AddLogMessage(int eventId, string message)
		{
			// TryAdd keeps the first value for a key, so a repeated event id, or a repeated error
			// code in AddErrorMapping, is ignored.
			_logMessages.TryAdd(eventId, message);
		}

		protected void AddErrorMapping(string errorCode, int eventId)
		{
			_errorMapping.TryAdd(errorCode, eventId);
		}

		protected int GetEventId(DbException exception)
		{
			var code = GetErrorCode(exception);
			int eventId;
			if (!_errorMapping.TryGetValue(code, out eventId))
			{
				// Codes the subclass did not map fall back to 1011, the generic server-error id.
				eventId = 1011;
			}
			return eventId;
		}
	}
}
