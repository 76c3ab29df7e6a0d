/*
 * Defines an abstract logging client that collects its many level-specific overloads into one
 * filtered `Log` path and writes each entry to a service sink, the console and/or the debug
 * output, as the `LogMode` flags choose. Public overloads fill in defaults (entry type General, -1
 * for a missing id or component) and wrap message building in a `Func<string>`. That way,
 * formatting, exception walking and stack inspection happen only after the abstract
 * `MeetsAnyLogFilter` has accepted the entry. `Time` returns a disposable that logs a start entry
 * at once and an end entry with elapsed seconds on `Dispose`. Only one client can be registered at
 * a time, through the static `Instance`; `Close` runs the `OnClosing` hook and frees the slot.
 */
using System;
using System.Diagnostics;
using System.Text;
using ZalneZa.Common.Services;

namespace ZalneZa.Log
{
  public abstract class LogClientBase: ILog
  {
    /// <summary>
    /// Set by the constructor and cleared by `Close`, so a new client can be built only after the
    /// current one has been closed.
    /// </summary>
    internal static LogClientBase Instance { get; private set; }
    protected ILogContext LogContext { get; set; }
    /// <summary>
    /// Read once from the current process at construction; derived classes use these values.
    /// </summary>
    protected int ProcessId { get; private set; }
    protected string ProcessName { get; private set; }
    public ILogChange LogChangeCallback { get; set; }

    /// <summary>
    /// Holds independent flags: `Service`, `Console` and `DebugOutput` are tested separately in
    /// `Log`, so any combination can be active together.
    /// </summary>
    private LogMode _logMode;
    /// <summary>
    /// Both the start and the end entry of a `Time` block use this level, so timing appears only
    /// when Debug passes the filter.
    /// </summary>
    private const LogLevel TimeLogLevel = LogLevel.Debug;
    private const LogLevel FunctionLogLevel = LogLevel.Debug;

    /// <summary>
    /// The Windows debug-output call used when `LogMode.DebugOutput` is set.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("Kernel32.dll")]
    private static extern void OutputDebugString(string outputString);

    /// <summary>
    /// Throws `InvalidOperationException` when another client is still registered; it sets
    /// `Instance` before anything else can fail.
    /// </summary>
    protected LogClientBase(LogMode logMode)
    {
      if (Instance != null)
        throw new InvalidOperationException("LogClient can have only one instance per application/service.");
      Instance = this;
      _logMode = logMode;

      var process = Process.GetCurrentProcess();
      ProcessId = process.Id;
      ProcessName = process.ProcessName;
    }

    /// <summary>
    /// In every overload, -1 means "no id" or "no component": `Log` then prints the type's full
    /// name in place of the id and leaves out the component bracket.
    /// </summary>
    public void Critical(Type type, Exception exception)
    {
      // A null message makes `FormatMessage` use the exception's own message as the headline.
      Log(type, LogLevel.Critical, EntryType.General, -1, -1, exception, null);
    }

    public void Critical(Type type, Exception exception, string message)
    {
      Log(type, LogLevel.Critical, EntryType.General, -1, -1, exception, message);
    }

    /// <summary>
    /// `values` reach `FormatMessage` unchanged; an empty array makes `format` be appended
    /// verbatim, not through `AppendFormat`.
    /// </summary>
    public void Critical(Type type, Exception exception, string format, params object[] values)
    {
      Log(type, LogLevel.Critical, EntryType.General, -1, -1, exception, format, values);
    }

    public void Critical(Type type, int id, Exception exception, string message)
    {
      Log(type, LogLevel.Critical, EntryType.General, id, -1, exception, message);
    }

    public void Critical(Type type, int id, Exception exception, string format, params object[] values)
    {
      Log(type, LogLevel.Critical, EntryType.General, id, -1, exception, format, values);
    }

    public void Critical(Type type, int id, int componentId, Exception exception, string message)
    {
      Log(type, LogLevel.Critical, EntryType.General, id, componentId, exception, message);
    }

    public void Critical(Type type, int id, int componentId, Exception exception, string format, params object[] values)
    {
      Log(type, LogLevel.Critical, EntryType.General, id, componentId, exception, format, values);
    }

    public void Critical(Type type, string message)
    {
      Log(type, LogLevel.Critical, EntryType.General, -1, -1, null, message);
    }

    public void Critical(Type type, string format, params object[] values)
    {
      Log(type, LogLevel.Critical, EntryType.General, -1, -1, null, format, values);
    }

