/*
 * Driver of a DatabaseDriverType that lists servers and creates connections by Guid and name.
 */
using System.Collections.Generic;

namespace EltaNor.DatabaseInterfaces
{
	public interface IDatabaseDriver
	{
		DatabaseDriverType Type { get; }
		List<string> Servers { get; }
		IDatabaseConnection CreateConnection (System.Guid id, string name);
		void Dispose ();
	}
}
