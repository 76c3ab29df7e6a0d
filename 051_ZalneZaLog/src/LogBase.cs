using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using ZalneZa.Common;

namespace ZalneZa.Log
{
	/// <summary>
	/// Every public overload funnels into the Func-based Log below. That method asks
	/// MeetsAnyLogFilter first, so filtered-out entries are never formatted. Derived logs supply
	/// only the filter and the writer.
	/// </summary>
	public abstract partial class LogBase : ILog, ITypedServiceProvider
	{
		public ILogChange LogChangeCallback { get; set; }

		private const LogLevel TimeLogLevel = LogLevel.Debug;
		/// <summary>
		/// At most this many frames are written per exception in the chain, counted after leading
		/// constructor frames are skipped.
		/// </summary>
		private const int StackTraceHistory = 10;

		#region critical

		/// <summary>
		/// <para>Logs the exception with the passed type, and with Critical log level if the log has the proper log level</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="exception">Exception to be logged</param>
		public void Critical(Type type, Exception exception)
		{
			// The trailing null binds to format and leaves the values array empty. Only the
			// exception message and its chain are written.
			Log(type, LogLevel.Critical, EntryType.General, -1, null, exception, null);
		}

		/// <summary>
		/// <para>Logs the passed message and exception  with the passed type, and with Critical log level if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="exception">Exception to be logged</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string </param>
		public void Critical(Type type, Exception exception, string format, params object[] values)
		{
			Log(type, LogLevel.Critical, EntryType.General, -1, null, exception, format, values);
		}

		/// <summary>
		/// <para>Logs the identifiable exception with the passed type, and with Critical log level if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <param name="exception">Exception to be logged</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string </param>
		public void Critical(Type type, int id, Exception exception, string format, params object[] values)
		{
			Log(type, LogLevel.Critical, EntryType.General, id, null, exception, format, values);
		}

		/// <summary>
		/// <para>Logs the identifiable exception with the passed type and with the specified ComponentId, if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <param name="componentId">Component issuing the log message</param>
		/// <param name="exception">Exception to be logged</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string</param>
		public void Critical(Type type, int id, ComponentId componentId, Exception exception, string format, params object[] values)
		{
			Log(type, LogLevel.Critical, EntryType.General, id, componentId, exception, format, values);
		}

		/// <summary>
		/// <para>Logs the message with the passed type, and with Critical log level if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string </param>
		public void Critical(Type type, string format, params object[] values)
		{
			// With no exception, a null or empty format drops the entry even when values are
			// passed.
			Log(type, LogLevel.Critical, EntryType.General, -1, null, null, format, values);
		}

		/// <summary>
		/// <para>Logs the identifiable message with the passed type, and with Critical log level if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string </param>
		public void Critical(Type type, int id, string format, params object[] values)
		{
			Log(type, LogLevel.Critical, EntryType.General, id, null, null, format, values);
		}

		/// <summary>
		/// <para>Logs the identifiable message with the passed type and with the specified ComponentId, if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <param name="componentId">Component issuing the log message</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string</param>
		public void Critical(Type type, int id, ComponentId componentId, string format, params object[] values)
		{
			Log(type, LogLevel.Critical, EntryType.General, id, componentId, null, format, values);
		}

		#endregion

		#region error

		/// <summary>
		/// <para>Logs the exception with the passed type, and with Error log level if the log has the proper log level</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="exception">Exception to be logged</param>
		public void Error(Type type, Exception exception)
		{
			// Same binding as the Critical overload: format is null, values are empty, and the
			// exception text alone is written.
			Log(type, LogLevel.Error, EntryType.General, -1, null, exception, null);
		}

		/// <summary>
		/// <para>Logs the passed message and exception  with the passed type, and with Error log level if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="exception">Exception to be logged</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string </param>
		public void Error(Type type, Exception exception, string format, params object[] values)
		{
			Log(type, LogLevel.Error, EntryType.General, -1, null, exception, format, values);
		}

		/// <summary>
		/// <para>Logs the identifiable exception with the passed type, and with Error log level if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <param name="exception">Exception to be logged</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string </param>
		public void Error(Type type, int id, Exception exception, string format, params object[] values)
		{
			Log(type, LogLevel.Error, EntryType.General, id, null, exception, format, values);
		}