    public void Critical(Type type, int id, string message)
    {
      Log(type, LogLevel.Critical, EntryType.General, id, -1, null, message);
    }

    public void Critical(Type type, int id, string format, params object[] values)
    {
      Log(type, LogLevel.Critical, EntryType.General, id, -1, null, format, values);
    }

    public void Critical(Type type, int id, int componentId, string message)
    {
      Log(type, LogLevel.Critical, EntryType.General, id, componentId, null, message);
    }

    public void Critical(Type type, int id, int componentId, string format, params object[] values)
    {
      Log(type, LogLevel.Critical, EntryType.General, id, componentId, null, format, values);
    }

    /// <summary>
    /// Same shape as the Critical overloads, differing only in level.
    /// </summary>
    public void Error(Type type, Exception exception)
    {
      Log(type, LogLevel.Error, EntryType.General, -1, -1, exception, null);
    }

    public void Error(Type type, Exception exception, string message)
    {
      Log(type, LogLevel.Error, EntryType.General, -1, -1, exception, message);
    }

    public void Error(Type type, Exception exception, string format, params object[] values)
    {
      Log(type, LogLevel.Error, EntryType.General, -1, -1, exception, format, values);
    }

    public void Error(Type type, int id, Exception exception, string message)
    {
      Log(type, LogLevel.Error, EntryType.General, id, -1, exception, message);
    }

    public void Error(Type type, int id, Exception exception, string format, params object[] values)
    {
      Log(type, LogLevel.Error, EntryType.General, id, -1, exception, format, values);
    }

    public void Error(Type type, int id, int componentId, Exception exception, string message)
    {
      Log(type, LogLevel.Error, EntryType.General, id, componentId, exception, message);
    }

    public void Error(Type type, int id, int componentId, Exception exception, string format, params object[] values)
    {
      Log(type, LogLevel.Error, EntryType.General, id, componentId, exception, format, values);
    }

    public void Error(Type type, string message)
    {
      Log(type, LogLevel.Error, EntryType.General, -1, -1, null, message);
    }

    public void Error(Type type, string format, params object[] values)
    {
      Log(type, LogLevel.Error, EntryType.General, -1, -1, null, format, values);
    }

    public void Error(Type type, int id, string message)
    {
      Log(type, LogLevel.Error, EntryType.General, id, -1, null, message);
    }

    public void Error(Type type, int id, string format, params object[] values)
    {
      Log(type, LogLevel.Error, EntryType.General, id, -1, null, format, values);
    }

    public void Error(Type type, int id, int componentId, string message)
    {
      Log(type, LogLevel.Error, EntryType.General, id, componentId, null, message);
    }

    public void Error(Type type, int id, int componentId, string format, params object[] values)
    {
      Log(type, LogLevel.Error, EntryType.General, id, componentId, null, format, values);
    }

    /// <summary>
    /// Warning overloads take no exception and log at `LogLevel.Warn`.
    /// </summary>
    public void Warning(Type type, string message)
    {
      Log(type, LogLevel.Warn, EntryType.General, -1, -1, null, message);
    }

    public void Warning(Type type, string format, params object[] values)
    {
      Log(type, LogLevel.Warn, EntryType.General, -1, -1, null, format, values);
    }

    public void Warning(Type type, int id, string message)
    {
      Log(type, LogLevel.Warn, EntryType.General, id, -1, null, message);
    }

    public void Warning(Type type, int id, string format, params object[] values)
    {
      Log(type, LogLevel.Warn, EntryType.General, id, -1, null, format, values);
    }

    public void Warning(Type type, int id, int componentId, string message)
    {
      Log(type, LogLevel.Warn, EntryType.General, id, componentId, null, message);
    }

    public void Warning(Type type, int id, int componentId, string format, params object[] values)
    {
      Log(type, LogLevel.Warn, EntryType.General, id, componentId, null, format, values);
    }

    public void Info(Type type, string message)
    {
      Log(type, LogLevel.Info, EntryType.General, -1, -1, null, message);
    }

    public void Info(Type type, string format, params object[] values)
    {
      Log(type, LogLevel.Info, EntryType.General, -1, -1, null, format, values);
    }

    public void Info(Type type, int id, string message)
    {
      Log(type, LogLevel.Info, EntryType.General, id, -1, null, message);
    }

    public void Info(Type type, int id, string format, params object[] values)
    {
      Log(type, LogLevel.Info, EntryType.General, id, -1, null, format, values);
    }

