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
    /// Partial code file for the type: <see cref="ReportingFolderUserPermissionBulkData"/>.
    /// </summary>
    public sealed class ReportingFolderUserPermissionBulkData : BulkDataBase
    {
        // This file contains custom code sections.

        #region User code (ReportingFolderUserPermissionBulkData)

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="parentIndex">The index of this object in the parent bulk insert context.</param>
        /// <param name="parentGetter">The parent getter delegate.</param>
        internal ReportingFolderUserPermissionBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(4, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets or sets the value of property "ReportingFolderID". <para/>
        /// This is a mandatory property. <para/>
        /// FK to the Reporting Folder table <para/>
        /// </summary>
        /// <value>
        /// The value of the property "ReportingFolderID".
        /// </value>
        /// <remarks>
        ///	FK to the Reporting Folder table
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="Guid"/>.
        ///	If no data is found, the returned value is: <see cref="Guid.Empty"/>.
        ///	</para>
        /// </remarks>
        public ObjectId ReportingFolderID
        {
            get
            {
                // Read through DataConversion, so a slot that was never set comes back as an empty
                // id.
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolderUserPermission.Properties.IDFolderReport.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderUserPermission.Properties.IDFolderReport.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "AuthorizationObjectID". <para/>
        /// This is a mandatory property. <para/>
        /// FK to the Authorization Object table <para/>
        /// </summary>
        /// <value>
        /// The value of the property "AuthorizationObjectID".
        /// </value>
        /// <remarks>
        ///	FK to the Authorization Object table
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="Guid"/>.
        ///	If no data is found, the returned value is: <see cref="Guid.Empty"/>.
        ///	</para>
        /// </remarks>
        public ObjectId AuthorizationObjectID
        {
            get
            {
                // Read through DataConversion, so a slot that was never set comes back as an empty
                // id.
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolderUserPermission.Properties.IDAuthorizationObject.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderUserPermission.Properties.IDAuthorizationObject.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "PermissionID". <para/>
        /// This is a mandatory property. <para/>
        /// LInk to the translation ID of the permission <para/>
        /// </summary>
        /// <value>
        /// The value of the property "PermissionID".
        /// </value>
        /// <remarks>
        ///	LInk to the translation ID of the permission
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="Guid"/>.
        ///	If no data is found, the returned value is: <see cref="Guid.Empty"/>.
        ///	</para>
        /// </remarks>
        public ObjectId PermissionID
        {
            get
            {
                // All three properties here are ids read through DataConversion, which is why this
                // type needs no defaults: none of them uses an unboxing cast.
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolderUserPermission.Properties.IDPermission.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderUserPermission.Properties.IDPermission.OrdinalIndex] = value;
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
                return ObjectDescriptors.ReportingFolderUserPermission;
            }
        }

        #endregion

        #region Generated code (default value generated from the Metadata)

        /// <summary>
        /// Initializes the default values for this bulk data item.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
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
        }

        #endregion
    }
}
