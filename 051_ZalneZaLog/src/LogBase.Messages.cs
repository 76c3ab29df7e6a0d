/*
 * Turns each ILog overload into one call of the shared Log or LogTime method. It fills in whatever
 * the overload leaves out: an id of -1, no component and no exception. Plain messages go to the
 * message form, and formatted ones go to the form that takes values. The function markers pass Log
 * a delegate that builds their text, so the argument list and the returned value become text only
 * when Log invokes that delegate.
 */
using System;
using System.Linq;

namespace ZalneZa.Log
{
	/// <summary>
	/// The ILog members that take a plain message (never formatted, so braces in it stay as they
	/// are) or an int component id, and the function markers: an enter marker lists the argument
	/// names and values, a leave marker the returned value; markers are Debug entries.
	/// </summary>
	public abstract partial class LogBase
	{
		public void Critical(Type type, string message)
		{
			// -1 stands in whenever the caller gives no id. The component and the exception are
			// both passed as null.
			Log(type, LogLevel.Critical, EntryType.General, -1, null, null, message);
		}

		public void Critical(Type type, int id, string message)
		{
			Log(type, LogLevel.Critical, EntryType.General, id, null, null, message);
		}

		public void Critical(Type type, int id, int componentId, string message)
		{
			// The int is wrapped in a new ComponentId on every call.
			Log(type, LogLevel.Critical, EntryType.General, id, new ComponentId(componentId), null, message);
		}

		public void Critical(Type type, int id, int componentId, string format, params object[] values)
		{
			// A format with values is offered only together with an id and a component id. The
			// shorter overloads take no values parameter.
			Log(type, LogLevel.Critical, EntryType.General, id, new ComponentId(componentId), null, format, values);
		}

		public void Critical(Type type, Exception exception, string message)
		{
			// Only Critical and Error have overloads that take an exception. Warning, Info and
			// Debug do not.
			Log(type, LogLevel.Critical, EntryType.General, -1, null, exception, message);
		}

		public void Critical(Type type, int id, Exception exception, string message)
		{
			Log(type, LogLevel.Critical, EntryType.General, id, null, exception, message);
		}

		public void Critical(Type type, int id, int componentId, Exception exception, string message)
		{
			Log(type, LogLevel.Critical, EntryType.General, id, new ComponentId(componentId), exception, message);
		}

		public void Critical(Type type, int id, int componentId, Exception exception, string format, params object[] values)
		{
			Log(type, LogLevel.Critical, EntryType.General, id, new ComponentId(componentId), exception, format, values);
		}

		public void Error(Type type, string message)
		{
			// Follows the same mapping as Critical, with LogLevel.Error as the level.
			Log(type, LogLevel.Error, EntryType.General, -1, null, null, message);
		}

		public void Error(Type type, int id, string message)
		{
			Log(type, LogLevel.Error, EntryType.General, id, null, null, message);
		}

		public void Error(Type type, int id, int componentId, string message)
		{
			Log(type, LogLevel.Error, EntryType.General, id, new ComponentId(componentId), null, message);
		}

		public void Error(Type type, int id, int componentId, string format, params object[] values)
		{
			Log(type, LogLevel.Error, EntryType.General, id, new ComponentId(componentId), null, format, values);
		}

		public void Error(Type type, Exception exception, string message)
		{
			Log(type, LogLevel.Error, EntryType.General, -1, null, exception, message);
		}

		public void Error(Type type, int id, Exception exception, string message)
		{
			Log(type, LogLevel.Error, EntryType.General, id, null, exception, message);
		}

		public void Error(Type type, int id, int componentId, Exception exception, string message)
		{
			Log(type, LogLevel.Error, EntryType.General, id, new ComponentId(componentId), exception, message);
		}

		public void Error(Type type, int id, int componentId, Exception exception, string format, params object[] values)
		{
			Log(type, LogLevel.Error, EntryType.General, id, new ComponentId(componentId), exception, format, values);
		}

		public void Warning(Type type, string message)
		{
			// The method is named Warning, but the level passed is LogLevel.Warn.
			Log(type, LogLevel.Warn, EntryType.General, -1, null, null, message);
		}

		public void Warning(Type type, int id, string message)
		{
			Log(type, LogLevel.Warn, EntryType.General, id, null, null, message);
		}

		public void Warning(Type type, int id, int componentId, string message)
		{
			Log(type, LogLevel.Warn, EntryType.General, id, new ComponentId(componentId), null, message);
		}

		public void Warning(Type type, int id, int componentId, string format, params object[] values)
		{
			Log(type, LogLevel.Warn, EntryType.General, id, new ComponentId(componentId), null, format, values);
		}

		public void Info(Type type, string message)
		{
			// Info and Debug follow the same four shapes as Warning, differing only in level.
			Log(type, LogLevel.Info, EntryType.General, -1, null, null, message);
		}

		public void Info(Type type, int id, string message)
		{
			Log(type, LogLevel.Info, EntryType.General, id, null, null, message);
		}

		public void Info(Type type, int id, int componentId, string message)
		{
			Log(type, LogLevel.Info, EntryType.General, id, new ComponentId(componentId), null, message);
		}

		public void Info(Type type, int id, int componentId, string format, params object[] values)
		{
			Log(type, LogLevel.Info, EntryType.General, id, new ComponentId(componentId), null, format, values);
		}

