namespace Ixritra.PM.Database
{
    using System;

    using OLAPRequester;

    /// <summary>
    /// Stores information about an OLAP dimension.
    /// </summary>
    public class MDXDimension : MDXElement
    {
        /// <summary>
        /// Gets or set the collection of hierarchies.
        /// </summary>
        public MDXHierarchyCollection Hierarchies
        {
            get
            {
                return this._hierarchies;
            }

            set
            {
                this._hierarchies = value;
            }
        }

        /// <summary>
        /// Null until assigned. Nothing here creates the collection.
        /// </summary>
        private MDXHierarchyCollection _hierarchies;

        /// <summary>
        /// Gets or sets the cube in which this dimension is contained.
        /// </summary>
        public string ParentCube
        {
            get
            {
                return this._parentCube;
            }

            set
            {
                this._parentCube = value;
            }
        }

        private string _parentCube;

        /// <summary>
        /// Gets or sets the index of this dimension in the parent cube.
        /// </summary>
        public int Index
        {
            get
            {
                return this._index;
            }

            set
            {
                this._index = value;
            }
        }

        /// <summary>
        /// This int Index hides the string Index of MDXElement, so code holding an MDXElement
        /// reference reads the string one.
        /// </summary>
        private int _index;

        /// <summary>
        /// Gets or sets the dimension type.
        /// </summary>
        public DimensionTypeEnum DimensionType
        {
            get
            {
                return this._dimensionType;
            }

            set
            {
                this._dimensionType = value;
            }
        }

        /// <summary>
        /// Uninitialized (-1) separates "never set" from the Unknown (0) type.
        /// </summary>
        private DimensionTypeEnum _dimensionType = DimensionTypeEnum.Uninitialized;

        private bool _writeEnabled;

        /// <summary>
        /// Initializes a new instance of the MDXDimension class.
        /// </summary>
        public MDXDimension()
        {
        }

        /// <summary>
        /// Gets or sets whether write is enabled on this dimension.
        /// </summary>
        public bool WriteEnabled
        {
            get
            {
                return this._writeEnabled;
            }

            set
            {
                this._writeEnabled = value;
            }
        }

        /// <summary>
        /// Values are explicit and skip 4. Keep each number as it stands when adding entries.
        /// </summary>
        public enum DimensionTypeEnum
        {
            Uninitialized = -1,
            Unknown = 0,
            Time = 1,
            Measure = 2,
            Other = 3,
            Quantitative = 5,
            Accounts = 6,
            // The planning schedule (account lines) dimension.
            Schedule = Accounts,
            Customers = 7,
            Products = 8,
            Scenario = 9,
            Utility = 10,
            Currency = 11,
            Rates = 12,
            Channel = 13,
            Promotion = 14,
            Organization = 15,
            Organisation = Organization,
            BillOfMaterials = 16,
            Geography = 17,
        }
    }
}
