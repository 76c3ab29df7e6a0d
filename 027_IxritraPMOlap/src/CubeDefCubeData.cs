using System;
using System.Collections.Generic;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Cube Info
	/// </summary>
	public class CubeDefCubeData
	{
        /// <summary>
        /// Holds the name of the cube
        /// </summary>
        private string _name = string.Empty;

        /// <summary>
        /// Holds the Description of the cube
        /// </summary>
        private string _description = string.Empty;

        /// <summary>
        /// Holds the fact table ID in the form of a string
        /// </summary>
        private string _factTableName = string.Empty;

        /// <summary>
        /// Holds the base fact table ID in the form of a string
        /// </summary>
        private string _baseFactTableName = string.Empty;

        /// <summary>
        /// Hold the measures dimension name
        /// </summary>
        /// <remarks>
        /// Optional, if non present it defaults to "Measures"
        /// </remarks>
        private string _measuresDimensionName = string.Empty;

        /// <summary>
        /// Holds the measures dimension description
        /// </summary>
        /// <remarks>
        /// Optional, will default to the cube description if not present
        /// </remarks>
        private string _measuresDimensionDescription = string.Empty;

        /// <summary>
        /// Holds the type of the cube
        /// </summary>
        private CubeType _type;

        /// <summary>
        /// Holds flag indicating if to ignore this cube when performing a save of commands
        /// </summary>
        private bool _ignoreCmdSave = false;

        /// <summary>
        /// Holds flag indicating if this cube should be accessible to read/write of if only read allowed
        /// </summary>
        private bool _writeEnabled = false;

        /// <summary>
        /// Holds flag indicating the the period and year dimensions are merged
        /// </summary>
        bool _arePeriodYearMerged = true;
        
        /// <summary>
        /// Hold a list of dimensions
        /// </summary>
        private CubeDefList<CubeDefDimensionData> _dimensions = new CubeDefList<CubeDefDimensionData>();

        /// <summary>
        /// Hold a list of commands
        /// </summary>
        private CubeDefList<CubeDefCalculationData> _mdxCubeCommands = new CubeDefList<CubeDefCalculationData>();

        /// <summary>
        /// Hold a list of roles
        /// </summary>
        private CubeDefList<CubeDefRoleData> _roles = new CubeDefList<CubeDefRoleData>();

        /// <summary>
        /// Holds a list of measures
        /// </summary>
        private CubeDefList<CubeDefMeasureData> _measures = new CubeDefList<CubeDefMeasureData>();

        /// <summary>
        /// Holds the system parameters as a key value pairs
        /// </summary>
        /// <remarks>
        /// Key = parameter name
        /// Value = parameter value
        /// </remarks>
        private Dictionary<string, string> _systemParameters = new Dictionary<string, string>();

        /// <summary>
        /// Gets or sets the name of the cube
        /// </summary>
        public string Name
		{
			// Cube definition entry. Every scalar string starts as empty, and every list or
			// dictionary starts as a new empty instance, so a fresh object can be filled without
			// null checks.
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
        /// Gets or sets the description of the cube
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
        /// Gets or sets the current fact table name
        /// </summary>
        public string FactTableName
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
        /// Gets or sets the base fact table name
        /// </summary>
        public string BaseFactTableName
		{
			get
			{
                return _baseFactTableName;
			}
			set
			{
                _baseFactTableName = value;
			}
		}

        /// <summary>
        /// Gets or sets the measures dimension name
        /// </summary>
        /// <remarks>
        /// Will default to "Measures" if not present
        /// </remarks>
        public string MeasuresDimensionName
        {
            // Nothing here applies the "Measures" default. An unset value stays an empty string,
            // and whoever reads it must supply the fallback.
            get
            {
                return _measuresDimensionName;
            }
            set
            {
                _measuresDimensionName = value;
            }
        }

        /// <summary>
        /// Gets or sets the measures dimension description
        /// </summary>
        public string MeasuresDimensionDescription
        {
            // This also stays empty when unset. Any fallback to the cube description has to happen
            // in the code that reads it.
            get
            {
                return _measuresDimensionDescription;
            }
            set
            {
                _measuresDimensionDescription = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the dimension
        /// </summary>
        public CubeType Type
		{
			// Type is left at CubeType's zero value unless set.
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
        /// Gets or sets flag indicating if to ignore this cube when performing a save of commands
        /// </summary>
        public bool IgnoreCmdSave
		{
			get
			{
				return _ignoreCmdSave;
			}
			set
			{
				_ignoreCmdSave = value;
			}
		}

        /// <summary>
        /// Gets or sets flag indicating if this cube should be accessible to read/write or
        /// if only read allowed
        /// </summary>
        public bool WriteEnabled
        {
            // This defaults to false, so a new cube definition is read-only. CubeInfo.WriteEnabled
            // defaults to true instead.
            get
            {
                return _writeEnabled;
            }
            set
            {
                _writeEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the PeriodYear merge
        /// </summary>
        public bool ArePeriodYearMerged
        {
            get
            {
                // This is the only flag in this class that defaults to true.
                return _arePeriodYearMerged;
            }
            set
            {
                _arePeriodYearMerged = value;
            }
        }


        /// <summary>
        /// Gets or sets a list of dimensions
        /// </summary>
        public CubeDefList<CubeDefDimensionData> Dimensions
		{
			// The setters below accept null and replace the list reference. A later FindByName or
			// ContainsName on a null list throws NullReferenceException.
			get
			{
				return _dimensions;
			}
			set
			{
				_dimensions = value;
			}
		}

        /// <summary>
        /// Gets or sets a list of calculations
        /// </summary>
        public CubeDefList<CubeDefCalculationData> Calculations
		{
			get
			{
				// The backing field is named for commands, but it holds the calculation list
				// exposed here.
				return _mdxCubeCommands;
			}
			set
			{
				_mdxCubeCommands = value;
			}
		}

        /// <summary>
        /// Gets or sets a list of roles
        /// </summary>
        public CubeDefList<CubeDefRoleData> Roles
		{
			get
			{
				return _roles;
			}
			set
			{
				_roles = value;
			}
		}

        /// <summary>
        /// Gets or sets a list of measures
        /// </summary>
        public CubeDefList<CubeDefMeasureData> Measures
        {
            get
            {
                return _measures;
            }
            set
            {
                _measures = value;
            }
        }

        /// <summary>
        /// Gets or sets the dictionary of system parameters
        /// </summary>
        /// <remarks>
        /// Key = parameter name
        /// Value = parameter value
        /// </remarks>
        public Dictionary<string, string> SystemParameters
        {
            // The dictionary uses the default case-sensitive comparer, so "Param" and "param" are
            // separate keys. Assigning a new dictionary replaces the old one rather than merging
            // into it.
            get
            {
                return _systemParameters;
            }
            set 
            {
                _systemParameters = value;
            }
        }
	}
}
