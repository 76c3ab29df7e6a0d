using System;
using System.Collections.Generic;

namespace ZalneZa.Log
{
	/// <summary>
	/// The log manager instance type to use must be specified as
	/// a type parameter when using the GetLogGeneric method.
	/// </summary>
	/// <typeparam name="TLog">The type of the LogManager to retrieve.</typeparam>
	public interface ILogManagerGeneric<TLog> where TLog : class, ILogger
	{
		/// <summary>
		/// Gets or sets the current <see cref="ZalneZa.Log.ILogger"/> for this log manager.
		/// </summary>
		TLog Log { get; }
	}

	/// <summary>
	/// The instance of a log manager represents information about the log.
	/// </summary>
	public interface ILogManager
	{
		/// <summary>
		/// Gets or sets the version of the system (Major.Minor.Build.Revision).
		/// </summary>
		string Version { get; set; }

		/// <summary>
		/// Gets or sets the <see cref="ZalneZa.Log.ILogger"/>.
		/// </summary>
		ILogger Log { get; }

		/// <summary>
		/// Returns whether a <see cref="ZalneZa.Log.ILogger"/> is available.
		/// </summary>
		/// <returns>True if an object log object is available.</returns>
		bool IsAvailable { get; }
	}

	/// <summary>
	/// This interface represents the operations on <see cref="ZalneZa.Log.ILogger"/> as well as providing
	/// functionality for entering and leaving functions.
	/// </summary>
	/// <remarks>
	/// The caller context variables are limited to a few basic data types.
	/// Object types are ignored as there are some issues with what object to log,
	/// and we don't have time to solve that right now. As an example, if we had an
	/// owner for a particular service, we could provide functionality for one
	/// to log information about the service to a special instance of a log which
	/// could write to the particular owners log file if applicable.  Also, it would
	/// be good if we could drill in line with the trace listing.
	/// </remarks>
	public interface ILogger
	{
		/// <summary>
		/// Logs a critical exception.
		/// </summary>
		/// <param name="exception">The exception to log.</param>
		void Critical(Exception exception);

		/// <summary>
		/// Logs a critical exception and a message.
		/// </summary>
		/// <param name="exception">The exception to log.</param>
		/// <param name="message">The message to log.</param>
		void Critical(Exception exception, string message);

		/// <summary>
		/// Logs a critical exception and a formatted message.
		/// </summary>
		/// <param name="exception">The exception to log.</param>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		void Critical(Exception exception, string format, params object[] values);

		/// <summary>
		/// Logs a critical exception with a log id and exception.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="exception">The exception to log.</param>
		/// <param name="message">The log message.</param>		
		void Critical(Int32 id, Exception exception, string message);

		/// <summary>
		/// Logs a critical exception with a log id, formatted message and exception.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="exception">The exception to log.</param>
		/// <param name="format">The format of the log message.</param>
		/// <param name="values">The values for the format.</param>
		void Critical(Int32 id, Exception exception, string format, params object[] values);

		/// <summary>
		/// Logs a critical exception with a log id, section id and exception.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="componentId">The section id.</param>
		/// <param name="exception">The exception to log.</param>
		/// <param name="message">The message to log.</param>
		void Critical(Int32 id, Int32 componentId, Exception exception, string message);

		/// <summary>
		/// Logs a critical exception with a log id, section id, formatted message and exception.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="componentId">The section id.</param>
		/// <param name="exception">The exception to log.</param>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		void Critical(Int32 id, Int32 componentId, Exception exception, string format, params object[] values);

		/// <summary>
		/// Logs a critical message.
		/// </summary>
		/// <param name="message">The message to log.</param>
		void Critical (string message);

		/// <summary>
		/// Logs a critical formatted message.
		/// </summary>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		void Critical(string format, params object[] values);

		/// <summary>
		/// Logs a critical message with a log id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="message">The message to log.</param>
		void Critical(Int32 id, string message);

		/// <summary>
		/// Logs a critical formatted message with a log id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		void Critical(Int32 id, string format, params object[] values);