    public void Info(Type type, int id, int componentId, string message)
    {
      Log(type, LogLevel.Info, EntryType.General, id, componentId, null, message);
    }

    public void Info(Type type, int id, int componentId, string format, params object[] values)
    {
      Log(type, LogLevel.Info, EntryType.General, id, componentId, null, format, values);
    }

    public void Debug(Type type, string message)
    {
      Log(type, LogLevel.Debug, EntryType.General, -1, -1, null, message);
    }

    public void Debug(Type type, string format, params object[] values)
    {
      Log(type, LogLevel.Debug, EntryType.General, -1, -1, null, format, values);
    }

    public void Debug(Type type, int id, string message)
    {
      Log(type, LogLevel.Debug, EntryType.General, id, -1, null, message);
    }

    public void Debug(Type type, int id, string format, params object[] values)
    {
      Log(type, LogLevel.Debug, EntryType.General, id, -1, null, format, values);
    }

    public void Debug(Type type, int id, int componentId, string message)
    {
      Log(type, LogLevel.Debug, EntryType.General, id, componentId, null, message);
    }

    public void Debug(Type type, int id, int componentId, string format, params object[] values)
    {
      Log(type, LogLevel.Debug, EntryType.General, id, componentId, null, format, values);
    }

    /// <summary>
    /// The returned object is meant for a `using` block: the end entry is written when it is
    /// disposed.
    /// </summary>
    public IDisposable Time(Type type, string message)
    {
      // Passing null parameters makes `LogTime` keep the message verbatim, with no `string.Format`
      // call.
      return LogTime(type, -1, -1, message, null);
    }

    public IDisposable Time(Type type, string format, params object[] values)
    {
      return LogTime(type, -1, -1, format, values);
    }

    public IDisposable Time(Type type, int id, string message)
    {
      return LogTime(type, id, -1, message, null);
    }

    public IDisposable Time(Type type, int id, string format, params object[] values)
    {
      return LogTime(type, id, -1, format, values);
    }

    public IDisposable Time(Type type, int id, int componentId, string message)
    {
      return LogTime(type, id, componentId, message, null);
    }

    public IDisposable Time(Type type, int id, int componentId, string format, params object[] values)
    {
      return LogTime(type, id, componentId, format, values);
    }

    public void EnterFunction(Type type)
    {
      // The id is the `EnterFunction` message number, so the console prefix shows that number, not
      // the type name. The lambda defers the stack walk in `GetFunctionName` until the filter has
      // passed.
      Log(type, LogLevel.Debug, EntryType.General, (int) CommonMessageId.EnterFunction, -1, () => string.Format("Entering function '{0}': ", GetFunctionName()));
    }

    public void EnterFunction(Type type, params object[] argNamesAndValues)
    {
      // `argNamesAndValues` alternates name and value, e.g. ("count", 3, "name", "x") gives "count
      // = 3, name = x".
      Log(type, LogLevel.Debug, EntryType.General, (int)CommonMessageId.EnterFunction, -1, () => FormatMessageWithValuePairs("Entering function '{0}': ", GetFunctionName(), argNamesAndValues));
    }

    public void EnterFunction(Type type, int componentId, params object[] argNamesAndValues)
    {
      Log(type, LogLevel.Debug, EntryType.General, (int)CommonMessageId.EnterFunction, componentId, () => FormatMessageWithValuePairs("Entering function '{0}': ", GetFunctionName(), argNamesAndValues));
    }

    /// <summary>
    /// The caller supplies the name, so no stack walk is made.
    /// </summary>
    public void EnterFunctionWithName(Type type, string functionName, params object[] argNamesAndValues)
    {
      Log(type, LogLevel.Debug, EntryType.General, (int)CommonMessageId.EnterFunction, -1, () => FormatMessageWithValuePairs("Entering function '{0}': ", functionName, argNamesAndValues));
    }

    public void EnterFunctionWithName(Type type, int componentId, string functionName, params object[] argNamesAndValues)
    {
      Log(type, LogLevel.Debug, EntryType.General, (int)CommonMessageId.EnterFunction, componentId, () => FormatMessageWithValuePairs("Entering function '{0}': ", functionName, argNamesAndValues));
    }

