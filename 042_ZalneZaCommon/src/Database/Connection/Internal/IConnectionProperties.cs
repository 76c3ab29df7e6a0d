/*
 * Internal per-keyword descriptors behind the builders: the set can be enumerated as a whole, and
 * each shared keyword is also reachable by name.
 */
using System.Collections.Generic;

namespace ZalneZa.Common.Database.Connection.Internal
{
	internal interface IConnectionProperties : IEnumerable<ConnectionProperty>
	{
		ConnectionProperty Provider { get; }
		ConnectionProperty UserId { get; }
		ConnectionProperty ConnectionLifetime { get; }
		ConnectionProperty ConnectTimeout { get; }
		ConnectionProperty DataSource { get; }
		ConnectionProperty Enlist { get; }
		ConnectionProperty MaxPoolSize { get; }
		ConnectionProperty MinPoolSize { get; }
		ConnectionProperty Password { get; }
		ConnectionProperty Pooling { get; }
	}
}
