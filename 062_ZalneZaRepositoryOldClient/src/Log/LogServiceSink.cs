/*
 * Forwards log entries to a remote log service over .NET Remoting on TCP. The constructor builds a
 * proxy from the configured host and port, and registers a TCP channel only when none is
 * registered yet. Single entries go to the proxy as they are, while batches are XML-serialized as
 * a LogObject array and sent as bytes. When no proxy was made, every write does nothing.
 */
#region Imports

using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Remoting;
using System.Net.Sockets;
using AlnoLix.LogAPI;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels;
using ZalneZa.Repository.OldClient.Configuration;

#endregion

namespace ZalneZa.Repository.OldClient.Log
{
    /// <summary>
    /// Implements a log sink that forwards the log objects
    /// to the remote log service through a TCP remoting channel
    /// </summary>
    internal class LogServiceSink : ILogSink
    {
        #region Data members

        /// <summary>
        /// Formatted with the host name and the port.
        /// </summary>
        protected const string Const_RemotingURL = "tcp://{0}:{1}/AlnoLix.LogService.LogServiceSink";

        protected LogServerSink m_refLogServerSinkConfig;

        protected ILogSink m_refLogSink;
        #endregion

        #region Constructor and destructor

        /// <summary>
        /// The proxy is set up once, here; a later change to the server settings has no effect on
        /// this instance.
        /// </summary>
        public LogServiceSink(LogServerSink logServiceSink)
        {
            m_refLogServerSinkConfig = logServiceSink;
            Initialize();
        }

        protected void Initialize()
        {
            try
            {
                // A proxy is made only for a non-empty host name and a port above 1; otherwise
                // m_refLogSink stays null.
                if (m_refLogServerSinkConfig.ComputerName.Length > 0 && m_refLogServerSinkConfig.TcpPort > 1)
                {
                    string strURL = string.Format(Const_RemotingURL, m_refLogServerSinkConfig.ComputerName, m_refLogServerSinkConfig.TcpPort.ToString());
                    bool bExist = false;
                    // Any TcpChannel already registered in the application domain is used instead
                    // of registering another one.
                    foreach (IChannel ich in ChannelServices.RegisteredChannels)
                    {
                        if (ich is TcpChannel)
                        {
                            bExist = true;
                            break;
                        }
                    }
                    TcpChannel tcpChannel = null;
                    if (bExist == false)
                    {
                        tcpChannel = new TcpChannel();
                        ChannelServices.RegisterChannel(tcpChannel, false);
                    }
                    this.m_refLogSink = (ILogSink)Activator.GetObject(typeof(ILogSink), strURL);
                    // Reading a property makes the first remote call, so an unreachable service
                    // fails here rather than on the first write.
                    LogType value = m_refLogSink.LogType;
                }
            }
            catch (SocketException)
            {
                // A socket failure clears the proxy so all writes become no-ops; any other
                // exception leaves the proxy as created.
                m_refLogSink = null;
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region ILogSink Members

        /// <summary>
        /// Writes a log object to the log sink
        /// </summary>
        /// <param name="logObject">The log object</param>
        public void Write(ILogObject logObject)
        {
            if (logObject != null)
            {
                try
                {
                    // Failures of the remote call are swallowed, so the entry is lost without
                    // notice.
                    if (m_refLogSink != null)
                    {
                        this.m_refLogSink.Write(logObject);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Writes a log array of objects to the log sink
        /// </summary>
        /// <param name="arrlogObject">The log array of objects</param>
        public void Write(ILogObject[] arrlogObject)
        {
            if (arrlogObject != null)
            {
                try
                {
                    if (m_refLogSink != null)
                    {
                        // Each entry must be a LogObject, the concrete type given to
                        // XmlSerializer; any other implementation makes the cast throw, and the
                        // catch drops the whole batch.
                        LogObject[] arrlogObj = new LogObject[arrlogObject.Length];
                        for (int nCont = 0; nCont < arrlogObject.Length; nCont++)
                        {
                            arrlogObj[nCont] = (LogObject)arrlogObject[nCont];
                        }
                        XmlSerializer xmlSerial = new XmlSerializer(typeof(LogObject[]));
                        MemoryStream xmlMStream = new MemoryStream();
                        xmlSerial.Serialize(xmlMStream, arrlogObj);
                        byte[] arrOptStream = xmlMStream.ToArray();
                        xmlMStream.Close();
                        // The remote sink receives the batch through its byte-array overload.
                        m_refLogSink.Write(arrOptStream);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Writes a log file from the stream data in a byte array
        /// </summary>
        /// <param name="arrlogObjectStream">The log entries</param>
        public void Write(byte[] arrlogObjectStream)
        {
            
        }

        /// <summary>
        /// Retrieves the log sink type
        /// </summary>
        public LogType LogType
        {
            get
            {
                return LogType.LogService;
            }
        }
        #endregion
    }
}