    public void LeaveFunction(Type type)
    {
      // The two spaces after "Leaving" pad it to the nine characters of "Entering ", so enter and
      // leave lines align.
      Log(type, LogLevel.Debug, EntryType.General, (int)CommonMessageId.LeaveFunction, -1, () => string.Format("Leaving  function '{0}'", GetFunctionName()));
    }

    public void LeaveFunction(Type type, int componentId)
    {
      Log(type, LogLevel.Debug, EntryType.General, (int)CommonMessageId.LeaveFunction, componentId, () => string.Format("Leaving  function '{0}'", GetFunctionName()));
    }

    public void LeaveFunction(Type type, string functionName)
    {
      // With the name given, the format-and-values path is used; formatting is still deferred by
      // the `Log` wrapper.
      Log(type, LogLevel.Debug, EntryType.General, (int)CommonMessageId.LeaveFunction, -1, null, "Leaving  function '{0}'", functionName);
    }

    public void LeaveFunction(Type type, int componentId, string functionName)
    {
      Log(type, LogLevel.Debug, EntryType.General, (int) CommonMessageId.LeaveFunction, componentId, null, "Leaving  function '{0}'", functionName);
    }

    public void LeaveFunctionWithValue(Type type, object returnValue)
    {
      // `returnValue` is formatted through `{1}`; a null value prints as empty text.
      Log(type, LogLevel.Debug, EntryType.General, (int)CommonMessageId.LeaveFunction, -1, () => string.Format("Leaving  function '{0}': return value = {1}", GetFunctionName(), returnValue));
    }

    public void LeaveFunctionWithValue(Type type, string functionName, object returnValue)
    {
      Log(type, LogLevel.Debug, EntryType.General, (int)CommonMessageId.LeaveFunction, -1, null, "Leaving  function '{0}': return value = {1}", functionName, returnValue);
    }

    public void LeaveFunctionWithValue(Type type, int componentId, string functionName, object returnValue)
    {
      Log(type, LogLevel.Debug, EntryType.General, (int)CommonMessageId.LeaveFunction, componentId, null, "Leaving  function '{0}': return value = {1}", functionName, returnValue);
    }

    public void LeaveFunctionWithValue(Type type, int componentId, object returnValue)
    {
      Log(type, LogLevel.Debug, EntryType.General, (int)CommonMessageId.LeaveFunction, componentId, () => string.Format("Leaving  function '{0}': return value = {1}", GetFunctionName(), returnValue));
    }

    /// <summary>
    /// These checks call the same filter as `Log` with `EntryType.General`, so callers can skip
    /// building costly arguments; id is -1 where none is given.
    /// </summary>
    public bool IsCriticalEnabled(Type type)
    {
      return MeetsAnyLogFilter(LogLevel.Critical, EntryType.General, -1, type);
    }

    public bool IsCriticalEnabled(Type type, int id)
    {
      return MeetsAnyLogFilter(LogLevel.Critical, EntryType.General, id, type);
    }

    public bool IsErrorEnabled(Type type)
    {
      return MeetsAnyLogFilter(LogLevel.Error, EntryType.General, -1, type);
    }

    public bool IsErrorEnabled(Type type, int id)
    {
      return MeetsAnyLogFilter(LogLevel.Error, EntryType.General, id, type);
    }

    public bool IsWarningEnabled(Type type)
    {
      return MeetsAnyLogFilter(LogLevel.Warn, EntryType.General, -1, type);
    }

    public bool IsWarningEnabled(Type type, int id)
    {
      return MeetsAnyLogFilter(LogLevel.Warn, EntryType.General, id, type);
    }

    public bool IsInfoEnabled(Type type)
    {
      return MeetsAnyLogFilter(LogLevel.Info, EntryType.General, -1, type);
    }

    public bool IsInfoEnabled(Type type, int id)
    {
      return MeetsAnyLogFilter(LogLevel.Info, EntryType.General, id, type);
    }

    public bool IsDebugEnabled(Type type)
    {
      return MeetsAnyLogFilter(LogLevel.Debug, EntryType.General, -1, type);
    }

    public bool IsDebugEnabled(Type type, int id)
    {
      return MeetsAnyLogFilter(LogLevel.Debug, EntryType.General, id, type);
    }

    /// <summary>
    /// Does nothing when no client is registered; otherwise the `OnClosing` hook runs before the
    /// slot is cleared.
    /// </summary>
    public void Close()
    {
      if (Instance == null)
        return;
      OnClosing();
      Instance = null;
    }

