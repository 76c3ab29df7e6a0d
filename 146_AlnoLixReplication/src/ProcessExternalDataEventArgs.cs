using System;

namespace AlnoLix.Replication
{
    /// <summary>
    /// Contains information of external data event.
    /// </summary>
    public class ProcessExternalDataEventArgs : EventArgs
    {
        private string m_ExternalDataType;
        private object m_ExternalData;

        /// <summary>
        /// Initialize a new <see cref="ProcessExternalDataEventArgs"/>
        /// </summary>
        /// <param name="externalDataType">Type of external data</param>
        /// <param name="externalData">External Data</param>
        public ProcessExternalDataEventArgs(string externalDataType, object externalData)
        {
            this.m_ExternalDataType = externalDataType;
            this.m_ExternalData = externalData;
        }
        /// <summary>
        /// Type of external data
        /// </summary>
        public string ExternalDataType
        {
            get { return this.m_ExternalDataType; }
        }

        /// <summary>
        /// External data
        /// </summary>
        public object ExternalData
        {
            get { return this.m_ExternalData; }
        }
    }
}
