/*
 * Collection of ReportingBookFolder objects. It has the same cache-first lookup, creation,
 * notification, bulk and view handling as the role-setting collection, and adds lookup of members
 * by name. Name matching walks the loaded members and compares upper-cased names, so it ignores
 * case and returns the first match. New folders are linked to their parent only when that parent
 * is a Reporting; under any other parent, Add does not assign the reporting id.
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
	/// The ReportingBookFolder objects of a reporting.
	/// </summary>
	public class ReportingBookFolders : DataCollectionBase<ReportingBookFolder>
	{
        /// <summary>
        /// A cache hit for the repository user wins; on a miss a standalone collection narrowed to
        /// the id is loaded and its only member returned.
        /// ReportingBookFolderRoleSetting.ReportingBookFolder relies on this returning null for a
        /// null or empty id.
        /// </summary>
        internal static ReportingBookFolder GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingBookFolder reportingBookFolder;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out reportingBookFolder, checkTypeConsistency))
                {
                    return reportingBookFolder;
                }

                ReportingBookFolders collection = repository.Factory.CreateReportingBookFolders(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        #region Constructors

        protected internal ReportingBookFolders(DataObjectBase parent) : base(parent)
        {
        }

        #endregion // Constructors

		#region Access properties

        /// <summary>
        /// A missing name yields null unless Repository.IndexerThrowsException is set, in which
        /// case MemberDoesNotExistOrIsNotAccessibleException is thrown. TryGet and ContainsName
        /// never throw for a missing name.
        /// </summary>
        public ReportingBookFolder this[string memberName]
        {
            get
            {
              ReportingBookFolder member = Name(memberName);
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
        /// Both TryGet overloads share Name, so a null name simply reports not found.
        /// </summary>
        public bool TryGet(string name, out ReportingBookFolder item)
        {
            item = Name(name);
            return item != null;
        }

        public ReportingBookFolder TryGet(string name)
        {
            return Name(name);
        }

        #endregion // Check methods

		#region Implementation details

        /// <summary>
        /// Linear scan over the members in enumeration order, skipping null members and members
        /// without a name. For example, "Budget" finds a member named "BUDGET" or "budget", and if
        /// both exist the first one enumerated is returned.
        /// </summary>
        private ReportingBookFolder Name(string membername)
      {
            if (membername == null)
            {
                return null;
            }

            foreach (ReportingBookFolder existingMember in this)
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
            return ObjectDescriptors.ReportingBookFolder;
        }

        #region Actions methods

        #region Member actions methods

        /// <summary>
        /// Builds the id from the string form of the row's Id column. A factory instance that is
        /// already valid is returned as is, without reloading from the row.
        /// </summary>
        internal override ReportingBookFolder CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ReportingBookFolder member = Repository.Factory.CreateReportingBookFolder(id);
            if (member != null)
            {
                if (!member.IsValid)
                {
                     member.InitObjectData(data, loadingType);
                }
            }

            return member;
        }

        public ReportingBookFolder Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Returns null, without throwing, when the factory yields nothing or an already valid
        /// instance for this id; a read-only collection throws instead.
        /// </summary>
        public ReportingBookFolder Add(ObjectId id)
        {
			ReportingBookFolder addedMember = null;

            if (!IsReadOnly)
			{
                ReportingBookFolder newReportingBookFolder = Repository.Factory.CreateReportingBookFolder(id);
                if (newReportingBookFolder != null)
				{
				if (!newReportingBookFolder.IsValid)
				{
                    newReportingBookFolder.InitNewObject();
                        // The reporting id is set only for a Reporting parent; for any other
                        // parent, including a null one, the folder is still added but IDReporting
                        // is not assigned here.
                        if (ParentObject is Reporting)
                        {
                            newReportingBookFolder.IDReporting = ParentObject.Id;
                        }

                    AddMemberToCollection(newReportingBookFolder);

                    addedMember = newReportingBookFolder;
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
        /// Skipped while read-only or awaiting a refresh. Otherwise the notification's Id column
        /// picks the instance, and only an unfilled instance is initialised from the notification
        /// and added.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId objectId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ReportingBookFolder newInstance = Repository.Factory.CreateReportingBookFolder(objectId);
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
        /// A new view factory is created on every read; it holds only a reference to this
        /// collection.
        /// </summary>
        public ReportingBookFoldersViewFactory ViewFactory
        {
            get
            {
                return new ReportingBookFoldersViewFactory(this);
            }
        }

        #region Bulk operations

        public ReportingBookFolderBulk CreateBulk()
        {
            // The parent id is read through the delegate when the bulk calls it, so the value is
            // taken at that moment rather than at CreateBulk.
            return new ReportingBookFolderBulk(2, delegate { return ParentObject.Id; });
        }

        /// <summary>
        /// Rows are inserted first, and only those that pass BelongsToCollection become members; a
        /// read-only collection throws before any insert.
        /// </summary>
        public void AddMany(ReportingBookFolderBulk bulk)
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

        public IBulkGeneralLoad<ReportingBookFolders> CreateBulkLoad(DataLoadingType loadingType =
            DataLoadingType.ReturnFullDataOnLoad, DataReturnType returnType = DataReturnType.Internal)
        {
            return new ReportingBookFoldersBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(
          DataLoadingType loadingType = DataLoadingType.ReturnFullDataOnLoad,
          DataReturnType returnType = DataReturnType.Internal)
        {
            return new ReportingBookFoldersBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #endregion // Bulk operations

        #endregion // Collection actions methods

        #region Helper classes

        public sealed class ReportingBookFoldersViewFactory : CollectionViewFactory<ReportingBookFolders, ReportingBookFolder>
        {
            internal ReportingBookFoldersViewFactory(ReportingBookFolders collection)
                : base(collection)
            {
            }
      
            /// <summary>
            /// The view is a new collection initialised from the source, given the filter text as a
            /// custom filter and made read-only. It returns null if the factory yields no
            /// collection.
            /// </summary>
            public ReportingBookFolders CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                ReportingBookFolders view = Collection.Repository.Factory.CreateReportingBookFolders(null, true);
                if (view != null)
                {
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }

        private sealed class ReportingBookFoldersBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingBookFolders>
        {
            private readonly ReportingBookFolders _collection;

            /// <summary>
            /// The selection settings of the given collection are handed to the base, so Load and
            /// LoadToCollection both use that collection's selection.
            /// </summary>
            internal ReportingBookFoldersBulkLoadFactory(BulkLoadType bulkLoadType, ReportingBookFolders collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingBookFolder, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Fills the originating collection, passing false as the last LoadBulkData argument.
            /// </summary>
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingBookFolder.PropertiesOwner, false);
            }

            /// <summary>
            /// Fills and returns a fresh standalone collection, passing true as the last argument.
            /// </summary>
            public ReportingBookFolders LoadToCollection()
            {
                ReportingBookFolders collection = Repository.Factory.CreateReportingBookFolders(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingBookFolder.PropertiesOwner, true);
                return collection;
            }
        }
        #endregion

        #endregion // Actions methods
    }
}
