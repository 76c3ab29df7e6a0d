/*
 * Contract that receives event log entries and saves them.
 */
using System.Runtime.Remoting.Messaging;

namespace AlnoLix.ServerAPI.Log
{
	public interface IDWCoreLogServer
	{
		/// <summary>
		/// OneWay means a remoting caller does not wait for SaveEventLog or see its exceptions.
		/// </summary>
		[OneWay]
		void SaveEventLog(IDWCoreEventLog objEventLog);
	}
}
