using System;
using System.Collections.Generic;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Used for findIndex method in generic lists
	/// </summary>
	internal class CubeDimInfoSearcher
	{
		/// <summary>
		/// Used as a Predicate with List.FindIndex to locate a CubeDimInfo by dimension name.
		/// </summary>
		private string _dimensionName;

		public CubeDimInfoSearcher( string dimensionName )
		{
			_dimensionName = dimensionName;
		}

		// this is a to find an element in a List using a value of a Member property
		public bool FindDimensionName( CubeDimInfo cubeDimInfo )
		{
			// Ordinal case-insensitive, so the match does not vary with the current culture.
			if ( String.Compare( cubeDimInfo.DimensionName, _dimensionName, StringComparison.OrdinalIgnoreCase ) == 0 )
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
