using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Partial code file for the type: <see cref="ReportingFolderPrintBulkData"/>.
    /// </summary>
    public sealed class ReportingFolderPrintBulkData : BulkDataBase
    {
        /// <summary>
        /// Stays null until ReportingReportPrintBulk is first read; PrepareChildData skips it while
        /// null.
        /// </summary>
        private ReportingReportPrintBulk _bulkReportingReportPrint;

        // This file contains custom code sections.

        #region User code (ReportingFolderPrintBulkData)

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="parentIndex">The index of this object in the parent bulk insert context.</param>
        /// <param name="parentGetter">The parent getter delegate.</param>
        internal ReportingFolderPrintBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(8, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets or sets the value of property "IDReportingFolder". <para/>
        /// This is a mandatory property. <para/>
        /// the selected reporting folder to which that Print layout apply <para/>
        /// </summary>
        /// <value>
        /// The value of the property "IDReportingFolder".
        /// </value>
        /// <remarks>
        ///	the selected reporting folder to which that Print layout apply
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="Guid"/>.
        ///	If no data is found, the returned value is: <see cref="Guid.Empty"/>.
        ///	</para>
        /// </remarks>
        public ObjectId IDReportingFolder
        {
            get
            {
                // Read through DataConversion, so a slot that was never set comes back as an empty
                // id.
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolderPrint.Properties.IDReportingFolder.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderPrint.Properties.IDReportingFolder.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "Name". <para/>
        /// This is a mandatory property. <para/>
        /// the name of the Print layout <para/>
        /// </summary>
        /// <value>
        /// The value of the property "Name".
        /// </value>
        /// <remarks>
        ///	the name of the Print layout
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="string"/>.
        ///	</para>
        /// </remarks>
        public string Name
        {
            get
            {
                // A direct cast; a slot that was never set reads as null.
                return (string)Data[ObjectDescriptors.ReportingFolderPrint.Properties.Name.OrdinalIndex];
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderPrint.Properties.Name.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "Description". <para/>
        /// This is a mandatory property. <para/>
        /// description of the Print layout <para/>
        /// </summary>
        /// <value>
        /// The value of the property "Description".
        /// </value>
        /// <remarks>
        ///	description of the Print layout
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="string"/>.
        ///	</para>
        /// </remarks>
        public string Description
        {
            get
            {
                // Slot 2 starts as an empty string in InitializeDefaultValues, so a fresh item
                // reads "" here instead of null, assuming this property's ordinal is that slot.
                return (string)Data[ObjectDescriptors.ReportingFolderPrint.Properties.Description.OrdinalIndex];
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderPrint.Properties.Description.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "XMLPrintLayoutDefinitionID".
        /// </summary>
        /// <value>
        /// The value of the property "XMLPrintLayoutDefinitionID".
        /// </value>
        /// <remarks>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="Guid"/>.
        ///	If no data is found, the returned value is: <see cref="Guid.Empty"/>.
        ///	</para>
        /// </remarks>
        public ObjectId XMLPrintLayoutDefinitionID
        {
            get
            {
                // Optional link; when it is unset, the getter returns an empty id.
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolderPrint.Properties.IDXMLPrintLayoutDefinition.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderPrint.Properties.IDXMLPrintLayoutDefinition.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "XMLPageLayoutDefinitionID".
        /// </summary>
        /// <value>
        /// The value of the property "XMLPageLayoutDefinitionID".
        /// </value>
        /// <remarks>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="Guid"/>.
        ///	If no data is found, the returned value is: <see cref="Guid.Empty"/>.
        ///	</para>
        /// </remarks>
        public ObjectId XMLPageLayoutDefinitionID
        {
            get
            {
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolderPrint.Properties.IDXMLPageLayoutDefinition.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderPrint.Properties.IDXMLPageLayoutDefinition.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "XMLPrintLayout". <para/>
        /// This is a mandatory property. <para/>
        /// report settings in XML <para/>
        /// </summary>
        /// <value>
        /// The value of the property "XMLPrintLayout".
        /// </value>
        /// <remarks>
        ///	report settings in XML
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="string"/>.
        ///	</para>
        /// </remarks>
        public string XMLPrintLayout
        {
            get
            {
                // A direct cast; a slot that was never set reads as null, because no default is
                // set for this slot.
                return (string)Data[ObjectDescriptors.ReportingFolderPrint.Properties.XMLPrintLayout.OrdinalIndex];
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderPrint.Properties.XMLPrintLayout.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "XMLPageLayout". <para/>
        /// This is a mandatory property. <para/>
        /// the schema of the XML. <para/>
        /// </summary>
        /// <value>
        /// The value of the property "XMLPageLayout".
        /// </value>
        /// <remarks>
        ///	the schema of the XML.
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="string"/>.
        ///	</para>
        /// </remarks>
        public string XMLPageLayout
        {
            get
            {
                return (string)Data[ObjectDescriptors.ReportingFolderPrint.Properties.XMLPageLayout.OrdinalIndex];
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderPrint.Properties.XMLPageLayout.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// The object type.
        /// </summary>
        /// <value>
        /// The object type.
        /// </value>
        internal override ObjectDescriptor ObjectType
        {
            get
            {
                // Tells the batch which descriptor, and so which column order, this item's Data
                // slots follow.
                return ObjectDescriptors.ReportingFolderPrint;
            }
        }

        #endregion

        #region Generated code (default value generated from the Metadata)

        /// <summary>
        /// Initializes the default values for this bulk data item.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // The only default for this type. It lets the Description slot start filled even
            // though the property is mandatory. The slot count of 8 passed to the constructor must
            // cover this index.
            Data[2] = string.Empty;
        }

        #endregion

        #region Generated code (child object preparation)

        /// <summary>
        /// Prepares all child objects for persistency.
        /// </summary>
        /// <param name="dataList">
        /// The data list containing all the data (the current and all his child inserts).
        /// </param>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // The report prints go into dataList after this print layout, so the parent row comes
            // first.
            if (_bulkReportingReportPrint != null)
            {
                _bulkReportingReportPrint.PrepareBulkExecution(dataList);
            }
        }

        /// <summary>
        /// Gets access to the list of child bulk inserts for 'Reporting Report Print' objects.
        /// Return an existing list or initializes a new instance of <see cref="ReportingReportPrintBulk"/>.
        /// For each item added in the returned list, the bulk insert <paramref name="ParentIndex"/> has to be 1
        /// and <see cref="ParentGetter"/> must be a delegate that returns 'Id' (=<see cref="ObjectId"/>.
        /// </summary>
        /// <value>
        /// The list of child bulk insert for the 'Reporting Report Print' objects.
        /// </value>
        public ReportingReportPrintBulk ReportingReportPrintBulk
        {
            get
            {
                // The Id is read lazily through the lambda, so it is taken when the batch is
                // prepared, not when this collection is created.
                return _bulkReportingReportPrint ?? (_bulkReportingReportPrint = new ReportingReportPrintBulk(1, () => Id));
            }
        }

        #endregion
    }
}
