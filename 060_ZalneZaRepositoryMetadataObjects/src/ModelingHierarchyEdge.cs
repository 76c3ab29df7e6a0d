/*
 * Models one edge of a modeling hierarchy as a repository data object whose eight members live in
 * an indexed raw-data row described by static PropertyDescriptors. Typed properties read and write
 * that row through GetValue and SetValue. The navigator properties turn stored ObjectIds into
 * objects by calling the matching collection's GetOrSelect on every read. The owning hierarchy's
 * id is the parent link: setting it triggers OnObjectParentChanged, and IsMyParent compares
 * against it. The edge holds no child collections, so the child-related overrides do nothing and
 * saving updates only the edge itself.
 */
using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Declares no instance fields; every member value is read and written through the descriptors
    /// below.
    /// </summary>
    public class ModelingHierarchyEdge : DataObjectBase
    {
        protected internal ModelingHierarchyEdge()
        {
        }

        public ModelingHierarchyEdgeHistories History
        {
            // Builds a new history collection through the repository factory on each access
            // instead of caching one.
            get { return Repository.Factory.CreateModelingHierarchyEdgeHistories(Repository, this); }
        }

        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            get { return ObjectType; }
        }

        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get { return AllDescriptors; }
        }

        /// <summary>
        /// Nine slots are needed because the highest descriptor index used here is 8.
        /// </summary>
        internal override int InitialCapacity
        {
            get { return 9; }
        }

        #region Navigators

        /// <summary>
        /// The third descriptor argument is true only for IDParentModelingElement and
        /// IDProjectContent, the two links whose object setters map null to a null id.
        /// </summary>
        public static readonly PropertyDescriptor IDModelingHierarchyProperty =
            new PropertyDescriptor("IDModelingHierarchy", 1, false, 0);

        public ObjectId IDModelingHierarchy
        {
            get { return GetValue<ObjectId>(IDModelingHierarchyProperty); }
            set
            {
                ValidatePropertyValue(IDModelingHierarchyProperty, value, "IDModelingHierarchy");
                SetValue(IDModelingHierarchyProperty, value);
                // This runs after SetValue because OnObjectParentChanged takes no id argument and
                // reads the hierarchy id back from RawData for the user.
                OnObjectParentChanged(CurrentUser);
            }
        }

        public ModelingHierarchy ModelingHierarchy
        {
            // No object reference is kept, so a changed id is picked up on the next read.
            get { return ModelingHierarchys.GetOrSelect(Repository, GetValue<ObjectId>(IDModelingHierarchyProperty)); }
        }

        public static readonly PropertyDescriptor IDModelingElementProperty =
            new PropertyDescriptor("IDModelingElement", 2, false, 0);

        /// <summary>
        /// The setter is internal, so outside code changes the element through the ModelingElement
        /// property, which validates first.
        /// </summary>
        public ObjectId ModelingElementID
        {
            get { return GetValue<ObjectId>(IDModelingElementProperty); }
            internal set { SetValue(IDModelingElementProperty, value); }
        }

        public ModelingElement ModelingElement
        {
            get
            {
                var childId = GetValue<ObjectId>(IDModelingElementProperty);
                // Unlike ParentModelingElement, a missing element id is an error: the getter
                // throws EmptyMemberPropertyException instead of passing a null or empty id to
                // GetOrSelect.
                if (ObjectId.IsNullOrEmpty(childId))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ModelingElement");
                }
                return ModelingElements.GetOrSelect(Repository, childId);
            }
            set
            {
                ValidateObjectPropertyValue(IDModelingElementProperty, value, "ModelingElement");
                // Only the element's Id is stored, and the getter resolves it again on every read.
                SetValue(IDModelingElementProperty, value.Id);
            }
        }

        public static readonly PropertyDescriptor IDParentModelingElementProperty =
            new PropertyDescriptor("IDParentModelingElement", 3, true, 0);

        public ObjectId ParentModelingElementID
        {
            get { return GetValue<ObjectId>(IDParentModelingElementProperty); }
            internal set { SetValue(IDParentModelingElementProperty, value); }
        }

        public ModelingElement ParentModelingElement
        {
            get { return ModelingElements.GetOrSelect(Repository, GetValue<ObjectId>(IDParentModelingElementProperty)); }
            set
            {
                ValidateObjectPropertyValue(IDParentModelingElementProperty, value, "ParentModelingElement");
                // Passing null clears the link by storing a null id.
                ObjectId childId = (value != null) ? value.Id : null;
                SetValue(IDParentModelingElementProperty, childId);
            }
        }


        public static readonly PropertyDescriptor WeightProperty =
            new PropertyDescriptor("Weight", 4, false, 0);

        public double Weight
        {
            get { return GetValue<double>(WeightProperty); }
            set
            {
                ValidatePropertyValue(WeightProperty, value, "Weight");
                SetValue(WeightProperty, value);
            }
        }

        public static readonly PropertyDescriptor ChildOrderProperty =
            new PropertyDescriptor("ChildOrder", 5, false, 0);

        public double ChildOrder
        {
            get { return GetValue<double>(ChildOrderProperty); }
            set
            {
                ValidatePropertyValue(ChildOrderProperty, value, "ChildOrder");
                SetValue(ChildOrderProperty, value);
            }
        }



        #region ProjectContent

        public static readonly PropertyDescriptor IDProjectContentProperty =
            new PropertyDescriptor("IDProjectContent", 6, true, 0);

        public ObjectId ProjectContentID
        {
            get { return GetValue<ObjectId>(IDProjectContentProperty); }
            internal set { SetValue(IDProjectContentProperty, value); }
        }

        public ProjectContent ProjectContent
        {
            get { return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(IDProjectContentProperty)); }
            set
            {
                ValidateObjectPropertyValue(IDProjectContentProperty, value, "ProjectContent");
                ObjectId childId = (value != null) ? value.Id : null;
                SetValue(IDProjectContentProperty, childId);
            }
        }

        public static readonly PropertyDescriptor ProjectContentStateProperty =
            new PropertyDescriptor("ProjectContentState", 7, false, 0);

        public ProjectContentState ProjectContentState
        {
            // The row holds an int, and the enum is cast on every read and write, so
            // InitializeDefaultValues writes 0 rather than an enum value.
            get { return (ProjectContentState) GetValue<int>(ProjectContentStateProperty); }
            set
            {
                ValidatePropertyValue(ProjectContentStateProperty, (int) value, "ProjectContentState");
                SetValue(ProjectContentStateProperty, (int) value);
            }
        }

        public static readonly PropertyDescriptor IsProjectContentProtectedProperty =
            new PropertyDescriptor("IsProjectContentProtected", 8, false, 0);

        public bool IsProjectContentProtected
        {
            get { return GetValue<bool>(IsProjectContentProtectedProperty); }
            set
            {
                ValidatePropertyValue(IsProjectContentProtectedProperty, value, "IsProjectContentProtected");
                SetValue(IsProjectContentProtectedProperty, value);
            }
        }

        internal override ContentPackages.ContentObjectSetting ContentSetting
        {
            get
            {
                // A new setting is built on each call from the current ProjectContent object,
                // state and protection flag, so later changes to those members show up. Reading it
                // resolves ProjectContent through ProjectContents.GetOrSelect.
                return new ContentPackages.ContentObjectSetting(ProjectContent, ProjectContentState,
                    IsProjectContentProtected);
            }
        }

        #endregion

        #endregion

        internal override void Cleanup()
        {
            // Only the raw data is invalidated, because the edge owns no child collections.
            RawData.Invalidate();
        }

        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Defaults are set only for the value-typed members (0.0, 0 and false); the ObjectId
            // links keep whatever the row already holds.
            data[WeightProperty.Index] = 0.0;
            data[ChildOrderProperty.Index] = 0.0;
            data[ProjectContentStateProperty.Index] = 0;
            data[IsProjectContentProtectedProperty.Index] = false;
        }

        /// <summary>
        /// Empty because the edge has no child collections to invalidate.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData,
            InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// Child notifications are ignored and AddChildObject reports false, because no object is
        /// attached beneath an edge.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            return false;
        }

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Saves only when the row is valid and the edge is checked out or new, and recursive
            // is unused. The method returns false only when Update fails; throwException is passed
            // to Update. An invalid or unmodified edge counts as success.
            if (IsValid && (IsCheckedout || IsNew))
            {
                if (!Update(throwException))
                {
                    return false;
                }
            }
            return true;
        }

        #region Check ownership

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is treated as a match.
            if (parentObject == null)
            {
                return true;
            }
            // Compares against the hierarchy id as the given user sees it in RawData, not through
            // the IDModelingHierarchy property.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelingHierarchyProperty))
            {
                return true;
            }
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Passes the user's current hierarchy id from RawData to ApplyParentChanges.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelingHierarchyProperty));
        }

        #endregion

        /// <summary>
        /// Static initializers run in textual order, so this array and ObjectType must stay below
        /// the descriptor fields; if they were moved above them, they would capture nulls.
        /// PropertyDescriptors hands out this shared array, not a copy.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors =
        {
            IDModelingHierarchyProperty, IDModelingElementProperty, IDParentModelingElementProperty, WeightProperty,
            ChildOrderProperty, IDProjectContentProperty, ProjectContentStateProperty, IsProjectContentProtectedProperty
        };

        /// <summary>
        /// Names IDModelingHierarchyProperty as the parent link, the same member that IsMyParent
        /// and OnObjectParentChanged read.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor(
            "ModelingHierarchyEdge",
            "ModelingHierarchyEdge", IDModelingHierarchyProperty, null);
    }
}
