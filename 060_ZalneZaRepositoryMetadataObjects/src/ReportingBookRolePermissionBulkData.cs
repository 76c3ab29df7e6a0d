#region Using Directives

using System;
using System.Collections.Generic;

using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ObjectId = ZalneZa.Common.ObjectId;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Bulk data wrapper class for ReportingBookRolePermission master data.
    /// </summary>
    public sealed class ReportingBookRolePermissionBulkData: BulkDataBase
    {
        #region Internal Constructors

        /// <summary>
        /// The 7 passed to the base is the column count and must match the
        /// ReportingBookRolePermission descriptor's property count.
        /// </summary>
        internal ReportingBookRolePermissionBulkData(int        parentIndex, Func <ObjectId> parentGetter): base(7, parentIndex, parentGetter)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the ReportingBookID for the master data.
        /// </summary>
        public ObjectId ReportingBookID
        {
            // ReportingBookID maps to the column named IDFolderReport in this descriptor.
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookRolePermission.Properties.IDFolderReport.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookRolePermission.Properties.IDFolderReport.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the ReportingRoleID for the master data.
        /// </summary>
        public ObjectId ReportingRoleID
        {
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookRolePermission.Properties.IDModelRole.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookRolePermission.Properties.IDModelRole.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the PermissionID for the master data.
        /// </summary>
        public ObjectId PermissionID
        {
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookRolePermission.Properties.IDPermission.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookRolePermission.Properties.IDPermission.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the ProjectContentID for the master data.
        /// </summary>
        public ObjectId ProjectContentID
        {
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookRolePermission.Properties.IDProjectContent.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookRolePermission.Properties.IDProjectContent.OrdinalIndex ] = value;
        }
        /// <summary> 
        /// Gets or sets the ProjectContentState for the master data.
        /// Notes: 
        /// Normal - Indicates an unmodified object row.
        /// Inserted - Indicates a new object row that has not yet been persisted in the database.
        /// Modified - Indicates an existing object row that has been modified.
        /// Purged - Indicates an existing object row that has been marked for purging in the database.
        /// Locked - Indicates an existing object row that has been locked by the CMS Framework, preventing further updates.
        /// </summary>  
        public ProjectContentState ProjectContentState
        {
            // The slot holds the state as an int; the setter casts to int so this unboxing cast
            // stays valid.
            get => (ProjectContentState) (int) Data[ObjectDescriptors.ReportingBookRolePermission.Properties.ProjectContentState.OrdinalIndex ];
            set => Data[ObjectDescriptors.ReportingBookRolePermission.Properties.ProjectContentState.OrdinalIndex ] = (int) value;
        }

        
        /// <summary>
        /// Gets or sets the IsProjectContentProtected for the master data.
        /// </summary> 
        public bool IsProjectContentProtected
        {
            // The unboxing cast needs a bool in the slot; the default initialiser writes false
            // there.
            get => (bool) Data[ObjectDescriptors.ReportingBookRolePermission.Properties.IsProjectContentProtected.OrdinalIndex ];
            set => Data[ObjectDescriptors.ReportingBookRolePermission.Properties.IsProjectContentProtected.OrdinalIndex ] = value;
        }
        #endregion

        internal override ObjectDescriptor ObjectType => ObjectDescriptors.ReportingBookRolePermission;

        /// <summary>
        /// Slots 5 and 6 must stay equal to the ProjectContentState and IsProjectContentProtected
        /// ordinals of this descriptor.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // Zero is stored as an int so the getter's (int) unboxing succeeds.
            Data[5] = default(int); //  ProjectContentState.Normal is not set to enable Default insert behavior
            Data[6] = default(bool);
        }

        /// <summary>
        /// This row type has no child rows.
        /// </summary>
        protected override void PrepareChildData(List <TypedObjectData> dataList)
        {
        }
    }
}
