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
    /// Partial code file for the type: <see cref="ReportingFolderRolePermissionBulkData"/>.
    /// </summary>
    public sealed class ReportingFolderRolePermissionBulkData : BulkDataBase
    {
        // This file contains custom code sections.

        #region User code (ReportingFolderRolePermissionBulkData)

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="parentIndex">The index of this object in the parent bulk insert context.</param>
        /// <param name="parentGetter">The parent getter delegate.</param>
        internal ReportingFolderRolePermissionBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(7, parentIndex, parentGetter)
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
                // The property is named ReportingFolderID, but the descriptor property it reads is
                // IDFolderReport.
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolderRolePermission.Properties.IDFolderReport.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderRolePermission.Properties.IDFolderReport.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "ReportingRoleID". <para/>
        /// This is a mandatory property. <para/>
        /// FK to the Reporting Role table <para/>
        /// </summary>
        /// <value>
        /// The value of the property "ReportingRoleID".
        /// </value>
        /// <remarks>
        ///	FK to the Reporting Role table
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="Guid"/>.
        ///	If no data is found, the returned value is: <see cref="Guid.Empty"/>.
        ///	</para>
        /// </remarks>
        public ObjectId ReportingRoleID
        {
            get
            {
                // The property is named ReportingRoleID, but the descriptor property it reads is
                // IDModelRole.
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolderRolePermission.Properties.IDModelRole.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderRolePermission.Properties.IDModelRole.OrdinalIndex] = value;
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
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolderRolePermission.Properties.IDPermission.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderRolePermission.Properties.IDPermission.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "ProjectContentID". <para/>
        /// This is a mandatory property. <para/>
        /// Point to the version of this folder <para/>
        /// </summary>
        /// <value>
        /// The value of the property "ProjectContentID".
        /// </value>
        /// <remarks>
        ///	Point to the version of this folder
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="Guid"/>.
        ///	If no data is found, the returned value is: <see cref="Guid.Empty"/>.
        ///	</para>
        /// </remarks>
        public ObjectId ProjectContentID
        {
            get
            {
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolderRolePermission.Properties.IDProjectContent.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderRolePermission.Properties.IDProjectContent.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "ProjectContentState". <para/>
        /// This is a mandatory property. <para/>
        /// State of this content <para/>
        /// </summary>
        /// <value>
        /// The value of the property "ProjectContentState".
        /// </value>
        /// <remarks>
        ///	State of this content
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="ProjectContentState"/>.
        ///	</para>
        /// </remarks>
        public ProjectContentState ProjectContentState
        {
            get
            {
                // The slot holds a boxed int; the default of 0 set in InitializeDefaultValues lets
                // a fresh item be read without an exception.
                return (ProjectContentState)(int)Data[ObjectDescriptors.ReportingFolderRolePermission.Properties.ProjectContentState.OrdinalIndex];
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderRolePermission.Properties.ProjectContentState.OrdinalIndex] = (int)value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "IsProjectContentProtected". <para/>
        /// This is a mandatory property. <para/>
        /// If true, this content can not be deleted, moved or copied. <para/>
        /// </summary>
        /// <value>
        /// The value of the property "IsProjectContentProtected".
        /// </value>
        /// <remarks>
        ///	If true, this content can not be deleted, moved or copied.
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="bool"/>.
        ///	</para>
        /// </remarks>
        public bool IsProjectContentProtected
        {
            get
            {
                // Unboxing to bool needs a stored bool; the default of false set in
                // InitializeDefaultValues keeps a fresh item readable.
                return (bool)Data[ObjectDescriptors.ReportingFolderRolePermission.Properties.IsProjectContentProtected.OrdinalIndex];
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderRolePermission.Properties.IsProjectContentProtected.OrdinalIndex] = value;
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
                return ObjectDescriptors.ReportingFolderRolePermission;
            }
        }

        #endregion

        #region Generated code (default value generated from the Metadata)

        /// <summary>
        /// Initializes the default values for this bulk data item.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // Raw ordinals within the slot count of 7. The int 0 and the bool false match the
            // unboxing casts in the ProjectContentState and IsProjectContentProtected getters.
            Data[5] = 0;
            Data[6] = false;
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
