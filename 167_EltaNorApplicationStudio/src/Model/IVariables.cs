/*
 * Collection of variables that can be enumerated, looked up by ID, position or name, and
 * refreshed.
 */
using System;
using System.Collections.Generic;

namespace EltaNor.ApplicationStudio.Model
{
	public interface IVariables : IEnumerable<IVariable>
	{
		int Count { get; }

		IVariable this[Guid id] { get; }

		IVariable this[int index] { get; }

		IVariable this[string name] { get; }


		void Refresh();
	}
}
