/*
 * Funnels provider logging into one ISsoProviderLog sink held by a process-wide instance. Init
 * must run before Singleton is used, since Singleton is null until then. Trace helpers format
 * method calls, parameters and results as debug lines, and every write passes its enum id on as an
 * int.
 */
using System;
using ZalneZa.Repository.SsoApi;
using System.Collections;

namespace ZalneZa.Repository.SsoProvider
{
    internal class Log
    {
        #region Construction

        private Log() { }

        #endregion

        #region Singleton

        static Log _instance;

        public static Log Singleton { get { return _instance; } }

        /// <summary>
        /// The instance is created once, so references taken from Singleton stay valid, while the
        /// sink is replaced on every call.
        /// </summary>
        public static void Init(ISsoProviderLog ssoLog)
        {
            if (_instance == null)
                _instance = new Log();
            _instance._log = ssoLog;
        }

        #endregion

        #region Private Members

        ISsoProviderLog _log;

        #endregion

        #region Methods

        public void LogMethod(Enum id, string className, string method)
        {
            WriteDebug(id, "{0}.{1}", className, method);
        }

        /// <summary>
        /// An array is written one debug line per element under the same parameter number, so an
        /// empty array writes nothing, while null writes an "empty" marker. Example: param 2 with
        /// {a, b} writes "C.M &lt;param2: a&gt;" and then "C.M &lt;param2: b&gt;".
        /// </summary>
        public void LogMethodParameter(Enum id, string className, string method, int param, object arg)
        {
            if (arg != null)
            {
                if (arg is Array)
                {
                    foreach (var item in arg as Array)
                        WriteDebug(id, "{0}.{1} <param{2}: {3}>", className, method, param, item);
                }
                else
                {
                    WriteDebug(id, "{0}.{1} <param{2}: {3}>", className, method, param, arg);
                }
            }
            else
            {
                WriteDebug(id, "{0}.{1} <param{2}: empty>", className, method, param);
            }
        }

        /// <summary>
        /// Any enumerable except a string is expanded item by item, so a lazy sequence is
        /// enumerated once more here. Strings are kept whole rather than split into characters.
        /// </summary>
        public void LogResult(Enum id, string className, string method, object result)
        {
            if (result != null)
            {
                if (result is IEnumerable && !(result is string))
                {
                    foreach (var item in result as IEnumerable)
                        WriteDebug(id, "{0}.{1} <result: {2}>", className, method, item);
                }
                else
                {
                    WriteDebug(id, "{0}.{1} <result: {2}>", className, method, result);
                }
            }
            else
            {
                WriteDebug(id, "{0}.{1} <result: empty>", className, method);
            }
        }

        public void WriteError(Enum id, string message)
        {
            // Unboxing through object to int works only for enums whose underlying type is int;
            // any other underlying type throws InvalidCastException.
            _log.LogError((int)(object)id, message);
        }

        public void WriteError(Enum id, string message, params object[] args)
        {
            // The message is a composite format string, so literal braces in it must be doubled or
            // string.Format throws.
            _log.LogError((int)(object)id, string.Format(message, args));
        }

        public void WriteWarning(Enum id, string message)
        {
            _log.LogWarning((int)(object)id, message);
        }

        public void WriteWarning(Enum id, string message, params object[] args)
        {
            _log.LogWarning((int)(object)id, string.Format(message, args));
        }

        public void WriteInfo(Enum id, string message)
        {
            _log.LogInfo((int)(object)id, message);
        }

        public void WriteInfo(Enum id, string message, params object[] args)
        {
            _log.LogInfo((int)(object)id, string.Format(message, args));
        }

        public void WriteDebug(Enum id, string message)
        {
            _log.LogDebug((int)(object)id, message);
        }

        public void WriteDebug(Enum id, string message, params object[] args)
        {
            _log.LogDebug((int)(object)id, string.Format(message, args));
        }

        public void Write(Exception e)
        {
            // Exceptions go to the critical level under the fixed id -1, not a caller-supplied id.
            _log.LogCritical(-1, e);
        }

        #endregion
    }
}
