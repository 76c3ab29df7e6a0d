using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;

namespace AlnoLix.ServerAPI.Log
{
    /// <summary>
    /// Log server API 
    /// </summary>        
    /// 
    public interface IDWCoreLogServer
    {
        /// <summary>
        /// This method enqueues an EventLog entry
        /// </summary>
        [OneWay]
        void SaveEventLog(IDWCoreEventLog objEventLog);
    }
}