		/// <summary>
		/// <para>Logs the identifiable exception with the passed type and with the specified ComponentId, if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <param name="componentId">Component issuing the log message</param>
		/// <param name="exception">Exception to be logged</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string</param>
		public void Error(Type type, int id, ComponentId componentId, Exception exception, string format, params object[] values)
		{
			Log(type, LogLevel.Error, EntryType.General, id, componentId, exception, format, values);
		}

		/// <summary>
		/// <para>Logs the message with the passed type, and with Error log level if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string </param>
		public void Error(Type type, string format, params object[] values)
		{
			Log(type, LogLevel.Error, EntryType.General, -1, null, null, format, values);
		}

		/// <summary>
		/// <para>Logs the identifiable message with the passed type, and with Error log level if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string </param>
		public void Error(Type type, int id, string format, params object[] values)
		{
			Log(type, LogLevel.Error, EntryType.General, id, null, null, format, values);
		}

		/// <summary>
		/// <para>Logs the identifiable message with the passed type and with the specified ComponentId, if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <param name="componentId">Component issuing the log message</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string</param>
		public void Error(Type type, int id, ComponentId componentId, string format, params object[] values)
		{
			Log(type, LogLevel.Error, EntryType.General, id, componentId, null, format, values);
		}

		#endregion

		#region warn

		/// <summary>
		/// <para>Logs the passed message and exception  with the passed type, and with Warn log level if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="exception">Exception to be logged</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string </param>
		public void Warning(Type type, Exception exception, string format, params object[] values)
		{
			Log(type, LogLevel.Warn, EntryType.General, -1, null, exception, format, values);
		}

		/// <summary>
		/// <para>Logs the identifiable exception with the passed type, and with Warn log level if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <param name="exception">Exception to be logged</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string </param>
		public void Warning(Type type, int id, Exception exception, string format, params object[] values)
		{
			Log(type, LogLevel.Warn, EntryType.General, id, null, exception, format, values);
		}

		/// <summary>
		/// <para>Logs the message with the passed type, and with Warn log level if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string </param>
		public void Warning(Type type, string format, params object[] values)
		{
			Log(type, LogLevel.Warn, EntryType.General, -1, null, null, format, values);
		}

		/// <summary>
		/// <para>Logs the identifiable message with the passed type, and with Warn log level if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string </param>
		public void Warning(Type type, int id, string format, params object[] values)
		{
			Log(type, LogLevel.Warn, EntryType.General, id, null, null, format, values);
		}

		/// <summary>
		/// <para>Logs the identifiable message with the passed type and with the specified ComponentId, if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <param name="componentId">Component issuing the log message</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string</param>
		public void Warning(Type type, int id, ComponentId componentId, string format, params object[] values)
		{
			Log(type, LogLevel.Warn, EntryType.General, id, componentId, null, format, values);
		}

		#endregion

		#region info

		/// <summary>
		/// <para>Logs the message with the passed type, and with Info log level if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string </param>
		public void Info(Type type, string format, params object[] values)
		{
			Log(type, LogLevel.Info, EntryType.General, -1, null, null, format, values);
		}

		/// <summary>
		/// <para>Logs the identifiable message with the passed type, and with Info log level if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string </param>
		public void Info(Type type, int id, string format, params object[] values)
		{
			Log(type, LogLevel.Info, EntryType.General, id, null, null, format, values);
		}

		/// <summary>
		/// <para>Logs the identifiable message with the passed type and with the specified ComponentId, if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <param name="componentId">Component issuing the log message</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string</param>
		public void Info(Type type, int id, ComponentId componentId, string format, params object[] values)
		{
			Log(type, LogLevel.Info, EntryType.General, id, componentId, null, format, values);
		}

		#endregion

		#region debug

		/// <summary>
		/// <para>Logs the message with the passed type, and with Debug log level if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string </param>
		public void Debug(Type type, string format, params object[] values)
		{
			Log(type, LogLevel.Debug, EntryType.General, -1, null, null, format, values);
		}

		/// <summary>
		/// <para>Logs the identifiable message with the passed type, and with Debug log level if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string </param>
		public void Debug(Type type, int id, string format, params object[] values)
		{
			Log(type, LogLevel.Debug, EntryType.General, id, null, null, format, values);
		}

		/// <summary>
		/// <para>Logs the identifiable message with the passed type and with the specified ComponentId, if the log has the proper log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <param name="componentId">Component issuing the log message</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string</param>
		public void Debug(Type type, int id, ComponentId componentId, string format, params object[] values)
		{
			Log(type, LogLevel.Debug, EntryType.General, id, componentId, null, format, values);
		}

