/*
 * ModelRole is a repository data object whose seven property descriptors define its stored data,
 * read and written through GetValue and SetValue with validation on the public setters. Three
 * child collections (settings, permissions and authorization objects) are created lazily and
 * filtered by this role's Id. The object-contract overrides pass cache notifications,
 * invalidation, unloading and saving on to whichever of those collections have been created, and
 * leave the others alone. The parent link is the IDProjectOrModel value: the Model setter writes
 * it and then calls OnObjectParentChanged, and IsMyParent compares against it.
 * UpdateWithChildCollections saves the role itself before any of its children.
 */
#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.ContentPackages;
    using ZalneZa.Repository.Metadata.Exceptions;
    using System.Collections;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    public class ModelRole : DataObjectBase
    {
        #region Folio Definition
        /// <summary>
        /// Indexes run from 1 to 7 and are the slots used in the data list, as
        /// InitializeDefaultValues shows with data[NameProperty.Index]. ModelRoleHistory declares
        /// private copies with the same names and indexes, so a change here must be mirrored there,
        /// in AllDescriptors and in InitialCapacity.
        /// </summary>
        public static readonly PropertyDescriptor IDProjectOrModelProperty = new PropertyDescriptor("IDProjectOrModel", 1, false, 0);
        public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
        public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
        public static readonly PropertyDescriptor ChildOrderProperty = new PropertyDescriptor("ChildOrder", 4, true, 0);
        public static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 5, true, 0);
        public static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 6, false, 0);
        public static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 7, false, 0);

        /// <summary>
        /// The descriptor carries IDProjectOrModelProperty, the same property that IsMyParent and
        /// OnObjectParentChanged read the parent id from. Its second name differs from the class
        /// name and is kept as it stands.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor(
            "ModelRole",
            "ProjectOrModelRole",
            IDProjectOrModelProperty,
            null);

        /// <summary>
        /// This array is returned by PropertyDescriptors and lists the descriptors in index order.
        /// A new property must be added here as well as declared above.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[]
        {
            IDProjectOrModelProperty,
            NameProperty,
            DescriptionProperty,
            ChildOrderProperty,
            IDProjectContentProperty,
            ProjectContentStateProperty,
            IsProjectContentProtectedProperty
        };

        #endregion

        #region Fields

        /// <summary>
        /// Each field stays null until its lazy getter first runs. Cleanup resets it to null. Every
        /// contract method below treats null as "not loaded" and skips that collection rather than
        /// loading it.
        /// </summary>
        private ModelRoleSettings _collModelRoleSettings;
        private ModelRoleAuthorizationObjects _collRoleAuthorizationObjects;
        private ModelRolePermissions _collRolePermissions;

        #endregion

        #region Object contract

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelRole"/> class.
        /// </summary>
        protected internal ModelRole()
        {
        }

        /// <inheritdoc/>
        public override string IdentificationName
        {
            get
            {
                return GetValue<string>(NameProperty);
            }
        }

        /// <inheritdoc/>
        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            get
            {
                return ObjectType;
            }
        }

        /// <inheritdoc/>
        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get
            {
                return AllDescriptors;
            }
        }

        /// <inheritdoc/>
        internal override int InitialCapacity
        {
            get
            {
                // Slots run from index 0 to the highest descriptor index, 7, so 8 entries cover
                // them. ModelRoleAuthorizationObject follows the same pattern: two descriptors
                // give a capacity of 3.
                return 8;
            }
        }

        /// <inheritdoc/>
        protected override bool MakeNameUnique
        {
            get
            {
                return true;
            }
        }

        /// <inheritdoc/>
        /// <remarks>
        /// This call is used when the Cache requests a release of resources.
        /// </remarks>
        internal override
        void Cleanup()
        {
            // Releasing the collection references makes every contract method skip them until they
            // are accessed again. RawData.Invalidate then invalidates the role's own values.
            if (_collModelRoleSettings != null)
            {
                _collModelRoleSettings = null;
            }
            if (_collRoleAuthorizationObjects != null)
            {
                _collRoleAuthorizationObjects = null;
            }
            if (_collRolePermissions != null)
            {
                _collRolePermissions = null;
            }
            RawData.Invalidate();
        }

        /// <inheritdoc/>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // The same three flags go to each loaded collection in turn: authorization objects,
            // then settings, then permissions. Collections that were never loaded are left alone.
            if (_collRoleAuthorizationObjects != null)
            {
                _collRoleAuthorizationObjects.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collModelRoleSettings != null)
            {
                _collModelRoleSettings.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collRolePermissions != null)
            {
                _collRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }

        /// <inheritdoc />
        protected override void FreeChildUnchangedLazyProperties()
        {
            // Only collections already created are asked to unload. Passing true is the same for
            // all three.
            if (_collModelRoleSettings != null)
            {
                _collModelRoleSettings.UnloadLazyProperties(true);
            }
            if (_collRoleAuthorizationObjects != null)
            {
                _collRoleAuthorizationObjects.UnloadLazyProperties(true);
            }
            if (_collRolePermissions != null)
            {
                _collRolePermissions.UnloadLazyProperties(true);
            }
        }

        /// <inheritdoc/>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The notification's type picks the one matching collection, and the method returns
            // after the first match. A notification for a collection that is not loaded, or for
            // any other type, is ignored here.
            if (_collModelRoleSettings != null && notification.ObjectType.ClassTypeEquals(ModelRoleSetting.ObjectType))
            {
                _collModelRoleSettings.OnObjectAdded(notification);
                return;
            }
            if (_collRoleAuthorizationObjects != null && notification.ObjectType.ClassTypeEquals(ModelRoleAuthorizationObject.ObjectType))
            {
                _collRoleAuthorizationObjects.OnObjectAdded(notification);
                return;
            }
            if (_collRolePermissions != null && notification.ObjectType.ClassTypeEquals(ModelRolePermission.ObjectType))
            {
                _collRolePermissions.OnObjectAdded(notification);
            }
        }

        /// <inheritdoc/>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection = false)
        {
            // If the collection is not loaded and initializeCollection is false, the result is
            // false and nothing is loaded. Otherwise the public property is read, which creates
            // the collection on first use, and the result of its Add is returned. For example,
            // with _collRolePermissions null and initializeCollection true, the
            // ModelRolePermissions getter builds the collection filtered by this Id, then adds
            // dataObject. A dataObject of any other type gives false.
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelRoleSetting.ObjectType))
            {
                return (_collModelRoleSettings != null || initializeCollection) && ModelRoleSettings.Add(dataObject);
            }
            else if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelRoleAuthorizationObject.ObjectType))
            {
                return (_collRoleAuthorizationObjects != null || initializeCollection) && ModelRoleAuthorizationObjects.Add(dataObject);
            }
            else if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelRolePermission.ObjectType))
            {
                return (_collRolePermissions != null || initializeCollection) && ModelRolePermissions.Add(dataObject);
            }
            return false;
        }

        /// <inheritdoc/>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An object that is not valid returns true without saving anything. Otherwise the role
            // is written first, but only when it is checked out or new, because the children's
            // IDRole values point at it. Authorization objects and permissions are saved in every
            // case, settings only when recursive is true. The first failure returns false and the
            // remaining collections are not saved.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
                if (_collRoleAuthorizationObjects != null)
                {
                    if (!_collRoleAuthorizationObjects.UpdateChilds(recursive, throwException))
                    {
                        return false;
                    }
                }
                if (recursive && _collModelRoleSettings != null)
                {
                    if (!_collModelRoleSettings.UpdateChilds(recursive, throwException))
                    {
                        return false;
                    }
                }
                if (_collRolePermissions != null)
                {
                    if (!_collRolePermissions.UpdateChilds(recursive, throwException))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <inheritdoc/>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent counts as a match. Otherwise the parent's Id is compared with the
            // IDProjectOrModel value stored for the given user.
            if (parentObject == null)
            {
                return true;
            }
            else if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDProjectOrModelProperty))
            {
                return true;
            }
            return false;
        }

        /// <inheritdoc/>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // The stored IDProjectOrModel value, as seen by this user, is what ApplyParentChanges
            // receives. Any setter that changes the parent must write the new id before calling
            // this method.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDProjectOrModelProperty));
        }

        #endregion

        #region History
        /// <summary>
        /// Returns or assigns the History linked to the current ModelRole object
        /// </summary>
        /// <value>The ModelRoleHistories for the current ModelRole</value>
        public ModelRoleHistories History
        {
            get
            {
                // Each read builds a new history collection through the factory, bound to this
                // role. Callers that read it more than once should keep the result.
                return Repository.Factory.CreateModelRoleHistories(Repository, this);
            }
        }
        #endregion

        #region Properties
        #region System Properties
        /// <summary>
        /// Gets or sets the ModelID
        /// </summary>
        /// <value>
        /// Specified in : 
        /// The value of this property uniquely identifies the owner of this ModelRole.
        /// </value>
        [DataMember]
        public ObjectId ModelID
        {
            get
            {
                return GetValue<ObjectId>(IDProjectOrModelProperty);
            }
            internal set
            {
                SetValue(IDProjectOrModelProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Model
        /// </summary>
        /// <value>
        /// Specified in : 
        /// The value of this property uniquely identifies the owner of this ModelRole.
        /// </value>
        public Model Model
        {
            get
            {
                // An empty or null parent id throws EmptyMemberPropertyException instead of
                // returning null. Any other id is resolved through Models.GetOrSelect.
                ObjectId id = GetValue<ObjectId>(IDProjectOrModelProperty);
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Model");
                }
                return Models.GetOrSelect(Repository, id);
            }
            set
            {
                // Validation comes first. The id is then written before OnObjectParentChanged
                // runs, because that method reads the stored id back.
                ValidateObjectPropertyValue<Model>(IDProjectOrModelProperty, value, "Model");
                SetValue(IDProjectOrModelProperty, value.Id);
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        /// <value>
        /// Specified in : 
        /// The property value represents the function name of the ModelRole (and uniquely identifies it when combined with its ModelRole ID).
        /// </value>
        [DataMember]
        public string Name
        {
            get
            {
                return GetValue<string>(NameProperty);
            }
            set
            {
                // The value is checked against NameProperty before it is written, so a rejected
                // value leaves the stored name unchanged.
                ValidatePropertyValue(NameProperty, value, "Name");
                SetValue(NameProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Description
        /// </summary>
        /// <value>
        /// Specified in : 
        /// The value of this property is used to describe the ModelRole.
        /// </value>
        [DataMember]
        public string Description
        {
            get
            {
                return GetValue<string>(DescriptionProperty);
            }
            set
            {
                ValidatePropertyValue(DescriptionProperty, value, "Description");
                SetValue(DescriptionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the ChildOrder
        /// </summary>
        /// <value>
        /// Specified in : 
        /// The value of this property is used to sort the ModelRoles.
        /// </value>
        [DataMember]
        public double? ChildOrder
        {
            get
            {
                return GetValue<double?>(ChildOrderProperty);
            }
            set
            {
                // The nullable value is validated with double as the type argument, and is then
                // stored as given, null included.
                ValidatePropertyValue<double>(ChildOrderProperty, value, "ChildOrder");
                SetValue(ChildOrderProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the ProjectContentID
        /// </summary>
        /// <value>
        /// Specified in : 
        /// Contains, if null, the Project Content (Delivery Unit) data.
        /// If Info ID of Project Content is empty, the object is created in the specified Project.
        /// </value>
        [DataMember]
        public ObjectId ProjectContentID
        {
            get
            {
                return GetValue<ObjectId>(IDProjectContentProperty);
            }
            internal set
            {
                SetValue(IDProjectContentProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the ProjectContent
        /// </summary>
        /// <value>
        /// Specified in : 
        /// Contains, if null, the Project Content (Delivery Unit) data.
        /// If Info ID of Project Content is empty, the object is created in the specified Project.
        /// </value>
        public ProjectContent ProjectContent
        {
            get
            {
                // Unlike Model, this getter has no empty-id check: the stored id, possibly null,
                // is passed to ProjectContents.GetOrSelect as it is.
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(IDProjectContentProperty));
            }
            set
            {
                ValidateObjectPropertyValue<ProjectContent>(IDProjectContentProperty, value, "ProjectContent");
                // A null ProjectContent stores a null id and so clears the link, whereas the Model
                // setter dereferences value.Id without this guard.
                ObjectId id = value != null ? value.Id : null;
                SetValue(IDProjectContentProperty, id);
            }
        }

        /// <summary>
        /// Gets or sets the ProjectContentState
        /// </summary>
        /// <value>
        /// Specified in : 
        /// Contains, in the case of using Project Content, the ProjectContentState of the object contained in it.
        /// </value>
        [DataMember]
        public ProjectContentState ProjectContentState
        {
            get
            {
                // The state is stored as an int and cast to the enum on read. The setter validates
                // and stores the int form.
                return (ProjectContentState)GetValue<int>(ProjectContentStateProperty);
            }
            set
            {
                ValidatePropertyValue(ProjectContentStateProperty, (int)value, "ProjectContentState");
                SetValue(ProjectContentStateProperty, (int)value);
            }
        }

        /// <summary>
        /// Gets or sets the IsProjectContentProtected
        /// </summary>
        /// <value>
        /// Specified in : 
        /// Contains, in the case of using Project Content, the IsProjectContentProtected of the object contained in it.
        /// </value>
        [DataMember]
        public bool IsProjectContentProtected
        {
            get
            {
                return GetValue<bool>(IsProjectContentProtectedProperty);
            }
            set
            {
                ValidatePropertyValue(IsProjectContentProtectedProperty, value, "IsProjectContentProtected");
                SetValue(IsProjectContentProtectedProperty, value);
            }
        }

        /// <inheritdoc/>
        internal override ContentObjectSetting ContentSetting
        {
            get
            {
                // Each read builds a new setting from the current values, and resolves
                // ProjectContent through the lookup above each time.
                return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }
        #endregion
        #region Lazy Load Members
        public ModelRoleSettings ModelRoleSettings
        {
            get
            {
                // When Id is null, the factory lambda returns null and no collection is created.
                // Otherwise the collection is created with false as its second argument, whereas
                // GetOrSelect-style selections pass true, and is restricted to rows whose IDRole
                // equals Id.ToString().ToUpper(). For example, an id text of "ab12" is matched as
                // "AB12".
                return EnsureInitialized<ModelRoleSettings>(ref _collModelRoleSettings,
                    () =>
                    {
                        ModelRoleSettings roleSettings = null;
                        if (Id != null)
                        {
                            roleSettings = Repository.Factory.CreateModelRoleSettings(this, false);
                            roleSettings.Init(
                                ModelRoleSetting.IDRoleProperty, 
                                Id.ToString().ToUpper());
                        }
                        return roleSettings;
                    });
            }
        }

        public ModelRolePermissions ModelRolePermissions
        {
            get
            {
                // This follows the same lazy pattern as ModelRoleSettings, filtered by
                // ModelRolePermission.IDRoleProperty.
                return EnsureInitialized<ModelRolePermissions>(ref _collRolePermissions,
                    () =>
                    {
                        ModelRolePermissions rolePermissions = null;
                        if (Id != null)
                        {
                            rolePermissions = Repository.Factory.CreateModelRolePermissions(this, false);
                            rolePermissions.Init(
                                ModelRolePermission.IDRoleProperty,
                                Id.ToString().ToUpper());
                        }
                        return rolePermissions;
                    });
            }
        }

        public ModelRoleAuthorizationObjects ModelRoleAuthorizationObjects
        {
            get
            {
                // This follows the same lazy pattern, filtered by
                // ModelRoleAuthorizationObject.IDRoleProperty. Add on this collection also sets
                // each new object's ModelRole back to this role.
                return EnsureInitialized<ModelRoleAuthorizationObjects>(ref _collRoleAuthorizationObjects,
                    () =>
                    {
                        ModelRoleAuthorizationObjects roleAuthorizationObjects = null;
                        if (Id != null)
                        {
                            roleAuthorizationObjects = Repository.Factory.CreateModelRoleAuthorizationObjects(this, false);
                            roleAuthorizationObjects.Init(
                                ModelRoleAuthorizationObject.IDRoleProperty,
                                Id.ToString().ToUpper());
                        }
                        return roleAuthorizationObjects;
                    });
            }
        }

        #endregion

        #endregion
        #region Contract

        /// <summary>
        /// Sets all the properties of this object to their default values.
        /// </summary>
        /// <param name="data"></param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Only these three slots get defaults: an empty name, state 0 and not protected. The
            // parent id, description, child order and content id slots are not touched here.
            data[NameProperty.Index] = string.Empty;
            data[ProjectContentStateProperty.Index] = 0;
            data[IsProjectContentProtectedProperty.Index] = false;
        }
        #endregion
    }
}
