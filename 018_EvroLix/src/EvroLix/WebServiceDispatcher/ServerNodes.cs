/*
 * Holds the back-end servers read from ServerNodes.xml and chooses where the next session goes.
 * The constructor turns every nodename element into a WebServer and sends each server one initial
 * request. retrieveSessionCounts then polls every server's SessionCount.asmx, storing its count
 * and marking it active or inactive. getNextServer compares weight-to-load ratios among active
 * servers with room left and keeps its pick in m_NextServer between calls, while isAnyServerdown
 * reports whether an unreachable server still had capacity. Counts start at 0 and servers start
 * active, so choices reflect load only after retrieveSessionCounts has run.
 */
using System;
using System.Xml;
using EvroLix.WebServiceDispatcher;
using EvroLix.WebServiceDispatcher.localhost;

namespace EvroLix.WebServiceDispatcher
{
    public class ServerNodes
    {
        private XmlDocument m_XmlDoc;
        private WebServer[] m_Servers;
        /// <summary>
        /// Index of the current pick; it starts at 0 and carries over between getNextServer calls
        /// as the starting point of the comparison.
        /// </summary>
        private int m_NextServer;

        public ServerNodes(String thePath)
        {
            EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("ServerNodes constructor. thePath="+(thePath!=null?thePath:"null"));
            m_NextServer = 0;
            m_XmlDoc = new XmlDocument();
            m_XmlDoc.Load(thePath + "ServerNodes.xml");  
            EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("ServerNodes constructor. XmlDoc.Load() finished successfully.");
            XmlNodeList myServers = m_XmlDoc.GetElementsByTagName("nodename");
            EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("ServerNodes constructor. myServers.Count="+(myServers!=null?myServers.Count.ToString():"null"));

            // No servers in XML -File --> do nothing
            if (myServers.Count == 0)
            {
                // An empty array keeps the other methods' loops valid, and getNextServer then
                // returns null.
                m_Servers = new WebServer[0];
                return;
            }

            m_Servers = new WebServer[myServers.Count];
            int i;
            for (i = 0; i < myServers.Count; i++)
            {
                m_Servers[i] = new WebServer();
                m_Servers[i].setServerName(myServers.Item(i).InnerText);
                // Ensure trailing slash.
                if (!m_Servers[i].getServerName().EndsWith("/"))
                {
                    m_Servers[i].setServerName(m_Servers[i].getServerName() + "/");
                }

                // Each optional attribute overrides a WebServer default; Convert.ToInt32 throws on
                // non-numeric text, which aborts the constructor.
                if (myServers.Item(i).Attributes.GetNamedItem("requestTimeoutMS") != null)
                {
                    m_Servers[i].setTimeoutMS(Convert.ToInt32(myServers.Item(i).Attributes.GetNamedItem("requestTimeoutMS").InnerText));
                }

                if (myServers.Item(i).Attributes.GetNamedItem("weight") != null)
                {
                    m_Servers[i].setWeight(Convert.ToInt32(myServers.Item(i).Attributes.GetNamedItem("weight").InnerText));
                }

                if (myServers.Item(i).Attributes.GetNamedItem("maxSessions") != null)
                {
                    m_Servers[i].setMaxSessionCount(Convert.ToInt32(myServers.Item(i).Attributes.GetNamedItem("maxSessions").InnerText));
                }

                // Sends one getSessionCount request without setting Timeout, and discards both the
                // result and any exception; stored counts and activation are not changed.
                initServer(m_Servers[i].getServerName());
            }
            EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("ServerNodes constructor. End of constructor.");
        }

