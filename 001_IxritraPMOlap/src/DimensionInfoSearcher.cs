using System;
using System.Collections.Generic;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// For seaching using FindIndex
	/// </summary>
	internal class DimensionInfoSearcher
	{
		/// <summary>
		/// Predicate holder for List.FindIndex over DimensionInfo, matching on Name.
		/// </summary>
		private string _dimensionName;

		public DimensionInfoSearcher( string dimensionName )
		{
			_dimensionName = dimensionName;
		}

		// this is a to find an element in a List using a value of a Member property
		public bool FindDimensionName( DimensionInfo dimensionInfo )
		{
			// Ordinal case-insensitive comparison; culture settings never change the result.
			if ( String.Compare( dimensionInfo.Name, _dimensionName, StringComparison.OrdinalIgnoreCase ) == 0 )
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
