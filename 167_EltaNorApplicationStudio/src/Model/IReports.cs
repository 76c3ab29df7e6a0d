/*
 * Collection of reports that can be enumerated, looked up by ID, position or name, and refreshed.
 */
using System;
using System.Collections.Generic;

namespace EltaNor.ApplicationStudio.Model
{
	public interface IReports : IEnumerable<IReport>
	{
		int Count { get; }

		IReport this[Guid id] { get; }

		IReport this[int index] { get; }

		IReport this[string name] { get; }


		void Refresh();
	}
}
