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
    /// Partial code file for the type: <see cref="ReportingFolderRoleSettingBulkData"/>.
    /// </summary>
    public sealed class ReportingFolderRoleSettingBulkData : BulkDataBase
    {
        // This file contains custom code sections.

        #region User code (ReportingFolderRoleSettingBulkData)

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="parentIndex">The index of this object in the parent bulk insert context.</param>
        /// <param name="parentGetter">The parent getter delegate.</param>
        internal ReportingFolderRoleSettingBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(8, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets or sets the value of property "IDFolderReport". <para/>
        /// This is a mandatory property. <para/>
        /// FK to the Reporting Folder table <para/>
        /// </summary>
        /// <value>
        /// The value of the property "IDFolderReport".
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
        public ObjectId IDFolderReport
        {
            get
            {
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolderRoleSetting.Properties.IDFolderReport.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderRoleSetting.Properties.IDFolderReport.OrdinalIndex] = value;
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
                // Unlike the role permission type, this reads the descriptor property
                // IDReportingRole.
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolderRoleSetting.Properties.IDReportingRole.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderRoleSetting.Properties.IDReportingRole.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "SettingID". <para/>
        /// This is a mandatory property. <para/>
        /// Translation ID for the setting <para/>
        /// </summary>
        /// <value>
        /// The value of the property "SettingID".
        /// </value>
        /// <remarks>
        ///	Translation ID for the setting
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="Guid"/>.
        ///	If no data is found, the returned value is: <see cref="Guid.Empty"/>.
        ///	</para>
        /// </remarks>
        public ObjectId SettingID
        {
            get
            {
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolderRoleSetting.Properties.IDSetting.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderRoleSetting.Properties.IDSetting.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "Value". <para/>
        /// This is a mandatory property. <para/>
        /// Value for the setting <para/>
        /// </summary>
        /// <value>
        /// The value of the property "Value".
        /// </value>
        /// <remarks>
        ///	Value for the setting
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="string"/>.
        ///	</para>
        /// </remarks>
        public string Value
        {
            get
            {
                // A direct cast; a slot that was never set reads as null, because Value gets no
                // default.
                return (string)Data[ObjectDescriptors.ReportingFolderRoleSetting.Properties.Value.OrdinalIndex];
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderRoleSetting.Properties.Value.OrdinalIndex] = value;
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
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolderRoleSetting.Properties.IDProjectContent.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderRoleSetting.Properties.IDProjectContent.OrdinalIndex] = value;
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
                return (ProjectContentState)(int)Data[ObjectDescriptors.ReportingFolderRoleSetting.Properties.ProjectContentState.OrdinalIndex];
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderRoleSetting.Properties.ProjectContentState.OrdinalIndex] = (int)value;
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
                return (bool)Data[ObjectDescriptors.ReportingFolderRoleSetting.Properties.IsProjectContentProtected.OrdinalIndex];
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolderRoleSetting.Properties.IsProjectContentProtected.OrdinalIndex] = value;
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
                return ObjectDescriptors.ReportingFolderRoleSetting;
            }
        }

        #endregion

        #region Generated code (default value generated from the Metadata)

        /// <summary>
        /// Initializes the default values for this bulk data item.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // Raw ordinals within the slot count of 8. The int 0 and the bool false match the
            // getters' unboxing casts.
            Data[6] = 0;
            Data[7] = false;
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
