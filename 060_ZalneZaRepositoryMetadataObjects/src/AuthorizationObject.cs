/*
 * Models an authorization member record (name, description, identity, active and added-by-logon
 * flags, and a type id) as a repository data object. Each collection method asks the repository
 * factory for a new list, filters it by this object's id and optionally a container id, then marks
 * it read-only. The type id drives AuthorizationObjectType resolution, and through it the SSO
 * provider lookup, AuthenticationKind and the audit members, so a valid type must be set before
 * any of those are read. All property values go through GetValue/SetValue slots keyed by the
 * descriptors in ObjectType, and saving runs through PerformUpdate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ObjectDescriptorClasses = ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses;
using ZalneZa.Repository.Metadata.Objects.Audit;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Sso;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a applicaton access component
    /// </summary>
    public class AuthorizationObject : DataObjectBase, ISsoMemberAudit
    {
        /// <summary>
        /// Shared descriptor whose Properties entries key every GetValue, SetValue and validation
        /// call in this class; GetObjectType returns it.
        /// </summary>
        public static readonly ObjectDescriptorClasses.AuthorizationObject ObjectType = ObjectDescriptors.AuthorizationObject;

        /// <summary>
        /// Protected internal, so instances can only be created inside this assembly or by
        /// subclasses.
        /// </summary>
        protected internal AuthorizationObject()
        {
        }

        #region Collections

        /// <summary>
        /// Returns a collection of <see cref="AuthorizationObjectRepositoryRole"/>s that are
        /// linked to the object, this list is read-only.
        /// </summary>
        /// <returns></returns>
        public AuthorizationObjectRepositoryRoles AuthorizationObjectRepositoryRoles()
        {
            AuthorizationObjectRepositoryRoles list = null;
            
            // With a null or empty id there is nothing to filter on, so the method returns null
            // rather than an empty list, and callers must handle null.
            if (Id != null && Id != ObjectId.Empty)
            {
                // The factory result is null-checked before use; a null from the factory is passed
                // straight back to the caller.
                list = this.Repository.Factory.CreateAuthorizationObjectRepositoryRoles(null, true);

                if (list != null)
                {
                    // Unlike the other collection methods, this Init filters by a property
                    // descriptor and the upper-cased string form of the id rather than by ObjectId
                    // values.
                    list.Init(ObjectDescriptors.AuthorizationObjectRepositoryRole.Properties.IDAuthorizationObject, Id.ToString().ToUpper());
                    // Set after Init, so the list is filled first and then handed back read-only.
                    list.IsReadOnly = true;
                }
            }
            return list;
        }

        /// <summary>
        /// Returns a collection of <see cref="ProjectRoleAuthorizationObject"/>s that are
        /// linked to the project and authorization object, 
        /// this list is read-only.
        /// </summary>
        /// <returns></returns>
        public ProjectRoleAuthorizationObjects ProjectRoleAuthorizationObjects(Project objProject)
        {
            ProjectRoleAuthorizationObjects list = null;

            // Both the container and a non-empty id of this object are required; if either is
            // missing, the result is null.
            if (objProject != null && Id != null && Id != ObjectId.Empty)
            {
                list = this.Repository.Factory.CreateProjectRoleAuthorizationObjects(null, true);

                if (list != null)
                {
                    // Init takes this object's id first and the container id second; the sibling
                    // methods below pass their ids in the same order.
                    list.Init(this.Id, objProject.Id);
                    list.IsReadOnly = true;
                }
            }
            return list;
        }

          /// <summary>
        /// Returns a collection of <see cref="AleaRoleAuthorizationObject"/>s that are
        /// linked to the project and authorization object, 
        /// this list is read-only.
        /// </summary>
        /// <returns></returns>
        public AleaRoleAuthorizationObjects AleaRoleAuthorizationObjects(Alea objAlea)
        {
            AleaRoleAuthorizationObjects list = null;

            // Same guard and build steps as ProjectRoleAuthorizationObjects, keyed on the alea
            // instead of the project.
            if (objAlea != null && Id != null && Id != ObjectId.Empty)
            {
                list = this.Repository.Factory.CreateAleaRoleAuthorizationObjects(null, true);

                if (list != null)
                {
                    list.Init(this.Id, objAlea.Id);
                    list.IsReadOnly = true;
                }
            }
            return list;
        }

        /// <summary>
        /// Returns a collection of <see cref="ReportingRoleAuthorizationObject"/>s that are
        /// linked to the project and authorization object, 
        /// this list is read-only.
        /// </summary>
        /// <returns></returns>
        public ReportingRoleAuthorizationObjects ReportingRoleAuthorizationObjects(Reporting objReporting)
        {
            ReportingRoleAuthorizationObjects list = null;

            // Same guard and build steps, keyed on the reporting object.
            if (objReporting != null && Id != null && Id != ObjectId.Empty)
            {
                list = this.Repository.Factory.CreateReportingRoleAuthorizationObjects(null, true);

                if (list != null)
                {
                    list.Init(this.Id, objReporting.Id);
                    list.IsReadOnly = true;
                }
            }
            return list;
        }
        /// <summary>
        /// Returns a collection of <see cref="DashboardCatalogRoleAuthorizationObject"/>s that are
        /// linked to the project and authorization object, 
        /// this list is read-only.
        /// </summary>
        /// <returns></returns>
        public DashboardCatalogRoleAuthorizationObjects DashboardRoleAuthorizationObjects(DashboardCatalog dashboardCatalog)
        {
            // Only the catalog is checked here: this object's Id goes to Init as is, even when
            // empty, and the factory result is used without a null check.
            if (dashboardCatalog != null)
            {
                DashboardCatalogRoleAuthorizationObjects list = Repository.Factory.CreateDashboardCatalogRoleAuthorizationObjects(null, true);
                list.Init(this.Id, dashboardCatalog.Id);
                list.IsReadOnly = true;
                return list;
            }
            return null;
        }
        
        /// <summary>
        /// Returns a collection of <see cref="ModelingModelRoleAuthorizationObject"/>s that are
        /// linked to the project and authorization object, 
        /// this list is read-only.
        /// </summary>
        /// <returns></returns>
        public ModelingModelRoleAuthorizationObjects ModelingModelRoleAuthorizationObjects(ModelingModel modelingModel)
        {
            ModelingModelRoleAuthorizationObjects list = null;

            // Same guard and build steps, keyed on the modeling model.
            if (modelingModel != null && Id != null && Id != ObjectId.Empty)
            {
                list = this.Repository.Factory.CreateModelingModelRoleAuthorizationObjects(null, true);

                if (list != null)
                {
                    list.Init(this.Id, modelingModel.Id);
                    list.IsReadOnly = true;
                }
            }
            return list;
        }
        
        /// <summary>
        /// Returns a collection of <see cref="DataLinkModelRoleAuthorizationObject"/>s that are
        /// linked to the project and authorization object, 
        /// this list is read-only.
        /// </summary>
        /// <returns></returns>
        public DataLinkModelRoleAuthorizationObjects DataLinkModelRoleAuthorizationObjects(DataLinkModel dataLinkModel)
        {
            DataLinkModelRoleAuthorizationObjects list = null;
                        
            // Same guard and build steps, keyed on the data-link model.
            if (dataLinkModel != null && Id != null && Id != ObjectId.Empty)
            {
                list = this.Repository.Factory.CreateDataLinkModelRoleAuthorizationObjects(null, true);

                if (list != null)
                {
                    list.Init(this.Id, dataLinkModel.Id);
                    list.IsReadOnly = true;
                }
            }
            return list;
        }

        /// <summary>
        /// Returns all the groups that this entity is a member of based
        /// on the internal association system.
        /// </summary>
        /// <returns>A collection with 
        /// <see cref="AuthorizationObject"/> objects</returns>
        public AuthorizationObjects GetEffectiveAuthorizationGroups()
        {
            // No id guard here, so Id is handed to the data layer as is; each call builds a new
            // collection.
            AuthorizationObjects structure = this.Repository.Factory.CreateAuthorizationObjects(null, true);

            if (structure != null)
            {
                // Group membership comes from the data layer, which is queried with the current
                // Authentication and this id; the recordset then fills the collection.
                var recordset = this.Repository.Data.GetAuthorizationObjects(Authentication, Id);
                structure.Init(recordset);
                structure.IsReadOnly = true;
            }
            return structure;
        }

        #endregion Collections

        /// <summary>
        /// Returns the first repository SSO provider whose type id equals the SsoType of this
        /// object's type, or null if none matches. Reading it resolves AuthorizationObjectType,
        /// which throws when the type id is null or empty.
        /// </summary>
        public ISsoProvider SsoProvider { get { return this.Repository.SsoProviders.FirstOrDefault(provider => provider.Type.Id == this.AuthorizationObjectType.SsoType); } }
        /// <summary>
        /// Dereferences SsoProvider directly, so a type with no matching provider raises a
        /// NullReferenceException here.
        /// </summary>
        AuthenticationSystem ISsoMemberAudit.AuthenticationSystem { get { return this.SsoProvider.Type; } }
        public AuthenticationKind AuthenticationKind { get { return this.AuthorizationObjectType.Kind; } }

        /// <summary>
        /// Asks the raw data whether the Name slot has changed and returns its prior value through
        /// previousName.
        /// </summary>
        bool ISsoMemberAudit.CheckNameChanged(out string previousName) { return RawData.CheckValueChanged(ObjectType.Properties.Name, out previousName); }

        /// <summary>
        /// The hidden-object check runs first and short-circuits; the base visibility rules apply
        /// only to ids that are not hidden.
        /// </summary>
        internal override bool IsVisibleToMe(UserDescriptor currentUser) { return HiddenObjects.IsVisible(Id) && base.IsVisibleToMe(currentUser); }

        #region Object handling

        public override string IdentificationName { get { return this.GetValue<string>(ObjectType.Properties.Name); } }

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity { get { return 7; } }

        internal override void Cleanup()
        {
            // Only the raw property data is invalidated, because this type keeps no child
            // collections.
            RawData.Invalidate();
        }

        /// <summary>
        /// Nothing to invalidate: every collection method builds a new list on each call instead of
        /// caching it.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The packet is unwrapped but the result is discarded, so no child state changes.
            notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// Children are never attached: the object's type is queried and false is returned
        /// afterwards.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            dataObject.GetObjectType();
            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Data is written only when the object is valid and either checked out or new. Other
            // states count as success, for example valid but neither new nor checked out returns
            // true without writing. False comes only from a failed UpdateData.
            if (IsValid && (IsCheckedout || IsNew) && !UpdateData(throwException, immediateCheckin))
            {
                return false;
            }
            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // Treated as a top-level object: only a null parent counts as its parent.
            return parentObject == null;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
        }

        /// <summary>
        /// Bulk loading contributes nothing for this type.
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        #endregion Object handling

        #region Properties

        /// <summary>
        /// Every read creates a new history collection through the factory.
        /// </summary>
        public AuthorizationObjectHistories History { get { return this.Repository.Factory.CreateAuthorizationObjectHistories(this.Repository, this); } }

        public ObjectId AuthorizationObjectTypeID
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObjectType); }
            // The setter is internal, so outside code assigns the type through
            // AuthorizationObjectType, which validates the value first.
            internal set { this.SetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObjectType, value); }
        }

        public AuthorizationObjectType AuthorizationObjectType
        {
            get
            {
                ObjectId typeId = this.GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObjectType);
                // Throws instead of returning null when no type id is stored.
                // InitializeDefaultValues sets none, so this happens until a type is assigned.
                if (ObjectId.IsNullOrEmpty(typeId))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObjectType");
                }
                // Resolves the id to a type object through the repository instead of returning a
                // stored reference.
                return AuthorizationObjectTypes.GetOrSelect(this.Repository, typeId, true);
            }
            set
            {
                // Validation runs before value.Id is read and stored.
                ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObjectType, value, "AuthorizationObjectType");
                this.SetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObjectType, value.Id);
            }
        }

        public string Name
        {
            get { return this.GetValue<string>(ObjectType.Properties.Name); }
            set
            {
                // Validating before SetValue means a rejected value never reaches the property
                // slot; Description, Identity and both flags follow the same order.
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                this.SetValue<string>(ObjectType.Properties.Name, value);
            }
        }

        public string Description
        {
            get { return this.GetValue<string>(ObjectType.Properties.Description); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                this.SetValue<string>(ObjectType.Properties.Description, value);
            }
        }

        public string Identity
        {
            get { return this.GetValue<string>(ObjectType.Properties.Identity); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Identity, value, "Identity");
                this.SetValue<string>(ObjectType.Properties.Identity, value);
            }
        }

        public bool Active
        {
            get { return this.GetValue<bool>(ObjectType.Properties.Active); }
            set
            {
                this.ValidatePropertyValue<bool>(ObjectType.Properties.Active, value, "Active");
                this.SetValue<bool>(ObjectType.Properties.Active, value);
            }
        }

        public bool AddedByLogon
        {
            get { return this.GetValue<bool>(ObjectType.Properties.AddedByLogon); }
            set
            {
                this.ValidatePropertyValue<bool>(ObjectType.Properties.AddedByLogon, value, "AddedByLogon");
                this.SetValue<bool>(ObjectType.Properties.AddedByLogon, value);
            }
        }

        internal override void InitializeDefaultValues(ArrayList data)
        {
            // New objects start with empty Name and Identity and both flags false. Description and
            // the type id are not set here, so AuthorizationObjectType throws until a type is
            // assigned.
            data[ObjectType.Properties.Name.Index] = string.Empty;
            data[ObjectType.Properties.Identity.Index] = string.Empty;
            data[ObjectType.Properties.Active.Index] = false;
            data[ObjectType.Properties.AddedByLogon.Index] = false;
        }

        #endregion Properties
    }
}