    /// <summary>
    /// Wraps `FormatMessage` in a closure so the format, its parameters and any exception chain are
    /// turned into text only for entries that pass the filter.
    /// </summary>
    protected void Log(Type type, LogLevel level, EntryType entryType, int id, int componentId, Exception exception,
                       string format, params object[] parameters)
    {
      Log(type, level, entryType, id, componentId, () => FormatMessage(exception, format, parameters));
    }

    /// <summary>
    /// The steps run in order: filter, build the message once, send it to the service, then build
    /// one prefixed line shared by console and debug output.
    /// </summary>
    protected virtual void Log(Type type, LogLevel level, EntryType entryType, int id, int componentId, Func<string> formatMessage)
    {
      if (!MeetsAnyLogFilter(level, entryType, id, type))
        return;
      var message = formatMessage();
      // The service receives the bare message; the bracketed prefix below is built only for
      // console and debug output.
      if (_logMode.HasFlag(LogMode.Service))
        LogToService(type, level, entryType, id, componentId, message);
      if (_logMode.HasFlag(LogMode.Console) || _logMode.HasFlag(LogMode.DebugOutput))
      {
        // Example: level Info, id 12, componentId 3 gives "[Info    ][09:05:01.042][  12][   3]
        // text". The level is left-aligned to 8 characters and the ids are right-aligned to 4.
        var sb = new StringBuilder();
        sb.AppendFormat("[{0,-8}]", level);
        sb.AppendFormat("[{0}]", DateTime.Now.ToString("HH:mm:ss.fff"));
        // A negative id falls back to the type's full name, or "?" for a null type; width 4 is a
        // minimum, so long names are not cut.
        sb.AppendFormat("[{0,4}]", id >= 0 ? id.ToString() : type != null ? type.FullName : "?");
        // Both 0 and -1 leave out the component bracket.
        if (componentId > 0)
          sb.AppendFormat("[{0,4}]", componentId);
        sb.Append(" ");
        sb.Append(message);
        // The console is written only in an interactive session, so a process running without a
        // desktop skips it even with the flag set.
        if (_logMode.HasFlag(LogMode.Console) && Environment.UserInteractive)
          Console.WriteLine(sb.ToString());
        // Sent without a trailing newline.
        if (_logMode.HasFlag(LogMode.DebugOutput))
          OutputDebugString(sb.ToString());
      }
    }

    /// <summary>
    /// If the start entry fails the filter, the shared `Empty` is returned and no end entry is
    /// written either, even if `TimeEnd` would pass.
    /// </summary>
    protected IDisposable LogTime(Type type, int id, int componentId, string format, params object[] parameters)
    {
      if (!MeetsAnyLogFilter(TimeLogLevel, EntryType.TimeStart, id, type))
        return TimeLog.Empty;
      Log(type, TimeLogLevel, EntryType.TimeStart, id, componentId, null, format, parameters);
      // The message is formatted here once and stored for the end entry.
      return new TimeLog(this, type, id, componentId, parameters == null ? format : string.Format(format, parameters));
    }

    /// <summary>
    /// The hook is called by `Close` while `Instance` still refers to a client.
    /// </summary>
    protected virtual void OnClosing()
    {
    }
    /// <summary>
    /// The sink for `LogMode.Service`; it receives the unprefixed message and the original ids.
    /// </summary>
    protected abstract void LogToService(Type type, LogLevel level, EntryType entryType, int id, int componentId, String message);

    /// <summary>
    /// Decides every entry and every `Is…Enabled` query, and is called before any message text is
    /// built.
    /// </summary>
    protected abstract bool MeetsAnyLogFilter(LogLevel level, EntryType entryType, int id, Type type);

    /// <summary>
    /// Example: with format null and an exception "bad" whose inner exception is "x", this returns
    /// "bad", a newline, then "   InvalidOperationException: bad" with its frames, then "
    /// ArgumentException: x" with its frames.
    /// </summary>
    private string FormatMessage(Exception exception, string format, params object[] parameters)
    {
      var messageBuilder = new StringBuilder();
      // `AppendFormat` is used only when values are present, so a message with literal braces and
      // no values is kept as is.
      if (format != null && parameters != null && parameters.Length > 0)
        messageBuilder.AppendFormat(format, parameters);
      else if (format != null)
        messageBuilder.Append(format);
      // The exception message serves as the headline only when there is no format text.
      if (format == null && exception != null)
        messageBuilder.Append(exception.Message);

      if (exception != null)
      {
        // This break uses `Environment.NewLine`, while the lines after it end in "\n".
        messageBuilder.AppendLine();
        while (exception != null)
        {
          messageBuilder.AppendFormat("   {0}: {1}\n", exception.GetType().Name, exception.Message);
          if (exception.StackTrace != null)
          {
            // Converts CRLF to LF before splitting, then drops empty pieces so blank lines never
            // appear; each frame is indented by six spaces.
            var st = exception.StackTrace.Replace("\r\n", "\n");
            foreach (string stackFrame in st.Split('\n'))
            {
              if (!string.IsNullOrEmpty(stackFrame))
                messageBuilder.AppendFormat("      {0}\n", stackFrame);
            }
          }
          // Follows the inner-exception chain to its end, giving each level its own
          // type-and-message header.
          exception = exception.InnerException;
        }
      }
      return messageBuilder.ToString();
    }