		#endregion

		#region time

		/// <summary>
		/// <para>Logs the start of a timed block with the passed type, and its duration when the returned object is disposed, if the log has Debug log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string</param>
		/// <returns>A TimeLog object which should be used inside a using statement to wrap code that should be timed</returns>
		public IDisposable Time(Type type, string format, params object[] values)
		{
			// -1 stands for "no message id" throughout this class, matching the overloads that
			// take no id.
			return LogTime(type, -1, null, format, values);
		}

		/// <summary>
		/// <para>Logs the start of an identifiable timed block with the passed type, and its duration when the returned object is disposed, if the log has Debug log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string</param>
		/// <returns>A TimeLog object which should be used inside a using statement to wrap code that should be timed</returns>
		public IDisposable Time(Type type, int id, string format, params object[] values)
		{
			return LogTime(type, id, null, format, values);
		}

		/// <summary>
		/// <para>Logs the start of an identifiable timed block with the passed type and with the specified ComponentId, and its duration when the returned object is disposed, if the log has Debug log level.</para> 
		/// <para>The format string follows the same rules as System.String.Format</para>
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <param name="componentId">Component issuing the log message</param>
		/// <param name="format">Format string of the message</param>
		/// <param name="values">Arguments to be formatted within the format string</param>
		/// <returns>A TimeLog object which should be used inside a using statement to wrap code that should be timed</returns>
		public IDisposable Time(Type type, int id, ComponentId componentId, string format, params object[] values)
		{
			return LogTime(type, id, componentId, format, values);
		}

		#endregion

		#region logging level support

		/// <summary>
		/// Returns whether the log config meets the settings for the 'Critical' log level.
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <returns>true if the log level and flags meet the requirement, false otherwise</returns>
		public bool IsCriticalEnabled(Type type)
		{
			// The IsXEnabled checks always use EntryType.General and no component. A client that
			// filters by component or entry type may answer differently here than for the actual
			// call.
			return MeetsAnyLogFilter(LogLevel.Critical, EntryType.General, -1, type, null);
		}

		/// <summary>
		/// Returns whether the log config meets the settings for the 'Critical' log level.
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <returns>true if the log level and flags meet the requirement, false otherwise</returns>
		public bool IsCriticalEnabled(Type type, int id)
		{
			return MeetsAnyLogFilter(LogLevel.Critical, EntryType.General, id, type, null);
		}

		/// <summary>
		/// Returns whether the log config meets the settings for the 'Error' log level.
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <returns>true if the log level and flags meet the requirement, false otherwise</returns>
		public bool IsErrorEnabled(Type type)
		{
			return MeetsAnyLogFilter(LogLevel.Error, EntryType.General, -1, type, null);
		}

		/// <summary>
		/// Returns whether the log config meets the settings for the 'Error' log level.
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <returns>true if the log level and flags meet the requirement, false otherwise</returns>
		public bool IsErrorEnabled(Type type, int id)
		{
			return MeetsAnyLogFilter(LogLevel.Error, EntryType.General, id, type, null);
		}

		/// <summary>
		/// Returns whether the log config meets the settings for the 'Warning' log level.
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <returns>true if the log level and flags meet the requirement, false otherwise</returns>
		public bool IsWarningEnabled(Type type)
		{
			return MeetsAnyLogFilter(LogLevel.Warn, EntryType.General, -1, type, null);
		}

		/// <summary>
		/// Returns whether the log config meets the settings for the 'Warning' log level.
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <returns>true if the log level and flags meet the requirement, false otherwise</returns>
		public bool IsWarningEnabled(Type type, int id)
		{
			return MeetsAnyLogFilter(LogLevel.Warn, EntryType.General, id, type, null);
		}

		/// <summary>
		/// Returns whether the log config meets the settings for the 'Info' log level.
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <returns>true if the log level and flags meet the requirement, false otherwise</returns>
		public bool IsInfoEnabled(Type type)
		{
			return MeetsAnyLogFilter(LogLevel.Info, EntryType.General, -1, type, null);
		}

		/// <summary>
		/// Returns whether the log config meets the settings for the 'Info' log level.
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <returns>true if the log level and flags meet the requirement, false otherwise</returns>
		public bool IsInfoEnabled(Type type, int id)
		{
			return MeetsAnyLogFilter(LogLevel.Info, EntryType.General, id, type, null);
		}

