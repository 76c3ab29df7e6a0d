using System;
using System.Collections.Generic;

namespace EltaNor.ApplicationStudio.Model
{
	/// <summary>
	/// A report catalog contains a set of rooit folders which in turn
	/// contain IReport objects. ^
	/// </summary>
	public interface IFolders : IEnumerable<IFolder>
	{
		int Count { get; }

		IFolder this[Guid id] { get; }

		/// <summary>
		/// Unlike IReports, folders cannot be looked up by name.
		/// </summary>
		IFolder this[int index] { get; }

		void Refresh();
	}
}
