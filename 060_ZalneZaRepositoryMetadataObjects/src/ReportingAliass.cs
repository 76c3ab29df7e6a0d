using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Exceptions;


namespace ZalneZa.Repository.Metadata.Objects
{
	//----------------------------------------------------------------------------------------
	// Class ReportingAliass (collection of type ReportingAlias)
	//----------------------------------------------------------------------------------------

	#region ReportingAliass class

	/// <summary>
	/// Represents a collection of type <see cref="ReportingAlias"/>.
	/// </summary>
	[Serializable()]
	public partial class ReportingAliass: DataCollectionBase<ReportingAlias>
	{

	    #region constructors

		/// <summary>
        /// Gets the instance of the class with given Id. If not existing it will try to load it from the database.
		/// </summary>
		/// <param name="repository">The repository from which to get object.</param>
		/// <param name="id">Id</param>
		/// <param name="checkTypeConsistency">Indicates whether type consistency needs to be checked. Set to true by default.</param>
        internal static ReportingAlias GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id short-circuits to null without touching the cache or the
            // database.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingAlias obj;
				// Cache visibility is checked per repository user, so an object cached for another
				// user is not returned here and falls through to a database select.
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency))
                {
                    return obj;
                }

                // A fresh, unparented collection is used only as a one-off loader for this id; the
                // factory may return null, in which case the method returns null.
                ReportingAliass reportingAlias = repository.Factory.CreateReportingAliass(null, true);
				if (reportingAlias != null)
				{
                    reportingAlias.Init(id);
                    // Returns the single object selected by the id filter set up in Init.
                    return reportingAlias.GetOnlyOne();
				}	
            }
            return null;
        }

        /// <summary>
        /// Initializes new instance of the <see cref="ReportingAliass"/> class.
        /// </summary>
        /// <param name="parent">Parent of the collection.</param>
        protected internal ReportingAliass(DataObjectBase parent)
            : base(parent)
        {

        }

	    #endregion

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingAlias;
        }

        /// <summary>
        /// Factory method for creating the new instance of the type <see cref="ReportingAlias"/>.
        /// </summary>
        /// <param name="data">Raw data for new instance.</param>
        /// <param name="loadingType">Loading type.</param>
        /// <returns>New instance od the member.</returns>
        internal override ReportingAlias CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id column is read through ToString, so the raw value only needs to render as the
            // id's text form.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            var reportingAlias = Repository.Factory.CreateReportingAlias(id);
            // An instance already valid from the factory keeps its current data; only an invalid
            // one is filled from the raw row.
            if (reportingAlias != null && !reportingAlias.IsValid)
                reportingAlias.InitObjectData(data, loadingType);

            return reportingAlias;
        }

        /// <summary>
        /// Adds a new object to the current collection.
        /// </summary>
        /// <returns>New object of type <see cref="ReportingAlias"/>.</returns>
        public ReportingAlias Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new object with the given id to the current collection.
        /// </summary>
        /// <param name="id">Id of the new object.</param>
        /// <returns>New object of type <see cref="ReportingAlias"/>.</returns>
        public ReportingAlias Add(ObjectId id)
        {
			ReportingAlias retVal = null;
            // Adding is refused on read-only collections, which includes filtered views created by
            // the view factory.
            if (!IsReadOnly)
            {
                var reportingAlias = Repository.Factory.CreateReportingAlias(id);
                // If the factory hands back an already valid object for this id, nothing is added
                // and null is returned.
                if (reportingAlias != null && !reportingAlias.IsValid)
                {
                    reportingAlias.InitNewObject();
                    // The Reporting back-reference is set only when the collection hangs under a
                    // Reporting; otherwise the new alias has no parent link.
                    if (ParentObject is Reporting)
                    {
    					reportingAlias.Reporting = (Reporting)ParentObject;
                    }


                    AddMemberToCollection(reportingAlias, true);
					retVal = reportingAlias;
		}
            }
            else
				throw new CollectionIsReadOnlyException(this.GetType(), GetObjectType());
		
			return retVal;
	}

        /// <summary>
        /// Notification that an ReportingAlias object is added to the current collection. Initializes the collection with the given data.
        /// </summary>
        /// <param name="notification">Notification data.</param>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)        
        {
            // Notifications are ignored on read-only views and while a refresh is pending, since
            // the refresh will reload the members anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // Unlike CreateMember, the id here is cast directly, so the notification data must
                // already hold an ObjectId in the id slot.
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                var reportingAlias = Repository.Factory.CreateReportingAlias(id);
                // An id already valid in the factory is not re-added, which keeps a duplicate
                // notification from inserting the same alias twice.
                if (reportingAlias != null && !reportingAlias.IsValid)
                {
                    reportingAlias.InitObjectData(notification);

                    AddMemberToCollection(reportingAlias, true);
		 		}
            }
        }

		/// <summary>
		/// Creates a factory for creating new collection views.
		/// </summary>
		public ReportingAliassViewFactory ViewFactory
		{
			get
			{
				// Each access builds a new factory bound to this collection; nothing is cached.
				return new ReportingAliassViewFactory(this);
			}
		}

		/// <summary>
		/// Represents a custom class for creating views.
		/// </summary>
		public sealed class ReportingAliassViewFactory : CollectionViewFactory<ReportingAliass, ReportingAlias>
		{
		    internal ReportingAliassViewFactory(ReportingAliass collection)
		        : base(collection)
		    {            
		    }

            /// <summary>
            /// Creates a new filtered view.
            /// </summary>
            /// <param name="filter">Describes which custom filter will be used to apply filtering 
            /// in repository and in memory.</param>
            /// <returns>New filtered view as <see cref="ReportingAliass"/> object which is instance 
            /// of <see cref="CollectionBase{T}"/>.</returns>
			public ReportingAliass CreateFilteredView(SelectionFilter filter)
            {
       		    // A null filter throws before any view is created.
       		    ArgumentValidator.IsNotNull("filter", filter);

		        var view = this.Collection.Repository.Factory.CreateReportingAliass(null, true);
				if (view != null)
		        {
                    // The view is initialised from the source collection and then narrowed by the
                    // custom filter text.
                    view.Init(this.Collection);

                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are made read-only, so Add and AddMany on them throw
                    // CollectionIsReadOnlyException.
                    view.IsReadOnly = true;
		        }

			    return view;
            }
		}

		#region Bulk processing

        /// <summary>
        /// Creates the instance of the class that is used for adding the collection of 
        /// <see cref="ReportingAlias"/> objects in the bulk mode.
        /// </summary>
        /// <returns>Bulk for adding ReportingAlias objects.</returns>
        public ReportingAliasBulk CreateBulk()
        {
            // The parent id is supplied lazily, so it is read when the bulk runs rather than when
            // it is created.
            return new ReportingAliasBulk(ObjectDescriptors.ReportingAlias.Properties.IDReporting.OrdinalIndex, () => this.ParentObject.Id);
        }

        /// <summary>
        /// Adds the collection of reportingAliax objects within the single server call.
        /// </summary>
        /// <param name="bulk">Object which holds information about adding multiple objects.</param>
        public void AddMany(ReportingAliasBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);

                // A single server call creates all objects in the bulk and returns their raw data.
                var createdObjectsData = generalBulk.Execute(GetObjectType());

                // Only rows that belong to this collection become members, loaded into the cache
                // only.
                this.CreateMembers(createdObjectsData.Where(BelongsToCollection), DataLoadingType.CacheOnly);
        }
            else
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
		}

        /// <summary>
        /// Creates the general bulk statement which is used for loading objects in the bulk mode.
        /// </summary>
        /// <param name="loadingType">Type of the loading.</param>
        /// <param name="returnType">Type of the return.</param>
        /// <returns>An instance of the object used for loading objects in the bulk mode.</returns>
        public IBulkGeneralLoad<ReportingAliass> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.CacheOnly, DataReturnType returnType = DataReturnType.ResultSet)
        {
            // General bulk load, usable to fill a separate collection through LoadToCollection.
            return new ReportingAliassBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates the bulk statement which is used for loading child objects of the current dataObject.
        /// </summary>
        /// <param name="loadingType">Type of the loading.</param>
        /// <param name="returnType">Type of the return.</param>
        /// <returns>An instance of the object used for loading child objects of the current dataObject in the bulk mode.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.CacheOnly, DataReturnType returnType = DataReturnType.ResultSet)
        {
            return new ReportingAliassBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// Represents a class used for bulk loading the reportingAliax objects.
        /// </summary>
        private sealed class ReportingAliassBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingAliass>
        {
            private readonly ReportingAliass _collection;

            internal ReportingAliassBulkLoadFactory(BulkLoadType bulkLoadType, ReportingAliass collection, DataLoadingType loadingType, DataReturnType returnType)
                :base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingAlias, collection.SelectionSettings, loadingType, returnType)
            {
                this._collection = collection;
            }

            public override void Load()
            {
                // Load fills the owning collection's bulk access without adding objects to the
                // collection itself.
                this.LoadBulkData(this._collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingAlias.PropertiesOwner, false);
            }

            public ReportingAliass LoadToCollection()
            {
                // LoadToCollection fills a new, unparented collection and leaves the source
                // collection untouched.
                var collection = this.Repository.Factory.CreateReportingAliass(null, true);

                this.LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingAlias.PropertiesOwner, true);

                return collection;
            }
        }
		#endregion Bulk processing
	}

	#endregion	
}
