using System;
using System.Collections.Concurrent;

namespace ZalneZa.Log
{
	/// <summary>
	/// A log bound to the type it was got for, so no Type argument is passed.
	/// </summary>
	public interface ILogger
	{
		void Debug(int id, string format, params object[] values);

		void Error(int id, string format, params object[] values);
	}

	/// <summary>
	/// Writes through the process's log client under its type; while no client runs, nothing is written.
	/// </summary>
	public sealed class Logger : ILogger
	{
		private static readonly ConcurrentDictionary<Type, ILogger> Loggers = new ConcurrentDictionary<Type, ILogger>();

		private readonly Type _type;

		private Logger(Type type)
		{
			_type = type;
		}

		public static ILogger GetLogger(Type type)
		{
			return Loggers.GetOrAdd(type, t => new Logger(t));
		}

		public void Debug(int id, string format, params object[] values)
		{
			LogClientBase.Instance?.Debug(_type, id, format, values);
		}

		public void Error(int id, string format, params object[] values)
		{
			LogClientBase.Instance?.Error(_type, id, format, values);
		}
	}
}
