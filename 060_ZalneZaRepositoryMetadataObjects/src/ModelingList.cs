/*
 * Defines a repository data object for a named list that belongs to a modeling model, with
 * ModelingListValue objects as its children. Each property is read and written through GetValue
 * and SetValue, keyed by the static descriptors. Object-valued properties store only an ObjectId
 * and resolve it again on every read through the matching collection's GetOrSelect. The child
 * collection is created lazily on the first read of ModelingListValues. Cleanup,
 * InvalidateCollections, FreeChildUnchangedLazyProperties, OnChildObjectAdded and
 * UpdateWithChildCollections touch it only when it already exists. Setting IDModelingModel
 * re-applies parent membership through OnObjectParentChanged.
 */
#pragma warning disable 219, 162
using System;
using System.Collections;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ModelingList : DataObjectBase
    {
        protected internal ModelingList() : base()
        {


        }

        /// <summary>
        /// Descriptors are numbered 1 to 8, and ModelingListHistory repeats them privately with the
        /// same names and numbers, so a change here has to be made there too. The third argument is
        /// true only for Description and IDProjectContent; of the two object links, only the
        /// ProjectContent setter turns null into a null id.
        /// </summary>
        public static readonly PropertyDescriptor IDModelingModelProperty = new PropertyDescriptor("IDModelingModel", 1, false, 0);
        public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
        public static readonly PropertyDescriptor IDNameProjectSharedStringProperty = new PropertyDescriptor("IDNameProjectSharedString", 3, false, 0);
        public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 4, true, 200);
        public static readonly PropertyDescriptor IsGlobalProperty = new PropertyDescriptor("IsGlobal", 5, false, 0);
        public static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 6, true, 0);
        public static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 7, false, 0);
        public static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 8, false, 0);
        /// <summary>
        /// IDModelingModelProperty is passed as the type's link property; IsMyParent and
        /// OnObjectParentChanged read the same property as the parent id.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelingList", "ModelingList", IDModelingModelProperty, null);
        /// <summary>
        /// Lists every descriptor in number order; PropertyDescriptors returns this same array
        /// instance on each call.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] { IDModelingModelProperty, NameProperty, IDNameProjectSharedStringProperty, DescriptionProperty, IsGlobalProperty, IDProjectContentProperty, ProjectContentStateProperty, IsProjectContentProtectedProperty };
        internal override ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }
        internal override PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }
        /// <summary>
        /// Nine is one more than the highest descriptor number, 8.
        /// </summary>
        internal override int InitialCapacity { get { return 9; } }

        /// <summary>
        /// A new object reports the empty string that InitializeDefaultValues writes into Name.
        /// </summary>
        public override string IdentificationName { get { return GetValue<string>(NameProperty); } }
        protected override bool MakeNameUnique { get { return true; } }


        #region Related and child collections

        /// <summary>
        /// Stays null until ModelingListValues is first read; the members below test it for null so
        /// they never force the values to load.
        /// </summary>
        private ModelingListValues _collModelingListValues;

        /// <summary>
        /// Dropping the reference means the next read of ModelingListValues builds a fresh
        /// collection; this object's own raw data is then invalidated.
        /// </summary>
        internal override void Cleanup()
        {
            _collModelingListValues = null;

            RawData.Invalidate();
        }

        /// <summary>
        /// Only a collection that already exists is invalidated, and the three flags are passed
        /// through unchanged.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            if (_collModelingListValues != null)
            {
                _collModelingListValues.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }

        /// <summary>
        /// Passes true to the child collection's UnloadLazyProperties; nothing happens when the
        /// values were never loaded.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            if (_collModelingListValues != null)
            {
                _collModelingListValues.UnloadLazyProperties(true);
            }
        }

        /// <summary>
        /// Notifications of other types, or ones that arrive before the values collection exists,
        /// are ignored.
        /// </summary>
        internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            if (_collModelingListValues != null && notification.ObjectType.ClassTypeEquals(ModelingListValue.ObjectType))
            {
                _collModelingListValues.OnObjectAdded(notification);
            }
        }

        /// <summary>
        /// The conditions short-circuit. A non-ModelingListValue returns false. When the collection
        /// does not exist and initializeCollection is false, false is returned without reading
        /// ModelingListValues, which would create it. Otherwise the result is whatever the
        /// collection's Add returns.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            return dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelingListValue.ObjectType)
                && (_collModelingListValues != null || initializeCollection)
                && this.ModelingListValues.Add(dataObject);
        }

        /// <summary>
        /// Saves in a fixed order: first the referenced shared string (when recursive), then this
        /// object if it is checked out or new, then the existing values collection (when
        /// recursive). The first failing step returns false and skips the rest. An invalid object
        /// returns true without saving anything. With recursive set, reading
        /// NameProjectSharedString throws EmptyMemberPropertyException when its id is null or
        /// empty.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if (recursive && this.NameProjectSharedString != null && !this.NameProjectSharedString.IsDeleted && !this.NameProjectSharedString.UpdateWithChildCollections(recursive, throwException))
                {
                    return false;
                }

                if ((this.IsCheckedout || this.IsNew) && !this.Update(throwException))
                {
                    return false;
                }

                if (recursive && _collModelingListValues != null && !_collModelingListValues.UpdateChilds(recursive, throwException))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Parents

        /// <summary>
        /// A null parent is always accepted. Otherwise the parent's Id must equal IDModelingModel
        /// as read for the given user rather than CurrentUser.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }

            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelingModelProperty))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Hands the stored IDModelingModel, as read for the given user, to ApplyParentChanges.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelingModelProperty));
        }

        #endregion

        #region History

        /// <summary>
        /// Each read asks the factory for a new history collection bound to this object.
        /// </summary>
        public ModelingListHistories History 
        { 
            get
            {
                return Repository.Factory.CreateModelingListHistories(Repository, this);
            } 
        }

        #endregion


        /// <summary>
        /// Gets or sets property IDModelingModel
        /// </summary>
        public ObjectId IDModelingModel
        {
            get
            {
                return GetValue<ObjectId>(IDModelingModelProperty);
            }
            set
            {
                // Validation runs before the value is stored, and the parent notification runs
                // after it, so ApplyParentChanges sees the new id.
                ValidatePropertyValue(IDModelingModelProperty, value, "IDModelingModel");
                SetValue(IDModelingModelProperty, value);
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets property ModelingModel
        /// </summary>
        public ModelingModel ModelingModel
        {
            get
            {
                // Resolved from the stored id on every read; nothing is cached in this object.
                return ZalneZa.Repository.Metadata.Objects.ModelingModels.GetOrSelect(Repository, GetValue<ObjectId>(IDModelingModelProperty));
            }
        }

        /// <summary>
        /// Gets or sets property Name
        /// </summary>
        public string Name
        {
            get
            {
                return GetValue<string>(NameProperty);
            }
            set
            {
                ValidatePropertyValue(NameProperty, value, "Name");
                // Name also drives IdentificationName and the case-insensitive lookups in
                // ModelingLists.
                SetValue(NameProperty, value);
            }
        }

        /// <summary>
        /// Gets the identifier of property NameProjectSharedString
        /// </summary>
        public ObjectId NameProjectSharedStringID
        {
            get
            {
                return GetValue<ObjectId>(IDNameProjectSharedStringProperty);
            }
            internal set
            {
                SetValue(IDNameProjectSharedStringProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets property NameProjectSharedString
        /// </summary>
        public ProjectSharedString NameProjectSharedString
        {
            get
            {
                var value = GetValue<ObjectId>(IDNameProjectSharedStringProperty);

                // Unlike ProjectContent, an empty id is an error here: the getter throws instead
                // of returning a lookup result.
                if (ObjectId.IsNullOrEmpty(value))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "NameProjectSharedString");
                }

                return ZalneZa.Repository.Metadata.Objects.ProjectSharedStrings.GetOrSelect(Repository, value);
            }
            set
            {
                ValidateObjectPropertyValue(IDNameProjectSharedStringProperty, value, "NameProjectSharedString");
                // Only the referenced object's Id is stored, not the object itself.
                SetValue(IDNameProjectSharedStringProperty, value.Id);
            }
        }

        /// <summary>
        /// Gets or sets property Description
        /// </summary>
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
        /// Gets or sets property IsGlobal
        /// </summary>
        public bool IsGlobal
        {
            get
            {
                return GetValue<bool>(IsGlobalProperty);
            }
            set
            {
                ValidatePropertyValue(IsGlobalProperty, value, "IsGlobal");
                SetValue(IsGlobalProperty, value);
            }
        }

        /// <summary>
        /// Gets the identifier of property ProjectContent
        /// </summary>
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
        /// Gets or sets property ProjectContent
        /// </summary>
        public ProjectContent ProjectContent
        {
            get
            {
                return ZalneZa.Repository.Metadata.Objects.ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(IDProjectContentProperty));
            }
            set
            {
                ValidateObjectPropertyValue(IDProjectContentProperty, value, "ProjectContent");
                // Assigning null clears the link by storing a null id.
                ObjectId newValue = value != null ? value.Id : null;
                SetValue(IDProjectContentProperty, newValue);
            }
        }

        /// <summary>
        /// Gets or sets property ProjectContentState
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            get
            {
                // Stored as an int and cast back to the enum; the setter casts the other way, and
                // a new object starts at 0.
                return (ZalneZa.Repository.Metadata.ProjectContentState)GetValue<int>(ProjectContentStateProperty);
            }
            set
            {
                ValidatePropertyValue(ProjectContentStateProperty, (int)value, "ProjectContentState");
                SetValue(ProjectContentStateProperty, (int)value);
            }
        }

        /// <summary>
        /// Gets or sets property IsProjectContentProtected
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

        /// <summary>
        /// Gets the package content settings.
        /// </summary>
        /// <value>The package content settings.</value>
        internal override ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting ContentSetting
        {
            get
            {
                // Built fresh on each read, so every read also performs a ProjectContent lookup.
                return new ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected);
            }
        }
    
        /// <summary>
        /// Gets the collection of ModelingListValue that are related to this object.
        /// </summary>
        public ModelingListValues ModelingListValues
        {
            get
            {
                // The lambda returns null while this object's Id is null, so no collection is
                // created for an object without an id.
                return this.EnsureInitialized(ref _collModelingListValues, () =>
                {
                    ModelingListValues result = null;
            
                    if (this.Id != null)
                    {
                        result = this.Repository.Factory.CreateModelingListValues(this, false);

                        // Members are selected by IDModelingList against this object's id in upper
                        // case; for example, an id string ab12 is passed as AB12.
                        result.Init(ModelingListValue.IDModelingListProperty, Id.ToString().ToUpper());
                    }

                    return result;
                });
            }
        }

        /// <summary>
        /// Only four properties receive defaults; the id slots and Description are left as they are
        /// in data.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[NameProperty.Index] = string.Empty;
            data[IsGlobalProperty.Index] = false;
            data[ProjectContentStateProperty.Index] = 0;
            data[IsProjectContentProtectedProperty.Index] = false;
        }
    }
}
