/*
 * Manages the ProjectVisualizationObject items under a parent. It supports name lookup, creation,
 * insert notifications, read-only filtered views, and bulk insert and load. GetOrSelect resolves a
 * single item by id, trying the cache first and a one-item selection second. Every new member
 * comes from the repository factory and is initialized only when that factory returns an instance
 * that is not yet valid. Add and AddMany throw on a read-only collection, and notification
 * handling ignores one.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// The ProjectVisualizationObject objects of a project.
	/// </summary>
	public class ProjectVisualizationObjects : DataCollectionBase<ProjectVisualizationObject>
	{
        /// <summary>
        /// A null or empty id gives null without any lookup. Otherwise the cache is asked for the
        /// object as visible to this registration's repository user. If it has no match, a
        /// parentless collection is initialized with the id and its only member is returned.
        /// checkTypeConsistency only affects the cache check.
        /// </summary>
        internal static ProjectVisualizationObject GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ProjectVisualizationObject projectVisualizationObject;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out projectVisualizationObject, checkTypeConsistency))
                {
                    return projectVisualizationObject;
                }

                ProjectVisualizationObjects collection = repository.Factory.CreateProjectVisualizationObjects(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        #region Constructors

        protected internal ProjectVisualizationObjects(DataObjectBase parent) : base(parent)
        {
        }

        #endregion // Constructors

		#region Access properties

        /// <summary>
        /// Looks up by name without regard to case. When nothing matches, it returns null, or
        /// throws MemberDoesNotExistOrIsNotAccessibleException if the repository's
        /// IndexerThrowsException is set.
        /// </summary>
        public ProjectVisualizationObject this[string memberName]
        {
            get
            {
              ProjectVisualizationObject member = Name(memberName);
                if (member == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                }
                return member;
            }
        }
        #endregion // Access properties

		#region Check methods

        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        /// <summary>
        /// Never throws: a missing name sets item to null and returns false, whatever the indexer
        /// setting.
        /// </summary>
        public bool TryGet(string name, out ProjectVisualizationObject item)
        {
            item = Name(name);
            return item != null;
        }

        public ProjectVisualizationObject TryGet(string name)
        {
            return Name(name);
        }

        #endregion // Check methods

		#region Implementation details

        /// <summary>
        /// Walks the members in order and compares upper-cased names, so "chart" and "CHART" match;
        /// the first hit is returned. A null argument returns null at once, and members whose Name
        /// is null are skipped.
        /// </summary>
        private ProjectVisualizationObject Name(string membername)
      {
            if (membername == null)
            {
                return null;
            }

            foreach (ProjectVisualizationObject existingMember in this)
            {
                if (existingMember != null &&
                    existingMember.Name != null &&
                    existingMember.Name.ToUpper().Equals(membername.ToUpper()))
                {
            return existingMember;
                }
            }

            return null;
      }
        #endregion // Implementation details

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ProjectVisualizationObject;
        }

        #region Actions methods

        #region Member actions methods

        /// <summary>
        /// Creates the member from the id text in the row's Id column. Row data is applied only if
        /// the factory's instance is not yet valid; an instance that is already valid is returned
        /// unchanged.
        /// </summary>
        internal override ProjectVisualizationObject CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ProjectVisualizationObject member = Repository.Factory.CreateProjectVisualizationObject(id);
            if (member != null)
            {
                if (!member.IsValid)
                {
                     member.InitObjectData(data, loadingType);
                }
            }

            return member;
        }

        public ProjectVisualizationObject Add()
        {
            // Creates a fresh id for the new member.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Throws CollectionIsReadOnlyException when read-only. Null comes back if the factory
        /// returns null or an instance that is already valid. Otherwise the object receives
        /// new-object defaults, is linked to a Project parent, and is appended to the collection.
        /// </summary>
        public ProjectVisualizationObject Add(ObjectId id)
        {
			ProjectVisualizationObject addedMember = null;

            if (!IsReadOnly)
			{
                ProjectVisualizationObject newProjectVisualizationObject = Repository.Factory.CreateProjectVisualizationObject(id);
                if (newProjectVisualizationObject != null)
				{
				if (!newProjectVisualizationObject.IsValid)
				{
                    newProjectVisualizationObject.InitNewObject();
                        // Only a Project parent is assigned; with any other parent the new
                        // object's Project is left unset. The assignment comes before the object
                        // is added.
                        if (ParentObject is Project)
                        {
                            newProjectVisualizationObject.Project = (Project)ParentObject;
                        }

                    AddMemberToCollection(newProjectVisualizationObject);

                    addedMember = newProjectVisualizationObject;
				}
				}
			}
			else
			{
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			return addedMember;
        }

        /// <summary>
        /// Skipped while the collection is read-only or a refresh has been requested. The inserted
        /// id is cast from the notification's Id column, and an instance that is not yet valid is
        /// filled from the notification and appended.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId objectId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ProjectVisualizationObject newInstance = Repository.Factory.CreateProjectVisualizationObject(objectId);
                if (newInstance != null)
                {
                    if (!newInstance.IsValid)
                    {
                        newInstance.InitObjectData(notification);
                        AddMemberToCollection(newInstance);
                    }
                }
            }
        }

        #endregion // Member actions methods

        #region Collection actions methods

        /// <summary>
        /// A new view factory bound to this collection is created on every read.
        /// </summary>
        public ProjectVisualizationObjectsViewFactory ViewFactory
        {
            get
            {
                return new ProjectVisualizationObjectsViewFactory(this);
            }
        }

        #region Bulk operations

        /// <summary>
        /// The delegate reads ParentObject.Id only when the bulk calls it, not when the bulk is
        /// created here.
        /// </summary>
        public ProjectVisualizationObjectBulk CreateBulk()
        {
            return new ProjectVisualizationObjectBulk(1, delegate { return ParentObject.Id; });
        }

        /// <summary>
        /// Runs the bulk insert through the repository bulk factory. Members are then created only
        /// from the returned rows that pass BelongsToCollection. A read-only collection throws
        /// before any insert.
        /// </summary>
        public void AddMany(ProjectVisualizationObjectBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> data  = generalBulk.Execute(GetObjectType());

                /* After insert visibility check used for security hashes */
                CreateMembers(data.Where(BelongsToCollection));
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// Both bulk-load entry points build the same private factory and differ only in
        /// BulkLoadType.
        /// </summary>
        public IBulkGeneralLoad<ProjectVisualizationObjects> CreateBulkLoad(DataLoadingType loadingType =
            DataLoadingType.ReturnFullDataOnLoad, DataReturnType returnType = DataReturnType.Internal)
        {
            return new ProjectVisualizationObjectsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(
          DataLoadingType loadingType = DataLoadingType.ReturnFullDataOnLoad,
          DataReturnType returnType = DataReturnType.Internal)
        {
            return new ProjectVisualizationObjectsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #endregion // Bulk operations

        #endregion // Collection actions methods

        #region Helper classes

        public sealed class ProjectVisualizationObjectsViewFactory : CollectionViewFactory<ProjectVisualizationObjects, ProjectVisualizationObject>
        {
            internal ProjectVisualizationObjectsViewFactory(ProjectVisualizationObjects collection)
                : base(collection)
            {
            }
      
            /// <summary>
            /// Throws for a null filter. The result is a parentless collection initialized from
            /// this one, with the filter's string form added to its custom selection filters. It is
            /// marked read-only, so adding through it throws.
            /// </summary>
            public ProjectVisualizationObjects CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                ProjectVisualizationObjects view = Collection.Repository.Factory.CreateProjectVisualizationObjects(null, true);
                if (view != null)
                {
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }

        /// <summary>
        /// Ties bulk loading to the ProjectVisualizationObject descriptor and to the collection's
        /// selection settings as they stood at construction.
        /// </summary>
        private sealed class ProjectVisualizationObjectsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectVisualizationObjects>
        {
            private readonly ProjectVisualizationObjects _collection;

            internal ProjectVisualizationObjectsBulkLoadFactory(BulkLoadType bulkLoadType, ProjectVisualizationObjects collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectVisualizationObject, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Load writes into the bound collection. LoadToCollection writes into a new parentless
            /// collection and returns it.
            /// </summary>
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectVisualizationObject.PropertiesOwner, false);
            }

            public ProjectVisualizationObjects LoadToCollection()
            {
                ProjectVisualizationObjects collection = Repository.Factory.CreateProjectVisualizationObjects(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectVisualizationObject.PropertiesOwner, true);
                return collection;
            }
        }
        #endregion

        #endregion // Actions methods
    }
}
