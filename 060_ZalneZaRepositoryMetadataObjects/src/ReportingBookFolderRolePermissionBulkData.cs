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
    /// Bulk data wrapper class for ReportingBookFolderRolePermission master data.
    /// </summary>
    public sealed class ReportingBookFolderRolePermissionBulkData: BulkDataBase
    {
        #region Internal Constructors

        /// <summary>
        /// The 7 passed to the base is the column count of this row; it must match the property
        /// count of the ReportingBookFolderRolePermission descriptor, or the ordinal indexes below
        /// will not line up with the data slots.
        /// </summary>
        internal ReportingBookFolderRolePermissionBulkData(int        parentIndex, Func <ObjectId> parentGetter) :
            base(7, parentIndex, parentGetter)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the ReportingBookFolderID for the master data.
        /// </summary>
        public ObjectId ReportingBookFolderID
        {
            // Reads go through DataConversion.ToObjectId rather than a direct cast, so the stored
            // slot may hold whatever raw form the loader put there.
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookFolderRolePermission.Properties.IDFolderReport.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookFolderRolePermission.Properties.IDFolderReport.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the ReportingRoleID for the master data.
        /// </summary>
        public ObjectId ReportingRoleID
        {
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookFolderRolePermission.Properties.IDModelRole.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookFolderRolePermission.Properties.IDModelRole.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the PermissionID for the master data.
        /// </summary>
        public ObjectId PermissionID
        {
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookFolderRolePermission.Properties.IDPermission.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookFolderRolePermission.Properties.IDPermission.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the ProjectContentID for the master data.
        /// </summary>
        public ObjectId ProjectContentID
        {
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookFolderRolePermission.Properties.IDProjectContent.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookFolderRolePermission.Properties.IDProjectContent.OrdinalIndex ] = value;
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
            // The slot holds the state as a plain int, and the setter stores it the same way; a
            // boxed enum in this slot would make this unboxing cast throw.
            get => (ProjectContentState) (int) Data[ObjectDescriptors.ReportingBookFolderRolePermission.Properties.ProjectContentState.OrdinalIndex ];
            set => Data[ObjectDescriptors.ReportingBookFolderRolePermission.Properties.ProjectContentState.OrdinalIndex ] = (int) value;
        }

        
        /// <summary>
        /// Gets or sets the IsProjectContentProtected for the master data.
        /// </summary> 
        public bool IsProjectContentProtected
        {
            // The unboxing cast needs a bool in the slot; InitializeDefaultValues puts false there
            // so a fresh row can be read before it is set.
            get => (bool) Data[ObjectDescriptors.ReportingBookFolderRolePermission.Properties.IsProjectContentProtected.OrdinalIndex ];
            set => Data[ObjectDescriptors.ReportingBookFolderRolePermission.Properties.IsProjectContentProtected.OrdinalIndex ] = value;
        }
        #endregion

        /// <summary>
        /// Ties this row to its descriptor; every ordinal index used by the properties comes from
        /// the same descriptor.
        /// </summary>
        internal override ObjectDescriptor ObjectType => ObjectDescriptors.ReportingBookFolderRolePermission;

        /// <summary>
        /// The hard-coded slots 5 and 6 must stay equal to the ProjectContentState and
        /// IsProjectContentProtected ordinals if the descriptor columns are reordered.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // Zero is stored as an int, not as the enum, so the getter's (int) unboxing succeeds.
            Data[5] = default(int); //  ProjectContentState.Normal is not set to enable Default insert behavior
            Data[6] = default(bool);
        }

        /// <summary>
        /// This row type has no child rows, so nothing is added to the list.
        /// </summary>
        protected override void PrepareChildData(List <TypedObjectData> dataList)
        {
        }
    }
}
