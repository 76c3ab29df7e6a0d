/*
 * Read-only collection of database aliases that can be enumerated, looked up by ID, position or
 * name, and refreshed.
 */
using System;
using System.Collections.Generic;

namespace EltaNor.ApplicationStudio.Model
{
	public interface IDatabaseAliases : IEnumerable<IDatabaseAlias>
	{
		int Count
		{
			get;
		}

		IDatabaseAlias this[Guid id] { get; }

		IDatabaseAlias this[int index] { get; }

		IDatabaseAlias this[string name] { get; }


		void Refresh();
	}
}
