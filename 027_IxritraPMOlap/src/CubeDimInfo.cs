using System;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Stores information about a dimension selected while registering a cube
	/// </summary>
	public class CubeDimInfo
	{
		/// <summary>
		/// Holds the name of dimension
		/// </summary>
		private String _dimensionName = String.Empty;

		/// <summary>
		/// Holds the name of cube w.r.to which this dimension was registered
		/// </summary>
		private String _cubeName = String.Empty;

		/// <summary>
		/// Holds the fact table column for the dimension which it refers
		/// </summary>
		private String _factColumn = String.Empty;

		/// <summary>
		/// Holds if the dimension is private (per cube) or not
		/// </summary>
		private Boolean _isPrivate = false;

		/// <summary>
		/// Name of the dimension.
		/// </summary>
		public String DimensionName
		{
			// Every string here starts as empty rather than null. IsPrivate starts false, so a
			// dimension is shared unless marked otherwise.
			get
			{
				return _dimensionName;
			}
			set
			{
				_dimensionName = value;
			}
		}

		/// <summary>
		/// Name of the cube in which the dimension was registered.
		/// </summary>
		public String CubeName
		{
			get
			{
				return _cubeName;
			}
			set
			{
				_cubeName = value;
			}
		}

		/// <summary>
		/// Fact table column reference for the dimension.
		/// </summary>
		public String FactColumn
		{
			// This names the fact table column that the dimension refers to. No check ties it to
			// an actual column of the cube's fact table.
			get
			{
				return _factColumn;
			}
			set
			{
				_factColumn = value;
			}
		}

		/// <summary>
		/// Is the dimension a private dimension or not?
		/// </summary>
		public Boolean IsPrivate
		{
			get
			{
				return _isPrivate;
			}
			set
			{
				_isPrivate = value;
			}
		}
	}
}