		public void Debug(Type type, string message)
		{
			Log(type, LogLevel.Debug, EntryType.General, -1, null, null, message);
		}

		public void Debug(Type type, int id, string message)
		{
			Log(type, LogLevel.Debug, EntryType.General, id, null, null, message);
		}

		public void Debug(Type type, int id, int componentId, string message)
		{
			Log(type, LogLevel.Debug, EntryType.General, id, new ComponentId(componentId), null, message);
		}

		public void Debug(Type type, int id, int componentId, string format, params object[] values)
		{
			Log(type, LogLevel.Debug, EntryType.General, id, new ComponentId(componentId), null, format, values);
		}

		public IDisposable Time(Type type, string message)
		{
			// Time takes no level. LogTime receives only the id, the component and the text, and
			// its IDisposable is returned to the caller unchanged.
			return LogTime(type, -1, null, message);
		}

		public IDisposable Time(Type type, int id, string message)
		{
			return LogTime(type, id, null, message);
		}

		public IDisposable Time(Type type, int id, int componentId, string message)
		{
			return LogTime(type, id, new ComponentId(componentId), message);
		}

		public IDisposable Time(Type type, int id, int componentId, string format, params object[] values)
		{
			return LogTime(type, id, new ComponentId(componentId), format, values);
		}

		#region function markers

		public void EnterFunction(Type type)
		{
			// Passes null as the function name, so the marker falls back to the type's name and
			// lists no arguments. A type named Loader gives "Enter Loader".
			EnterFunctionWithName(type, null);
		}

		public void EnterFunction(Type type, params object[] argNamesAndValues)
		{
			// Overload resolution matters here. If the first value after the type is an int, C#
			// picks the componentId overload below, so EnterFunction(t, 3, "x") treats 3 as a
			// component id and not as an argument name.
			EnterFunctionWithName(type, null, argNamesAndValues);
		}

		public void EnterFunction(Type type, int componentId, params object[] argNamesAndValues)
		{
			EnterFunctionWithName(type, componentId, null, argNamesAndValues);
		}

		public void EnterFunctionWithName(Type type, string functionName, params object[] argNamesAndValues)
		{
			// The lambda captures the array itself. The text is built from the values the array
			// holds when Log runs the delegate.
			Marker(type, null, "Enter", functionName, () => Arguments(argNamesAndValues));
		}

		public void EnterFunctionWithName(Type type, int componentId, string functionName, params object[] argNamesAndValues)
		{
			Marker(type, new ComponentId(componentId), "Enter", functionName, () => Arguments(argNamesAndValues));
		}

		public void LeaveFunction(Type type)
		{
			// Leave markers without a value add nothing after the name, so a type named Loader
			// gives "Leave Loader".
			Marker(type, null, "Leave", null, () => string.Empty);
		}

		public void LeaveFunction(Type type, int componentId)
		{
			Marker(type, new ComponentId(componentId), "Leave", null, () => string.Empty);
		}

		public void LeaveFunction(Type type, string functionName)
		{
			Marker(type, null, "Leave", functionName, () => string.Empty);
		}

		public void LeaveFunction(Type type, int componentId, string functionName)
		{
			Marker(type, new ComponentId(componentId), "Leave", functionName, () => string.Empty);
		}

		public void LeaveFunctionWithValue(Type type, object returnValue)
		{
			// LeaveFunctionWithValue(t, 42) logs "Leave <type name> = 42". A null value gives
			// "Leave <type name> = ", because concatenation turns null into an empty string.
			Marker(type, null, "Leave", null, () => " = " + returnValue);
		}

		public void LeaveFunctionWithValue(Type type, int componentId, object returnValue)
		{
			Marker(type, new ComponentId(componentId), "Leave", null, () => " = " + returnValue);
		}

		public void LeaveFunctionWithValue(Type type, string functionName, object returnValue)
		{
			Marker(type, null, "Leave", functionName, () => " = " + returnValue);
		}

		public void LeaveFunctionWithValue(Type type, int componentId, string functionName, object returnValue)
		{
			Marker(type, new ComponentId(componentId), "Leave", functionName, () => " = " + returnValue);
		}

		/// <summary>"Enter Root.Load(name=x, id=1)"; without a function name the type names it.</summary>
		private void Marker(Type type, ComponentId componentId, string marker, string functionName, Func<string> details)
		{
			// Markers always use id -1 and the Debug level. Because ?? replaces only null, an
			// empty function name is kept as empty and the type name is not used.
			Log(type, LogLevel.Debug, EntryType.General, -1, componentId,
				() => marker + " " + (functionName ?? type.Name) + details());
		}

		/// <summary>Pairs of argument name and value, as "(name=value, ...)".</summary>
		private static string Arguments(object[] argNamesAndValues)
		{
			// A null array and an empty array both give an empty string, so no parentheses appear.
			if (argNamesAndValues == null || argNamesAndValues.Length == 0)
				return string.Empty;
			// Items are paired two at a time, and (Length + 1) / 2 also counts a trailing name
			// that has no value. [a, 1, b] gives "(a=1, b)", and a null name or value prints as
			// empty text.
			return "(" + string.Join(", ", Enumerable.Range(0, (argNamesAndValues.Length + 1) / 2).Select(i =>
				argNamesAndValues[2 * i] + (2 * i + 1 < argNamesAndValues.Length ? "=" + argNamesAndValues[2 * i + 1] : string.Empty))) + ")";
		}

		#endregion
	}
}