		/// <summary>
		/// Logs a critical message with a log id and a section id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="componentId">The section id.</param>
		/// <param name="message">The message to log.</param>
		void Critical(Int32 id, Int32 componentId, string message);

		/// <summary>
		/// Logs a critical formatted message with a log id and section id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="componentId">The section id.</param>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		void Critical(Int32 id, Int32 componentId, string format, params object[] values);

		/// <summary>
		/// Logs an error exception.
		/// </summary>
		/// <param name="exception">The exception to log.</param>
		void Error(Exception exception);

		/// <summary>
		/// Logs an error exception and a message.
		/// </summary>
		/// <param name="exception">The exception to log.</param>
		/// <param name="message">The message to log.</param>
		void Error(Exception exception, string message);

		/// <summary>
		/// Logs an error exception and a formatted message.
		/// </summary>
		/// <param name="exception">The exception to log.</param>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		void Error(Exception exception, string format, params object[] values);

		/// <summary>
		/// Logs an error exception with a log id and exception.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="exception">The exception to log.</param>
		/// <param name="message">The log message.</param>
		void Error(Int32 id, Exception exception, string message);

		/// <summary>
		/// Logs an error exception with a log id, formatted message and exception.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="exception">The exception to log.</param>
		/// <param name="format">The format of the log message.</param>
		/// <param name="values">The values for the format.</param>
		void Error(Int32 id, Exception exception, string format, params object[] values);

		/// <summary>
		/// Logs an error exception with a log id, section id and exception.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="componentId">The section id.</param>
		/// <param name="exception">The exception to log.</param>
		/// <param name="message">The message to log.</param>
		void Error(Int32 id, Int32 componentId, Exception exception, string message);

		/// <summary>
		/// Logs an error exception with a log id, section id, formatted message and exception.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="componentId">The section id.</param>
		/// <param name="exception">The exception to log.</param>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		void Error(Int32 id, Int32 componentId, Exception exception, string format, params object[] values);

		/// <summary>
		/// Logs an error message.
		/// </summary>
		/// <param name="message">The message to log.</param>
		void Error(string message);

		/// <summary>
		/// Logs an error formatted message.
		/// </summary>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		void Error(string format, params object[] values);

		/// <summary>
		/// Logs an error message with a log id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="message">The message to log.</param>
		void Error(Int32 id, string message);

		/// <summary>
		/// Logs an error formatted message with a log id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		void Error(Int32 id, string format, params object[] values);

		/// <summary>
		/// Logs an error message with a log id and a section id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="componentId">The section id.</param>
		/// <param name="message">The message to log.</param>
		void Error(Int32 id, Int32 componentId, string message);

		/// <summary>
		/// Logs an error formatted message with a log id and section id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="componentId">The section id.</param>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		void Error(Int32 id, Int32 componentId, string format, params object[] values);
		
		/// <summary>
		/// Logs a warning message.
		/// </summary>
		/// <param name="message">The message to log.</param>
		void Warning(string message);

		/// <summary>
		/// Logs a warning formatted message.
		/// </summary>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		void Warning(string format, params object[] values);

		/// <summary>
		/// Logs a warning message with a log id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="message">The message to log.</param>
		void Warning(Int32 id, string message);

		/// <summary>
		/// Logs a warning formatted message with a log id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		void Warning(Int32 id, string format, params object[] values);

		/// <summary>
		/// Logs a warning message with a log id and a section id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="componentId">The section id.</param>
		/// <param name="message">The message to log.</param>
		void Warning(Int32 id, Int32 componentId, string message);

		/// <summary>
		/// Logs a warning formatted message with a log id and section id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="componentId">The section id.</param>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		void Warning(Int32 id, Int32 componentId, string format, params object[] values);

		/// <summary>
		/// Logs an info message.
		/// </summary>
		/// <param name="message">The message to log.</param>
		void Info(string message);

		/// <summary>
		/// Logs an info formatted message.
		/// </summary>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		void Info(string format, params object[] values);

