/*
 * Sends messages both to the shared log router and to the process console. Every message first
 * becomes a log entry at Info or Error level, then goes to standard output or standard error. For
 * errors, the console background is turned dark red while the text is written and then restored.
 */
using System;
using System.IO;
using AlnoLix.Tools.Log;
using AlnoLix.LogAPI;

namespace EvroLix.WebExpert
{
	internal static class Console
	{
		#region Variables

		/// <summary>
		/// Event id stamped on every log entry this class sends to the router.
		/// </summary>
		public const int LogID = 509999;

		#endregion //Variables

		#region Operations

		public static void Log2Console(string message)
		{
			Log2Console(false, message);
		}

		/// <summary>
		/// A null exception is ignored, so nothing is logged or printed.
		/// </summary>
		public static void Log2Console(Exception e)
		{
			if (e != null)
				Log2Console(true, e.ToString());
		}

		public static void Log2Console(bool error, string message)
		{
			TextWriter tw = null;
			// Saved so the background color can be put back after an error write.
			ConsoleColor consoleBGColor = System.Console.BackgroundColor;
			if (error)
			{
				Write(LogLevelType.Error, message);
				System.Console.BackgroundColor = ConsoleColor.DarkRed;
				tw = System.Console.Error;
			}
			else
			{
				Write(LogLevelType.Info, message);
				tw = System.Console.Out;
			}
			Log2Console(tw, message);
			// Restored in both branches, though only the error branch changed it.
			System.Console.BackgroundColor = consoleBGColor;
		}

		private static void Write(LogLevelType level, string message)
		{
			// Machine, process name, process id and user name are taken from the running process
			// and sent with each entry.
			System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess();
			LogRouter.Singleton.Write(new ILogObject[] { new LogObject(System.Environment.MachineName, process.ProcessName, process.Id, System.Environment.UserName, LogID, false, level, message) });
		}

		public static void Log2Console(TextWriter writer, string message)
		{
			// A null writer or an empty message prints nothing, though the log router has already
			// received the message.
			if (writer != null && !string.IsNullOrEmpty(message))
				writer.WriteLine(message);
		}

		#endregion //Operations
	}
}
