/*
 * Holds one ReportingBookFolderUserPermission row inside a bulk collection. Its three ObjectId
 * properties read and write slots of the base class's Data array. Each slot's position comes from
 * the matching ObjectDescriptors.ReportingBookFolderUserPermission property, so the class follows
 * the descriptor's layout. Rows are created by ReportingBookFolderUserPermissionBulk.AddData. No
 * defaults are set and no child data is added.
 */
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
    /// Bulk data wrapper class for ReportingBookFolderUserPermission master data.
    /// </summary>
    public sealed class ReportingBookFolderUserPermissionBulkData: BulkDataBase
    {
        #region Internal Constructors

        /// <summary>
        /// Only callable inside the assembly; the parent index and getter come from the owning
        /// collection.
        /// </summary>
        internal ReportingBookFolderUserPermissionBulkData(int        parentIndex, Func <ObjectId> parentGetter): base(4, parentIndex, parentGetter)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the ReportingBookFolderID for the master data.
        /// </summary>
        public ObjectId ReportingBookFolderID
        {
            // The stored object is converted through DataConversion.ToObjectId on every read,
            // while the setter stores the ObjectId as given.
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookFolderUserPermission.Properties.IDFolderReport.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookFolderUserPermission.Properties.IDFolderReport.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the AuthorizationObjectID for the master data.
        /// </summary>
        public ObjectId AuthorizationObjectID
        {
            // The slot is found through the IDAuthorizationObject descriptor entry, even though
            // the property is named AuthorizationObjectID.
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookFolderUserPermission.Properties.IDAuthorizationObject.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookFolderUserPermission.Properties.IDAuthorizationObject.OrdinalIndex ] = value;
        }

        /// <summary>
        /// Gets or sets the PermissionID for the master data.
        /// </summary>
        public ObjectId PermissionID
        {
            // The slot is found through the IDPermission descriptor entry.
            get => ZalneZa.Common.Database.Common.DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookFolderUserPermission.Properties.IDPermission.OrdinalIndex ]);
            set => Data[ObjectDescriptors.ReportingBookFolderUserPermission.Properties.IDPermission.OrdinalIndex ] = value;
        }

        #endregion

        /// <summary>
        /// This is the same descriptor whose property ordinals locate every slot above.
        /// </summary>
        internal override ObjectDescriptor ObjectType  => ObjectDescriptors.ReportingBookFolderUserPermission;

        /// <summary>
        /// This type has no ProjectContentState or IsProjectContentProtected slots, so unlike the
        /// role permission classes it has nothing to default.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
        }

        /// <summary>
        /// Adds nothing to dataList; this row type contributes no child rows.
        /// </summary>
        protected override void PrepareChildData(List <TypedObjectData> dataList)
        {
        }
    }
}
