using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using AlnoLix.LogAPI;

namespace AlnoLix.Tools.Log
{
    /// <summary>
    /// The client sink of the log service (AlnoLix.LogService): passes every entry by remoting to
    /// the service's sink at tcp://computer:port/AlnoLix.LogService.LogServiceSink.
    /// </summary>
    internal class LogServiceSink : ILogSink
    {
        private readonly ILogSink _service;

        public LogServiceSink(AlnoLix.Tools.Configuration.LogServerSink config)
        {
            if (!ChannelServices.RegisteredChannels.OfType<TcpChannel>().Any())
                ChannelServices.RegisterChannel(new TcpChannel(), false);
            string url = string.Format("tcp://{0}:{1}/{2}", config.ComputerName, config.TcpPort, "AlnoLix.LogService.LogServiceSink");
            _service = (ILogSink)Activator.GetObject(typeof(ILogSink), url);
        }

        public void Write(ILogObject logObject)
        {
            _service.Write(logObject);
        }

        public void Write(ILogObject[] arrlogObject)
        {
            _service.Write(arrlogObject);
        }

        public void Write(byte[] arrlogObjectStream)
        {
            _service.Write(arrlogObjectStream);
        }

        public LogType LogType
        {
            get { return LogType.LogService; }
        }
    }

    /// <summary>
    /// Writes each entry to the debugger output (System.Diagnostics.Debug).
    /// </summary>
    internal class DebugOutputSink : ILogSink
    {
        public void Write(ILogObject logObject)
        {
            Debug.WriteLine(logObject.ToString());
        }

        public void Write(ILogObject[] arrlogObject)
        {
            foreach (ILogObject logObject in arrlogObject)
                Write(logObject);
        }

        /// <summary>A serialized stream names no entries for the debugger: it is left unwritten.</summary>
        public void Write(byte[] arrlogObjectStream)
        {
        }

        public LogType LogType
        {
            get { return LogType.DebugOutput; }
        }
    }
}
