using System;
using System.Collections.Generic;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Dimension Info
	/// </summary>
	public class DimensionInfo
	{
		#region Inner Class
		
		/// <summary>
		/// Dimension shape constants
		/// </summary>
		public class DimensionShape
		{
            /// <summary>
            /// Flat shape
            /// </summary>
			public const string Flat = "F";

            /// <summary>
            /// Parent-Child shape
            /// </summary>
			public const string ParentChild = "P";

            /// <summary>
            /// Multi-level shape
            /// </summary>
			public const string MultiLevel = "M";
		}

		#endregion

        /// <summary>
        ///- '_hasAllLevel' will be set to true if all the levels hierarchy
        /// participate in this dimension
        /// </summary>
        private Boolean _hasAllLevel = false;

        /// <summary>
        /// Holds if the dimension is private (per cube) or not
        /// </summary>
        private Boolean _isPrivate = false;

        /// <summary>
        /// Holds the order in which this dimension was registered w.r.t other dimensions
        /// </summary>
        private Int32 _order;

        /// <summary>
        /// Holds the name of dimension
        /// </summary>
        private String _name = String.Empty;

        /// <summary>
        /// Holds the description of the dimension
        /// </summary>
        private string _description = string.Empty;

        /// <summary>
        /// Holds the name of the table to which this dimension refers
        /// </summary>
        private String _tableName = String.Empty;

        /// <summary>
        /// Holds the shape of this dimension
        /// </summary>
        private String _shape = String.Empty;

        /// <summary>
        /// Holds what is the level naming convention for this dimension when registered
        /// </summary>
        private String _levelNaming = String.Empty;

        /// <summary>
        /// Holds the type of this dimension
        /// </summary>
        private OlapDimensionType _type = OlapDimensionType.Other;

        /// <summary>
        /// Holds the column name for this dimension
        /// </summary>
        private String _columnName = String.Empty;

        /// <summary>
        /// Holds the caption column name for this dimension
        /// </summary>
        private String _captionColumnName = String.Empty;

        /// <summary>
        /// Holds the default member for this dimension
        /// </summary>
        private String _defaultMember = String.Empty;        

        /// <summary>
        /// Holds the name of 'ALL' member for this dimension
        /// </summary>
        private String _allMemberName = String.Empty;

        /// <summary>
        /// Holds the name of the data source view on which this dimension is based
        /// </summary>
        private String _datasourceViewName = String.Empty;

        /// <summary>
        /// Holds the name of the data source on which this dimension is based
        /// </summary>
        private String _datasourceName = String.Empty;

        /// <summary>
        /// Holds the name of cube w.r.to which this dimension was registered
        /// </summary>
        private String _cubeName = String.Empty;

        /// <summary>
        /// Holds the name of the factTable for this dimension
        /// </summary>
        private String _factTableName = String.Empty;

        /// <summary>
        /// Holds the unaryColumn for this dimension
        /// </summary>
        private String _unaryColumn = String.Empty;

        /// <summary>
        /// Holds the CustomRollupExpression for this dimension
        /// </summary>
        private String _customRollupExpression = String.Empty;

        /// <summary>
        /// Holds the CustomRollupColumn for this dimension
        /// </summary>
		private String _customRollupColumn = String.Empty;

        /// <summary>
        /// Holds the CustomRollupPropertiesColumn for this dimension
        /// </summary>
        private String _customRollupPropertiesColumn = String.Empty;


        /// <summary>
        /// Holds the Level Info List which participate in this dimension
        /// </summary>
        private List<LevelInfo> _levelInfoList = new List<LevelInfo>();

        /// <summary>
        /// Holds the Member Property Info List which participate in this dimension
        /// </summary>
        private List<MemberPropertyInfo> _memberPropertyInfoList = new List<MemberPropertyInfo>();

        /// <summary>
        /// Holds the AreMemberNamesUnique flag
        /// </summary>
        private Boolean _areMemberNamesUnique = false;

        /// <summary>
        /// Holds the AllowSiblingsWithSameName flag
        /// </summary>
        private Boolean _allowSiblingsWithSameName = false;

        /// <summary>
        /// Holds the name of the parent dimension this dimension depends on
        /// </summary>
		private String _dependsOnDimension;

        /// <summary>
        /// Name of the dimension
        /// </summary>
        public String Name
		{
			// The shape constants in DimensionShape are single-letter strings, "F", "P" and "M".
			// Shape takes a free string, so any other value is also accepted.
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
        /// Gets or Sets the dimension description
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
        /// Name of the table which holds dimensional information.
        /// </summary>
        public String TableName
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
        /// Shape of the dimension.
        /// </summary>
        public String Shape
		{
			// Unlike CubeDefDimensionData, which uses the OlapDimensionShape enum, the shape here
			// is a string. It is expected to be one of the DimensionShape constants.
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
        /// Level naming of the dimension.
        /// </summary>
        public String LevelNaming
		{
			get
			{
				return _levelNaming;
			}
			set
			{
				_levelNaming = value;
			}
		}

        /// <summary>
        /// Type of the dimension
        /// </summary>
        public OlapDimensionType Type
		{
			// Type defaults to OlapDimensionType.Other.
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
        /// Name of the column which holds surrogate key information
        /// </summary>
        public String ColumnName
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
        /// Name of the column which holds information about the caption of the column with surrogate key.
        /// </summary>
        public String CaptionColumnName
		{
			get
			{
				return _captionColumnName;
			}
			set
			{
				_captionColumnName = value;
			}
		}

        /// <summary>
        /// Gets or Sets the flag indicating if the dimension has an ALL level.
        /// </summary>
        public Boolean HasAllLevel
		{
			// This defaults to false, so a dimension has no ALL level unless it is set.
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
        /// Gets or Sets the default member of the dimension
        /// </summary>
		public String DefaultMember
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
        /// Name of 'ALL' member of the dimension.
        /// </summary>
        public String AllMemberName
		{
			// This is stored apart from HasAllLevel, and nothing here keeps the two consistent.
			get
			{
				return _allMemberName;
			}
			set
			{
				_allMemberName = value;
			}
		}

        /// <summary>
        /// Holds if the dimension is private (per cube) or not
        /// </summary>
        public Boolean IsPrivate
		{
			// This defaults to false, meaning the dimension is shared across cubes unless set.
			get
			{
				return _isPrivate;
			}
			set
			{
				_isPrivate = value;
			}
		}

        /// <summary>
        /// Gets or Sets the data source view name of the dimension
        /// </summary>
        public String DatasourceViewName
        {
            get
            {
                return _datasourceViewName;
            }
            set
            {
                _datasourceViewName = value;
            }
        }

        /// <summary>
        /// Gets or Sets the datasource name of the dimension
        /// </summary>
        public String DatasourceName
        {
            get
            {
                return _datasourceName;
            }
            set
            {
                _datasourceName = value;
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
        /// Name of the fact table
        /// </summary>
        public String FactTableName
		{
			get
			{
				return _factTableName;
			}
			set
			{
				_factTableName = value;
			}
		}

        /// <summary>
        /// Gets or Sets the column name which indicates unary association for a dimension
        /// </summary>
        public String UnaryColumn
		{
			// An empty value means no unary column. Every rollup field here starts empty rather
			// than null.
			get
			{
				return _unaryColumn;
			}
			set
			{
				_unaryColumn = value;
			}
		}

        /// <summary>
        /// Gets or Sets the custom rollup expression
        /// </summary>
        public String CustomRollupExpression
        {
            get
            {
                return _customRollupExpression;
            }
            set
            {
                _customRollupExpression = value;
            }
        }

        /// <summary>
        /// Gets or Sets the custom rollup column
        /// </summary>
        public String CustomRollupColumn
		{
			get
			{
				return _customRollupColumn;
			}
			set
			{
				_customRollupColumn = value;
			}
        }

        /// <summary>
        /// Gets or Sets the custom rollup properties column
        /// </summary>
        public String CustomRollupPropertiesColumn
        {
            get
            {
                return _customRollupPropertiesColumn;
            }
            set
            {
                _customRollupPropertiesColumn = value;
            }
        }

        /// <summary>
        /// Gets or Sets the level info list which are participating in the hierarchy
        /// </summary>
        public List<LevelInfo> LevelInfoList
        {
            // Both lists start empty and the setters accept null. Code that iterates them after a
            // null assignment throws.
            get
            {
                return _levelInfoList;
            }
            set
            {
                _levelInfoList = value;
            }
        }

        /// <summary>
        /// Gets or Sets a member property info list which needs to be defined
        /// </summary>
        public List<MemberPropertyInfo> MemberPropertyInfoList
		{
			get
			{
				return _memberPropertyInfoList;
			}
			set
			{
				_memberPropertyInfoList = value;
			}
        }

        /// <summary>
        /// Gets or Sets the order in which the dimension was registered w.r.t other dimensions
        /// </summary>
        public Int32 Order
		{
			// Order has no initializer, so it starts at 0, the same as the first explicit order.
			// An unset order cannot be told apart from 0.
			get
			{
				return _order;
			}
			set
			{
				_order = value;
			}
		}

        /// <summary>
        /// Gets or Sets the flag which indicates if all the members in the dimension should have
        /// a unique name
        /// </summary>
        public Boolean AreMemberNamesUnique
        {
            // Both uniqueness flags default to false.
            get
            {
                return _areMemberNamesUnique;
            }
            set
            {
                _areMemberNamesUnique = value;
            }
        }

        /// <summary>
        /// Gets or Sets the flag which indicates if all the siblings should have unique names
        /// </summary>
        public Boolean AllowSiblingsWithSameName
        {
            // When this is true, siblings may share a name, which is the opposite of what the
            // summary above says.
            get
            {
                return _allowSiblingsWithSameName;
            }
            set
            {
                _allowSiblingsWithSameName = value;
            }
        }

        /// <summary>
        /// Gets or Sets the name of the parent dimension
        /// </summary>
        public String DependsOnDimension
        {
            // This is the only string in this class that defaults to null rather than empty.
            // Callers must null-check it before comparing or concatenating.
            get
            {
                return _dependsOnDimension;
            }
            set
            {
                _dependsOnDimension = value;
            }
        }
	}
}
