/*
 * Single-method interface inherited by both IDatabaseConnector and IReplicationConnect for
 * protocol entries.
 */
using System;
namespace AlnoLix.ServerAPI.Provider
{
	public interface IDatabaseProtocol
	{
		void ProtocolAdministrationAction(string UserName, string Action, string Module, string Status);
	}
}
