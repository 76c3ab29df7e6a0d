namespace ZalneZa.Log {
    using System;

    /// <summary>
    /// Logger bound to its caller, so no Type argument is passed. The id and componentId arguments
    /// have the same meaning as in ILog.
    /// </summary>
    public interface ILogger {
        /// <summary>Logs a message and exception with the Critical level.</summary>
        /// <param name="exception">The exception to log, including its stack trace.</param>
        void Critical(Exception exception);
        ///<summary>Logs a message and exception with the Critical level.</summary>
        ///<param name="exception">The exception to log, including its stack trace.</param>
        ///<param name="message">A message to log.</param>
        void Critical(Exception exception, string message);
        ///<summary>Logs a message and exception with the Critical level.</summary>
        ///<param name="exception">The exception to log, including its stack trace.</param>
        ///<param name="format">The template string.</param>
        ///<param name="values">The values to format.</param>
        void Critical(Exception exception, string format, params object[] values);

        ///<summary>Logs a message and exception with the Critical level.</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="exception">The exception to log, including its stack trace.</param>
        ///<param name="message">A message to log.</param>
        void Critical(int id, Exception exception, string message);
        ///<summary>Logs a message and exception with the Critical level.</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="exception">The exception to log, including its stack trace.</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Critical(int id, Exception exception, string format, params object[] values);

        ///<summary>Logs a message and exception with the Critical level.</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="exception">The exception to log, including its stack trace.</param>
        ///<param name="message">A message to log.</param>
        void Critical(int id, int componentId, Exception exception, string message);
        ///<summary>Logs a message and exception with the Critical level.</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="exception">The exception to log, including its stack trace.</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Critical(int id, int componentId, Exception exception, string format, params object[] values);

        /// <summary> Writes a message with the Critical level, </summary>
        void Critical(string message);
        ///<summary>Logs a message with the Critical level.</summary>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Critical(string format, params object[] values);
        ///<summary> Writes a message with the Critical level, </summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="message">The message text</param>
        void Critical(int id, string message);
        ///<summary> Writes a message with the Critical level, </summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Critical(int id, string format, params object[] values);
        ///<summary> Writes a message with the Critical level, </summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="message">The message text</param>
        void Critical(int id, int componentId, string message);
        ///<summary> Writes a message with the Critical level, </summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Critical(int id, int componentId, string format, params object[] values);

        ///<summary>Logs a message and exception with the Error level.</summary>
        ///<param name="exception">Exception containing an error to log.</param>
        void Error(Exception exception);
        ///<summary>Logs a message and exception with the Error level.</summary>
        ///<param name="exception">Exception containing an error to log.</param>
        ///<param name="message">Message describing an error.</param>
        void Error(Exception exception, string message);
        ///<summary>Logs a message and exception with the Error level.</summary>
        ///<param name="exception">Exception containing an error to log.</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Error(Exception exception, string format, params object[] values);

        ///<summary>Logs a message and exception with the Error level.</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="exception">Exception containing an error to log.</param>
        ///<param name="message">Message describing an error.</param>
        void Error(int id, Exception exception, string message);
        ///<summary>Logs a message and exception with the Error level.</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="exception">Exception containing an error to log.</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Error(int id, Exception exception, string format, params object[] values);

        ///<summary>Logs a message and exception with the Error level.</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="exception">Exception containing an error to log.</param>
        ///<param name="message">Message describing an error.</param>
        void Error(int id, int componentId, Exception exception, string message);
        ///<summary>Logs a message and exception with the Error level.</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="exception">Exception containing an error to log.</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Error(int id, int componentId, Exception exception, string format, params object[] values);

        /// <summary>Write a message with the Error level</summary>
        ///<param name="message">Message describing an error.</param>
        void Error(string message);
        /// <summary>Write a message with the Error level</summary>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Error(string format, params object[] values);
        /// <summary>Write a message with the Error level</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="message">Message describing an error.</param>
        void Error(int id, string message);
        /// <summary>Write a message with the Error level</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Error(int id, string format, params object[] values);
        /// <summary>Write a message with the Error level</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="message">Message describing an error.</param>
        void Error(int id, int componentId, string message);
        /// <summary>Write a message with the Error level</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Error(int id, int componentId, string format, params object[] values);

        /// <summary>Write a message with the Warning level</summary>
        ///<param name="message">The message text</param>
        void Warning(string message);
        /// <summary>Write a message with the Warning level</summary>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Warning(string format, params object[] values);
        /// <summary>Write a message with the Warning level</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="message">The message text</param>
        void Warning(int id, string message);
        /// <summary>Write a message with the Warning level</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Warning(int id, string format, params object[] values);
        /// <summary>Write a message with the Warning level</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="message">The message text</param>
        void Warning(int id, int componentId, string message);
        /// <summary>Write a message with the Warning level</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Warning(int id, int componentId, string format, params object[] values);

        /// <summary>Write a message with the Info level.</summary>
        ///<param name="message">The message to log.</param>
        void Info(string message);
        /// <summary>Write a message with the Info level.</summary>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Info(string format, params object[] values);
        /// <summary>Write a message with the Info level.</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="message">The message to log.</param>
        void Info(int id, string message);
        /// <summary>Write a message with the Info level.</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Info(int id, string format, params object[] values);
        /// <summary>Write a message with the Info level.</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="message">The message to log.</param>
        void Info(int id, int componentId, string message);
        /// <summary>Write a message with the Info level.</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        void Info(int id, int componentId, string format, params object[] values);

        /// <summary>Write a message with the Debug level.</summary>
        ///<param name="message">The message to log.</param>
        void Debug(string message);
        /// <summary>Write a message with the Debug level.</summary>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Debug(string format, params object[] values);
        /// <summary>Write a message with the Debug level.</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="message">The message to log.</param>
        void Debug(int id, string message);
        /// <summary>Write a message with the Debug level.</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Debug(int id, string format, params object[] values);
        /// <summary>Write a message with the Debug level.</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="message">The message to log.</param>
        void Debug(int id, int componentId, string message);
        /// <summary>Write a message with the Debug level.</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Debug(int id, int componentId, string format, params object[] values);

        ///<summary>Write a message with time start and eventually writes a message with the time end.</summary>
        ///<param name="message">The message to log.</param>
        IDisposable Time(string message);
        ///<summary>Write a message with time start and eventually writes a message with the time end.</summary>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        IDisposable Time(string format, params object[] values);
        /// <summary>Write a message with time start and eventually writes a message with the time end.</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="message">The message to log.</param>
        IDisposable Time(int id, string message);
        /// <summary>Write a message with time start and eventually writes a message with the time end.</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        IDisposable Time(int id, string format, params object[] values);
        /// <summary>Write a message with time start and eventually writes a message with the time end.</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="message">The message to log.</param>
        IDisposable Time(int id, int componentId, string message);
        /// <summary>Write a message with time start and eventually writes a message with the time end.</summary>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        IDisposable Time(int id, int componentId, string format, params object[] values);

        ///<summary>Write a function name marker with enter function prefix</summary>
        void EnterFunction();
        ///<summary>Write a function name marker with enter function prefix</summary>
        ///<param name="argNamesAndValues">Array of pairs, that <p/> 1. element is function argument name, and it should be a string, <p/> 2. element is a function argument value, which could be multi-type </param>
        void EnterFunction(params object[] argNamesAndValues);
        ///<summary>Write a function name marker with enter function prefix</summary>
        ///<param name="componentId">Id of the service instance we were run</param>
        ///<param name="argNamesAndValues">Array of pairs, that <p/> 1. element is function argument name, and it should be a string, <p/> 2. element is a function argument value, which could be multi-type </param>
        void EnterFunction(int componentId, params object[] argNamesAndValues);
        ///<summary>Write a function name marker with enter function prefix</summary>
        ///<param name="functionName">The function name</param>
        ///<param name="argNamesAndValues">Array of pairs, that <p/> 1. element is function argument name, and it should be a string, <p/> 2. element is a function argument value, which could be multi-type </param>
        void EnterFunctionWithName(string functionName, params object[] argNamesAndValues);
        ///<summary>Write a function name marker with enter function prefix</summary>
        ///<param name="componentId">Id of the service instance we were run</param>
        ///<param name="functionName">The function name</param>
        ///<param name="argNamesAndValues">Array of pairs, that <p/> 1. element is function argument name, and it should be a string, <p/> 2. element is a function argument value, which could be multi-type </param>
        void EnterFunctionWithName(int componentId, string functionName, params object[] argNamesAndValues);

        ///<summary>Write a function name marker with leave function prefix.</summary>
        void LeaveFunction();
        ///<summary>Write a function name marker with leave function prefix.</summary>
        ///<param name="componentId">Id of the service instance we were run</param>
        void LeaveFunction(int componentId);
        ///<summary>Write a function name marker with leave function prefix.</summary>
        ///<param name="functionName">The function name</param>
        void LeaveFunction(string functionName);
        ///<summary>Write a function name marker with leave function prefix.</summary>
        ///<param name="componentId">Id of the service instance we were run</param>
        ///<param name="functionName">The function name</param>
        void LeaveFunction(int componentId, string functionName);

        ///<summary>Write a function name marker with leave function prefix.</summary>
        ///<param name="returnValue">A return value of function</param>
        void LeaveFunctionWithValue(object returnValue);
        ///<summary>Write a function name marker with leave function prefix.</summary>
        ///<param name="componentId">Id of the service instance we were run</param>
        ///<param name="returnValue">A return value of function</param>
        void LeaveFunctionWithValue(int componentId, object returnValue);
        ///<summary>Write a function name marker with leave function prefix.</summary>
        ///<param name="functionName">The function name</param>
        ///<param name="returnValue">A return value of function</param>
        void LeaveFunctionWithValue(string functionName, object returnValue);
        ///<summary>Write a function name marker with leave function prefix.</summary>
        ///<param name="componentId">Id of the service instance we were run</param>
        ///<param name="functionName">The function name</param>
        ///<param name="returnValue">A return value of function</param>
        void LeaveFunctionWithValue(int componentId, string functionName, object returnValue);

        /// <returns>Whether the Critical level is enabled.</returns>
        bool IsCriticalEnabled();
        /// <returns>Whether the Critical level is enabled.</returns>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        bool IsCriticalEnabled(int id);
        /// <returns>Whether the Error level is enabled.</returns>
        bool IsErrorEnabled();
        /// <returns>Whether the Error level is enabled.</returns>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        bool IsErrorEnabled(int id);
        /// <returns>Whether the Warning level is enabled.</returns>
        bool IsWarningEnabled();
        /// <returns>Whether the Warning level is enabled.</returns>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        bool IsWarningEnabled(int id);
        /// <summary>
        /// Whether the Info level is enabled.
        /// </summary>
        bool IsInfoEnabled();
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        bool IsInfoEnabled(int id);
        /// <summary>
        /// Whether the Debug level is enabled.
        /// </summary>
        bool IsDebugEnabled();
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        bool IsDebugEnabled(int id);
    }
}
