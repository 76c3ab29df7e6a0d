namespace ZalneZa.Log {
    using System;

    /// <summary>
    /// Logger in which each call names the calling type, which is used for filtering. The id
    /// arguments pack an EventId type in 2 bits together with a number. The componentId arguments
    /// identify the service instance.
    /// </summary>
    public interface ILog {
        /// <summary>
        /// Callback contract through which changes to log filters are received.
        /// </summary>
        ILogChange LogChangeCallback { get; }

        /// <summary>Close all threads of logger.</summary>
        void Close();

        ///<summary>Logs a message and exception with the Critical level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="exception">The exception to log, including its stack trace.</param>
        void Critical(Type type, Exception exception);
        ///<summary>Logs a message and exception with the Critical level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="exception">The exception to log, including its stack trace.</param>
        ///<param name="message">A message to log.</param>
        void Critical(Type type, Exception exception, string message);
        ///<summary>Logs a message and exception with the Critical level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="exception">The exception to log, including its stack trace.</param>
        ///<param name="format">The template string.</param>
        ///<param name="values">The values to format.</param>
        void Critical(Type type, Exception exception, string format, params object[] values);

        ///<summary>Logs a message and exception with the Critical level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="exception">The exception to log, including its stack trace.</param>
        ///<param name="message">A message to log.</param>
        void Critical(Type type, int id, Exception exception, string message);
        ///<summary>Logs a message and exception with the Critical level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="exception">The exception to log, including its stack trace.</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Critical(Type type, int id, Exception exception, string format, params object[] values);

        ///<summary>Logs a message and exception with the Critical level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="exception">The exception to log, including its stack trace.</param>
        ///<param name="message">A message to log.</param>
        void Critical(Type type, int id, int componentId, Exception exception, string message);
        ///<summary>Logs a message and exception with the Critical level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="exception">The exception to log, including its stack trace.</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Critical(Type type, int id, int componentId, Exception exception, string format, params object[] values);
        void Critical(Type type, int id, ComponentId componentId, Exception exception, string format, params object[] values);

        /// <summary> Writes a message with the Critical level, </summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        void Critical(Type type, string message);
        ///<summary>Logs a message with the Critical level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Critical(Type type, string format, params object[] values);
        ///<summary> Writes a message with the Critical level, </summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="message">The message text</param>
        void Critical(Type type, int id, string message);
        ///<summary> Writes a message with the Critical level, </summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Critical(Type type, int id, string format, params object[] values);
        ///<summary> Writes a message with the Critical level, </summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="message">The message text</param>
        void Critical(Type type, int id, int componentId, string message);
        ///<summary> Writes a message with the Critical level, </summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Critical(Type type, int id, int componentId, string format, params object[] values);
        void Critical(Type type, int id, ComponentId componentId, string format, params object[] values);

        ///<summary>Logs a message and exception with the Error level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="exception">Exception containing an error to log.</param>
        void Error(Type type, Exception exception);
        ///<summary>Logs a message and exception with the Error level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="exception">Exception containing an error to log.</param>
        ///<param name="message">Message describing an error.</param>
        void Error(Type type, Exception exception, string message);
        ///<summary>Logs a message and exception with the Error level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="exception">Exception containing an error to log.</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Error(Type type, Exception exception, string format, params object[] values);

        ///<summary>Logs a message and exception with the Error level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="exception">Exception containing an error to log.</param>
        ///<param name="message">Message describing an error.</param>
        void Error(Type type, int id, Exception exception, string message);
        ///<summary>Logs a message and exception with the Error level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="exception">Exception containing an error to log.</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Error(Type type, int id, Exception exception, string format, params object[] values);

        ///<summary>Logs a message and exception with the Error level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="exception">Exception containing an error to log.</param>
        ///<param name="message">Message describing an error.</param>
        void Error(Type type, int id, int componentId, Exception exception, string message);
        ///<summary>Logs a message and exception with the Error level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="exception">Exception containing an error to log.</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Error(Type type, int id, int componentId, Exception exception, string format, params object[] values);
        void Error(Type type, int id, ComponentId componentId, Exception exception, string format, params object[] values);

        /// <summary>Write a message with the Error level</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="message">Message describing an error.</param>
        void Error(Type type, string message);
        /// <summary>Write a message with the Error level</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Error(Type type, string format, params object[] values);
        /// <summary>Write a message with the Error level</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="message">Message describing an error.</param>
        void Error(Type type, int id, string message);
        /// <summary>Write a message with the Error level</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Error(Type type, int id, string format, params object[] values);
        /// <summary>Write a message with the Error level</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="message">Message describing an error.</param>
        void Error(Type type, int id, int componentId, string message);
        /// <summary>Write a message with the Error level</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Error(Type type, int id, int componentId, string format, params object[] values);
        void Error(Type type, int id, ComponentId componentId, string format, params object[] values);

        /// <summary>Write a message with the Warning level</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="message">The message text</param>
        void Warning(Type type, string message);
        /// <summary>Write a message with the Warning level</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Warning(Type type, string format, params object[] values);
        /// <summary>Write a message with the Warning level</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="message">The message text</param>
        void Warning(Type type, int id, string message);
        /// <summary>Write a message with the Warning level</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Warning(Type type, int id, string format, params object[] values);
        /// <summary>Write a message with the Warning level</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="message">The message text</param>
        void Warning(Type type, int id, int componentId, string message);
        /// <summary>Write a message with the Warning level</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Warning(Type type, int id, int componentId, string format, params object[] values);
        void Warning(Type type, int id, ComponentId componentId, string format, params object[] values);

        /// <summary>Write a message with the Info level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="message">The message to log.</param>
        void Info(Type type, string message);
        /// <summary>Write a message with the Info level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Info(Type type, string format, params object[] values);
        /// <summary>Write a message with the Info level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="message">The message to log.</param>
        void Info(Type type, int id, string message);
        /// <summary>Write a message with the Info level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Info(Type type, int id, string format, params object[] values);
        /// <summary>Write a message with the Info level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="message">The message to log.</param>
        void Info(Type type, int id, int componentId, string message);
        /// <summary>Write a message with the Info level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Info(Type type, int id, int componentId, string format, params object[] values);
        void Info(Type type, int id, ComponentId componentId, string format, params object[] values);

        /// <summary>Write a message with the Debug level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="message">The message to log.</param>
        void Debug(Type type, string message);
        /// <summary>Write a message with the Debug level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Debug(Type type, string format, params object[] values);
        /// <summary>Write a message with the Debug level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="message">The message to log.</param>
        void Debug(Type type, int id, string message);
        /// <summary>Write a message with the Debug level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Debug(Type type, int id, string format, params object[] values);
        /// <summary>Write a message with the Debug level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="message">The message to log.</param>
        void Debug(Type type, int id, int componentId, string message);
        /// <summary>Write a message with the Debug level.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        void Debug(Type type, int id, int componentId, string format, params object[] values);
        void Debug(Type type, int id, ComponentId componentId, string format, params object[] values);

        ///<summary>Write a message with time start and eventually writes a message with the time end.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="message">The message to log.</param>
        IDisposable Time(Type type, string message);
        ///<summary>Write a message with time start and eventually writes a message with the time end.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        IDisposable Time(Type type, string format, params object[] values);
        /// <summary>Write a message with time start and eventually writes a message with the time end.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="message">The message to log.</param>
        IDisposable Time(Type type, int id, string message);
        /// <summary>Write a message with time start and eventually writes a message with the time end.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        IDisposable Time(Type type, int id, string format, params object[] values);
        /// <summary>Write a message with time start and eventually writes a message with the time end.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="message">The message to log.</param>
        IDisposable Time(Type type, int id, int componentId, string message);
        /// <summary>Write a message with time start and eventually writes a message with the time end.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        ///<param name="componentId">Id of the service instance we were run </param>
        ///<param name="format">The message text.</param>
        ///<param name="values">The values of function parameters</param>
        IDisposable Time(Type type, int id, int componentId, string format, params object[] values);
        IDisposable Time(Type type, int id, ComponentId componentId, string format, params object[] values);

        ///<summary>Write a function name marker with enter function prefix</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        void EnterFunction(Type type);
        ///<summary>Write a function name marker with enter function prefix</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="argNamesAndValues">Array of pairs, that <p/> 1. element is function argument name, and it should be a string, <p/> 2. element is a function argument value, which could be multi-type </param>
        void EnterFunction(Type type, params object[] argNamesAndValues);
        ///<summary>Write a function name marker with enter function prefix</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="componentId">Id of the service instance we were run</param>
        ///<param name="argNamesAndValues">Array of pairs, that <p/> 1. element is function argument name, and it should be a string, <p/> 2. element is a function argument value, which could be multi-type </param>
        void EnterFunction(Type type, int componentId, params object[] argNamesAndValues);
        ///<summary>Write a function name marker with enter function prefix</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="functionName">The function name</param>
        ///<param name="argNamesAndValues">Array of pairs, that <p/> 1. element is function argument name, and it should be a string, <p/> 2. element is a function argument value, which could be multi-type </param>
        void EnterFunctionWithName(Type type, string functionName, params object[] argNamesAndValues);
        ///<summary>Write a function name marker with enter function prefix</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="componentId">Id of the service instance we were run</param>
        ///<param name="functionName">The function name</param>
        ///<param name="argNamesAndValues">Array of pairs, that <p/> 1. element is function argument name, and it should be a string, <p/> 2. element is a function argument value, which could be multi-type </param>
        void EnterFunctionWithName(Type type, int componentId, string functionName, params object[] argNamesAndValues);

        ///<summary>Write a function name marker with leave function prefix.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        void LeaveFunction(Type type);
        ///<summary>Write a function name marker with leave function prefix.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="componentId">Id of the service instance we were run</param>
        void LeaveFunction(Type type, int componentId);
        ///<summary>Write a function name marker with leave function prefix.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="functionName">The function name</param>
        void LeaveFunction(Type type, string functionName);
        ///<summary>Write a function name marker with leave function prefix.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="componentId">Id of the service instance we were run</param>
        ///<param name="functionName">The function name</param>
        void LeaveFunction(Type type, int componentId, string functionName);

        ///<summary>Write a function name marker with leave function prefix.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="returnValue">A return value of function</param>
        void LeaveFunctionWithValue(Type type, object returnValue);
        ///<summary>Write a function name marker with leave function prefix.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="componentId">Id of the service instance we were run</param>
        ///<param name="returnValue">A return value of function</param>
        void LeaveFunctionWithValue(Type type, int componentId, object returnValue);
        ///<summary>Write a function name marker with leave function prefix.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="functionName">The function name</param>
        ///<param name="returnValue">A return value of function</param>
        void LeaveFunctionWithValue(Type type, string functionName, object returnValue);
        ///<summary>Write a function name marker with leave function prefix.</summary>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="componentId">Id of the service instance we were run</param>
        ///<param name="functionName">The function name</param>
        ///<param name="returnValue">A return value of function</param>
        void LeaveFunctionWithValue(Type type, int componentId, string functionName, object returnValue);

        /// <returns>Whether the Critical level is enabled.</returns>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        bool IsCriticalEnabled(Type type);
        /// <returns>Whether the Critical level is enabled.</returns>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        bool IsCriticalEnabled(Type type, int id);
        /// <returns>Whether the Error level is enabled.</returns>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        bool IsErrorEnabled(Type type);
        /// <returns>Whether the Error level is enabled.</returns>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        bool IsErrorEnabled(Type type, int id);
        /// <returns>Whether the Warning level is enabled.</returns>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        bool IsWarningEnabled(Type type);
        /// <returns>Whether the Warning level is enabled.</returns>
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        bool IsWarningEnabled(Type type, int id);
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        bool IsInfoEnabled(Type type);
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        bool IsInfoEnabled(Type type, int id);
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        bool IsDebugEnabled(Type type);
        ///<param name="type">Type or class that call this function (used for filtering).</param>
        ///<param name="id">The message identificator decomposed from EventId type (2 bits) and number</param>
        bool IsDebugEnabled(Type type, int id);
    }
}
