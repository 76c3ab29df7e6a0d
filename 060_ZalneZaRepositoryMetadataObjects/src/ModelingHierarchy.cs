/*
 * Defines a repository data object whose scalar values sit in RawData slots addressed by
 * PropertyDescriptor indexes, with a ModelingModel parent identified by IDModelingModel. Reference
 * members such as the name shared string, hierarchy type and definition are stored as ObjectIds
 * and resolved on each access through the static GetOrSelect of the matching collection type. Five
 * child collections are created lazily and filtered by this object's Id. The lifecycle overrides
 * (cleanup, invalidation, unloading, child notifications, child adding and saving) only forward to
 * collections that have already been created. Saving walks the name shared string first, then this
 * object, then each loaded child collection, and stops at the first step that reports false.
 */
using System;
using System.Linq;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class to define the properties and behavior of a ModelingHierarchy object
    /// </summary>
    public class ModelingHierarchy : DataObjectBase
    {

        #region ModelingHierarchy collections members

        /// <summary>
        /// Backing fields for the lazily created child collections. A null field means the
        /// collection was never requested or was dropped by Cleanup, and every lifecycle method
        /// below skips null fields rather than forcing a load.
        /// </summary>
        private ModelingDataSetHierarchys _collModelingDataSetHierarchys;
        private ModelingElements _collModelingElements;
        private ModelingHierarchyEdges _collModelingHierarchyEdges;
        private ModelingHierarchyPropertys _collModelingHierarchyPropertys;
        private ModelingHierarchyViews _collModelingHierarchyViews;

        #endregion

        #region ModelingHierarchy PropertiesDescriptors

        /// <summary>
        /// Property to describe the Name of a ModelingHierarchy
        /// </summary>
        public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);

        /// <summary>
        /// Property to describe the IDModelingModel of a ModelingHierarchy
        /// </summary>
        public static readonly PropertyDescriptor IDModelingModelProperty =
            new PropertyDescriptor("IDModelingModel", 1, false, 0);

        /// <summary>
        /// Property to describe the IDNameProjectSharedString of a ModelingHierarchy
        /// </summary>
        public static readonly PropertyDescriptor IDNameProjectSharedStringProperty =
            new PropertyDescriptor("IDNameProjectSharedString", 3, false, 0);

        /// <summary>
        /// Property to describe the Description of a ModelingHierarchy
        /// </summary>
        public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 4, true, 200);

        /// <summary>
        /// Property to describe the ChildOrder of a ModelingHierarchy
        /// </summary>
        public static readonly PropertyDescriptor ChildOrderProperty = new PropertyDescriptor("ChildOrder", 5, false, 0);

        /// <summary>
        /// Property to describe the FlatShapeof a ModelingHierarchy
        /// </summary>
        public static readonly PropertyDescriptor FlatShapeProperty = new PropertyDescriptor("FlatShape", 6, false, 0);

        /// <summary>
        /// Property to describe the IDHierarchyType of a ModelingHierarchy
        /// </summary>
        public static readonly PropertyDescriptor IDHierarchyTypeProperty = new PropertyDescriptor("IDHierarchyType", 7, false, 0);

        /// <summary>
        /// Property to describe the IDHierarchyDefinition of a ModelingHierarchy
        /// </summary>
        public static readonly PropertyDescriptor IDHierarchyDefinitionProperty = new PropertyDescriptor("IDHierarchyDefinition", 8, false, 0);

        /// <summary>
        /// Property to describe the IDProjectContent of a ModelingHierarchy
        /// </summary>
        public static readonly PropertyDescriptor IDProjectContentProperty =
            new PropertyDescriptor("IDProjectContent", 9, true, 0);

        /// <summary>
        /// Property to describe the ProjectContentState of a ModelingHierarchy
        /// </summary>
        public static readonly PropertyDescriptor ProjectContentStateProperty =
            new PropertyDescriptor("ProjectContentState", 10, false, 0);

        /// <summary>
        /// Property to describe the IsProjectContentProtected of a ModelingHierarchy
        /// </summary>
        public static readonly PropertyDescriptor IsProjectContentProtectedProperty =
            new PropertyDescriptor("IsProjectContentProtected", 11, false, 0);

        #endregion

        #region ModelingHierarchy Construction

        /// <summary>
        /// Not public, so instances can only be created inside this assembly or by derived types.
        /// </summary>
        protected internal ModelingHierarchy()
        {
        }

        #endregion

        #region ModelingHierarchy Identification

        /// <summary>
        /// Identifies the object by the raw Name value, read through the same descriptor as the
        /// Name property.
        /// </summary>
        public override string IdentificationName
        {
            // Reads the stored value directly and skips no validation, because this is a getter
            // only.
            get
            {
                return GetValue<string>(NameProperty);
            }
        }

        #endregion

        #region DataObjectBase relevant

        /// <summary>
        /// Ties instances to the static ObjectType descriptor declared at the end of the class,
        /// whose parent property is IDModelingModelProperty.
        /// </summary>
        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            get { return ObjectType; }
        }

        /// <summary>
        /// The descriptors use indexes 1 to 11, and AllDescriptors lists IDModelingModel first
        /// although its index (1) is lower than Name's (2).
        /// </summary>
        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get { return AllDescriptors; }
        }

        /// <summary>
        /// Eleven descriptors with indexes 1 through 11 need a data array of twelve slots (0
        /// through 11), which is the value returned here.
        /// </summary>
        internal override int InitialCapacity
        {
            get { return 12; }
        }

        /// <summary>
        /// Opts this type into the base class's name uniqueness handling;
        /// ModelingHierarchyDefinitionType in this document does not override it.
        /// </summary>
        protected override bool MakeNameUnique
        {
            get { return true; }
        }

        /// <summary>
        /// Drops all five collection references so the next access to a collection property
        /// rebuilds it through EnsureInitialized, then invalidates the raw values.
        /// </summary>
        internal override void Cleanup()
        {
            this._collModelingDataSetHierarchys = null;
            this._collModelingElements = null;
            this._collModelingHierarchyEdges = null;
            this._collModelingHierarchyPropertys = null;
            this._collModelingHierarchyViews = null;
            // Runs after the collections are released, so nothing left in this object still points
            // at the old children once the data is invalid.
            RawData.Invalidate();
        }

        /// <summary>
        /// Forwards the same three arguments to each collection that has been loaded. The order
        /// here (views, properties, elements, edges, data set hierarchies) matches the order used
        /// when saving children in UpdateWithChildCollections.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // collection members
            if (this._collModelingHierarchyViews != null)
            {
                // Collections that were never created are not instantiated just to invalidate
                // them.
                this._collModelingHierarchyViews.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (this._collModelingHierarchyPropertys != null)
            {
                this._collModelingHierarchyPropertys.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (this._collModelingElements != null)
            {
                this._collModelingElements.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (this._collModelingHierarchyEdges != null)
            {
                this._collModelingHierarchyEdges.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (this._collModelingDataSetHierarchys != null)
            {
                this._collModelingDataSetHierarchys.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }

        /// <summary>
        /// Asks each already loaded child collection to unload its unchanged lazy members, passing
        /// true to each call.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            // collection members
            if (this._collModelingDataSetHierarchys != null)
            {
                this._collModelingDataSetHierarchys.UnloadLazyProperties(true);
            }

            if (this._collModelingElements != null)
            {
                this._collModelingElements.UnloadLazyProperties(true);
            }

            if (this._collModelingHierarchyEdges != null)
            {
                this._collModelingHierarchyEdges.UnloadLazyProperties(true);
            }

            if (this._collModelingHierarchyPropertys != null)
            {
                this._collModelingHierarchyPropertys.UnloadLazyProperties(true);
            }

            if (this._collModelingHierarchyViews != null)
            {
                this._collModelingHierarchyViews.UnloadLazyProperties(true);
            }
        }

        /// <summary>
        /// Gets called if a child of this object is added by the another client.
        /// </summary>
        /// <param name="notification">The notification that indicates that a child object is added.</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // collection members
            if (this._collModelingDataSetHierarchys != null && notification.ObjectType.ClassTypeEquals(ModelingDataSetHierarchy.ObjectType))
            {
                // The else-if chain hands a notification to at most one collection. If the
                // matching collection has not been loaded, the checks for the other types fail on
                // the type test, so the notification is ignored. A type that matches none of the
                // five is also ignored.
                this._collModelingDataSetHierarchys.OnObjectAdded(notification);
            }
            else if (this._collModelingElements != null && notification.ObjectType.ClassTypeEquals(ModelingElement.ObjectType))
            {
                this._collModelingElements.OnObjectAdded(notification);
            }
            else if (this._collModelingHierarchyEdges != null && notification.ObjectType.ClassTypeEquals(ModelingHierarchyEdge.ObjectType))
            {
                this._collModelingHierarchyEdges.OnObjectAdded(notification);
            }
            else if (this._collModelingHierarchyPropertys != null && notification.ObjectType.ClassTypeEquals(ModelingHierarchyProperty.ObjectType))
            {
                this._collModelingHierarchyPropertys.OnObjectAdded(notification);
            }
            else if (this._collModelingHierarchyViews != null && notification.ObjectType.ClassTypeEquals(ModelingHierarchyView.ObjectType))
            {
                this._collModelingHierarchyViews.OnObjectAdded(notification);
            }
        }

        /// <summary>
        /// Dispatches on the child's object type. For a loaded collection the item is added. For an
        /// unloaded one the item is added only when initializeCollection is true, because the
        /// property getter then creates the collection. For example, a ModelingElement arriving
        /// while _collModelingElements is null and initializeCollection is false returns false and
        /// creates nothing.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelingDataSetHierarchy.ObjectType))
            {
                // Short-circuit evaluation matters here: when the field is null and
                // initializeCollection is false, the ModelingDataSetHierarchys getter is never
                // evaluated, so no collection gets built.
                return (this._collModelingDataSetHierarchys != null || initializeCollection) && this.ModelingDataSetHierarchys.Add(dataObject);
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelingElement.ObjectType))
            {
                return (this._collModelingElements != null || initializeCollection) && this.ModelingElements.Add(dataObject);
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelingHierarchyEdge.ObjectType))
            {
                return (this._collModelingHierarchyEdges != null || initializeCollection) && this.ModelingHierarchyEdges.Add(dataObject);
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelingHierarchyProperty.ObjectType))
            {
                return (this._collModelingHierarchyPropertys != null || initializeCollection) && this.ModelingHierarchyPropertys.Add(dataObject);
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelingHierarchyView.ObjectType))
            {
                return (this._collModelingHierarchyViews != null || initializeCollection) && this.ModelingHierarchyViews.Add(dataObject);
            }

            // Any object type other than the five child types is rejected.
            return false;
        }


        /// <summary>
        /// An invalid object returns true and saves nothing. Otherwise the steps run in a fixed
        /// order, and the first one that reports false ends the method with false, leaving the
        /// later steps unattempted.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                #region Update NameProjectSharedString member

                // When recursive is set, the referenced shared string is saved ahead of this
                // object unless it is deleted. A failure there returns before this object's own
                // update runs.
                if (recursive && !ReferenceEquals(NameProjectSharedString, null)
                              && !NameProjectSharedString.IsDeleted
                              && !NameProjectSharedString.UpdateWithChildCollections(recursive, throwException))
                {
                    return false;
                }

                #endregion

                #region Update ModelingHierarchy

                // Only checked-out or new objects are written. Unchanged objects skip straight to
                // their child collections.
                if ((IsCheckedout || IsNew) && !Update(throwException))
                {
                    return false;
                }

                #endregion

                #region Update collection member



                // Child collections are saved only in recursive mode and only if loaded. A false
                // from UpdateChilds stops the remaining collections from being saved.
                if (recursive && this._collModelingHierarchyViews != null && !this._collModelingHierarchyViews.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && this._collModelingHierarchyPropertys != null && !this._collModelingHierarchyPropertys.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && this._collModelingElements != null && !this._collModelingElements.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && this._collModelingHierarchyEdges != null && !this._collModelingHierarchyEdges.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && this._collModelingDataSetHierarchys != null && !this._collModelingDataSetHierarchys.UpdateChilds(recursive, throwException))
                {
                    return false;
                }
                #endregion
            }

            // Everything has been done successfully.
            return true;
        }

        /// <summary>
        /// A null parent always matches. Otherwise the parent's Id is compared with the
        /// IDModelingModel value as seen by the given user. For example, a ModelingModel whose Id
        /// equals that stored value returns true, and any other object returns false.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (ReferenceEquals(parentObject, null))
            {
                return true;
            }
            // Reads through RawData with an explicit user, not through the IDModelingModel
            // property, so the check uses that user's view of the value.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelingModelProperty))
            {
                return true;
            }
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Passes the parent id currently stored for the user on to the base class, which moves
            // the object between parent containers.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelingModelProperty));
        }

        /// <summary>
        /// Calls the factory on every access and keeps nothing in a field, so each read returns
        /// whatever the factory produces for this object.
        /// </summary>
        public ModelingHierarchyHistories History
        {
            get { return this.Repository.Factory.CreateModelingHierarchyHistories(this.Repository, this); }
        }

        /// <summary>
        /// Gets or sets <see cref="ModelingModel"/> with <see cref="ObjectId"/> IDModelingModel.
        /// </summary>
        public ObjectId IDModelingModel
        {
            get { return GetValue<ObjectId>(IDModelingModelProperty); }
            // The order matters: the value is validated, then stored, and only after that is the
            // parent change raised, because OnObjectParentChanged reads the new id back from
            // RawData.
            set
            {
                ValidatePropertyValue(IDModelingModelProperty, value, "IDModelingModel");
                SetValue(IDModelingModelProperty, value);
                // Whenever the ObjectId, which is a mandatory member of the parent container, is
                // changed then a removal from the current parent container and an adding to the
                // parent container with the specified ObjectId is initiated.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets <see cref="ModelingModel"/> with <see cref="ObjectId"/> IDModelingModel.
        /// </summary>
        public ModelingModel ModelingModel
        {
            // Resolves the parent on every read from the stored id, with the type consistency
            // check enabled. No reference to the model is kept.
            get { return ModelingModels.GetOrSelect(this.Repository, GetValue<ObjectId>(IDModelingModelProperty), true); }
        }

        /// <summary>
        /// Gets or sets the value for property Name.
        /// </summary>
        public string Name
        {
            get { return GetValue<string>(NameProperty); }
            set
            {
                ValidatePropertyValue(NameProperty, value, "Name");
                SetValue(NameProperty, value);
            }
        }

        /// <summary>
        /// Internal access method for member <see cref="NameProjectSharedString"/>. Only for internal validation or domain logic purpose.
        /// </summary>
        public ObjectId NameProjectSharedStringID
        {
            get { return GetValue<ObjectId>(IDNameProjectSharedStringProperty); }
            // The internal setter writes the id without the ValidateObjectPropertyValue check that
            // the NameProjectSharedString setter performs.
            internal set { SetValue(IDNameProjectSharedStringProperty, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="ProjectSharedString"/> with object id IDNameProjectSharedString.
        /// </summary>
        public ProjectSharedString NameProjectSharedString
        {
            get
            {
                var id = GetValue<ObjectId>(IDNameProjectSharedStringProperty);
                // A missing name string is treated as an error: a null or empty id throws
                // EmptyMemberPropertyException instead of returning null.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(this.GetType(), this.ObjectType, this.Id, "NameProjectSharedString");
                }

                // Looks the shared string up by id each time and requests the type consistency
                // check.
                return ProjectSharedStrings.GetOrSelect(this.Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(IDNameProjectSharedStringProperty, value, "NameProjectSharedString");
                // Only the referenced object's Id is stored. The getter resolves it again later,
                // so replacing the object means replacing the id.
                SetValue(IDNameProjectSharedStringProperty, value.Id);
            }
        }

        /// <summary>
        /// Gets or sets the value for property Description.
        /// </summary>
        public string Description
        {
            get { return GetValue<string>(DescriptionProperty); }
            set
            {
                ValidatePropertyValue(DescriptionProperty, value, "Description");
                SetValue(DescriptionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value for property ChildOrder.
        /// </summary>
        public double ChildOrder
        {
            get { return GetValue<double>(ChildOrderProperty); }
            set
            {
                ValidatePropertyValue(ChildOrderProperty, value, "ChildOrder");
                SetValue(ChildOrderProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value for property FlatShape.
        /// </summary>
        public bool FlatShape
        {
            get { return GetValue<bool>(FlatShapeProperty); }
            set
            {
                ValidatePropertyValue(FlatShapeProperty, value, "FlatShape");
                SetValue(FlatShapeProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets HierarchyTypeEnum with <see cref="EModelingHierarchyType"/> object.
        /// </summary>
        public EModelingHierarchyType HierarchyTypeEnum
        {
            get
            {
                var id = GetValue<ObjectId>(IDHierarchyTypeProperty);
                // Only a null id maps to Unknown. Every other id, including an empty one, is
                // handed to ExtenderEModelingHierarchyType.Convert.
                return id != null ? ExtenderEModelingHierarchyType.Convert(id) : EModelingHierarchyType.Unknown;
            }
            // HierarchyTypeEnum, HierarchyTypeID and HierarchyType all read and write the same
            // IDHierarchyType slot. This setter stores the enum's id with no validation call.
            set { SetValue(IDHierarchyTypeProperty, value.Id()); }
        } 

        /// <summary>
        /// Internal access method for member <see cref="HierarchyType"/>. Only for internal validation or domain logic purpose.
        /// </summary>
        public ObjectId HierarchyTypeID
        {
            // A raw view of the id that HierarchyType and HierarchyTypeEnum also use. Setting it
            // changes both of them.
            get { return GetValue<ObjectId>(IDHierarchyTypeProperty); }
            internal set { SetValue(IDHierarchyTypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="ModelingHierarchyType"/> with object id IDHierarchyType.
        /// </summary>
        public ModelingHierarchyType HierarchyType
        {
            get
            {
                var id = GetValue<ObjectId>(IDHierarchyTypeProperty);
                // Unlike the enum view, which falls back to Unknown, this accessor throws when the
                // id is null or empty.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(this.GetType(), this.ObjectType, this.Id, "HierarchyType");
                }

                // Resolves the type object through the ModelingHierarchyTypes lookup with the type
                // check enabled.
                return ModelingHierarchyTypes.GetOrSelect(this.Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(IDHierarchyTypeProperty, value, "HierarchyType");
                // Validation runs before value.Id is read, and only the id is kept.
                SetValue(IDHierarchyTypeProperty, value.Id);
            }
        }
        /// <summary>
        /// Gets or sets HierarchyDefinitionEnum with <see cref="EModelingHierarchyDefinitionType"/> object.
        /// </summary>
        public EModelingHierarchyDefinitionType HierarchyDefinitionEnum
        {
            get
            {
                var id = GetValue<ObjectId>(IDHierarchyDefinitionProperty);
                // Same mapping as HierarchyTypeEnum: null gives Unknown, and any other id goes to
                // ExtenderEModelingHierarchyDefinitionType.Convert.
                return id != null ? ExtenderEModelingHierarchyDefinitionType.Convert(id) : EModelingHierarchyDefinitionType.Unknown;
            }
            // Writes the definition enum's id into the IDHierarchyDefinition slot, the same slot
            // that HierarchyDefinitionID and HierarchyDefinition use.
            set { SetValue(IDHierarchyDefinitionProperty, value.Id()); }
        } 

        /// <summary>
        /// Internal access method for member <see cref="HierarchyDefinition"/>. Only for internal validation or domain logic purpose.
        /// </summary>
        public ObjectId HierarchyDefinitionID
        {
            // A raw id view shared with HierarchyDefinition and HierarchyDefinitionEnum. The
            // internal setter skips validation.
            get { return GetValue<ObjectId>(IDHierarchyDefinitionProperty); }
            internal set { SetValue(IDHierarchyDefinitionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="ModelingHierarchyDefinitionType"/> with object id IDHierarchyDefinition.
        /// </summary>
        public ModelingHierarchyDefinitionType HierarchyDefinition
        {
            get
            {
                var id = GetValue<ObjectId>(IDHierarchyDefinitionProperty);
                // Throws for a null or empty id, so a definition that was never set surfaces as an
                // exception here.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(this.GetType(), this.ObjectType, this.Id, "HierarchyDefinition");
                }

                // ModelingHierarchyDefinitionTypes.GetOrSelect first asks the repository cache for
                // an object visible to the current user. On a miss it builds a collection
                // initialized with that id and returns its single member.
                return ModelingHierarchyDefinitionTypes.GetOrSelect(this.Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(IDHierarchyDefinitionProperty, value, "HierarchyDefinition");
                // Validation runs first, then only the definition object's Id is stored.
                SetValue(IDHierarchyDefinitionProperty, value.Id);
            }
        }

        /// <summary>
        /// Internal access method for member <see cref="ProjectContent"/>. Only for internal validation or domain logic purpose.
        /// </summary>
        public ObjectId ProjectContentID
        {
            // A raw view of the optional project content id. The internal setter writes without
            // validation.
            get { return GetValue<ObjectId>(IDProjectContentProperty); }
            internal set { SetValue(IDProjectContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="ProjectContent"/> with object id IDProjectContent.
        /// </summary>
        public ProjectContent ProjectContent
        {
            // Unlike the mandatory references, this getter does no empty-id check and passes the
            // stored id, which may be null, straight to ProjectContents.GetOrSelect.
            get { return ProjectContents.GetOrSelect(this.Repository, GetValue<ObjectId>(IDProjectContentProperty), true); }
            set
            {
                ValidateObjectPropertyValue(IDProjectContentProperty, value, "ProjectContent");
                // Clearing is allowed here: a null value stores a null id instead of dereferencing
                // value.Id, which fits the descriptor being declared nullable like Description.
                var valueId = !ReferenceEquals(value, null) ? value.Id : null;
                SetValue(IDProjectContentProperty, valueId);
            }
        }

        /// <summary>
        /// Gets or sets the project content state of the object.
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            // The state is stored as an int and cast back on every read, so any int in the slot
            // becomes a ProjectContentState value, defined or not.
            get { return (ProjectContentState)GetValue<int>(ProjectContentStateProperty); }
            set
            {
                // The integer form is both validated and stored, which keeps the slot type
                // consistent with the int default set in InitializeDefaultValues.
                ValidatePropertyValue(ProjectContentStateProperty, (int)value, "ProjectContentState");
                SetValue(ProjectContentStateProperty, (int)value);
            }
        }

        /// <summary>
        /// Gets or sets the value for property IsProjectContentProtected.
        /// </summary>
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

        /// <inheritdoc />
        internal override Metadata.ContentPackages.ContentObjectSetting ContentSetting
        {
            // A new setting object is built on each read from the current project content, state
            // and protection flag. Reading ProjectContent performs the repository lookup described
            // above.
            get { return new Metadata.ContentPackages.ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
        }
        
        /// <summary>
        /// Gets <see cref="ModelingHierarchyEdge"/> related to the current <see cref="ModelingHierarchy"/>.
        /// </summary>
        public ModelingHierarchyEdges ModelingHierarchyEdges
        {
            get
            {
                // EnsureInitialized fills the field from the lambda. The lambda creates the edge
                // collection through the factory and restricts it to edges whose
                // IDModelingHierarchy equals this object's Id, written as an upper-case string.
                return EnsureInitialized(ref this._collModelingHierarchyEdges, () =>
               {
                   ModelingHierarchyEdges result = null;
                   // Without an Id there is nothing to filter on, so the lambda returns null
                   // instead of a collection.
                   if (!ReferenceEquals(Id, null))
                   {
                       result = this.Repository.Factory.CreateModelingHierarchyEdges(this, false);
                       result.Init(ModelingHierarchyEdge.IDModelingHierarchyProperty, Id.ToString().ToUpper());
                   }
                   return result;
               });
            }
        }

        /// <summary>
        /// Gets <see cref="ModelingHierarchyProperty"/> related to the current <see cref="ModelingHierarchy"/>.
        /// </summary>
        public ModelingHierarchyPropertys ModelingHierarchyPropertys
        {
            get
            {
                // Same lazy pattern as the edges: the collection is created once per field
                // lifetime and filtered on ModelingHierarchyProperty.IDModelingHierarchyProperty.
                return EnsureInitialized(ref this._collModelingHierarchyPropertys, () =>
               {
                   ModelingHierarchyPropertys result = null;
                   // A null Id leaves the result null, so the lambda builds no collection.
                   if (!ReferenceEquals(Id, null))
                   {
                       result = this.Repository.Factory.CreateModelingHierarchyPropertys(this, false);
                       result.Init(ModelingHierarchyProperty.IDModelingHierarchyProperty, Id.ToString().ToUpper());
                   }
                   return result;
               });
            }
        }

        /// <summary>
        /// Gets <see cref="ModelingElement"/> related to the current <see cref="ModelingHierarchy"/>.
        /// </summary>
        public ModelingElements ModelingElements
        {
            get
            {
                // Builds the element collection on first access, filtered by
                // ModelingElement.IDModelingHierarchyProperty against the upper-cased Id. Cleanup
                // resets the field so the next access rebuilds it.
                return EnsureInitialized(ref this._collModelingElements, () =>
               {
                   ModelingElements result = null;
                   if (!ReferenceEquals(Id, null))
                   {
                       result = this.Repository.Factory.CreateModelingElements(this, false);
                       result.Init(ModelingElement.IDModelingHierarchyProperty, Id.ToString().ToUpper());
                   }
                   return result;
               });
            }
        }

        /// <summary>
        /// Gets <see cref="ModelingHierarchyView"/> related to the current <see cref="ModelingHierarchy"/>.
        /// </summary>
        public ModelingHierarchyViews ModelingHierarchyViews
        {
            get
            {
                // Builds the view collection on first access, keyed on
                // ModelingHierarchyView.IDModelingHierarchyProperty. It is the first collection
                // visited when invalidating and when saving children.
                return EnsureInitialized(ref this._collModelingHierarchyViews, () =>
               {
                   ModelingHierarchyViews result = null;
                   if (!ReferenceEquals(Id, null))
                   {
                       result = this.Repository.Factory.CreateModelingHierarchyViews(this, false);
                       result.Init(ModelingHierarchyView.IDModelingHierarchyProperty, Id.ToString().ToUpper());
                   }
                   return result;
               });
            }
        }

        /// <summary>
        /// Gets <see cref="ModelingDataSetHierarchy"/> related to the current <see cref="ModelingHierarchy"/>.
        /// </summary>
        public ModelingDataSetHierarchys ModelingDataSetHierarchys
        {
            get
            {
                // Builds the data set hierarchy collection on first access, keyed on
                // ModelingDataSetHierarchy.IDModelingHierarchyProperty. It is the first collection
                // checked in OnChildObjectAdded and AddChildObject.
                return EnsureInitialized(ref this._collModelingDataSetHierarchys, () =>
               {
                   ModelingDataSetHierarchys result = null;
                   if (!ReferenceEquals(Id, null))
                   {
                       result = this.Repository.Factory.CreateModelingDataSetHierarchys(this, false);
                       result.Init(ModelingDataSetHierarchy.IDModelingHierarchyProperty, Id.ToString().ToUpper());
                   }
                   return result;
               });
            }
        }


        #endregion

        #region DataObjectBase support methods for mapping to database requests

        /// <summary>
        /// Initialize the data array (the class objects contains) with the objectbase default values.
        /// </summary>
        /// <param name="data">Data array.</param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Only the non-nullable scalar slots receive defaults. The id, description and
            // reference slots are left as the caller provided them.
            data[NameProperty.Index] = String.Empty;
            // Written as 0.0 so the slot holds a double, matching the GetValue<double> read in
            // ChildOrder.
            data[ChildOrderProperty.Index] = 0.0;
            data[FlatShapeProperty.Index] = false;
            // An int zero, matching the int read and cast in ProjectContentState.
            data[ProjectContentStateProperty.Index] = 0;
            data[IsProjectContentProtectedProperty.Index] = false;
        }

        #endregion

        #region ModelingHierarchy Object Descriptor

        /// <summary>
        /// Static class member to identify the object type ModelingHierarchy
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelingHierarchy", "ModelingHierarchy", IDModelingModelProperty, null);

        /// <summary>
        /// Static array structure to the list of all Property Descriptors
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = { IDModelingModelProperty, NameProperty, IDNameProjectSharedStringProperty, DescriptionProperty, ChildOrderProperty, FlatShapeProperty, IDHierarchyTypeProperty, IDHierarchyDefinitionProperty, IDProjectContentProperty, ProjectContentStateProperty, IsProjectContentProtectedProperty };

        #endregion
    }
}
