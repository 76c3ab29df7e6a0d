/*
 * Manages the ProjectContent objects under a parent. It offers lookup by name, creation of new
 * members, handling of insert notifications, filtered views, and bulk insert and load. Single
 * objects are resolved through GetOrSelect, which asks the repository cache first and runs a
 * one-item selection only on a miss. New members always come from the repository factory and are
 * initialized only when the factory returns an object that is not yet valid. Add, AddMany and
 * notification handling refuse or skip writes when the collection is read-only.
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
	/// The ProjectContent objects of a project.
	/// </summary>
	public class ProjectContents : DataCollectionBase<ProjectContent>
	{
        /// <summary>
        /// Returns null for a null or empty id. Otherwise it asks the cache for the object as seen
        /// by this registration's repository user. On a miss it builds a parentless collection,
        /// initializes it with the id and returns its single member. checkTypeConsistency is only
        /// passed through to the cache check.
        /// </summary>
        internal static ProjectContent GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ProjectContent projectContent;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out projectContent, checkTypeConsistency))
                {
                    return projectContent;
                }

                ProjectContents collection = repository.Factory.CreateProjectContents(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        #region Constructors

        protected internal ProjectContents(DataObjectBase parent) : base(parent)
        {
        }

        #endregion // Constructors

		#region Access properties

        /// <summary>
        /// A missing name yields null, unless the repository has IndexerThrowsException set; in
        /// that case MemberDoesNotExistOrIsNotAccessibleException is thrown instead.
        /// </summary>
        public ProjectContent this[string memberName]
        {
            get
            {
              ProjectContent member = Name(memberName);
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
        /// Unlike the indexer, the TryGet and ContainsName forms never throw for a missing name,
        /// whatever IndexerThrowsException says.
        /// </summary>
        public bool TryGet(string name, out ProjectContent item)
        {
            item = Name(name);
            return item != null;
        }

        public ProjectContent TryGet(string name)
        {
            return Name(name);
        }

        #endregion // Check methods

		#region Implementation details

        /// <summary>
        /// Scans the members in enumeration order and compares upper-cased names, so "Main" finds a
        /// member named "MAIN". The first match wins. A null argument, null members and members
        /// with a null Name never match.
        /// </summary>
        private ProjectContent Name(string membername)
      {
            if (membername == null)
            {
                return null;
            }

            foreach (ProjectContent existingMember in this)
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
            return ObjectDescriptors.ProjectContent;
        }

        #region Actions methods

        #region Member actions methods

        /// <summary>
        /// Turns a loaded data row into a member. The id is built from the text of the row's Id
        /// column. The row is applied only when the factory's instance is not yet valid, so an
        /// instance that is already valid keeps its current data.
        /// </summary>
        internal override ProjectContent CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ProjectContent member = Repository.Factory.CreateProjectContent(id);
            if (member != null)
            {
                if (!member.IsValid)
                {
                     member.InitObjectData(data, loadingType);
                }
            }

            return member;
        }

        public ProjectContent Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Throws CollectionIsReadOnlyException on a read-only collection. Returns null when the
        /// factory gives null, or gives an object that is already valid for this id. Otherwise the
        /// object gets new-object defaults and is linked to the parent, then appended.
        /// </summary>
        public ProjectContent Add(ObjectId id)
        {
			ProjectContent addedMember = null;

            if (!IsReadOnly)
			{
                ProjectContent newProjectContent = Repository.Factory.CreateProjectContent(id);
                if (newProjectContent != null)
				{
				if (!newProjectContent.IsValid)
				{
                    newProjectContent.InitNewObject();
                        // The Project link is set only when the parent is a Project; under any
                        // other parent, Project stays unset. The link is made before the member
                        // joins the collection.
                        if (ParentObject is Project)
                        {
                            newProjectContent.Project = (Project)ParentObject;
                        }

                    AddMemberToCollection(newProjectContent);

                    addedMember = newProjectContent;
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
        /// Handles an insert reported by a notification. Nothing happens when the collection is
        /// read-only or a refresh has been requested. The id is read from the notification's Id
        /// column, and only an instance that is not yet valid is filled from the notification and
        /// added.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId objectId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ProjectContent newInstance = Repository.Factory.CreateProjectContent(objectId);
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
        /// Each read creates a new view factory bound to this collection.
        /// </summary>
        public ProjectContentsViewFactory ViewFactory
        {
            get
            {
                return new ProjectContentsViewFactory(this);
            }
        }

        #region Bulk operations

        /// <summary>
        /// The parent id is supplied through a delegate, so ParentObject.Id is read when the bulk
        /// invokes it, not when CreateBulk runs.
        /// </summary>
        public ProjectContentBulk CreateBulk()
        {
            return new ProjectContentBulk(1, delegate { return ParentObject.Id; });
        }

        /// <summary>
        /// Executes the bulk insert through the repository's bulk factory. It then creates members
        /// only from the returned rows that BelongsToCollection accepts. A read-only collection
        /// throws before anything is executed.
        /// </summary>
        public void AddMany(ProjectContentBulk bulk)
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
        /// General loads and collection loads use the same private factory type and differ only in
        /// the BulkLoadType they pass.
        /// </summary>
        public IBulkGeneralLoad<ProjectContents> CreateBulkLoad(DataLoadingType loadingType =
            DataLoadingType.ReturnFullDataOnLoad, DataReturnType returnType = DataReturnType.Internal)
        {
            return new ProjectContentsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(
          DataLoadingType loadingType = DataLoadingType.ReturnFullDataOnLoad,
          DataReturnType returnType = DataReturnType.Internal)
        {
            return new ProjectContentsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #endregion // Bulk operations

        #endregion // Collection actions methods

        #region Helper classes

        public sealed class ProjectContentsViewFactory : CollectionViewFactory<ProjectContents, ProjectContent>
        {
            internal ProjectContentsViewFactory(ProjectContents collection)
                : base(collection)
            {
            }
      
            /// <summary>
            /// Requires a non-null filter. The view is a new parentless collection initialized from
            /// this one. The filter's string form is added as a custom selection filter, and the
            /// view is marked read-only, so Add and AddMany on it throw.
            /// </summary>
            public ProjectContents CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                ProjectContents view = Collection.Repository.Factory.CreateProjectContents(null, true);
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
        /// Binds bulk loading to the ProjectContent descriptor and to the selection settings the
        /// collection had when the factory was made.
        /// </summary>
        private sealed class ProjectContentsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectContents>
        {
            private readonly ProjectContents _collection;

            internal ProjectContentsBulkLoadFactory(BulkLoadType bulkLoadType, ProjectContents collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectContent, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Load fills the bound collection through its bulk-loading access. LoadToCollection
            /// instead fills a new parentless collection with the same selection settings and
            /// returns it.
            /// </summary>
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectContent.PropertiesOwner, false);
            }

            public ProjectContents LoadToCollection()
            {
                ProjectContents collection = Repository.Factory.CreateProjectContents(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectContent.PropertiesOwner, true);
                return collection;
            }
        }
        #endregion

        #endregion // Actions methods
    }
}
