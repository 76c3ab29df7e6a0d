/*
 * Builds batches of new DataLinkModelRole rows, with optional child rows, for a bulk save.
 * DataLinkModelRoleBulk is the collection: AddData creates a DataLinkModelRoleBulkData, appends it
 * and hands it back so the caller can fill its properties. Each data package keeps its values in
 * the base class's Data slots, indexed by the ordinal of the matching property descriptor. A
 * package creates up to three child bulk collections, each only on first read. When the base
 * prepares the batch, PrepareChildData adds the rows of whichever child collections exist to the
 * same list, so children travel with their parent.
 */
using System;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System.Collections.Generic;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Used to prepare a data object collection for associating with their parent dependency object.
    /// </summary>
	public sealed class DataLinkModelRoleBulk : BulkCollection
	{
        #region Construction

        /// <summary>
        /// Both arguments go straight to the base; AddData reads them back through ParentIndex and
        /// ParentGetter for each new package.
        /// </summary>
        internal DataLinkModelRoleBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Adds a new data package and returns it for property initialization.
        /// </summary>
        /// <returns></returns>
        public DataLinkModelRoleBulkData AddData()
        {
            // The package gets this collection's parent index and getter and is appended before it
            // is returned, so values the caller sets afterwards land on the instance already
            // queued in the collection.
            var data = new DataLinkModelRoleBulkData(ParentIndex, ParentGetter);
            Append(data);

            return data;
        }

        #endregion
    }

    /// <summary>
    /// Represents a data package for a business object DataLinkModelRole.
    /// </summary>
    public sealed class DataLinkModelRoleBulkData : BulkDataBase
    {
        #region Construction/Initialization

        /// <summary>
        /// Forwards the parent link to BulkDataBase together with the fixed value 8; the properties
        /// below reach the Data slots only through descriptor ordinals, never by literal index.
        /// </summary>
        internal DataLinkModelRoleBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(8, parentIndex, parentGetter)
        {
        }

        #endregion
        #region Child bulk collection definitions

        /// <summary>
        /// Child collections stay null until their property is first read, so a package that never
        /// touches a child kind contributes no rows for it.
        /// </summary>
        private DataLinkModelRoleAuthorizationObjectBulk _bulkDataLinkModelRoleAuthorizationObject;

        private DataLinkModelRoleSettingBulk _bulkDataLinkModelRoleSetting;

        private DataLinkModelRolePermissionBulk _bulkDataLinkModelRolePermission;

        #endregion

        #region Properties

        public ObjectId DataLinkModelID
        { 
            // Id slots go through DataConversion.ToObjectId on read, while the setter stores the
            // ObjectId as given.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.DataLinkModelRole.Properties.IDProjectOrModel.OrdinalIndex]); }
            set { Data[ObjectDescriptors.DataLinkModelRole.Properties.IDProjectOrModel.OrdinalIndex] = value; }
        }

        public string Name
        { 
            get { return (string)Data[ObjectDescriptors.DataLinkModelRole.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.DataLinkModelRole.Properties.Name.OrdinalIndex] = value; }
        }

        public string Description
        { 
            get { return (string)Data[ObjectDescriptors.DataLinkModelRole.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.DataLinkModelRole.Properties.Description.OrdinalIndex] = value; }
        }

        public double? ChildOrder
        { 
            // A direct unboxing cast: the slot must hold null or a boxed double, which the setter
            // provides when it is the only writer.
            get { return (double?)Data[ObjectDescriptors.DataLinkModelRole.Properties.ChildOrder.OrdinalIndex]; }
            set { Data[ObjectDescriptors.DataLinkModelRole.Properties.ChildOrder.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        { 
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.DataLinkModelRole.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.DataLinkModelRole.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        { 
            // The state is kept as a boxed int, with the setter converting the enum and the getter
            // unboxing to int before converting back; setting Unknown, for example, stores
            // (int)ProjectContentState.Unknown.
            get { return (ProjectContentState)(int)Data[ObjectDescriptors.DataLinkModelRole.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.DataLinkModelRole.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }

        public Boolean IsProjectContentProtected
        { 
            get { return (bool)Data[ObjectDescriptors.DataLinkModelRole.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.DataLinkModelRole.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        #endregion

        #region Base class overrides

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.DataLinkModelRole; }
        }

        /// <summary>
        /// Gives the two value-typed slots a boxed value for their getters to unbox, since a (bool)
        /// or (int) cast of a null slot throws NullReferenceException. Name, ChildOrder and the two
        /// ids get no default; ChildOrder reads null as a valid double?.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            Data[ObjectDescriptors.DataLinkModelRole.Properties.Description.OrdinalIndex] = string.Empty;
            Data[ObjectDescriptors.DataLinkModelRole.Properties.ProjectContentState.OrdinalIndex] = (int)ZalneZa.Repository.Metadata.Objects.ProjectContentState.Unknown;
            Data[ObjectDescriptors.DataLinkModelRole.Properties.IsProjectContentProtected.OrdinalIndex] = false;
        }

        /// <summary>
        /// Adds the rows of each child collection that has been created, in the order authorization
        /// objects, settings, permissions, to the list the base passes in. Collections never read
        /// stay null and are skipped rather than created empty.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            if (_bulkDataLinkModelRoleAuthorizationObject != null)
                _bulkDataLinkModelRoleAuthorizationObject.PrepareBulkExecution(dataList);

            if (_bulkDataLinkModelRoleSetting != null)
                _bulkDataLinkModelRoleSetting.PrepareBulkExecution(dataList);

            if (_bulkDataLinkModelRolePermission != null)
                _bulkDataLinkModelRolePermission.PrepareBulkExecution(dataList);
            
        }

        #endregion

        #region Child bulk collection properties

        public DataLinkModelRoleAuthorizationObjectBulk DataLinkModelRoleAuthorizationObjectBulk
        {
            get
            {
                // Created on first read with parent index 1 and a lambda that reads this package's
                // Id each time it is invoked, not a copy taken now, so child rows get whatever Id
                // the parent holds when the getter is called.
                return _bulkDataLinkModelRoleAuthorizationObject ??
                    (_bulkDataLinkModelRoleAuthorizationObject = new DataLinkModelRoleAuthorizationObjectBulk(1, () => Id));
            }
        }

        public DataLinkModelRoleSettingBulk DataLinkModelRoleSettingBulk
        {
            get
            {
                // Same lazy pattern as above; every later read returns the cached instance.
                return _bulkDataLinkModelRoleSetting ??
                    (_bulkDataLinkModelRoleSetting = new DataLinkModelRoleSettingBulk(1, () => Id));
            }
        }

        public DataLinkModelRolePermissionBulk DataLinkModelRolePermissionBulk
        {
            get
            {
                return _bulkDataLinkModelRolePermission ??
                    (_bulkDataLinkModelRolePermission = new DataLinkModelRolePermissionBulk(1, () => Id));
            }
        }

        #endregion
    }
}
