/*
 * Keeps one back-end server's settings and its last polled state for ServerNodes, through plain
 * getter and setter pairs.
 */
using System;

namespace EvroLix.WebServiceDispatcher
{
    public class WebServer
    {
        private String m_ServerName;
        private int m_SessionCount;
        private int m_TimeoutMS;
        private int m_Weight;
        private int m_MaxSessionCount;
        private bool m_Activated;

        /// <summary>
        /// Defaults used when ServerNodes.xml gives no attribute: a 100 ms timeout, weight 100, at
        /// most 1000 sessions, and active until a poll fails.
        /// </summary>
        public WebServer()
        {
            m_ServerName = null;
            m_SessionCount = 0;
            m_TimeoutMS = 100;
            m_Weight = 100;
            m_MaxSessionCount = 1000;
            m_Activated = true; // WebServer is initally activated.
        }

        public void setServerName(String theServerName)
        {
            m_ServerName = theServerName;
        }

        public String getServerName()
        {
            return m_ServerName;
        }

        public void setSessionCount(int theSessionCount)
        {
            // Negative counts are stored as 0.
            m_SessionCount = (theSessionCount >= 0 ? theSessionCount : 0);
        }

        public int getSessionCount()
        {
            return m_SessionCount;
        }

        public void setTimeoutMS(int theTimeoutMS)
        {
            // A zero or negative timeout falls back to 100 ms.
            m_TimeoutMS = (theTimeoutMS > 0 ? theTimeoutMS : 100);
        }

        public int getTimeoutMS()
        {
            return m_TimeoutMS;
        }

        public void setWeight(int theWeight)
        {
            // Stored as given; ServerNodes divides it by the session count to rank servers.
            m_Weight = theWeight;
        }

        public int getWeight()
        {
            return m_Weight;
        }

        public void setMaxSessionCount(int theMaxSessionCount)
        {
            // Stored unchecked; a value of 0 or less makes the server always count as full, since
            // counts are never negative.
            m_MaxSessionCount = theMaxSessionCount;
        }

        public int getMaxSessionCount()
        {
            return m_MaxSessionCount;
        }

        public void setServerActivation(bool  isActivated)
        {
            m_Activated = isActivated;
        }

        public bool getSeverActivation()
        {
            return m_Activated;
        }
    }
}
