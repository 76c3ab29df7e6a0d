/*
 * Defines the repository data object for one value of a ModelingList, linked to its list through
 * IDModelingList. It follows ModelingList's GetValue and SetValue pattern but owns no child
 * collections, so its collection hooks are empty and AddChildObject always refuses. ModelingList's
 * ModelingListValues collection selects members by IDModelingListProperty. Setting IDModelingList
 * triggers OnObjectParentChanged, so parent membership follows the new id. A recursive save first
 * saves the referenced shared string.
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
    public class ModelingListValue : DataObjectBase
    {
        protected internal ModelingListValue() : base()
        {


        }

        /// <summary>
        /// Numbered 1 to 7 and repeated privately in ModelingListValueHistory. Unlike in
        /// ModelingList, IDNameProjectSharedString has true as its third argument, and its setter
        /// maps null to a null id.
        /// </summary>
        public static readonly PropertyDescriptor IDModelingListProperty = new PropertyDescriptor("IDModelingList", 1, false, 0);
        public static readonly PropertyDescriptor ValueProperty = new PropertyDescriptor("Value", 2, false, 255);
        public static readonly PropertyDescriptor IDNameProjectSharedStringProperty = new PropertyDescriptor("IDNameProjectSharedString", 3, true, 0);
        /// <summary>
        /// ChildOrder is stored as a double and starts at 0.0.
        /// </summary>
        public static readonly PropertyDescriptor ChildOrderProperty = new PropertyDescriptor("ChildOrder", 4, false, 0);
        public static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 5, true, 0);
        public static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 6, false, 0);
        public static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 7, false, 0);
        /// <summary>
        /// IDModelingListProperty is the parent link that ModelingList also uses to select its
        /// values.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelingListValue", "ModelingListValue", IDModelingListProperty, null);
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] { IDModelingListProperty, ValueProperty, IDNameProjectSharedStringProperty, ChildOrderProperty, IDProjectContentProperty, ProjectContentStateProperty, IsProjectContentProtectedProperty };
        internal override ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }
        internal override PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }
        /// <summary>
        /// One more than the highest descriptor number, 7.
        /// </summary>
        internal override int InitialCapacity { get { return 8; } }


        #region Related and child collections

        /// <summary>
        /// There are no child collections to drop, so only the raw data is invalidated.
        /// </summary>
        internal override void Cleanup()
        {


            RawData.Invalidate();
        }

        /// <summary>
        /// Empty because a value owns no collections to invalidate.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        /// <summary>
        /// Empty because there are no child collections holding lazy properties.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// Child insert notifications are ignored, since a value has no child collection.
        /// </summary>
        internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // Always false, so no object is ever added as a child of a value.
            return false;
        }

        /// <summary>
        /// Same order as ModelingList without the child step. When recursive, the shared string is
        /// saved first, then this object if it is checked out or new. An invalid object returns
        /// true untouched. Here the getter has no empty-id check of its own, so whether the first
        /// step runs depends on the null test and on what ProjectSharedStrings.GetOrSelect returns.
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

            }

            return true;
        }

        #endregion

        #region Parents

        /// <summary>
        /// A null parent is always accepted. Otherwise the parent's Id is compared with
        /// IDModelingList as read for the given user.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }

            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelingListProperty))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Hands the stored IDModelingList, as read for the given user, to ApplyParentChanges.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelingListProperty));
        }

        #endregion

        #region History

        public ModelingListValueHistories History 
        { 
            get
            {
                // Each read asks the factory for a new history collection bound to this value.
                return Repository.Factory.CreateModelingListValueHistories(Repository, this);
            } 
        }

        #endregion


        /// <summary>
        /// Gets or sets property IDModelingList
        /// </summary>
        public ObjectId IDModelingList
        {
            get
            {
                return GetValue<ObjectId>(IDModelingListProperty);
            }
            set
            {
                // Validation runs before the value is stored, and the parent notification runs
                // after it, so ApplyParentChanges sees the new list id.
                ValidatePropertyValue(IDModelingListProperty, value, "IDModelingList");
                SetValue(IDModelingListProperty, value);
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets property ModelingList
        /// </summary>
        public ModelingList ModelingList
        {
            get
            {
                // ModelingLists.GetOrSelect returns null for a null or empty id; otherwise it
                // tries the cache and then a single-object query.
                return ZalneZa.Repository.Metadata.Objects.ModelingLists.GetOrSelect(Repository, GetValue<ObjectId>(IDModelingListProperty));
            }
        }

        /// <summary>
        /// Gets or sets property Value
        /// </summary>
        public string Value
        {
            get
            {
                return GetValue<string>(ValueProperty);
            }
            set
            {
                ValidatePropertyValue(ValueProperty, value, "Value");
                // Stored after validation; a new value starts with the empty string from
                // InitializeDefaultValues.
                SetValue(ValueProperty, value);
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
                // No empty-id check here, unlike ModelingList.NameProjectSharedString.
                return ZalneZa.Repository.Metadata.Objects.ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(IDNameProjectSharedStringProperty));
            }
            set
            {
                ValidateObjectPropertyValue(IDNameProjectSharedStringProperty, value, "NameProjectSharedString");
                // Assigning null clears the link by storing a null id.
                ObjectId newValue = value != null ? value.Id : null;
                SetValue(IDNameProjectSharedStringProperty, newValue);
            }
        }

        /// <summary>
        /// Gets or sets property ChildOrder
        /// </summary>
        public double ChildOrder
        {
            get
            {
                return GetValue<double>(ChildOrderProperty);
            }
            set
            {
                ValidatePropertyValue(ChildOrderProperty, value, "ChildOrder");
                // New values all start at 0.0, so they share the same order until this is set.
                SetValue(ChildOrderProperty, value);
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
                // Stored as an int and cast back to the enum; the setter casts the other way.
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
        /// Value starts empty and ChildOrder at 0.0; IDModelingList and the other id slots are left
        /// as they are in data.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[ValueProperty.Index] = string.Empty;
            data[ChildOrderProperty.Index] = 0.0;
            data[ProjectContentStateProperty.Index] = 0;
            data[IsProjectContentProtectedProperty.Index] = false;
        }
    }
}
