using System;
using System.Collections.Generic;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Olap Model.
	/// </summary>
	/// <remarks>
	/// Information defined in this object:
	///		DatabaseInfo
	///		Model
	///		Cubes
	///		Dimensions
	///		Roles
	///		System Parameters.
	/// </remarks>
	public class CubeDefModelData
	{
        /// <summary>
        /// Holds the database name
        /// </summary>
        private string _databaseName = string.Empty;

        /// <summary>
        /// Holds the database description
        /// </summary>
        private string _databaseDescription = string.Empty;

        /// <summary>
        /// Holds the model name
        /// </summary>
        private string _modelName = string.Empty;

        /// <summary>
        /// Holds the model description
        /// </summary>
        private string _modelDescription = string.Empty;

        /// <summary>
        /// Holds the model type (Complex / Simple)
        /// </summary>
        private ModelType _modelType;

        /// <summary>
        /// Holds a list of cubes
        /// </summary>
        private CubeDefList<CubeDefCubeData> _cubes = new CubeDefList<CubeDefCubeData>();

        /// <summary>
        /// Holds a list of roles
        /// </summary>
        private CubeDefList<CubeDefRoleData> _roles = new CubeDefList<CubeDefRoleData>();

        /// <summary>
        /// Holds a list of dimensions
        /// </summary>
        private CubeDefList<CubeDefDimensionData> _dimensions = new CubeDefList<CubeDefDimensionData>();

        /// <summary>
        /// Holds the system parameters as a key value pairs
        /// </summary>
        /// <remarks>
        /// Key = parameter name
        /// Value = parameter value
        /// </remarks>
        private Dictionary<string, string> _systemParameters = new Dictionary<string, string>();

        /// <summary>
        /// Gets or Sets the name of the database
        /// </summary>
        public string DatabaseName
		{
			// Model definition. All strings start empty and all lists start as new empty
			// instances. DatabaseName is the key that CubeDefFinder matches for models.
			get
			{
				return _databaseName;
			}
			set
			{
				_databaseName = value;
			}
		}

        /// <summary>
        /// Gets or Sets the description of the database
        /// </summary>
        public string DatabaseDescription
		{
			get
			{
				return _databaseDescription;
			}
			set
			{
				_databaseDescription = value;
			}
		}

        /// <summary>
        /// Gets or Sets the name of the model
        /// </summary>
        public string ModelName
		{
			get
			{
				return _modelName;
			}
			set
			{
				_modelName = value;
			}
		}

        /// <summary>
        /// Gets or Sets the description of the model
        /// </summary>
        public string ModelDescription
		{
			get
			{
				return _modelDescription;
			}
			set
			{
				_modelDescription = value;
			}
		}

        /// <summary>
        /// Gets or Sets the type of the model
        /// </summary>
        public ModelType Type
		{
			// Type is left at ModelType's zero value unless set.
			get
			{
				return _modelType;
			}
			set
			{
				_modelType = value;
			}
		}

        /// <summary>
        /// Gets or Sets a list of cubes
        /// </summary>
        public CubeDefList<CubeDefCubeData> Cubes
		{
			// The list setters accept null and replace the reference. Later name lookups on that
			// property then throw.
			get
			{
				return _cubes;
			}
			set
			{
				_cubes = value;
			}
		}

        /// <summary>
        /// Gets or Sets a list of roles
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
        /// Gets or Sets the dictionary of system parameters
        /// </summary>
        /// <remarks>
        /// Key = parameter name
        /// Value = parameter value
        /// </remarks>
        public Dictionary<string, string> SystemParameters
        {
            // This is a separate dictionary from each cube's SystemParameters. Nothing here merges
            // the two.
            get
            {
                return _systemParameters;
            }
            set
            {
                _systemParameters = value;
            }
        }

        /// <summary>
        /// Gets or Sets a list of dimensions
        /// </summary>
        public CubeDefList<CubeDefDimensionData> Dimensions
		{
			get
			{
				return _dimensions;
			}
			set
			{
				_dimensions = value;
			}
		}
	}
}