		/// <summary>
		/// Logs an info message with a log id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="message">The message to log.</param>
		void Info(Int32 id, string message);

		/// <summary>
		/// Logs an info formatted message with a log id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		void Info(Int32 id, string format, params object[] values);

		/// <summary>
		/// Logs an info message with a log id and a section id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="componentId">The section id.</param>
		/// <param name="message">The message to log.</param>
		void Info(Int32 id, Int32 componentId, string message);

		/// <summary>
		/// Logs an info formatted message with a log id and section id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="componentId">The section id.</param>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		void Info(Int32 id, Int32 componentId, string format, params object[] values);

		/// <summary>
		/// Logs a debug message.
		/// </summary>
		/// <param name="message">The message to log.</param>
		void Debug(string message);

		/// <summary>
		/// Logs a debug formatted message.
		/// </summary>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		void Debug(string format, params object[] values);

		/// <summary>
		/// Logs a debug message with a log id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="message">The message to log.</param>
		void Debug(Int32 id, string message);

		/// <summary>
		/// Logs a debug formatted message with a log id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		void Debug(Int32 id, string format, params object[] values);

		/// <summary>
		/// Logs a debug message with a log id and a section id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="componentId">The section id.</param>
		/// <param name="message">The message to log.</param>
		void Debug(Int32 id, Int32 componentId, string message);

		/// <summary>
		/// Logs a debug formatted message with a log id and section id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="componentId">The section id.</param>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		void Debug(Int32 id, Int32 componentId, string format, params object[] values);

		/// <summary>
		/// Logs the time for a specific section in the log.  Time is logged prior to leaving the logging scope.
		/// </summary>
		/// <param name="message">The message to log prior to the time.</param>
		/// <returns>The log time object.</returns>
		IDisposable Time(string message);

		/// <summary>
		/// Logs the time for a specific section in the log.  Time is logged prior to leaving the logging scope.
		/// </summary>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		/// <returns>The log time object.</returns>
		IDisposable Time(string format, params object[] values);

		/// <summary>
		/// Logs the time for a specific section with a log id.  Time is logged prior to leaving the logging scope.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="message">The message to log prior to the time.</param>
		/// <returns>The log time object.</returns>
		IDisposable Time(Int32 id, string message);

		/// <summary>
		/// Logs the time for a specific section with a log id.  Time is logged prior to leaving the logging scope.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		/// <returns>The log time object.</returns>
		IDisposable Time(Int32 id, string format, params object[] values);

		/// <summary>
		/// Logs the time for a specific section with a log id.  Time is logged prior to leaving the logging scope.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="componentId">The section id.</param>
		/// <param name="message">The message to log prior to the time.</param>
		/// <returns>The log time object.</returns>
		IDisposable Time(Int32 id, Int32 componentId, string message);

		/// <summary>
		/// Logs the time for a specific section with a log id.  Time is logged prior to leaving the logging scope.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <param name="componentId">The section id.</param>
		/// <param name="format">The message format.</param>
		/// <param name="values">The message parameters.</param>
		/// <returns>The log time object.</returns>
		IDisposable Time(Int32 id, Int32 componentId, string format, params object[] values);

		/// <summary>
		/// Logs entering the current function.
		/// </summary>
		void EnterFunction();

		/// <summary>
		/// Logs entering the current function with arguments.
		/// </summary>
		/// <param name="argNamesAndValues">The arguments list.</param>
		void EnterFunction(
			params object[] argNamesAndValues);

		/// <summary>
		/// Logs entering the current function with a section id and arguments.
		/// </summary>
		/// <param name="componentId">The section id.</param>
		/// <param name="argNamesAndValues">The arguments list.</param>
		void EnterFunction(Int32 componentId,
			params object[] argNamesAndValues);