		/// <summary>
		/// Returns whether the log config meets the settings for the 'Debug' log level.
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <returns>true if the log level and flags meet the requirement, false otherwise</returns>
		public bool IsDebugEnabled(Type type)
		{
			return MeetsAnyLogFilter(LogLevel.Debug, EntryType.General, -1, type, null);
		}

		/// <summary>
		/// Returns whether the log config meets the settings for the 'Debug' log level.
		/// </summary>
		/// <param name="type">Type of the code location where the exception is being logged</param>
		/// <param name="id">Identifier of the log message</param>
		/// <returns>true if the log level and flags meet the requirement, false otherwise</returns>
		public bool IsDebugEnabled(Type type, int id)
		{
			return MeetsAnyLogFilter(LogLevel.Debug, EntryType.General, id, type, null);
		}

		#endregion

		/// <summary>
		/// The filter runs before formatMessage, so String.Format and the stack trace walk cost
		/// nothing for disabled levels. A FormatException from a bad format string or too few
		/// values reaches the caller. Nothing here catches it.
		/// </summary>
		protected internal void Log(Type type, LogLevel level, EntryType entryType, int id, ComponentId componentId, Func<string> formatMessage)
		{
			if (!MeetsAnyLogFilter(level, entryType, id, type, componentId))
				return;

			// Only reached when some filter accepted the entry. LogInternal always receives the
			// finished text.
			var message = formatMessage();
			LogInternal(type, level, entryType, id, componentId, message);
		}

		/// <summary>
		/// Private overloads stay reachable from the nested TimeLog. Derived classes use the
		/// Func-based overload instead.
		/// </summary>
		private void Log(Type type, LogLevel level, EntryType entryType, int id, ComponentId componentId, Exception exception, string format, params object[] parameters)
		{
			// An entry needs either an exception or a non-empty format. Otherwise nothing is
			// written and the filter is not even consulted.
			if (exception == null && String.IsNullOrEmpty(format))
				return;
			
			// The lambda captures the arguments, so formatting happens only if the filter passes.
			Log(type, level, entryType, id, componentId, () => FormatMessage(exception, format, parameters));
		}

		private IDisposable LogTime(Type type, int id, ComponentId componentId, string format, params object[] parameters)
		{
			// Timing is gated on the Debug level with EntryType.TimeStart. When disabled, the
			// shared Empty handle is returned and nothing is allocated or written.
			if (!MeetsAnyLogFilter(LogLevel.Debug, EntryType.TimeStart, id, type, componentId))
				return TimeLog.Empty;

			// The start entry is written before the TimeLog is built. Its own write time therefore
			// does not count toward the measured duration.
			Log(type, LogLevel.Debug, EntryType.TimeStart, id, componentId, null, format, parameters);
			// The message is formatted once here and reused by the end entry. Without values, the
			// format is kept raw, so braces in it are not interpreted.
			return new TimeLog(this, type, id, componentId, (parameters == null || parameters.Length == 0) ? format : String.Format(format, parameters));
		}

		/// <summary>
		/// Called for every entry before any formatting. It must not depend on the message text.
		/// </summary>
		protected abstract bool MeetsAnyLogFilter(LogLevel level, EntryType entryType, int id, Type type, ComponentId componentId);
		/// <summary>
		/// Receives the fully formatted message, including any exception chain and trimmed stack
		/// traces.
		/// </summary>
		protected abstract void LogInternal(Type type, LogLevel level, EntryType entryType, int id, ComponentId componentId, string message);

		#region TimeLog

		/// <summary>
		/// Disposable handle for one timed block. The first Dispose writes a TimeEnd entry with the
		/// elapsed time in whole milliseconds.
		/// </summary>
		private class TimeLog : IDisposable
		{
			/// <summary>
			/// Shared no-op handle. Its _log stays null, so disposing it, even many times, never
			/// writes.
			/// </summary>
			public static readonly TimeLog Empty;

			private readonly DateTime _startTime;
			private readonly Type _type;
			private readonly int _id;
			private readonly ComponentId _componentId;
			private readonly string _message;
			private LogBase _log;

			static TimeLog()
			{
				Empty = new TimeLog();
			}

