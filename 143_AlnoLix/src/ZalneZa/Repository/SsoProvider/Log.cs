/*
 * Wraps an ISsoProviderLog sink in a single static instance and defines the numeric event ids used
 * for log entries. Init must run before Singleton is used, because Singleton returns null until
 * then; calling Init again keeps the same instance and only replaces the sink. Each Write method
 * converts its enum id to an int and forwards it to the sink. LogMethod, LogMethodParameter and
 * LogResult format calls, arguments and results as debug entries.
 */
namespace ZalneZa.Repository.SsoProvider
{
  using System;
  using System.Collections;
  using ZalneZa.Repository.SsoApi;

  internal enum LogId
  {
    /// <summary>
    /// Ids after CriticalError count up implicitly, so Error is 2 and Warning is 3; the remaining
    /// ids start at 1001.
    /// </summary>
    CriticalError = 1,
    Error,
    Warning,
    // broje ne brisati i ne mijenjati!
    Initialize = 1001,
    Close = 1002,
    InformationalFunction = 1003,
    OpenDialog = 1004,
    CloseDialog = 1005,
    UserGroups = 1006,
    FilterredUsers = 1007,
    MemberValid = 1008,
    CurrentUser = 1009,
    CurrentGroup = 1010,
    UpdateMember = 1011,
    ConfigDefinition = 1012,
    TransformConfig = 1013
  }

  internal class Log
  {
    private static Log _instance;

    private ISsoProviderLog _log;

    private Log()
    {
    }

    public static Log Singleton
    {
      get
      {
        return _instance;
      }
    }

    public static void Init(ISsoProviderLog ssoLog)
    {
      if (_instance == null)
      {
        _instance = new Log();
      }

      _instance._log = ssoLog;
    }

    public void LogMethod(Enum id, string className, string method)
    {
      this.WriteDebug(id, "{0}.{1}", new object[] { className, method });
    }

    /// <summary>
    /// Arrays are written as one debug entry per element, all with the same parameter number, and a
    /// null argument is written as empty; an empty array writes nothing.
    /// </summary>
    public void LogMethodParameter(Enum id, string className, string method, int param, object arg)
    {
      if (arg != null)
      {
        var array = arg as Array;
        if (array != null)
        {
          foreach (var item in array)
          {
            this.WriteDebug(id, "{0}.{1} <param{2}: {3}>", className, method, param, item);
          }
        }
        else
        {
          this.WriteDebug(id, "{0}.{1} <param{2}: {3}>", className, method, param, arg);
        }
      }
      else
      {
        this.WriteDebug(id, "{0}.{1} <param{2}: empty>", className, method, param);
      }
    }

    /// <summary>
    /// Any IEnumerable except a string is expanded into one entry per item, so a string is logged
    /// whole rather than character by character; an empty collection writes nothing.
    /// </summary>
    public void LogResult(Enum id, string className, string method, object result)
    {
      if (result != null)
      {
        var collections = result as IEnumerable;

        if ((collections != null) && !(result is string))
        {
          foreach (var item in collections)
          {
            this.WriteDebug(id, "{0}.{1} <result: {2}>", className, method, item);
          }
        }
        else
        {
          this.WriteDebug(id, "{0}.{1} <result: {2}>", className, method, result);
        }
      }
      else
      {
        this.WriteDebug(id, "{0}.{1} <result: empty>", className, method);
      }
    }

    public void WriteError(Enum id, string message)
    {
      // (int)(object) unboxes the enum, which works only for enums whose underlying type is int,
      // so LogId.Initialize becomes 1001; any other underlying type throws InvalidCastException.
      this._log.LogError((int)(object)id, message);
    }

    public void WriteError(Enum id, string message, params object[] args)
    {
      // message is a composite format string, so literal braces in it must be doubled.
      this._log.LogError((int)(object)id, string.Format(message, args));
    }

    public void WriteWarning(Enum id, string message)
    {
      this._log.LogWarning((int)(object)id, message);
    }

    public void WriteWarning(Enum id, string message, params object[] args)
    {
      this._log.LogWarning((int)(object)id, string.Format(message, args));
    }

    public void WriteInfo(Enum id, string message)
    {
      this._log.LogInfo((int)(object)id, message);
    }

    public void WriteInfo(Enum id, string message, params object[] args)
    {
      this._log.LogInfo((int)(object)id, string.Format(message, args));
    }

    public void WriteDebug(Enum id, string message)
    {
      this._log.LogDebug((int)(object)id, message);
    }

    public void WriteDebug(Enum id, string message, params object[] args)
    {
      this._log.LogDebug((int)(object)id, string.Format(message, args));
    }

    public void Write(Exception e)
    {
      // Exceptions are logged with the fixed id -1, which is outside the LogId values.
      this._log.LogCritical(-1, e);
    }
  }
}