		/// <summary>
		/// Logs entering the specified function and function arguments.
		/// </summary>
		/// <param name="functionName">The name of the function being entered.</param>
		/// <param name="argNamesAndValues">The arguments list.</param>
		/// <remarks>Normally the current function name and namespace are known and
		/// do not need to be specified.  Only specify the function name and namespace
		/// when they are not known.</remarks>
		void EnterFunctionWithName(string functionName,
			params object[] argNamesAndValues);

		/// <summary>
		/// Logs entering the specified function and function arguments with a section id.
		/// </summary>
		/// <param name="componentId">The section id.</param>
		/// <param name="functionName">The function name.</param>
		/// <param name="argNamesAndValues">The arguments list.</param>
		/// <remarks>Normally the current function name and namespace are known and
		/// do not need to be specified.  Only specify the function name and namespace
		/// when they are not known.</remarks>
		void EnterFunctionWithName(Int32 componentId, string functionName, 
			params object[] argNamesAndValues);

		/// <summary>
		/// Logs leaving the current function.
		/// </summary>
		void LeaveFunction();

		/// <summary>
		/// Logs leaving the specified function with a section id.
		/// </summary>
		/// <param name="componentId">The section id.</param>
		void LeaveFunction(Int32 componentId);

		/// <summary>
		/// Logs leaving the specified function.
		/// </summary>
		/// <param name="functionName">The name of the function being left.</param>
		/// <remarks>Normally the current function name and namespace are known and
		/// do not need to be specified.  Only specify the function name and namespace
		/// when they are not known.</remarks>
		void LeaveFunction(string functionName);

		/// <summary>
		/// Logs leaving the specified function with a section id.
		/// </summary>
		/// <param name="componentId">The section id.</param>
		/// <param name="functionName">The name of the function being left.</param>
		/// <remarks>Normally the current function name and namespace are known and
		/// do not need to be specified.  Only specify the function name and namespace
		/// when they are not known.</remarks>
		void LeaveFunction(Int32 componentId, string functionName);
		
		/// <summary>
		/// Logs leaving the specified function with a return value.
		/// </summary>
		/// <param name="returnValue">The return value of the function.</param>
		/// <remarks>Normally the current function name and namespace are known and
		/// do not need to be specified.  Only specify the function name and namespace
		/// when they are not known.</remarks>
		void LeaveFunctionWithValue(object returnValue);

		/// <summary>
		/// Logs leaving the specified function with a name and return value.
		/// </summary>
		/// <param name="returnValue">The return value of the function.</param>
		/// <param name="functionName">The name of the function being left.</param>
		/// <remarks>Normally the current function name and namespace are known and
		/// do not need to be specified.  Only specify the function name and namespace
		/// when they are not known.</remarks>
		void LeaveFunctionWithValue(string functionName, object returnValue);

		/// <summary>
		/// Logs leaving the specified function with a name and return value with a section id.
		/// </summary>
		/// <param name="componentId">The section id.</param>
		/// <param name="returnValue">The return value of the function.</param>
		/// <param name="functionName">The name of the function being left.</param>
		/// <remarks>Normally the current function name and namespace are known and
		/// do not need to be specified.  Only specify the function name and namespace
		/// when they are not known.</remarks>
		void LeaveFunctionWithValue(Int32 componentId, string functionName, object returnValue);

		/// <summary>
		/// Logs leaving the specified function with a return value with a section id.
		/// </summary>
		/// <param name="componentId">The section id.</param>
		/// <param name="returnValue">The return value of the function.</param>
		/// <remarks>Normally the current function name and namespace are known and
		/// do not need to be specified.  Only specify the function name and namespace
		/// when they are not known.</remarks>
		void LeaveFunctionWithValue(Int32 componentId, object returnValue);

		/// <summary>
		/// Returns whether critical logging is enabled.
		/// </summary>
		/// <returns>True if critical logging is enabled.</returns>
		bool IsCriticalEnabled();

		/// <summary>
		/// Returns whether critical logging is enabled with a specified id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <returns>True if critical logging is enabled.</returns>
		bool IsCriticalEnabled(Int32 id);

