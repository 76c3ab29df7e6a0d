using System;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Measure Info
	/// </summary>
	public class CubeDefMeasureData
	{
        /// <summary>
        /// Holds the name of the measure
        /// </summary>
        private string _name = string.Empty;

        /// <summary>
        /// Holds the ID of a measure
        /// </summary>
        private Int32 _id = -1;

        /// <summary>
        /// Gets or Sets the name of the measure
        /// </summary>
        public string Name
		{
			// ID starts at -1 until it is assigned.
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

        /// <summary>
        /// Gets or Sets the measure ID
        /// </summary>
        public Int32 ID
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}
	}
}
