using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using System;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// A collection of objects 'ReportingBookFolderUserSetting'
    /// </summary>

    public class ReportingBookFolderUserSettings : DataCollectionBase<ReportingBookFolderUserSetting>
    {
        /// <summary>
        /// Returns null for a null or empty id, and also when the factory creates no collection.
        /// </summary>
        internal static ReportingBookFolderUserSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingBookFolderUserSetting obj;
                // Cache visibility is checked for the repository user of this registration, not
                // the caller.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // A cache hit avoids a store round trip; on a miss a parentless collection is
                // loaded for this one id.
                if (!repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency))
                {
                    ReportingBookFolderUserSettings collection = repository.Factory.CreateReportingBookFolderUserSettings(null, true);
                    if (collection != null)
                    {
                        collection.Init(id);
                        // The id is unique, so at most one member is expected back.
                        return collection.GetOnlyOne();
                    }
                }
                else
                    return obj;
            }
            return null;
        }

        #region ReportingBookFolderUserSettings base properties
        
        /// <summary>
        /// Main constructor
        /// </summary>
        /// <param name="parent">The parent dataobject where the collection belongs to</param>
        protected internal ReportingBookFolderUserSettings(DataObjectBase parent) : base(parent)
        {
        }

        /// <summary>
        /// Gets the object type
        /// </summary>
        /// <returns>The metadata knowledge</returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingBookFolderUserSetting;
        }

        /// <summary>
        /// Constructs the object using the array of data
        /// </summary>
        /// <param name="data"></param>
        /// <param name="loadingType"></param>
        /// <returns></returns>
        internal override ReportingBookFolderUserSetting CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // Needed for performance improvements
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            // The factory may return an existing instance for the id; only one not yet valid is
            // filled, so loaded data never overwrites a live object.
            ReportingBookFolderUserSetting member = Repository.Factory.CreateReportingBookFolderUserSetting(id);
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }

		/// <summary>
        /// Adds a new ReportingBookFolderUserSetting object. 
        /// The Id property of the new object is automatically set.
        /// </summary>
        /// <returns>A new object.</returns>
        /// <remarks>
        /// Exceptions:
        ///     <para>
        ///         <see cref="CollectionIsReadOnlyException"/>: occurs when the collection is read only
        ///     </para>
        /// </remarks>
        public ReportingBookFolderUserSetting Add()
        {
			// A fresh id is made here, so each call adds a new setting.
			return Add(ObjectId.NewId());
        }

		/// <summary>
        /// Adds a new ReportingBookFolderUserSetting object. 
        /// The Id property of the new object is assigned with the parameter value.
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     <para>
        ///         <see cref="CollectionIsReadOnlyException"/>: occurs when the collection is read only
        ///     </para>
        /// </remarks>
        public ReportingBookFolderUserSetting Add(ObjectId id)
        {
            ReportingBookFolderUserSetting member = null;
            
            // Read-only views, such as filtered ones, throw instead of silently ignoring the add.
            if (!IsReadOnly)
            {
                ReportingBookFolderUserSetting newMember = Repository.Factory.CreateReportingBookFolderUserSetting(id);
                // A null or already valid instance for this id is not added, and null is returned.
                if (newMember != null && !newMember.IsValid)
                {
                    // Must run before setting the folder, so the default data is in place when the
                    // parent change runs.
                    newMember.InitNewObject();
                    // New settings always belong to this collection's parent folder; ParentObject
                    // must not be null here.
                    newMember.IDFolderReport = ParentObject.Id;
                    AddMemberToCollection(newMember, true);
                    member = newMember;
                }
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

            return member;
        }

        /// <summary>
        /// Called when an object is created. It extracts all information required
        /// about the object to create and then creates it, adding it to the collection
        /// </summary>
        /// <param name="notification">The notification carrying object data</param>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored on read-only views and while a refresh is pending, since
            // the refresh will reload the members.
            if (!IsReadOnly)
            {
                // Do not add object if the parent is read-only or the object already exists 
                if (!IsRefreshRequested)
                {
                    ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                    ReportingBookFolderUserSetting member = Repository.Factory.CreateReportingBookFolderUserSetting(id);
                    // Skips objects that are already loaded, so a repeated notification does not
                    // add a duplicate.
                    if (member != null && !member.IsValid)
                    {
                        member.InitObjectData(notification);
                        AddMemberToCollection(member, true);
                    }
                }
            }
        }
		#endregion

		#region Views

		/// <summary>
        /// Gets the available collection views
        /// </summary>
        public ReportingBookFolderUserSettingsViewFactory ViewFactory
        {
            // A new factory on each read; it holds only a reference to this collection.
            get { return new ReportingBookFolderUserSettingsViewFactory(this); }
        }
		#endregion

		#region CreateBulk

		/// <summary>
        /// Starts a bulk operation for this business object
        /// </summary>
        /// <returns>
        /// A new bulk instance for this business object
        /// </returns>
        public ReportingBookFolderUserSettingBulk CreateBulk()
        {
            // Every row gets this collection's parent folder id, as Add does; AddMany decides
            // which rows join this collection.
            return new ReportingBookFolderUserSettingBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Adds the members defined in the bulk
        /// </summary>
        /// <param name="bulk">
        /// The bulk collection with the new members
        /// </param>
        public void AddMany(ReportingBookFolderUserSettingBulk bulk)
        {
            if (!IsReadOnly)
            {
               	// The bulk runs when AddMany is called, not when rows are added to it.
               	GeneralBulk genBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> data = genBulk.Execute(GetObjectType());
                // Rows for other parents are written but not added here, because of the
                // BelongsToCollection filter.
                CreateMembers(data.Where(BelongsToCollection), DataLoadingType.Explicit);                
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }

		#endregion

		#region CreateBulkLoad

		/// <summary>
        /// Prepares the collection for the bulk operation
        /// </summary>
        /// <param name="loadingType"></param>
        /// <param name="returnType"></param>
        /// <returns>
        /// A new instance for IReportingBookFolderUserSettingsBulkGeneralLoad interface
        /// </returns>
        public IBulkGeneralLoad<ReportingBookFolderUserSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Explicit, DataReturnType returnType = DataReturnType.Data)
        {
            return new ReportingBookFolderUserSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

		/// <summary>
        /// Prepares the collection for the bulk loading
        /// </summary>
        /// <param name="loadingType"></param>
        /// <param name="returnType"></param>
        /// <returns>
        /// A new instance for IReportingBookFolderUserSettingBulkCollectionLoad interface
        /// </returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Explicit, DataReturnType returnType = DataReturnType.Data)
        {
            return new ReportingBookFolderUserSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #endregion

        #region Nested types


        /// <summary>
        /// A factory to get access to the views of this collection (available or filtered)
        /// </summary>
        public sealed class ReportingBookFolderUserSettingsViewFactory : CollectionViewFactory<ReportingBookFolderUserSettings, ReportingBookFolderUserSetting>
        {
            internal ReportingBookFolderUserSettingsViewFactory(ReportingBookFolderUserSettings collection) : base(collection)
            {
            }

            /// <summary>
            /// Creates a new instance that represents a filtered view for ReportingBookFolderUserSettings objects
            /// </summary>
            public ReportingBookFolderUserSettings CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws at once rather than producing an unfiltered view.
                ArgumentValidator.IsNotNull("filter", filter);

                ReportingBookFolderUserSettings view = Collection.Repository.Factory.CreateReportingBookFolderUserSettings(null, true);
                if(view != null)
                {
                    view.Init(Collection);
                    // The filter is kept as its string form and added to any filters taken from
                    // the source collection.
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Set last so the view is read-only only after it is fully set up; Add then
                    // throws on it.
                    view.IsReadOnly = true;
                }
                return view;
            }
        }
        #endregion

        #region Nested Types - BulkLoad

        /// <summary>
        /// Factory of bulk load methods
        /// </summary>
        private sealed class ReportingBookFolderUserSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingBookFolderUserSettings>
        {
            private readonly ReportingBookFolderUserSettings _collection;

            #region Constructors

            /// <summary>
            /// Creates a new instance with an specific object
            /// </summary>
            /// <param name="bulkLoadType"></param>
            /// <param name="collection"></param>
            /// <param name="loadingType"></param>
            /// <param name="returnType"></param>
            internal ReportingBookFolderUserSettingsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingBookFolderUserSettings collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingBookFolderUserSetting, collection.SelectionSettings, loadingType, returnType)
            {
                // Kept so Load fills this collection and not a new one.
                _collection = collection;
            }
			#endregion             

		    #region Bulk methods

			/// <summary>
	        /// Fills the object with data for specific business object (ie. FromBO())
	        /// </summary>
	        /// <remarks>Only This-Level operations are supported</remarks>
	        public override void Load()
	        {
                // Loads into the existing collection; false, unlike LoadToCollection, which passes
                // true for its new one.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingBookFolderUserSetting.PropertiesOwner, false);
	        }

	        /// <summary>
	        /// Fills the object with data for specific business object (ie. FromBO())
	        /// </summary>
	        /// <remarks>Only This-Level operations are supported</remarks>
	        public ReportingBookFolderUserSettings LoadToCollection()
	        {
                // A new parentless collection, so the caller's collection is left unchanged.
                ReportingBookFolderUserSettings collection = Repository.Factory.CreateReportingBookFolderUserSettings(null, true);
	        	LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingBookFolderUserSetting.PropertiesOwner, true);
			    
		        return collection;
	        }

		    #endregion
        }
        #endregion
    }
}
