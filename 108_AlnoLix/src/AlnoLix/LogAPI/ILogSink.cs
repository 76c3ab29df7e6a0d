using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;

namespace AlnoLix.LogAPI {
    /// <summary>
    ///  Determines the log type for a object implementing <see cref="ILogSink" />
    /// </summary>
    [ComVisible(false)]
    public enum LogType {
        /// <summary>
        /// The numbering differs from LogFilterType in Global, where LogServer is 4 and DebugOutput
        /// is 3.
        /// </summary>
        TextFilePool = 0,
        SystemEventLog = 1,
        Custom = 2,
        LogService = 3,
        DebugOutput = 4
    }

    /// <summary>
    /// All three Write overloads are marked OneWay, so with remoting the caller does not wait and
    /// receives no exceptions from the sink.
    /// </summary>
    [ComVisible(false)]
    public interface ILogSink {

        #region Methods:Public

        /// <summary>
        ///   Writes the specified log object.
        /// </summary>
        /// <param name="logObject">The log object.</param>
        [OneWay]
        void Write(ILogObject logObject);

        /// <summary>
        ///   Writes the specified arr log object.
        /// </summary>
        /// <param name="arrlogObject">The arr log object.</param>
        [OneWay]
        void Write(ILogObject[] arrlogObject);

        /// <summary>
        ///   Writes the specified arr log object stream.
        /// </summary>
        /// <param name="arrlogObjectStream">The arr log object stream.</param>
        [OneWay]
        void Write(byte[] arrlogObjectStream);

        #endregion Methods:Public

        #region Properties:Public


        /// <summary>
        /// Identifies which kind of sink this is.
        /// </summary>
        LogType LogType { get; }

        #endregion Properties:Public
    }
}
