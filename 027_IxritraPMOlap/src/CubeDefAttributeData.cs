using System;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Attribute Info
	/// </summary>
	public class CubeDefAttributeData
	{
		#region Data Member

        /// <summary>
        /// Holds the name of the attribute
        /// </summary>
        private string _name = string.Empty;

        /// <summary>
        /// Holds the type of the attribute
        /// </summary>
        private OlapAttributeType _type;

        /// <summary>
        /// Holds the column name associated with the attribute
        /// </summary>
        private string _columnName = string.Empty;

        /// <summary>
        /// Holds the column type associated with the attribute
        /// </summary>
        private string _columnType = string.Empty;

		#endregion

        /// <summary>
        /// Gets or Sets the attribute name
        /// </summary>
        public string Name
		{
			// Attribute entry. The strings start as empty, and Type starts at the enum's zero
			// value.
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
        /// Gets or Sets the attribute type
        /// </summary>
        public OlapAttributeType Type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}

        /// <summary>
        /// Gets or Sets the attribute column name
        /// </summary>
        public string ColumnName
		{
			get
			{
				return _columnName;
			}
			set
			{
				_columnName = value;
			}
		}

        /// <summary>
        /// Gets or Sets the attribute column type 
        /// </summary>
        public string ColumnType
		{
			// The column type is a free string and is not checked against any known set of types.
			get
			{
				return _columnType;
			}
			set
			{
				_columnType = value;
			}
		}
	}
}
