namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections.Generic;

    using Bulk;

    using ZalneZa.Common;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Common.Metadata;

    /// <summary>
    /// XML type bulk data.
    /// </summary>
    [CompileVersion("11.0.0.179")]
    public sealed class XMLTypeBulkData : BulkDataBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XMLTypeBulkData"/> class.
        /// </summary>
        /// <param name="parentIndex">Index of the parent object in the bulk operation.</param>
        /// <param name="parentGetter">Function to get id of the parent object.</param>
        internal XMLTypeBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(6, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets or sets the name of the xml type.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            // Each property reads and writes the shared data array at the ordinal index from the
            // xml type descriptor, so slots follow that descriptor rather than declaration order.
            get { return (String)Data[ObjectDescriptors.XMLType.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.XMLType.Properties.Name.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Stored in the data slot given by the descriptor's ordinal index; the empty default in
        /// slot 1 applies until set.
        /// </summary>
        public string Version
        {
            get { return (String)Data[ObjectDescriptors.XMLType.Properties.Version.OrdinalIndex]; }
            set { Data[ObjectDescriptors.XMLType.Properties.Version.OrdinalIndex] = value; }
        }

        public string Description
        {
            get { return (String)Data[ObjectDescriptors.XMLType.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.XMLType.Properties.Description.OrdinalIndex] = value; }
        }

        public string XSD
        {
            get { return (String)Data[ObjectDescriptors.XMLType.Properties.XSD.OrdinalIndex]; }
            set { Data[ObjectDescriptors.XMLType.Properties.XSD.OrdinalIndex] = value; }
        }

        public string DefaultXML
        {
            get { return (String)Data[ObjectDescriptors.XMLType.Properties.DefaultXML.OrdinalIndex]; }
            set { Data[ObjectDescriptors.XMLType.Properties.DefaultXML.OrdinalIndex] = value; }
        }

        #region Overrides

        /// <summary>
        /// Gets the object type.
        /// </summary>
        /// <value>The type of the object.</value>
        internal override ObjectDescriptor ObjectType
        {
            // Tells the base class which descriptor these data slots follow.
            get { return ObjectDescriptors.XMLType; }
        }

        /// <summary>
        /// Initializes the default values of the data.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // Slots 1 and 2 are set to empty strings so an entry without a set version or
            // description holds empty text rather than null.
            Data[1] = String.Empty;
            Data[2] = String.Empty;
        }

        /// <summary>
        /// Left empty, so an xml type entry adds no child data to the list.
        /// </summary>
        protected override void PrepareChildData(System.Collections.Generic.List<TypedObjectData> dataList)
        {
            
        }

        #endregion
    }
}
