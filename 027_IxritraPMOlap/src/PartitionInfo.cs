using System;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Structure used to pass cube partitioning information between Cube Builders
	/// </summary>
    /// <remarks>
    /// Supports disk (aggregation) or relational partitioning
    /// </remarks>
	public class PartitionInfo
	{
		#region Data members

        /// <summary>
        /// Holds Name of the cube partition
        /// </summary>
        private String _name = String.Empty;

        /// <summary>
        /// Holds Name of the cube
        /// </summary>
        private String _cubeName = String.Empty;

        /// <summary>
        /// Holds Name of the dimension
        /// </summary>
        private String _dimensionName = String.Empty;

        /// <summary>
        /// Holds Name of the attribute
        /// </summary>
        private String _levelName = String.Empty;

        /// <summary>
        /// Holds Slice value for the partition.
        /// </summary>
        /// <remarks>
        /// SliceValue is optional, the default is empty string.
        /// </remarks>
        private String _sliceValue = String.Empty;

        /// <summary>
        /// Holds Storage mode of the partition
        /// </summary>
        private OlapStorageMode _storageMode = OlapStorageMode.Molap;

        /// <summary>
        /// Holds Index processing mode of the partition
        /// </summary>
        private OlapProcessingMode _processingMode = OlapProcessingMode.Regular;

        /// <summary>
        /// Holds Type of the partition
        /// </summary>
        private OlapPartitionType _type;

        /// <summary>
        /// Holds Source of the partition
        /// </summary>
        private object _source;

        /// <summary>
        /// USED BY OLAP COM PRODUCT - Holds whatever object we want to save between build commands.
        /// </summary>
        private object _partitionAMO_saved;

		#endregion

		#region Properties

        /// <summary>
        /// Gets or Sets the name of the cube partition
        /// </summary>
        public String Name
		{
			// Partition info. Strings start empty, storage mode starts at Molap, and processing
			// mode starts at Regular.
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
        /// Gets or Sets the name of the cube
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
        /// Gets or Sets the name of the dimension
        /// </summary>
        public String DimensionName
		{
			get
			{
				return _dimensionName;
			}
			set
			{
				_dimensionName = value;
			}
		}

        /// <summary>
        /// Gets or Sets the name of the attribute
        /// </summary>
        public String LevelName
		{
			get
			{
				return _levelName;
			}
			set
			{
				_levelName = value;
			}
		}

        /// <summary>
        /// Gets or Sets the slice value for the partition.
        /// </summary>
        /// <remarks>
        /// SliceValue is optional, the default is empty string.
        /// </remarks>
        public String SliceValue
		{
			// An empty string means no slice is set.
			get
			{
				return _sliceValue;
			}
			set
			{
				_sliceValue = value;
			}
		}

        /// <summary>
        /// Gets or Sets the storage mode of the partition
        /// </summary>
        public OlapStorageMode StorageMode
		{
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
        /// Gets or Sets the type of the partition
        /// </summary>
        public OlapPartitionType Type
		{
			get
			{
				// Type is left at OlapPartitionType's zero value unless set.
				return _type;
			}
			set
			{
				_type = value;
			}
		}

        /// <summary>
        /// Gets or Sets the source of the partition
        /// </summary>
        public object Source
		{
			get
			{
				// Source is untyped, so the consumer must know what object to expect and cast it.
				return _source;
			}
			set
			{
				_source = value;
			}
		}

        /// <summary>
        /// Gets or Sets the index processing mode of the partition
        /// </summary>
        public OlapProcessingMode ProcessingMode
		{
			get
			{
				return _processingMode;
			}
			set
			{
				_processingMode = value;
			}
		}

        /// <summary>
        /// Gets or Sets the partition's AMO object
        /// </summary>
        public object PartitionAMO_saved
        {
            get
            {
                // This holds any object a builder keeps between build commands. Nothing here reads
                // or validates it.
                return _partitionAMO_saved;
            }
            set
            {
                _partitionAMO_saved = value;
            }
        }

		#endregion
	}
}
