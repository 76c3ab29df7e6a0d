/*
 * Holds the ModelingHierarchyEdge objects of one parent hierarchy and builds them from raw rows,
 * new ids or insert notifications. Each path asks the repository factory for an instance and
 * initializes it only when it is not yet valid, then adds it to the collection. GetOrSelect looks
 * up a single edge by id, first in the cache visible to the current repository user and then
 * through a temporary collection. The nested view factory produces read-only copies of the
 * collection narrowed by a selection filter.
 */
using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ModelingHierarchyEdges : DataCollectionBase<ModelingHierarchyEdge>
    {
        /// <summary>
        /// Returns null for a null or empty id, or when the factory yields no collection.
        /// checkTypeConsistency is only passed on to the cache lookup.
        /// </summary>
        internal static ModelingHierarchyEdge GetOrSelect(Repository repository, ObjectId id,
            bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelingHierarchyEdge retObj;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out retObj, checkTypeConsistency))
                {
                    return retObj;
                }
                // On a cache miss, a parentless collection initialized with the single id loads
                // the edge, and its GetOnlyOne result is returned.
                var dynCollection = repository.Factory.CreateModelingHierarchyEdges(null, true);
                if (dynCollection != null)
                {
                    dynCollection.Init(id);
                    return dynCollection.GetOnlyOne();
                }
            }
            return null;
        }

        protected internal ModelingHierarchyEdges(DataObjectBase parent)
            : base(parent)
        {
        }

        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ModelingHierarchyEdge.ObjectType; }
        }

        #region Creating objects

        internal override ModelingHierarchyEdge CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id slot is converted with ToString, whereas OnObjectAdded casts the
            // notification's id slot directly to ObjectId.
            var id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            var obj = Repository.Factory.CreateModelingHierarchyEdge(id);
            // An instance that is already valid is returned without being overwritten by this row,
            // and a null from the factory is returned as null.
            if (obj != null && !obj.IsValid)
            {
                obj.InitObjectData(data, loadingType);
            }
            return obj;
        }


        public ModelingHierarchyEdge Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Throws CollectionIsReadOnlyException on a read-only collection, such as one from
        /// CreateFilteredView. Returns null without adding anything when the factory gives null or
        /// an already valid object.
        /// </summary>
        public ModelingHierarchyEdge Add(ObjectId id)
        {
            ModelingHierarchyEdge retObj = null;
            if (!IsReadOnly)
            {
                var obj = Repository.Factory.CreateModelingHierarchyEdge(id);
                if (obj != null && !obj.IsValid)
                {
                    obj.InitNewObject();
                    // Links the edge to this collection's parent through the validating setter,
                    // which also runs OnObjectParentChanged; ParentObject must not be null here.
                    obj.IDModelingHierarchy = ParentObject.Id;
                    AddMemberToCollection(obj, true);
                    retObj = obj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
            }
            return retObj;
        }


        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are dropped while the collection is read-only or waiting for a
            // refresh.
            if (!(IsReadOnly || IsRefreshRequested))
            {
                var id = (ObjectId) notification.Data[DataObjectBase.IdProperty.Index];
                var obj = Repository.Factory.CreateModelingHierarchyEdge(id);
                if (obj != null && !obj.IsValid)
                {
                    obj.InitObjectData(notification);
                    AddMemberToCollection(obj, true);
                }
            }
        }

        #endregion

        #region Views

        public ModelingHierarchyEdgesViewFactory ViewFactory
        {
            // A new factory is created on each access.
            get { return new ModelingHierarchyEdgesViewFactory(this); }
        }

        public sealed class ModelingHierarchyEdgesViewFactory :
            CollectionViewFactory<ModelingHierarchyEdges, ModelingHierarchyEdge>
        {
            internal ModelingHierarchyEdgesViewFactory(ModelingHierarchyEdges collection) : base(collection)
            {
            }

            public ModelingHierarchyEdges CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected before anything is built.
                ArgumentValidator.IsNotNull("filter", filter);

                var retVal = Collection.Repository.Factory.CreateModelingHierarchyEdges(null, true);
                if (retVal != null)
                {
                    // The view starts from the source collection, gets the filter text as a custom
                    // filter and is then made read-only, so Add on it throws. If the factory
                    // returns no collection, null is returned.
                    retVal.Init(Collection);
                    retVal.SelectionSettings.CustomFilters.Add(filter.ToString());
                    retVal.IsReadOnly = true;
                }
                return retVal;
            }
        }

        #endregion
    }
}
