using System;
using System.Collections.Generic;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// For seaching using FindIndex
	/// </summary>
	public class DatabaseInfoSearcher
	{
		/// <summary>
		/// Target name supplied at construction; instances are built per lookup and passed as a
		/// Predicate to List.FindIndex.
		/// </summary>
		private string _databaseName;

		public DatabaseInfoSearcher( string databaseName )
		{
			_databaseName = databaseName;
		}

		// this is a to find an element in a List using a value of a Member property
		public bool FindDatabaseName( DatabaseInfo databaseInfo )
		{
			// Ordinal, case-insensitive comparison, independent of the current culture, so names
			// differing only in case match.
			if ( String.Compare( databaseInfo.Name, _databaseName, StringComparison.OrdinalIgnoreCase ) == 0 )
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
