namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Role Permission
	/// </summary>
	public class CubeDefRolePermissionData
	{
        /// <summary>
        /// Holds the location of where role enforcement takes place
        /// </summary>
        private RoleEnforcementLocation _enforcementLocation;

        /// <summary>
        /// Holds the name of the dimension association
        /// </summary>
        private string _dimension = string.Empty;

        /// <summary>
        /// Holds flag indicating if to allow administration
        /// </summary>
        private bool _administer = false;

        /// <summary>
        /// Holds the level of acces allowed for the role
        /// </summary>
		private RolePermissionLevel _access;

        /// <summary>
        /// Holds flag indicating if drill through is allowed
        /// </summary>
        private bool _allowDrillThrough = false;

        /// <summary>
        /// Holds flag indicating if linking is allowed
        /// </summary>
        private bool _allowLinking = false;

        /// <summary>
        /// Holds flag indicating if sql queries are allowed
        /// </summary>
        private bool _allowSqlQueries = false;

        /// <summary>
        /// Holds the cell read formula
        /// </summary>
        private string _cellRead = string.Empty;

        /// <summary>
        /// Holds the grant formula if read is denied
        /// </summary>
        private string _cellReadContingent = string.Empty;

        /// <summary>
        /// Holds the cell write formula
        /// </summary>
        private string _cellWrite = string.Empty;

        /// <summary>
        /// Holds flag indicating if write is permitted for this role
        /// </summary>
        private bool _process = false; // drive the write protection

        /// <summary>
        /// Holds flag indicating if read for dimension is permitted
        /// </summary>
        private ReadDefinitionType _readDefinition;

        /// <summary>
        /// Gets or Sets Enforcement Location
        /// </summary>
        public RoleEnforcementLocation EnforcementLocation
        {
            // Role permission. Every bool defaults to false and every expression to an empty
            // string, while the enums start at their zero values.
            get
            {
                return _enforcementLocation;
            }
            set
            {
                _enforcementLocation = value;
            }
        }

        /// <summary>
        /// Gets or Sets the Dimension
        /// </summary>
        public string Dimension
		{
			get
			{
				return _dimension;
			}
			set
			{
				_dimension = value;
			}
		}

        /// <summary>
        /// Gets or Sets the Administer flag
        /// </summary>
        public bool Administer
		{
			get
			{
				return _administer;
			}
			set
			{
				_administer = value;
			}
		}

        /// <summary>
        /// Gets or Sets the Access flag
        /// </summary>
        public RolePermissionLevel Access
		{
			get
			{
				return _access;
			}
			set
			{
				_access = value;
			}
		}

        /// <summary>
        /// Gets or Sets the Allow Drill Through flag
        /// </summary>
        public bool AllowDrillThrough
		{
			get
			{
				return _allowDrillThrough;
			}
			set
			{
				_allowDrillThrough = value;
			}
		}

        /// <summary>
        /// Gets or Sets the Allow Linking flag
        /// </summary>
        public bool AllowLinking
		{
			get
			{
				return _allowLinking;
			}
			set
			{
				_allowLinking = value;
			}
		}

        /// <summary>
        /// Gets or Sets the Allow Sql Queries flag
        /// </summary>
        public bool AllowSqlQueries
		{
			get
			{
				return _allowSqlQueries;
			}
			set
			{
				_allowSqlQueries = value;
			}
		}

        /// <summary>
        /// Gets or Sets the Cell Read Expression
        /// </summary>
		public string CellRead
		{
			// An empty expression means no cell read formula is set.
			get
			{
				return _cellRead;
			}
			set
			{
				_cellRead = value;
			}
		}

        /// <summary>
        /// Gets or Sets the Cell Read Contingent Expression
        /// </summary>
        public string CellReadContingent
        {
            get
            {
                return _cellReadContingent;
            }
            set
            {
                _cellReadContingent = value;
            }
        }

        /// <summary>
        /// Gets or Sets the Cell Write Expression
        /// </summary>
        public string CellWrite
		{
			get
			{
				return _cellWrite;
			}
			set
			{
				_cellWrite = value;
			}
		}

        /// <summary>
        /// Gets or Sets the Process flag
        /// </summary>
        public bool Process
		{
			get
			{
				// Per the field note, this flag drives write protection despite its name.
				return _process;
			}
			set
			{
				_process = value;
			}
		}

        /// <summary>
        /// Gets or Sets the Read Definition flag
        /// </summary>
		public ReadDefinitionType ReadDefinition
		{
			get
			{
				return _readDefinition;
			}
			set
			{
				_readDefinition = value;
			}
		}
	}
}
