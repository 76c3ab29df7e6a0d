using System;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

using ZalneZa.Common.Extenders;
using AlnoLix.Tools.Configuration;
using AlnoLix.LogAPI;
using ZalneZa.Common.Xml;

namespace AlnoLix.Tools.Configuration
{
    /// <summary>
    /// Definition of a seperate process used to log network wide
    /// </summary> 
    public class LogServerSink
    {
        string _computerName;
        int _port;

        /// <summary>
        /// Constructor
        /// </summary>
        internal LogServerSink()
        {
        }


        /// <summary>
        /// Constructor
        /// </summary> 
        public LogServerSink(string computerName, int port)
        {
            ComputerName = computerName;
            TcpPort = port;
        }
        /// <summary>
        /// Gets or sets he computer running the LogService
        /// </summary> 
        public string ComputerName
        {
            get { return _computerName; }
            // An empty or whitespace-only computer name is rejected; a null value depends on the
            // extension method.
            set { if (value.IsNullOrEmptyAfterTrim()) throw new InvalidComputerForLogServiceException(); _computerName = value; }
        }
        /// <summary>
        /// Gets or sets TCP/IP port of te listening LogService
        /// </summary>       
        public int TcpPort
        {
            get { return _port; }
            set
            {
                // Only zero is rejected, since an int cannot exceed Int32.MaxValue.
                if ((value == 0) || (value > Int32.MaxValue)) throw new InvalidPortNumberException();
                _port = value;
            }
        }

        /// <summary>
        /// Tests if the configured LogService is reachable or not
        /// </summary>
        /// <returns>True, if the LogService is accessable</returns> 
        public bool TestLogService()
        {
            // An existing TCP channel is reused because registering a second channel of the same
            // name throws in .NET Remoting.
            TcpChannel channel = ChannelServices.RegisteredChannels.OfType<TcpChannel>().FirstOrDefault();

            if (channel == null)
            {

                channel = new TcpChannel();
                ChannelServices.RegisterChannel(channel, false);

            }

            string serverURL = string.Format("tcp://{0}:{1}/{2}", ComputerName, TcpPort, LogService.LogServiceSinkClass);
            // Activator.GetObject only builds a proxy without contacting the server; the property
            // read below makes the first remote call.
            ILogSink logger = Activator.GetObject(typeof(ILogSink), serverURL) as ILogSink;
            // An unreachable service throws from this call instead of returning false, so the only
            // value returned is true.
            LogType logType = logger.LogType;

            return true;
        }

        internal LogServerSink DeepCopy()
        {
            // The copy goes through the validating constructor, so a blank name or a port of zero
            // read by Load throws here.
            return new LogServerSink( _computerName, _port);
        }


        /// <summary>
        /// Save the configuration to the <see cref="XmlBuilder"/>
        /// </summary>
        internal void Save(XmlBuilder builder)
        {
            builder.BeginElement("LogServiceSink");
            builder.AddElement<string>("ComputerName", _computerName);
            builder.AddElement<int>("TcpPort", _port);
            builder.EndElement();
        }

        /// <summary>
        /// Load the configuration from the <see cref="XmlLoader"/>
        /// </summary>
        internal bool Load(XmlLoader loader)
        {
            if (!loader.SelectElement("LogServiceSink"))
                return false;
            // Fields are written directly on load, skipping the name and port checks of the
            // setters.
            loader.ReadElement<string>("ComputerName", out _computerName);
            loader.ReadElement<int>("TcpPort", out _port);
            loader.UnselectElement();
            return true;
        }
    }
}
