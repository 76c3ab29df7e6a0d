using System;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Dimension Info
	/// </summary>
	public class CubeDefDimensionData
	{
        #region Data Members

        /// <summary>
        /// Holds the name of the dimension
        /// </summary>
        private string _name = string.Empty;

        /// <summary>
        /// Holds the description of the dimension
        /// </summary>
        private string _description = string.Empty;

        /// <summary>
        /// Holds the table name of the dimension
        /// </summary>
        private string _tableName = string.Empty;

        /// <summary>
        /// Holds the type of the dimension
        /// </summary>
        private OlapDimensionType _type;

        /// <summary>
        /// Holds the shape of the dimension
        /// </summary>
        private OlapDimensionShape _shape;

        /// <summary>
        /// Holds the dimension column in the fact table
        /// </summary>
        private string _factTableColumnName = string.Empty;

        /// <summary>
        /// Holds flag indicating to use a unary column for rollups for a dimension
        /// </summary>
        private bool _useUnaryRollups = false;

        /// <summary>
        /// Holds the expression of a custom rollup
        /// </summary>
        private string _customRollup = string.Empty;

        /// <summary>
        /// Holds flag indicating if this dimension has an ALL level
        /// </summary>
        private Boolean _hasAllLevel = false;

        /// <summary>
        /// Holds the comma delimited list of level names
        /// </summary>
        private String _levelNames = string.Empty;

        /// <summary>
        /// Holds the default member
        /// </summary>
        private String _defaultMember = String.Empty;

        /// <summary>
        /// Holds the list of attributes for the dimension
        /// </summary>
        private CubeDefList<CubeDefAttributeData> _attributes = new CubeDefList<CubeDefAttributeData>();

        /// <summary>
        /// Holds a list of levels for the dimension
        /// </summary>
        private CubeDefList<CubeDefLevelData> _levels = new CubeDefList<CubeDefLevelData>();

        /// <summary>
        /// Holds a list of members for the dimension
        /// </summary>
        private CubeDefList<CubeDefMemberData> _members = new CubeDefList<CubeDefMemberData>();

        #endregion

#region Properties

        /// <summary>
        /// Gets or Sets the name of the dimenson
        /// </summary>
        public string Name
		{
			// Dimension definition. Strings start empty and lists start as new empty instances.
			// This is the type that CubeDefFinder matches by Name.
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
        /// Gets or Sets the description of the dimension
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


        /// <summary>
        /// Gets or Sets the table name of the dimension
        /// </summary>
        public string TableName
		{
			get
			{
				return _tableName;
			}
			set
			{
				_tableName = value;
			}
		}

        /// <summary>
        /// Gets or Sets the type of the dimension
        /// </summary>
		public OlapDimensionType Type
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
        /// Gets or Sets the shape of the dimension
        /// </summary>
		public OlapDimensionShape Shape
		{
			// Shape is the OlapDimensionShape enum here, but a string in DimensionInfo.
			get
			{
				return _shape;
			}
			set
			{
				_shape = value;
			}
		}

        /// <summary>
        /// Gets or Sets the dimension column in the fact table
        /// </summary>
		public string FactTableColumnName
		{
			get
			{
				return _factTableColumnName;
			}
			set
			{
				_factTableColumnName = value;
			}
		}

        /// <summary>
        /// Gets or Sets flag indicating to use a unary column for rollups for a dimension
        /// </summary>
		public bool UseUnaryRollups
		{
			get
			{
				return _useUnaryRollups;
			}
			set
			{
				_useUnaryRollups = value;
			}
		}

        /// <summary>
        /// Gets or Sets the expression of a custom rollup
        /// </summary>
		public string CustomRollup
		{
			// An empty value means no custom rollup, since the expression starts as an empty
			// string.
			get
			{
				return _customRollup;
			}
			set
			{
				_customRollup = value;
			}
		}

        /// <summary>
        /// Gets or Sets flag indicating if this dimension has an ALL Level
        /// </summary>
		public bool HasAllLevel
		{
			get
			{
				return _hasAllLevel;
			}
			set
			{
				_hasAllLevel = value;
			}
		}

        /// <summary>
        /// Gets or Sets the comma delimited list of level names.
        /// </summary>
        /// <remarks>
        /// Some dimensions e.g. time dimension have more than 1 
        /// level name declared per level possible. All of the alias names
        /// are stored in this member.
        /// </remarks>
		public string LevelNames
		{
			// The names are kept as one comma-delimited string, so an alias that contains a comma
			// would be split apart.
			get
			{
				return _levelNames;
			}
			set
			{
				_levelNames = value;
			}
		}

        /// <summary>
        /// Gets or Sets the default member
        /// </summary>
		public string DefaultMember
		{
			get
			{
				return _defaultMember;
			}
			set
			{
				_defaultMember = value;
			}
		}

        /// <summary>
        /// Gets or Sets the attributes for the dimension
        /// </summary>
		public CubeDefList<CubeDefAttributeData> Attributes
		{
			get
			{
				return _attributes;
			}
			set
			{
				_attributes = value;
			}
		}

        /// <summary>
        /// Gets or Sets a list of levels for the dimension
        /// </summary>
		public CubeDefList<CubeDefLevelData> Levels
		{
			get
			{
				return _levels;
			}
			set
			{
				_levels = value;
			}
		}

        /// <summary>
        /// Gets or Sets a list of membres for the dimension
        /// </summary>
		public CubeDefList<CubeDefMemberData> Members
		{
			// CubeDefFinder has no case for CubeDefMemberData. FindByName or ContainsName on a
			// non-empty Members list throws InvalidOperationException.
			get
			{
				return _members;
			}
			set
			{
				_members = value;
			}
		}

        #endregion
	}
}
