using System;
using System.Collections.Generic;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Information about a cube
	/// </summary>
	public class CubeInfo
	{
		#region Data Members

        /// <summary>
        /// Holds the name of the cube
        /// </summary>
        private String _name = String.Empty;

        /// <summary>
        /// Holds the description of the cube
        /// </summary>
        private string _description = string.Empty;

        /// <summary>
        /// Holds the initial number of rows
        /// </summary>
        private Int32 _initialFactTableSize;

        /// <summary>
        /// Holds the name of the data source view for the cube
        /// </summary>
        private String _datasourceViewName = String.Empty;

        /// <summary>
        /// Holds the name of the datasource for the cube
        /// </summary>
        private String _datasourceName = String.Empty;

        /// <summary>
        /// Holds the name of the base fact table for the cube
        /// </summary>
        private String _baseFactTableName = String.Empty;

        /// <summary>
        /// Holds the name of the fact table for the cube
        /// </summary>
        private String _factTableName = String.Empty;

        /// <summary>
        /// Holds the storage mode of the cube
        /// </summary>
        private OlapStorageMode _storageMode;

        /// <summary>
        /// Holds the list of all dimension info associated with the cube
        /// </summary>
        private List<CubeDimInfo> _dimensionList = new List<CubeDimInfo>();

        /// <summary>
        /// Holds the list of all measure info associated with the cube
        /// </summary>
        private List<MeasureInfo> _measureList = new List<MeasureInfo>();

        /// <summary>
        /// Holds the flag which indicates if this cube should be accessible for read/write or
        /// only read allowed
        /// </summary>
        private bool _writeEnabled = true;

        #endregion

        /// <summary>
        /// Name of the cube
        /// </summary>
        public String Name
		{
			// Cube registration info. WriteEnabled defaults to true here, unlike CubeDefCubeData,
			// where it defaults to false.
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
        /// Gets or Sets the description of the cube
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
        /// Gets or Sets the initial number of rows
        /// </summary>
        public Int32 InitialFactTableSize
		{
			// InitialFactTableSize starts at 0, and nothing here rejects negative values.
			get
			{
				return _initialFactTableSize;
			}
			set
			{
				_initialFactTableSize = value;
			}
		}


        /// <summary>
        /// Gets or Sets the data source view name of the cube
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
        /// Gets or Sets the data source name of the cube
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
        /// Name of the base fact table.
        /// </summary>
        public String BaseFactTableName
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
        /// Name of the fact table.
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
        /// Storage mode of the cube
        /// </summary>
        public OlapStorageMode StorageMode
		{
			// StorageMode starts at OlapStorageMode's zero value, while PartitionInfo starts its
			// storage mode at Molap.
			get
			{
				return _storageMode;
			}
			set
			{
				_storageMode = value;
			}
		}

        /// <summary>
        /// List of dimensions associated with the cube
        /// </summary>
        public List<CubeDimInfo> DimensionList
		{
			// Both lists start empty and the setters accept null. No check keeps each entry's
			// CubeName equal to this cube's Name.
			get
			{
				return _dimensionList;
			}
			set
			{
				_dimensionList = value;
			}
		}

        /// <summary>
        /// List of measure info associated with the cube
        /// </summary>
        public List<MeasureInfo> MeasureList
		{
			get
			{
				return _measureList;
			}
			set
			{
				_measureList = value;
			}
		}

        /// <summary>
        /// Gets or Sets the flag which indicates if this cube should be accessible for read/write or
        /// only read allowed
        /// </summary>
        public bool WriteEnabled
        {
            get
            {
                return _writeEnabled;
            }
            set
            {
                _writeEnabled = value;
            }
        }
	}
}
