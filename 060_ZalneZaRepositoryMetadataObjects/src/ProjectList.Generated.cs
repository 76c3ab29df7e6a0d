using System.Collections;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using System.Collections.Generic;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common.Exceptions;
// custom use
using System;
using ProjectListDescriptor = ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectList;

namespace ZalneZa.Repository.Metadata.Objects
{
    public partial class ProjectList : DataObjectBase
    {
#region static ctor

        public static readonly ProjectListDescriptor ObjectType = ObjectDescriptors.ProjectList;

#endregion

#region Internal ctors

        protected internal ProjectList()
        {
        }

#endregion

#region Internal methods

        /// <summary>
        /// Identification by name
        /// </summary>
        public override string IdentificationName
        {
            get  { return GetValue<string>(ObjectType.Properties.Name );}
        }

        /// <summary>
        /// Returns strongly typed descriptor for the class instance.
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// Returns the initial capacity: number of properties for this object type
        /// </summary>
        internal override int InitialCapacity
        {
            // Must match the number of properties in the descriptor, 14, since the data list is
            // indexed by property index.
            get { return 14; }
        }

        /// <summary>
        /// Returns the number of lazy loaded properties: mapped foreign key from the parent or child foreign key mapped from the child 
        /// used to represent the 1:n relation or in case ins1.1 loaded eager
        /// </summary>
        internal override int InitialLazyCapacity
        {
            // Three properties of this type are loaded lazily.
            get { return 3; }
        }

        /// <summary>
        /// Names of project lists are made unique.
        /// </summary>
        protected override bool MakeNameUnique
        {
            get { return true; }
        }

        /// <summary>
        /// Implementation of the Clean up
        /// </summary>
        internal override void Cleanup()
        {
            // Cleanup only invalidates the raw data, because no child collections are held.
            RawData.Invalidate();
        }

        /// <summary>
        /// Implementation of the Invalidation
        /// It can be overwritten by xxxBase class but you have to ensure that this method will be called last
        /// This method can be called by clients if they need to reset object state to null to clean up resources etc
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        /// <summary>
        /// Implementation of Invalidation for all child unchanged lazy properties
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }
        
        /// <summary>
        /// Called after a child object is inserted. Called only for Root objects.
        /// //It is the right place to update the parent children collections
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The packet is only unwrapped, because no child collection needs updating.
            notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }



        /// <summary>
        /// Method inherited from IPersisntentObject
        /// It is responsible to add the child to the right collection, it is object specific
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // This list keeps no child collections, so no child is ever added and the method
            // always returns false.
            dataObject.GetObjectType(); //side effect only to bypass generated code
            return false;
        }
        
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Only valid objects that are checked out or new write their data; all others count as
            // success without any update.
            if (IsValid && (IsCheckedout || IsNew))
                if (!UpdateData(throwException, immediateCheckin))
                    return false;
            return true;
        }

#endregion
        
        /// <summary>
        /// Collection of histories
        /// </summary>
        public ProjectListHistories History
        {
            get
            {
                // A new history collection is built on every access, so callers should keep the
                // result instead of reading the property over and over.
                ProjectListHistories histories = Repository.Factory.CreateProjectListHistories(Repository, this);
                return histories;
            }
        }


#region Custom additions

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is always accepted as a match.
            if (parentObject == null)
                return true;
            // The parent matches only when its id equals this list's stored project id, read for
            // the given user.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject))
                return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Re-parents the object under the project id now stored in the raw data.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject));
        }
        
        internal override void LoadDataFromBulk( Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }
#endregion
        
        /// <summary>
        /// Gets or sets the represented list (type of object) directly as an enumeration
        /// </summary>
        public EProjectListType ProjectListTypeEnum
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDProjectListType);
                // A missing type id maps to Unknown instead of throwing, unlike the
                // ProjectListType getter.
                if (id != null)
                    return ExtenderEProjectListType.Convert(id);
                return EProjectListType.Unknown;
            }
            set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDProjectListType, ExtenderEProjectListType.Id(value));
                // Changing the list type can change the concrete class, so the instance is
                // recreated right after the new id is stored.
                RecreatedInstance = RecreateInstance();
            }
        }

        /// <summary>
        /// Gets or sets the represented list (type of object) directly as an object Id
        /// </summary>
        public ObjectId ProjectListTypeID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectListType);

            }
            // It does not trigger real persistency in the entity cache but only keeps the value in the local facade object.
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDProjectListType, value);
            }
        }
        /// <summary>
        /// Gets or sets the represented list (type of object)
        /// </summary>
        public ProjectListType ProjectListType
        {
            get
            {
                ObjectId propertyValue = GetValue<ObjectId>(ObjectType.Properties.IDProjectListType);
                // A null or empty type id is reported as an empty member instead of being looked
                // up.
                if (ObjectId.IsNullOrEmpty(propertyValue))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ProjectListType");
                return ProjectListTypes.GetOrSelect(Repository, propertyValue, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectListType, value, "ProjectListType");
                SetValue<ObjectId>(ObjectType.Properties.IDProjectListType, value.Id);
                // As with the enum setter, the new type id is stored first, because recreation
                // reads ProjectListTypeID.
                RecreatedInstance = RecreateInstance();
            }
        }
        /// <summary>
        /// Gets or sets the Caption
        /// </summary>
        public string Name
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Name);

            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue<string>(ObjectType.Properties.Name, value);
            }
        }
        /// <summary>
        /// Gets or sets the Description
        /// </summary>
        public string Description
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Description);

            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue<string>(ObjectType.Properties.Description, value);
            }
        }
        /// <summary>
        /// Gets or sets the Is Global
        /// </summary>
        public bool IsGlobal
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.IsGlobal);

            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsGlobal, value, "IsGlobal");
                SetValue<bool>(ObjectType.Properties.IsGlobal, value);
            }
        }
        /// <summary>
        /// Gets or sets the Project's ID
        /// </summary>
        public ObjectId IDProject
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProject);

            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
                SetValue<ObjectId>(ObjectType.Properties.IDProject, value);
                // The parent project changed, so the parent links are updated with the new project
                // id.
                OnObjectParentChanged(CurrentUser);
            }
        }
        /// <summary>
        /// Gets the Project
        /// </summary>
        public Project Project
        {
            get
            {
                return Projects.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProject), true);
            }
        }
        /// <summary>
        /// Gets or sets the XMLType's ID
        /// </summary>
        public ObjectId XMLDefinitionID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition);

            }
            // It does not trigger real persistency in the entity cache but only keeps the value in the local facade object.
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition, value);
            }
        }
        /// <summary>
        /// Gets or sets the XMLType
        /// </summary>
        public XMLType XMLDefinition
        {
            get
            {
                return XMLTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDXMLDefinition, value, "XMLDefinition");
                // A null value clears the reference by storing a null id.
                ObjectId id = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition, id);
            }
        }
        /// <summary>
        /// Gets or sets the Owner
        /// </summary>
        public string OwnerID
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.OwnerID);

            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.OwnerID, value, "OwnerID");
                SetValue<string>(ObjectType.Properties.OwnerID, value);
            }
        }
        /// <summary>
        /// Gets or sets the XMLType's ID
        /// </summary>
        public ObjectId XMLObjectDefinitionID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDXMLObjectDefinition);

            }
            // It does not trigger real persistency in the entity cache but only keeps the value in the local facade object.
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDXMLObjectDefinition, value);
            }
        }
        /// <summary>
        /// Gets or sets the XMLType
        /// </summary>
        public XMLType XMLObjectDefinition
        {
            get
            {
                return XMLTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLObjectDefinition), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDXMLObjectDefinition, value, "XMLObjectDefinition");
                ObjectId id = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDXMLObjectDefinition, id);
            }
        }
        /// <summary>
        /// Gets or sets the Old name
        /// </summary>
        public string OldName
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.OldName);

            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.OldName, value, "OldName");
                SetValue<string>(ObjectType.Properties.OldName, value);
            }
        }
        /// <summary>
        /// Gets or sets the ProjectStringHierarchy's ID
        /// </summary>
        public ObjectId StringHierarchyID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDStringHierarchy);

            }
            // It does not trigger real persistency in the entity cache but only keeps the value in the local facade object.
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDStringHierarchy, value);
            }
        }
        /// <summary>
        /// Gets or sets the ProjectStringHierarchy
        /// </summary>
        public ProjectStringHierarchy StringHierarchy
        {
            get
            {
                return ProjectStringHierarchys.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDStringHierarchy), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDStringHierarchy, value, "StringHierarchy");
                ObjectId id = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDStringHierarchy, id);
            }
        }
        /// <summary>
        /// Gets or sets the ProjectContent's ID
        /// </summary>
        public ObjectId ProjectContentID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);

            }
            // It does not trigger real persistency in the entity cache but only keeps the value in the local facade object.
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value);
            }
        }
        /// <summary>
        /// Gets or sets the ProjectContent
        /// </summary>
        public ProjectContent ProjectContent
        {
            get
            {
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                ObjectId id = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, id);
            }
        }
        /// <summary>
        /// Gets or sets the Project content state
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            get
            {
                // The state is stored as an int and cast to the enum without any range check.
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);

            }
            set
            {
                // The enum is validated and stored as its integer value.
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue<int>(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }
        /// <summary>
        /// Gets or sets the Is project content protected
        /// </summary>
        public bool IsProjectContentProtected
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);

            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue<bool>(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }
        /// <summary>
        /// Gets or sets the Compressed project list definition
        /// </summary>
        public byte[] Stream
        {
            get
            {
                return GetValue<byte[]>(ObjectType.Properties.Stream);

            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Stream, value, "Stream");
                SetValue<byte[]>(ObjectType.Properties.Stream, value);
            }
        }
        /// <summary>
        /// Gets or sets the Project List definition
        /// </summary>
        public string XML
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.XML);

            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XML, value, "XML");
                SetValue<string>(ObjectType.Properties.XML, value);
            }
        }
        /// <summary>
        /// Gets or sets the Project List references to Xml Objects
        /// </summary>
        public string XMLObjectRef
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.XMLObjectRef);

            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XMLObjectRef, value, "XMLObjectRef");
                SetValue<string>(ObjectType.Properties.XMLObjectRef, value);
            }
        }

        internal override ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting ContentSetting
        {
            get
            {
                // Bundles the content reference, its state and its protection flag; reading
                // ProjectContent here performs a lookup.
                return new ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }

        protected ProjectList RecreatedInstance { get; private set; }

        protected ProjectList RecreateInstance()
        {
            // An invalid object that was already recreated hands back its replacement; any other
            // invalid object throws instead of returning stale data.
            if (!IsValid)
            {
                if (RawData.CheckStatus(RawDataStatus.Recreated, false))
                    return RecreatedInstance;

                throw new Exceptions.InvalidMemberException(GetType(), GetObjectType(), Id);
            }

            // Without type-determinant recreation, or when running inside the service, the current
            // instance is kept as it is.
            if (!RecreateTypeDeterminantInstance || RepositoryLibraryUserContext.IsService)
                return this;

            // Rebuilds the facade through the factory using the current list type id, so a type
            // change can yield an instance of a different concrete class.
            return this.RecreateInstance(() => Repository.Factory.CreateProjectList(Id, ProjectListTypeID));
        }

        /// <summary>
        /// Initialize default data values used for new object creation
        /// It is guaranteed to be called only for new objects created in the cache, not for existing objects!
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Name defaults to an empty string, so new objects never start with a null name.
            data[ObjectType.Properties.Name.Index ] = string.Empty; // just in case if it has a custom default
            data[ObjectType.Properties.IsGlobal.Index ] = false; // just in case if it has a custom default
            // Zero is the stored default for ProjectContentState.
            data[ObjectType.Properties.ProjectContentState.Index ] = 0; // just in case if it has a custom default
            data[ObjectType.Properties.IsProjectContentProtected.Index ] = false; // just in case if it has a custom default
        }


    }
}
