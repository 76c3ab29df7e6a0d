/*
 * Base for the single log client of a process. The constructor registers the static Instance and
 * refuses a second one, and Close runs OnClosing and then clears Instance so a new client can be
 * created. LogInternal drops entries when LogMode is None or after Close. Otherwise it sends each
 * entry to the service through the abstract LogToService when FireAndForget is set, and it writes
 * a formatted line to the console and to debugger output according to their flags.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using ZalneZa.Common.Service;
using ZalneZa.Common.Utils;

namespace ZalneZa.Log
{
	public abstract class LogClientBase : LogBase
	{
		protected LogClientBase(LogMode logMode)
		{
			if (Instance != null)
			{
				throw new InvalidOperationException("LogClient can have only one instance per application/service.");
			}

			Instance = this;
			LogMode = logMode;
		}

		internal static LogClientBase Instance { get; private set; }
		public LogMode LogMode { get; private set; }
		protected bool Closing { get; private set; }

		[DllImport("Kernel32.dll")]
		private static extern void OutputDebugString(string outputString);

		public override void Close()
		{
			if (Instance == null)
			{
				return;
			}

			// Closing is set before OnClosing runs, so a subclass can see it during shutdown.
			Closing = true;
			OnClosing();
			Instance = null;
		}

		protected override void LogInternal(Type type, LogLevel level, EntryType entryType, int id, ComponentId componentId, string message)
		{
			if (LogMode == LogMode.None)
			{
				return;
			}

			if (Instance == null)
			{
				return;
			}

			if (LogMode.HasFlag(LogMode.FireAndForget))
			{
				try
				{
					// Exceptions from the service call are printed and swallowed, so they never
					// reach the caller or block console output.
					LogToService(type, level, entryType, id, componentId, message);
				}
				catch (Exception ex)
				{
					// Fire and forget.
					Console.WriteLine(ex);
				}
			}

			if (LogMode.HasFlag(LogMode.Console) || LogMode.HasFlag(LogMode.Output))
			{
				var log = FormatOutputMessage(type, level, id, componentId, message);

				// UserInteractive is false for services without a desktop, so console output is
				// skipped there.
				if (LogMode.HasFlag(LogMode.Console) && Environment.UserInteractive)
				{
					LogToConsole(level, log.ToString());
				}

				if (LogMode.HasFlag(LogMode.Output))
				{
					OutputDebugString(log.ToString());
				}
			}
		}

		protected abstract void LogToService(Type type, LogLevel level, EntryType entryType, int id, ComponentId componentId, string message);

		protected virtual void LogToConsole(LogLevel level, string message)
		{
			SetForegroundColor(level);
			Console.WriteLine(message);
			Console.ResetColor();
		}

		protected virtual void OnClosing()
		{
		}

		/// <summary>
		/// Builds the prefix as level, local time, id and component. For example, Info, id 12 and
		/// component "7" give "[Info    ][14:03:05.123][   12][   7] " followed by the message.
		/// </summary>
		internal StringBuilder FormatOutputMessage(Type type, LogLevel level, int id, ComponentId componentId, string message)
		{
			var log = new StringBuilder();

			log.AppendFormat("[{0,-8}]", level);
			log.AppendFormat("[{0}]",
				GetCurrentTime().ToLocalTime().ToString("HH:mm:ss.fff"));
			// A negative id is replaced by the type's full name, or "?" when the type is null.
			log.AppendFormat("[{0,5}]", id >= 0 ? id.ToString() : type?.FullName ?? "?");

			if (componentId != null)
			{
				log.AppendFormat("[{0,4}]", componentId);
			}

			log.Append(" ");

			var messages = message.Split(new[] {Environment.NewLine, "\n"}, StringSplitOptions.None);
			// A multi-line message gets the same prefix repeated on every line.
			if (messages.Length > 1)
			{
				var prefix = log.ToString();
				log.Clear();

				foreach (var splitMessage in messages)
				{
					log.Append(prefix);
					log.AppendLine(splitMessage);
				}

				// Removes the newline that the last AppendLine added, so the result ends without
				// one, as in the single-line case.
				log.Remove(log.Length - Environment.NewLine.Length, Environment.NewLine.Length);
			}
			else
			{
				log.Append(message);
			}
			return log;
		}

		private static void SetForegroundColor(LogLevel level)
		{
			Console.ForegroundColor = ConsoleLoggerHelper.GetForegroundColor(level.ToString());
		}
	}
}
