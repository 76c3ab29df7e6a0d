/*
 * Immutable carriers for either one log object or an array of them, passed from LogServiceSink
 * events to their subscribers.
 */
using System;
using AlnoLix.LogAPI;

namespace AlnoLix.Log.Service
{
	public class LogObjectEventArgs : EventArgs
	{
		private ILogObject	m_LogObject;

		public LogObjectEventArgs(ILogObject logObject)
		{
			m_LogObject = logObject;
		}

		public ILogObject LogObject
		{
			get{return m_LogObject;}
		}
    }

    public class LogObjectsEventArgs : EventArgs
    {
        private ILogObject[] m_LogObjects;

        public LogObjectsEventArgs(ILogObject[] logObjects)
        {
            // The array reference is stored as given, not copied.
            m_LogObjects = logObjects;
        }

        public ILogObject[] LogObjects
        {
            get { return m_LogObjects; }
        }
    }
}
