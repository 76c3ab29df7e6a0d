using System;
using System.Collections.Generic;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// For seaching using FindIndex
	/// </summary>
	internal class LevelInfoSearcher
	{
		/// <summary>
		/// Predicate holder for List.FindIndex over LevelInfo, matching on Name.
		/// </summary>
		private string _levelName;

		public LevelInfoSearcher( string levelName )
		{
			_levelName = levelName;
		}

		// this is a to find an element in a List using a value of a Member property
		public bool FindLevelName( LevelInfo levelInfo )
		{
			// Ordinal case-insensitive; the first level whose name differs only in case is the one
			// found.
			if ( String.Compare( levelInfo.Name, _levelName, StringComparison.OrdinalIgnoreCase ) == 0 )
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