        public String getNextServer()
        {
            EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("ServerNodes.getNextServer(). Start");
            String returnValue = null;
            for (int i = 0; i < m_Servers.GetLength(0); i++)
            {
                // A zero count is taken as 1 so the divisor is never zero. iLastUsedWeight is read
                // before the switch below, so after a switch it still holds the earlier pick's
                // count.
                int iActualWeight = (m_Servers[i].getSessionCount() > 0 ? m_Servers[i].getSessionCount() : 1);
                int iLastUsedWeight = (m_Servers[m_NextServer].getSessionCount() > 0 ? m_Servers[m_NextServer].getSessionCount() : 1);

                // Leaves the current pick when it is full, or when it is inactive and server i has
                // room, so a usable server replaces it even without a better ratio.
                if ((m_Servers[m_NextServer].getSessionCount() >= m_Servers[m_NextServer].getMaxSessionCount()) ||
                    ((m_Servers[m_NextServer].getSeverActivation() == false) && (m_Servers[i].getSessionCount() < m_Servers[i].getMaxSessionCount())))
                {
                    m_NextServer = i;
                }

                // Moves to server i when it is active, has room and has more weight per session.
                // Example: A has weight 100 and 50 sessions and B has weight 100 and 10 sessions;
                // at i=1 the ratio 100/10=10 beats 100/50=2, so B is chosen.
                if ((m_Servers[i].getSeverActivation() == true) && ((float)m_Servers[i].getWeight() / iActualWeight > (float)m_Servers[m_NextServer].getWeight() / iLastUsedWeight) && (m_Servers[i].getSessionCount() < m_Servers[i].getMaxSessionCount()))
                {
                    m_NextServer = i;
                }
            }

            EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("ServerNodes.getNextServer(). m_NextServer=" + m_NextServer.ToString());
            // The length test keeps an empty array from being indexed; null is returned when the
            // final pick is inactive or full.
            if (m_Servers.GetLength(0) > 0 && m_Servers[m_NextServer].getSeverActivation() == true && (m_Servers[m_NextServer].getSessionCount() < m_Servers[m_NextServer].getMaxSessionCount()))
            {
                returnValue = m_Servers[m_NextServer].getServerName();
            }

            EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("ServerNodes.getNextServer(). returns="+(returnValue!=null?returnValue:"null"));
            return returnValue;
        }

        public bool isAnyServerdown()
        {
            EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("ServerNodes.isAnyServerdown(). Start");
            // A server that failed to answer counts as down only if its last known count was below
            // its maximum, so a server that was full when it stopped answering is ignored.
            for (int i = 0; i < m_Servers.GetLength(0); i++)
            {
                // Check if server did not answer and max capacity is not reached on server.
                if ((m_Servers[i].getSeverActivation() == false) && (m_Servers[i].getSessionCount() < m_Servers[i].getMaxSessionCount()))
                {
                    EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("ServerNodes.isAnyServerdown(). Returns true.");
                    return true;
                }
            }
            EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("ServerNodes.isAnyServerdown(). Returns false.");
            return false;
        }

        public void retrieveSessionCounts()
        {
            EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("ServerNodes.retrieveSessionCounts(). Start.");
            // One proxy is reused, with Timeout and Url reset for each server in turn.
            SessionCount mySessionCount = new SessionCount();
            EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("ServerNodes.retrieveSessionCounts(). returned from new localhost.SessionCount().");
            for (int i = 0; i < m_Servers.GetLength(0); i++)
            {
                try
                {
                    mySessionCount.Timeout = m_Servers[i].getTimeoutMS();
                    mySessionCount.Url = m_Servers[i].getServerName() + "SessionCount.asmx";
                    // On success the count is stored, clamped by WebServer to 0 or more, and the
                    // server is marked active; any exception marks it inactive and keeps its
                    // previous count.
                    m_Servers[i].setSessionCount( mySessionCount.getSessionCount() );
                    m_Servers[i].setServerActivation(true);
                    EvroLix.WebServiceDispatcher.Log.Instance.WriteLine(String.Format("ServerNodes.retrieveSessionCounts(). Server {0} SessionCount={1}",m_Servers[i].getServerName(),m_Servers[i].getSessionCount().ToString()));
                }
                catch (Exception ex)
                {
                    m_Servers[i].setServerActivation(false);
                    EvroLix.WebServiceDispatcher.Log.Instance.WriteLine(String.Format("ServerNodes.retrieveSessionCounts(). Server {0} raised exception={1}", m_Servers[i].getServerName(), ex.ToString()));
                }
            }

        }

        private void initServer(String theServerName)
        {
            SessionCount mySessionCount = new SessionCount();
            try
            {
                mySessionCount.Url = theServerName + "SessionCount.asmx";
                mySessionCount.getSessionCount();
            }
            catch (Exception)
            {
                // not interested in server's response. This is intentionally
            }
        }

        public WebServer[] WebServerArray
        {
            get
            {
                // Returns the internal array itself, so changes made through it affect later
                // selection.
                return m_Servers;
            }
        }
    }
}