		/// <summary>
		/// Returns whether error logging is enabled.
		/// </summary>
		/// <returns>True if error logging is enabled.</returns>
		bool IsErrorEnabled();

		/// <summary>
		/// Returns whether error logging is enabled with a specified id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <returns>True if error logging is enabled.</returns>
		bool IsErrorEnabled(Int32 id);

		/// <summary>
		/// Returns whether warning logging is enabled.
		/// </summary>
		/// <returns>True if warning logging is enabled.</returns>
		bool IsWarningEnabled();

		/// <summary>
		/// Returns whether warning logging is enabled with a specified id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <returns>True if warning logging is enabled.</returns>
		bool IsWarningEnabled(Int32 id);

		/// <summary>
		/// Returns whether info logging is enabled.
		/// </summary>
		/// <returns>True if info logging is enabled.</returns>
		bool IsInfoEnabled();

		/// <summary>
		/// Returns whether info logging is enabled with a specified id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <returns>True if info logging is enabled.</returns>
		bool IsInfoEnabled(Int32 id);

		/// <summary>
		/// Returns whether debug logging is enabled.
		/// </summary>
		/// <returns>True if debug logging is enabled.</returns>
		bool IsDebugEnabled();

		/// <summary>
		/// Returns whether debug logging is enabled with a specified id.
		/// </summary>
		/// <param name="id">The log id.</param>
		/// <returns>True if debug logging is enabled.</returns>
		bool IsDebugEnabled(Int32 id);

	}

	/// <summary>
	/// The Logger class represents the concrete implementation of the
	/// ILogger interface.  This functionality delegates to the LogClientBase.Instance,
	/// which has the actual implementation.
	/// </summary>
	public sealed class Logger : ILogger
	{
		#region members

		/// <summary>
		/// One Logger is cached per type, so every call to GetLogger with the same type returns the
		/// same instance. The dictionary is static and shared by all callers in the process.
		/// </summary>
		private static readonly Dictionary<Type, ILogger> _loggers = new Dictionary<Type, ILogger>();
		/// <summary>
		/// The type that every entry from this logger is attributed to. It is passed as the first
		/// argument of each call to LogClientBase.Instance.
		/// </summary>
		private readonly Type _type;

		#endregion

		#region construction

		/// <summary>
		/// The constructor is private, so instances come only from GetLogger. This is what lets the
		/// cache hold the only instance for each type.
		/// </summary>
		private Logger(Type type)
		{
			// A null type is rejected here rather than later, when it would be forwarded with
			// every entry. This check is only reached after the dictionary lookup in GetLogger,
			// and that lookup has already been given the same type.
			if (type == null)
				throw new InvalidOperationException("Type has to specified for the Logger.");

			_type = type;
		}

		/// <summary>
		/// Creates a log instance based on a type name.
		/// </summary>
		/// <param name="type">The type name of the object being logged, most typically the class name.</param>
		/// <returns>The log instance.</returns>
		public static ILogger GetLogger(Type type)
		{
			// The cache is filled lazily. The first request for a type creates its logger and
			// stores it, and later requests only read it.
			ILogger logger;
			// The lookup and the Add run together under a lock on the cache, so two callers that
			// request a new type at the same moment cannot both miss the lookup and add it twice.
			lock (_loggers)
			{
				if(!_loggers.TryGetValue(type,out logger))
				{
					// The Logger holds nothing but the type. Creating one is cheap, and all the state
					// stays in LogClientBase.Instance.
					logger = new Logger(type);
					// After this Add, the logger for the type stays in the cache for the lifetime of
					// the process. No code here ever removes an entry.
					_loggers.Add(type, logger);
				}
			}
			return logger;
		}

		#endregion

		#region ILogger Members
		#region critical
		/// <summary>
		/// Every member in this class forwards to LogClientBase.Instance with _type prepended. The
		/// overloads map one to one onto ILogger, so a change to the interface has to be made in
		/// both places.
		/// </summary>
		public void Critical(Exception exception)
		{
			// LogClientBase.Instance is read again on every call rather than held in a field.
			// Whatever instance is current at the time of the call receives the entry.
			ZalneZa.Log.LogClientBase.Instance.Critical(_type, exception);
		}

