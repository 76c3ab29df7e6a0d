using System;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Stores information about the Temp database of Olap
	/// </summary>
	public class DatabaseInfo
	{
		#region Data Members

        /// <summary>
        /// Holds the name of the database
        /// </summary>
        private String _name = String.Empty;

        /// <summary>
        /// Holds description of the database
        /// </summary>
        private string _description = string.Empty;

		#endregion

        /// <summary>
        /// Name of the database.
        /// </summary>
        public String Name
		{
			// Both strings start as empty, and no validation is applied to them.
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
        /// Gets or Sets the database description
        /// </summary>
        public string Description
		{
			get
			{
				return _description;
			}
			set 
			{
				_description = value;
			}
		}
	}
}