			/// <summary>
			/// Used only to build Empty.
			/// </summary>
			private TimeLog() { }
			public TimeLog(LogBase log, Type type, int id, ComponentId componentId, string message)
			{
				_log = log;
				// Wall-clock UTC, so a change of the system clock during the block shifts the
				// reported duration.
				_startTime = DateTime.UtcNow;
				_type = type;
				_id = id;
				_componentId = componentId;
				_message = message;
			}

			public void Dispose()
			{
				if (_log != null)
				{
					// The stored message is passed as an argument, not as the format, so braces
					// inside it are not re-interpreted. The cast truncates: 1523.7 ms elapsed
					// gives "Load rows: 1523 ms". The end entry is filtered again, as TimeEnd.
					_log.Log(_type, LogLevel.Debug, EntryType.TimeEnd, _id, _componentId, null, "{0}: {1} ms", _message, (long) (DateTime.UtcNow - _startTime).TotalMilliseconds);
					// Clearing _log makes later Dispose calls no-ops, so a block is never reported
					// twice.
					_log = null;
				}
			}
		}

		#endregion

		/// <summary>
		/// Overridable clock returning UTC. TimeLog reads DateTime.UtcNow directly, not this
		/// method.
		/// </summary>
		protected virtual DateTime GetCurrentTime()
		{
			return DateTime.UtcNow;
		}

		private string FormatMessage(Exception exception, string format, object[] parameters)
		{
			// Without an exception or values, the format is returned untouched and never passed
			// through String.Format.
			if (exception == null && (parameters == null || parameters.Length == 0))
				return format;

			var builder = new StringBuilder();
			if (format != null && parameters != null && parameters.Length > 0)
				builder.AppendFormat(format, parameters);
			else if (format != null)
				builder.Append(format);

			if (exception != null)
			{
				// The top-level message follows the formatted text directly, with no separator,
				// and is repeated as entry 0 below. For example, "Load failed: " with an
				// IOException "Disk full" gives "Load failed: Disk full", then "0 -> IOException:
				// Disk full".
				builder.AppendLine(exception.Message);
				var count = 0;
				var currentException = exception;
				while (currentException != null)
				{
					// Entries are numbered from 0 for the outer exception, then 1, 2, … down the
					// InnerException chain. A blank line separates entries but does not follow the
					// last one.
					builder.AppendFormat("{0} -> {1}: {2}\n", count, currentException.GetType().Name, currentException.Message);
					builder.AppendLine("Stack Trace:");
					GetStackTrace(currentException, builder);

					count++;
					currentException = currentException.InnerException;
					if (currentException != null)
						builder.AppendLine();
				}
			}

			return builder.ToString();
		}

		private static void GetStackTrace(Exception exception, StringBuilder builder)
		{
			// An exception that was never thrown has no stack trace. Only the "Stack Trace:"
			// header is written for it.
			if (String.IsNullOrEmpty(exception.StackTrace))
				return;

			// CRLF is normalised first so that splitting on '\n' leaves no trailing '\r' on each
			// frame.
			var trace = exception.StackTrace.Replace("\r\n", "\n").Split('\n');
			// SkipWhile drops only the leading frames inside exception constructors. Once a normal
			// frame appears, later constructor frames are kept. The result is capped at
			// StackTraceHistory frames.
			trace = trace
				.SkipWhile(m => m.IndexOf("Exception..ctor", StringComparison.InvariantCultureIgnoreCase) >= 0)
				.Take(StackTraceHistory)
				.ToArray();
			foreach (var str in trace)
			{
				builder.AppendFormat("{0}\n", str);
				// Ordinal and case-sensitive. The first framework frame is still written, then the
				// marker replaces everything after it.
				if (str.IndexOf("at System.Runtime", StringComparison.Ordinal) >= 0 ||
					str.IndexOf("at System.Net", StringComparison.Ordinal) >= 0 ||
					str.IndexOf("at System.Threading", StringComparison.Ordinal) >= 0 ||
					str.IndexOf("at System.ServiceModel", StringComparison.Ordinal) >= 0)
				{
					builder.AppendLine("   <suppressed system method calls>");
					return;
				}
			}
		}

		/// <summary>
		/// The base log exposes no typed services. Derived logs override this to return the ones
		/// they support.
		/// </summary>
		public virtual T Service<T>() where T : class
		{
			return TypedServiceProvider.AssertServiceNotSupported<T>();
		}

		/// <summary>
		/// No-op by default. Derived logs release their resources here.
		/// </summary>
		public virtual void Close()
		{
		}
	}
}