		public void Critical(Exception exception, string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Critical(_type, exception, message);
		}

		/// <summary>
		/// The format and values are passed through unformatted. Any formatting is done by the
		/// client.
		/// </summary>
		public void Critical(Exception exception, string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Critical(_type, exception, format, values);
		}

		public void Critical(int id, Exception exception, string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Critical(_type, id, exception, message);
		}

		public void Critical(int id, Exception exception, string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Critical(_type, id, exception, format, values);
		}

		/// <summary>
		/// The parameter order stays id, componentId, exception, message, matching the interface.
		/// Both ids are int, so swapping id and componentId would compile but attribute entries
		/// wrongly.
		/// </summary>
		public void Critical(int id, int  componentId, Exception exception, string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Critical(_type, id, componentId, exception, message);
		}

		public void Critical(int id, int  componentId, Exception exception, string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Critical(_type, id, componentId, exception, format, values);
		}

		public void Critical(string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Critical(_type, message);
		}

		public void Critical(string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Critical(_type, format, values);
		}

		public void Critical(int id, string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Critical(_type, id, message);
		}

		public void Critical(int id, string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Critical(_type, id, format, values);
		}

		public void Critical(int id, int  componentId, string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Critical(_type, id, componentId, message);
		}

		public void Critical(int id, int  componentId, string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Critical(_type, id, componentId, format, values);
		}
		#endregion
		#region error
		/// <summary>
		/// The Error overloads forward in the same shape as the Critical overloads, with _type
		/// first.
		/// </summary>
		public void Error(Exception exception)
		{
			ZalneZa.Log.LogClientBase.Instance.Error(_type, exception);
		}

		/// <summary>
		/// The client call made here receives _type, the exception and the message.
		/// </summary>
		public void Error(Exception exception, string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Error(_type, exception, message);
		}

		/// <summary>
		/// _type, the exception, format and values are forwarded.
		/// </summary>
		public void Error(Exception exception, string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Error(_type, exception, format, values);
		}

		/// <summary>
		/// The id, exception and message are forwarded.
		/// </summary>
		public void Error(int id, Exception exception, string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Error(_type, id, exception, message);
		}

		public void Error(int id, Exception exception, string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Error(_type, id, exception, format, values);
		}

		/// <summary>
		/// The two int ids are forwarded in the same order as they arrive, followed by the exception and the message.
		/// </summary>
		public void Error(int id, int  componentId, Exception exception, string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Error(_type, id, componentId, exception, message);
		}

		public void Error(int id, int  componentId, Exception exception, string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Error(_type, id, componentId, exception, format, values);
		}

		public void Error(string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Error(_type, message);
		}

		public void Error(string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Error(_type, format, values);
		}

		public void Error(int id, string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Error(_type, id, message);
		}

		public void Error(int id, string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Error(_type, id, format, values);
		}

		public void Error(int id, int  componentId, string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Error(_type, id, componentId, message);
		}

		public void Error(int id, int  componentId, string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Error(_type, id, componentId, format, values);
		}
		#endregion
		#region warning
		/// <summary>
		/// The Warning, Info and Debug families have no exception overloads. Each one forwards only
		/// the ids, the message or format, and the values.
		/// </summary>
		public void Warning(string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Warning(_type, message);
		}

		public void Warning(string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Warning(_type, format, values);
		}

		public void Warning(int id, string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Warning(_type, id, message);
		}

		public void Warning(int id, string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Warning(_type, id, format, values);
		}

		public void Warning(int id, int  componentId, string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Warning(_type, id, componentId, message);
		}

		public void Warning(int id, int  componentId, string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Warning(_type, id, componentId, format, values);
		}
		#endregion
		#region info
		public void Info(string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Info(_type, message);
		}

		public void Info(string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Info(_type, format, values);
		}

