/*
 * Disposable connection with a Guid, a name and its driver; Connect takes a ConnectionString.
 */
using System;

namespace EltaNor.DatabaseInterfaces
{
	public interface IDatabaseConnection : IDisposable
	{
		Guid ID { get; }
		string Name { get; }
		IDatabaseDriver Driver { get; }
		bool IsConnected { get; }

		bool Connect(ConnectionString connectionString);
		bool Disconnect();
	}
}