    /// <summary>
    /// The header is always written; pairs are read two at a time and an odd trailing element is
    /// dropped, e.g. ("a", 1, "b") gives "a = 1". Null pairs leave only the header, which ends in
    /// ": ".
    /// </summary>
    private string FormatMessageWithValuePairs(string format, object messageParameter, object[] pairs)
    {
      var messageBuilder = new StringBuilder();
      messageBuilder.AppendFormat(format, messageParameter);
      if (pairs != null)
      {
        var count = pairs.Length / 2;
        for (var i = 0; i < count; i++)
        {
          if (i > 0)
            messageBuilder.Append(", ");
          messageBuilder.Append(pairs[2 * i]);
          messageBuilder.Append(" = ");
          messageBuilder.Append(pairs[2 * i + 1]);
        }
      }
      return messageBuilder.ToString();
    }

    /// <summary>
    /// Returns "Type.Method" for the first stack frame whose declaring type is outside
    /// `LogClient`'s namespace, so frames inside the logger are passed over. It returns
    /// "&lt;unknown method&gt;" if no such frame exists.
    /// </summary>
    private string GetFunctionName()
    {
      var functionName = "<unknown method>";
      var nameSpace = typeof (LogClient).Namespace;
      if (nameSpace != null)
      {
        var stackTrace = new StackTrace();
        var frameIndex = 0;
        // The pre-increment starts at frame 1, skipping this method's own frame.
        while (++frameIndex < stackTrace.FrameCount)
        {
          var frame = stackTrace.GetFrame(frameIndex);
          var frameMethodName = frame.GetMethod().Name;
          var frameMethodTypeName = frame.GetMethod().DeclaringType == null ? null : frame.GetMethod().DeclaringType.FullName;
          // Frames with no declaring type are skipped. The test is a plain prefix match on the
          // full type name.
          if (frameMethodTypeName != null && !frameMethodTypeName.StartsWith(nameSpace))
          {
            functionName = string.Format("{0}.{1}", frameMethodTypeName, frameMethodName);
            break;
          }
        }
      }
      return functionName;
    }

    /// <summary>
    /// Captures the start time and context of a `Time` block and writes the end entry when
    /// disposed.
    /// </summary>
    private class TimeLog: IDisposable
    {
      /// <summary>
      /// Null for `Empty` and after the first `Dispose`, which makes `Dispose` a no-op.
      /// </summary>
      private LogClientBase _log;
      private DateTime _startTime;
      private Type _type;
      private int _id;
      private int _componentId;
      private string _message;

      /// <summary>
      /// Creates the shared inert instance returned whenever timing is filtered out.
      /// </summary>
      static TimeLog()
      {
        Empty = new TimeLog();
      }

      private TimeLog() { }

      public TimeLog(LogClientBase log, Type type, int id, int componentId, string message)
      {
        _log = log;
        _startTime = DateTime.Now;
        _type = type;
        _id = id;
        _componentId = componentId;
        _message = message;
      }

      public static TimeLog Empty { get; private set; }

      /// <summary>
      /// Writes one end entry, which passes through the filter again as `TimeEnd`. Example:
      /// disposed 1500 ms after start, it logs "message: 1.5 sec". Clearing `_log` makes a second
      /// call do nothing.
      /// </summary>
      public void Dispose()
      {
        if (_log == null)
          return;
        _log.Log(_type, TimeLogLevel, EntryType.TimeEnd, _id, _componentId, null, "{0}: {1} sec", _message, ((DateTime.Now - _startTime).TotalMilliseconds / 1000.0));
        _log = null;
      }
    }
  }
}
