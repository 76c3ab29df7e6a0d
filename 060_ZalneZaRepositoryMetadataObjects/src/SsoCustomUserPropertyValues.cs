using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Web;

using ZalneZa.Common;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;

using ZalneZa.Log;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;

using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

using MSize = System.Drawing.Size;
using ZalneZa.Repository.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Collection for SsoCustomUserPropertyValue The SSO Custom User Property Value table cross references the Custom User Property Collection or Instance tables and associates a custom property to a Custom User.  The value for string properties is stored in the StringValue column.  The value for other types of properties in stored in the XmlValue column.
	/// </summary>
	public class SsoCustomUserPropertyValues : DataCollectionBase<SsoCustomUserPropertyValue>
	{
		#region static methods
		/// <summary>
		/// Returns the object for the given id, trying the repository cache first and querying only
		/// on a cache miss. A null or empty id yields null without touching the cache.
		/// </summary>
		internal static SsoCustomUserPropertyValue GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				SsoCustomUserPropertyValue dataObject;
				// Visibility in the cache is checked against the repository user for this
				// registration, so a cached object that user cannot see counts as a miss and falls
				// through to a fresh selection.
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if (repository.Cache.GetObjectIfVisible<SsoCustomUserPropertyValue>(user, id, out dataObject, checkTypeConsistency))
				{
					return dataObject;
				}

				// The collection is created with no parent and the all-data flag set, so the
				// selection is driven only by the id passed to Init.
				SsoCustomUserPropertyValues collection = repository.Factory.CreateSsoCustomUserPropertyValues(null, true);
				if (collection != null)
				{
					collection.Init(id);
					// GetOnlyOne expects the id selection to match a single row; a null factory
					// result skips this and returns null.
					return collection.GetOnlyOne();
				}
			}
			return null;
		}
		#endregion

		#region constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="SsoCustomUserPropertyValues" /> class.
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		protected internal SsoCustomUserPropertyValues(DataObjectBase parent) : base(parent)
		{
		}
		#endregion

		#region abstract methods
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.SsoCustomUserPropertyValue;
		}
		#endregion

		#region factory creation methods

		/// <summary>
		/// Builds a member from a raw data row, reading the id from the column at the id property
		/// index.
		/// </summary>
		internal override SsoCustomUserPropertyValue CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			SsoCustomUserPropertyValue dataObject = Repository.Factory.CreateSsoCustomUserPropertyValue(id);
			// The factory may hand back an instance that is already valid; only an invalid one is
			// filled from the row, so existing data is not overwritten.
			if (dataObject != null && !dataObject.IsValid)
			{
				dataObject.InitObjectData(data, loadingType);
			}
			return dataObject;
		}
		#endregion

		#region static factory methods
		/// <summary>
		/// Factory method to add new SsoCustomUserPropertyValue object to the collection.
		/// </summary>
		/// <returns> The new SsoCustomUserPropertyValue object </returns>
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Design")]
		public SsoCustomUserPropertyValue Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Factory method to add new SsoCustomUserPropertyValue object with specified identifier to the collection.
		/// </summary>
		/// <param name="id"> The identifier of the SsoCustomUserPropertyValue object to create.</param>
		/// <returns> The new SsoCustomUserPropertyValue object </returns>
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Design")]
		public SsoCustomUserPropertyValue Add(ObjectId id)
		{
			// Stays null when the factory returns null or an already valid object, so callers must
			// allow for a null result.
			SsoCustomUserPropertyValue dataObject = null;

            if (!this.IsReadOnly)
            {
			    SsoCustomUserPropertyValue newObject = Repository.Factory.CreateSsoCustomUserPropertyValue(id);
			    if (newObject != null && !newObject.IsValid)
			    {
				    newObject.InitNewObject();
                    // The new value is tied to the parent object through IDCombAuthObj, which
                    // makes the parent id its owning reference.
                    newObject.IDCombAuthObj = this.ParentObject.Id;
                    // The second argument is true here and in the notification and bulk paths
                    // alike.
                    AddMemberToCollection(newObject, true);
                    dataObject = newObject;
			    }
            }
            else
            {
                // Read-only collections, such as filtered views, reject Add instead of silently
                // ignoring it.
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }
			return dataObject;
		}
		#endregion

		#region notification methods
		/// <summary>
		/// SsoCustomUserPropertyValue inserted notification. If collection is loaded, insert a new member in the collection as last one.
		/// </summary>
		/// <param name="notification">The object insert notification</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Null check is done in Repository.ChiildInserted")]
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
            // Inserts are ignored on read-only views and while a refresh is pending, since a
            // refresh reloads the members anyway.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
			    // Unlike CreateMember, the id here is cast directly, so the notification data must
			    // already hold an ObjectId at that index.
			    ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                SsoCustomUserPropertyValue dataObject = this.Repository.Factory.CreateSsoCustomUserPropertyValue(id);
			    if (dataObject != null && !dataObject.IsValid)
			    {
				    dataObject.InitObjectData(notification);
				    AddMemberToCollection(dataObject, true);
			    }
            }
		}
		#endregion

		#region children factory
		/// <summary>
		/// Gets the view factory of the collection.
		/// </summary>
		public SsoCustomUserPropertyValuesViewFactory ViewFactory
		{
			// A new factory is returned on every access; it holds nothing beyond the collection
			// reference.
			get { return new SsoCustomUserPropertyValuesViewFactory(this); }
		}

		#region SsoCustomUserPropertyValuesViewFactory

		/// <summary>
		/// Factory of collection SsoCustomUserPropertyValues
		/// </summary>
		public sealed class SsoCustomUserPropertyValuesViewFactory : CollectionViewFactory<SsoCustomUserPropertyValues, SsoCustomUserPropertyValue>
		{
			internal SsoCustomUserPropertyValuesViewFactory(SsoCustomUserPropertyValues collection) : base(collection)
			{ }

			/// <summary>
            /// Create a new filtered SsoCustomUserPropertyValues collection
			/// </summary>
            /// <returns> New filtered SsoCustomUserPropertyValues collection </returns>
            public SsoCustomUserPropertyValues CreateFilteredView(SelectionFilter filter)
			{
                // A null filter throws here before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);

                // create new SsoCustomUserPropertyValues collection from this collection
                SsoCustomUserPropertyValues newCollection = Collection.Repository.Factory.CreateSsoCustomUserPropertyValues(null, true);
                if(newCollection != null)
				{
                    // init collection
                    newCollection.Init(Collection);

                    // copy specified filter
                    newCollection.SelectionSettings.CustomFilters.Add(filter.ToString());

                    // set readonly
                    newCollection.IsReadOnly = true;
                }
                // The view is read only, so Add and AddMany on it throw
                // CollectionIsReadOnlyException; it may be null when the factory returns null.
                return newCollection;
			}

		}
		#endregion
		#endregion

		#region bulk factory
        #region bulk creating collections

        /// <summary>
        /// Factory method to create new empty bulk object for SsoCustomUserPropertyValue objects creation.
        /// </summary>
        /// <returns> New empty bulk object. </returns>
        public SsoCustomUserPropertyValueBulk CreateBulk()
        {
            // Starts an empty bulk owned by the collection's parent; fill it, then pass it to AddMany.
            return new SsoCustomUserPropertyValueBulk(ObjectDescriptors.SsoCustomUserPropertyValue.Properties.IDCombAuthObj.OrdinalIndex, () => ParentObject != null ? ParentObject.Id : null);
        }

        /// <summary>
        /// Add many SsoCustomUserPropertyValue objects to the collection.
        /// </summary>
        /// <param name="bulk"> The SsoCustomUserPropertyValue bulk object with description of new objects. </param>
        /// <exception cref="CollectionIsReadOnlyException">Thrown when the <see cref="DataCollectionBase&lt;T&gt;.IsReadOnly" /> property is set to true.</exception>
        public void AddMany(SsoCustomUserPropertyValueBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> notifications = generalBulk.Execute(GetObjectType());
                // Only rows that belong to this collection become members; the rest of the
                // executed bulk output is dropped.
                CreateMembers(notifications.Where(this.BelongsToCollection), DataLoadingType.ObjectData);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }
        #endregion

        #region bulk loading
		/// <summary>
		/// Create a general bulk object to load a collection of SsoCustomUserPropertyValue objects.
		/// </summary>
		/// <param name="loadingType">The loading type</param>
		/// <param name="returnType">The desired return type (XML or JSON).</param>
		/// <returns>An object to load collection data using fluent pattern.</returns>
		public IBulkGeneralLoad<SsoCustomUserPropertyValues> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.ObjectData, DataReturnType returnType = DataReturnType.Xml)
		{
			// The General load type is set here; LoadToCollection fills a separate new collection.
			return new SsoCustomUserPropertyValuesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}


		/// <summary>
		/// Create a bulk object to load a collection of SsoCustomUserPropertyValue objects from collection members.
		/// The newly created objects will be added to the current collection and the new objects data will be loaded in bulk.
		/// </summary>
		/// <param name="loadingType">The loading type</param>
		/// <param name="returnType">The desired return type (XML or JSON).</param>
		/// <returns>An object to load collection data using fluent pattern.</returns>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.ObjectData, DataReturnType returnType = DataReturnType.Xml)
		{
			// The ForLoading type loads into this collection through Load.
			return new SsoCustomUserPropertyValuesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		private sealed class SsoCustomUserPropertyValuesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<SsoCustomUserPropertyValues>, IBulkGeneralLoad
		{
			private readonly SsoCustomUserPropertyValues _collection;

			internal SsoCustomUserPropertyValuesBulkLoadFactory(BulkLoadType bulkLoadType, SsoCustomUserPropertyValues collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.SsoCustomUserPropertyValue, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
                // The false flag is used when loading into the existing collection;
                // LoadToCollection passes true for a new one.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoCustomUserPropertyValue.PropertiesOwner, false);
			}

			public SsoCustomUserPropertyValues LoadToCollection()
			{
				SsoCustomUserPropertyValues collection = Repository.Factory.CreateSsoCustomUserPropertyValues(null, /*allData*/true);
				// The true flag is used when filling the new collection this method creates.
				LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoCustomUserPropertyValue.PropertiesOwner, true);
				return collection;
			}
		}
		#endregion
		#endregion
	}
}
