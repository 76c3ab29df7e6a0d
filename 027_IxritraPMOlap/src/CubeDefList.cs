using System;
using System.Collections.Generic;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Cube Definition Generic List
	/// </summary>
	public class CubeDefList<T> : List<T>
	{
        /// <summary>
        /// Contains the name
        /// </summary>
		public Boolean ContainsName(string objectName)
		{
			// This returns true only when FindByName finds an entry. Element types that
			// CubeDefFinder does not handle throw InvalidOperationException as soon as the list
			// holds an item.
			T category = FindByName(objectName);

			if (category != null)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

        /// <summary>
        /// Finds object by name
        /// </summary>
		public T FindByName(string objectName)
		{
			// A new finder is built per call. The search is linear, case-insensitive, returns the
			// first match, and yields default(T), which is null for these classes, when nothing
			// matches.
			CubeDefFinder<T> cubeDefFinder = new CubeDefFinder<T>(objectName);
			T calc = base.Find(cubeDefFinder.FindName);
			return calc;
		}
	}
}
