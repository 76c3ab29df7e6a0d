using System;
using Ixritra.PM.Olap.Constants;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// DimensionData holds the relational information about a particular dimension
	/// </summary>
	public class DimensionData
	{
		/// <summary>
		/// Fields start out empty, and Type starts as Unknown.
		/// </summary>
		public String Name=string.Empty;		
		public string TableName=string.Empty;
        public string Shape = string.Empty;
        public OlapDimensionType Type = OlapDimensionType.Unknown;
        public string Description = string.Empty;        
	}
}