		public void Info(int id, string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Info(_type, id, message);
		}

		public void Info(int id, string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Info(_type, id, format, values);
		}

		public void Info(int id, int  componentId, string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Info(_type, id, componentId, message);
		}

		public void Info(int id, int  componentId, string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Info(_type, id, componentId, format, values);
		}
		#endregion
		#region debug
		public void Debug(string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Debug(_type, message);
		}

		public void Debug(string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Debug(_type, format, values);
		}

		public void Debug(int id, string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Debug(_type, id, message);
		}

		public void Debug(int id, string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Debug(_type, id, format, values);
		}

		public void Debug(int id, int  componentId, string message)
		{
			ZalneZa.Log.LogClientBase.Instance.Debug(_type, id, componentId, message);
		}

		public void Debug(int id, int  componentId, string format, params object[] values)
		{
			ZalneZa.Log.LogClientBase.Instance.Debug(_type, id, componentId, format, values);
		}
		#endregion
		#region time
		/// <summary>
		/// The disposable comes from the client. The interface states that the time is logged prior
		/// to leaving the logging scope, so callers are expected to wrap the timed section in a
		/// using block.
		/// </summary>
		public IDisposable Time(string message)
		{
			return ZalneZa.Log.LogClientBase.Instance.Time(_type, message);
		}

		/// <summary>
		/// Format and values are forwarded unformatted, in the same way as the message overloads.
		/// </summary>
		public IDisposable Time(string format, params object[] values)
		{
			return ZalneZa.Log.LogClientBase.Instance.Time(_type, format, values);
		}

		public IDisposable Time(int id, string message)
		{
			return ZalneZa.Log.LogClientBase.Instance.Time(_type, id, message);
		}

		public IDisposable Time(int id, string format, params object[] values)
		{
			return ZalneZa.Log.LogClientBase.Instance.Time(_type, id, format, values);
		}

		/// <summary>
		/// The id and componentId come before the message, in the same order as in the other
		/// id-taking overloads.
		/// </summary>
		public IDisposable Time(int id, int componentId, string message)
		{
			return ZalneZa.Log.LogClientBase.Instance.Time(_type, id, componentId, message);
		}

		public IDisposable Time(int id, int componentId, string format, params object[] values)
		{
			return ZalneZa.Log.LogClientBase.Instance.Time(_type, id, componentId, format, values);
		}
		#endregion
		#region function
		/// <summary>
		/// No function name is passed here. Working out the current function is left to the client.
		/// </summary>
		public void EnterFunction()
		{
			ZalneZa.Log.LogClientBase.Instance.EnterFunction( _type);
		}

		/// <summary>
		/// argNamesAndValues is passed through as a single params array. How the names and values
		/// are paired is decided by the client.
		/// </summary>
		public void EnterFunction(params object[] argNamesAndValues)
		{
			ZalneZa.Log.LogClientBase.Instance.EnterFunction( _type, argNamesAndValues);
		}

		/// <summary>
		/// This overload is distinct from EnterFunction(params object[]) only because of the
		/// leading int. A call such as EnterFunction(5, x) binds to this overload, so the 5 is
		/// treated as a componentId and not as an argument value.
		/// </summary>
		public void EnterFunction(int componentId, params object[] argNamesAndValues)
		{
			ZalneZa.Log.LogClientBase.Instance.EnterFunction( _type, componentId, argNamesAndValues);
		}

		/// <summary>
		/// Use this overload when the current function name cannot be determined. The supplied name
		/// is forwarded as given.
		/// </summary>
		public void EnterFunctionWithName(string functionName, params object[] argNamesAndValues)
		{
			ZalneZa.Log.LogClientBase.Instance.EnterFunctionWithName(_type, functionName, argNamesAndValues);
		}

		public void EnterFunctionWithName(int componentId, string functionName, params object[] argNamesAndValues)
		{
			ZalneZa.Log.LogClientBase.Instance.EnterFunctionWithName(_type, componentId, functionName, argNamesAndValues);
		}

