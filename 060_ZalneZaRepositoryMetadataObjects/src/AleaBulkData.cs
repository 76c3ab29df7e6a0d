/*
 * Holds one Alea as an eight-slot row for a bulk insert and owns its child collections of roles,
 * preferred roles, user settings and user permissions, each created on first access. Properties
 * read and write the row at the slot each property descriptor gives, converting IDs through
 * DataConversion and enums through int. When the base class flattens this row, PrepareChildData
 * appends the rows of every child collection that exists after it, so a parent always comes before
 * its children. Each child gets this Alea's Id through a delegate that runs when the child is
 * created, so a child keeps the Id the Alea had at that moment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common;


namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Aleas contain all the project/model content. Projects / Models are both Aleas.
    /// </summary>
    public sealed class AleaBulkData : BulkDataBase
    {
        /// <summary>
        /// These start null and are built by the matching property; while one is null, flattening
        /// adds no rows of that kind.
        /// </summary>
        private AleaRoleBulk _bulkAleaRole;
        private AleaPreferredRoleBulk _bulkAleaPreferredRole;
        private AleaUserSettingBulk _bulkAleaUserSetting;
        private AleaUserPermissionBulk _bulkAleaUserPermission;

        /// <summary>
        /// The row has 8 slots, and the base constructor puts a new Id in slot 0; parentIndex names
        /// the slot that receives the parent's Id.
        /// </summary>
        internal AleaBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(8, parentIndex, parentGetter) { }

        /// <summary>
        /// If the Alea is a project, this is the ID of the overarching project of which this Alea is included in.
        /// </summary>
        public ObjectId IDProject
        {
            // The stored slot value passes through DataConversion to become an ObjectId; the
            // setter stores the ObjectId itself.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.Alea.Properties.IDProject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.Alea.Properties.IDProject.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Name of the Alea. Every user data model and/or project is an Alea.
        /// </summary>
        public string Name
        {
            get { return (string)Data[ObjectDescriptors.Alea.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.Alea.Properties.Name.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Description of the Alea.
        /// </summary>
        public string Description
        {
            get { return (string)Data[ObjectDescriptors.Alea.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.Alea.Properties.Description.OrdinalIndex] = value; }
        }
        /// <summary>
        /// This is the Alea's metadata version stamp.
        /// </summary>
        public int? VersionStamp
        {
            // The slot is cast straight to int?, so it must hold an int or null.
            get { return (int?)Data[ObjectDescriptors.Alea.Properties.VersionStamp.OrdinalIndex]; }
            set { Data[ObjectDescriptors.Alea.Properties.VersionStamp.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Refers to the ID of the project content the Alea belongs to. This is how we keep track of where the metadata object content is stored.
        /// </summary>
        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.Alea.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.Alea.Properties.IDProjectContent.OrdinalIndex] = value; }
        }
        public ProjectContentState ProjectContentState
        {
            // The enum is stored as its int value, and the getter unboxes it as int, so its slot
            // must hold a boxed int.
            get { return (ProjectContentState)(int)Data[ObjectDescriptors.Alea.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.Alea.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }
        public bool IsProjectContentProtected
        {
            // This is a direct unbox, so the slot must hold a bool.
            get { return (bool)Data[ObjectDescriptors.Alea.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.Alea.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }
        /// <summary>
        /// This descriptor is attached to the row when it is flattened, naming the object type its
        /// slots belong to.
        /// </summary>
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.Alea; }
        }
        /// <summary>
        /// Runs from the base constructor after Id and parent are set; slots 2, 6 and 7 get an
        /// empty string, 0 and false, and the other slots stay null until assigned.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            Data[2] = string.Empty;
            Data[6] = 0;
            Data[7] = false;

        }

        /// <summary>
        /// Called by the base PrepareBulkExecution right after this row is added, in the order
        /// roles, preferred roles, user settings, user permissions. Each child row adds its own
        /// children before the next child row follows, giving a depth-first, parent-first list.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            if (_bulkAleaRole != null)
            {
                this._bulkAleaRole.PrepareBulkExecution(dataList);
            }
            if (_bulkAleaPreferredRole != null)
            {
                this._bulkAleaPreferredRole.PrepareBulkExecution(dataList);
            }
            if (_bulkAleaUserSetting != null)
            {
                this._bulkAleaUserSetting.PrepareBulkExecution(dataList);
            }
            if (_bulkAleaUserPermission != null)
            {
                this._bulkAleaUserPermission.PrepareBulkExecution(dataList);
            }
        }

        /// <summary>
        /// The new collection uses slot 1 as the parent slot and a delegate returning this Alea's
        /// Id, so each role row gets that Id when AddData creates it.
        /// </summary>
        public AleaRoleBulk AleaRoleBulk
        {
            get
            {
                if (_bulkAleaRole == null)
                    _bulkAleaRole = new AleaRoleBulk(1, () => Id);
                return _bulkAleaRole;
            }
        }
        public AleaPreferredRoleBulk AleaPreferredRoleBulk
        {
            get
            {
                if (_bulkAleaPreferredRole == null)
                    _bulkAleaPreferredRole = new AleaPreferredRoleBulk(1, () => Id);
                return _bulkAleaPreferredRole;
            }
        }
        public AleaUserSettingBulk AleaUserSettingBulk
        {
            get
            {
                if (_bulkAleaUserSetting == null)
                    _bulkAleaUserSetting = new AleaUserSettingBulk(1, () => Id);
                return _bulkAleaUserSetting;
            }
        }
        public AleaUserPermissionBulk AleaUserPermissionBulk
        {
            get
            {
                // Unlike the other three child kinds, user permission rows receive this Alea's Id
                // in slot 3, not slot 1.
                if (_bulkAleaUserPermission == null)
                    _bulkAleaUserPermission = new AleaUserPermissionBulk(3, () => Id);
                return _bulkAleaUserPermission;
            }
        }
    }
}
