/*
 * Hosts the log service: Start opens a TCP remoting channel on the configured listening port,
 * publishes a LogServiceSink under a fixed URI, and feeds the sink's single and array events into
 * a Cache. Stop undoes this, disconnecting the sink and unregistering the channel before the cache
 * drains and closes its router. The events arrive on remoting threads, and the Cache serialises
 * them with its own lock.
 */
using System;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

using AlnoLix.Tools.Configuration;

namespace AlnoLix.Log.Service
{
	class Director
	{
		public Director()
		{
		}

		public const string Const_ServerChannelName = "AlnoLix.Log.Service.TcpServerChannelName";

		private Cache m_refCache;

		private LogServiceSink	m_refLogServiceSink;
		private TcpServerChannel m_TcpServerChannel;
        private ObjRef m_refObjRef;


		private void Initialize()
		{
            try
            {
                IRepositoryConfiguration oMachineConfiguration = DWCoreConfiguration.Singleton.MachineConfiguration;

                //Create server channel
                BinaryServerFormatterSinkProvider oBinarySinkProvider = 
                    new BinaryServerFormatterSinkProvider();
                // The Low filter level limits which types the binary formatter will deserialize
                // from incoming calls.
                oBinarySinkProvider.TypeFilterLevel = TypeFilterLevel.Low;
                m_TcpServerChannel = 
                    new TcpServerChannel(Const_ServerChannelName,
                                         oMachineConfiguration.LogService.ListeningPort, 
	                                     oBinarySinkProvider);

                ChannelServices.RegisterChannel(m_TcpServerChannel, false);

                //Create the log sink
                m_refLogServiceSink = new LogServiceSink();

                //Make the object available remotely
                RemotingServices.Marshal(m_refLogServiceSink, "AlnoLix.LogService.LogServiceSink");

                //Get a Marshal object to the remote log service
                m_refObjRef = m_refLogServiceSink.CreateObjRef(typeof(LogServiceSink));

                //Subscribe to client events
                m_refLogServiceSink.LogObjectFired += new AlnoLix.Log.Service.delegLogObjectFired(OnLogObjectFired);
                m_refLogServiceSink.LogObjectsFired += new AlnoLix.Log.Service.delegLogObjectsFired(OnLogObjectsFired);
			
                m_refCache = new Cache();
            }
            catch (Exception e) 
            {
                // Initialization errors are traced and then rethrown, so Start fails for its
                // caller.
                System.Diagnostics.Trace.TraceError(e.ToString());
                throw;
            }
		}

		public void Start()
		{
			Initialize();
		}

		public void Stop()
		{
            try
            {
                RemotingServices.Unmarshal(m_refObjRef, true);
                // Disconnecting the sink before KillCache stops remote calls from feeding the
                // cache while it drains.
                RemotingServices.Disconnect(m_refLogServiceSink);
                ChannelServices.UnregisterChannel(m_TcpServerChannel);

                m_refObjRef = null;
                m_refLogServiceSink = null;

                // Blocks until queued objects are routed and the router is closed; any exception
                // raised in Stop is ignored.
                m_refCache.KillCache();
            }
            catch (Exception e)
            { }
		}

		private void OnLogObjectFired(object sender, LogObjectEventArgs e)
		{
			// Runs on a remoting thread; Cache.Add takes the list lock, so concurrent clients are
			// serialised there.
			m_refCache.Add(e.LogObject);
		}

        private void OnLogObjectsFired(object sender, LogObjectsEventArgs e)
        {
            m_refCache.Add(e.LogObjects);
        }
    }
}