		public void LeaveFunction()
		{
			ZalneZa.Log.LogClientBase.Instance.LeaveFunction(_type);
		}

		/// <summary>
		/// LeaveFunction(int) and LeaveFunction(string) are told apart only by the argument type.
		/// An int is always taken as the componentId.
		/// </summary>
		public void LeaveFunction(int componentId)
		{
			ZalneZa.Log.LogClientBase.Instance.LeaveFunction(_type, componentId);
		}

		public void LeaveFunction(string functionName)
		{
			ZalneZa.Log.LogClientBase.Instance.LeaveFunction(_type, functionName);
		}

		public void LeaveFunction(int componentId, string functionName)
		{
			ZalneZa.Log.LogClientBase.Instance.LeaveFunction(_type, componentId, functionName);
		}

		/// <summary>
		/// The return value is forwarded as an object, so a value type is boxed at the call.
		/// </summary>
		public void LeaveFunctionWithValue(object returnValue)
		{
			ZalneZa.Log.LogClientBase.Instance.LeaveFunctionWithValue(_type, returnValue);
		}

		public void LeaveFunctionWithValue(string functionName, object returnValue)
		{
			ZalneZa.Log.LogClientBase.Instance.LeaveFunctionWithValue(_type, functionName, returnValue);
		}

		/// <summary>
		/// The argument order is componentId, functionName, returnValue. Passing a string as the
		/// return value to the two-argument overload binds to LeaveFunctionWithValue(string,
		/// object) instead of this one.
		/// </summary>
		public void LeaveFunctionWithValue(int componentId, string functionName, object returnValue)
		{
			ZalneZa.Log.LogClientBase.Instance.LeaveFunctionWithValue(_type, componentId, functionName, returnValue);
		}

		/// <summary>
		/// The int componentId makes this overload preferred over (string, object) for integer
		/// first arguments.
		/// </summary>
		public void LeaveFunctionWithValue(Int32 componentId, object returnValue)
		{
			ZalneZa.Log.LogClientBase.Instance.LeaveFunctionWithValue(_type, componentId, returnValue);
		}
		#endregion
		#region is enabled
		/// <summary>
		/// These checks let a caller skip building expensive messages. The answer comes from the
		/// client for this type.
		/// </summary>
		public bool IsCriticalEnabled()
		{
			return ZalneZa.Log.LogClientBase.Instance.IsCriticalEnabled(_type);
		}

		/// <summary>
		/// The id-specific check lets filtering by log id be queried before an entry is logged.
		/// </summary>
		public bool IsCriticalEnabled(int id)
		{
			return ZalneZa.Log.LogClientBase.Instance.IsCriticalEnabled(_type, id);
		}

		public bool IsErrorEnabled()
		{
			return ZalneZa.Log.LogClientBase.Instance.IsErrorEnabled(_type);
		}

		public bool IsErrorEnabled(int id)
		{
			return ZalneZa.Log.LogClientBase.Instance.IsErrorEnabled(_type, id);
		}

		public bool IsWarningEnabled()
		{
			return ZalneZa.Log.LogClientBase.Instance.IsWarningEnabled(_type);
		}

		public bool IsWarningEnabled(int id)
		{
			return ZalneZa.Log.LogClientBase.Instance.IsWarningEnabled(_type, id);
		}

		public bool IsInfoEnabled()
		{
			return ZalneZa.Log.LogClientBase.Instance.IsInfoEnabled(_type);
		}

		public bool IsInfoEnabled(int id)
		{
			return ZalneZa.Log.LogClientBase.Instance.IsInfoEnabled(_type, id);
		}

		public bool IsDebugEnabled()
		{
			return ZalneZa.Log.LogClientBase.Instance.IsDebugEnabled(_type);
		}

		public bool IsDebugEnabled(int id)
		{
			return ZalneZa.Log.LogClientBase.Instance.IsDebugEnabled(_type, id);
		}

		#endregion
		#endregion
	}
}
