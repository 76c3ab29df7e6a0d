/*
 * Collection of authentication-level settings that can be reached by id, by case-insensitive name
 * or by an ESettingAuthenticationLevel value. GetOrSelect tries the cache, as seen by the
 * repository user, before selecting a one-item collection by id. Name lookups scan the loaded
 * members and return null or false for a missing name, while the string indexer throws only when
 * the repository makes indexers throw. Members are built from rows, insert notifications or Add,
 * each only while the factory instance is not yet valid. Filtered views are read-only collections
 * carrying one extra custom filter.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using PostSharp;
using ZalneZa.Common.Security;

namespace ZalneZa.Repository.Metadata.Objects
{    
    public class SettingAuthenticationLevels : DataCollectionBase<SettingAuthenticationLevel>
    {
        /// <summary>
        /// Gets or select SettingAuthenticationLevel by id
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="id"></param>
        /// <param name="checkTypeConsistency">if true</param>
        /// <returns></returns>
        internal static SettingAuthenticationLevel GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id yields null at once.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                SettingAuthenticationLevel item;
                // Cache visibility is checked for the user tied to this repository's registration.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency))
                {
                    // found
                    return item;
                }
                // Create
                var newCollection = repository.Factory.CreateSettingAuthenticationLevels(null, true);

                // Init and select only one
                if (newCollection != null)
                {
                    // On a cache miss a parentless collection selects by this id, and GetOnlyOne
                    // returns the match. If the factory returns no collection, the result is null.
                    newCollection.Init(id);
                    return newCollection.GetOnlyOne();
                }
            }

            // Not found
            return null;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent"></param>
        protected internal SettingAuthenticationLevels(DataObjectBase parent) : base(parent)
        {
        }

        /// <summary>
        /// Gets object by name
        /// </summary>
        /// <param name="memberName">Member name</param>
        /// <returns>object by name</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "1", Justification = "Name already validated in Name property")]
        public SettingAuthenticationLevel this[string memberName]
        {
            get
            {
                SettingAuthenticationLevel item = Name(memberName);

                // A miss returns null unless the repository makes indexers throw. The exception
                // then names the requested member.
                if (item == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.GetObjectType(), memberName);
                }

                return item;
            }
        }

        /// <summary>
        /// Check if collection contains member with specified name
        /// </summary>
        /// <param name="name">Member name</param>
        /// <returns>true if collection contains object</returns>
        public bool ContainsName(string name)
        {
            // Built on the same Name lookup, so a null name counts as not contained.
            return Name(name) != null;
        }

        /// <summary>
        /// Tries to get object with specified name
        /// </summary>
        /// <param name="name">Member name</param>
        /// <param name="item">member</param>
        /// <returns>true if collection contains member</returns>
        public bool TryGet(string name, out SettingAuthenticationLevel item)
        {
            // item is null exactly when false is returned.
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Tries to get object with specified name
        /// </summary>
        /// <param name="name">Member name</param>
        /// <returns>member</returns>
        public SettingAuthenticationLevel TryGet(string name)
        {
            return Name(name);
        }

        private SettingAuthenticationLevel Name(string membername)
        {
            // A null name finds nothing instead of throwing.
            if (membername == null)
            {
                return null;
            }
            else
            {
                // Members are scanned in order, and the first whose upper-cased name equals the
                // upper-cased request wins; for example "basic" finds "Basic". Upper-casing
                // follows the current culture, and members with a null name are skipped.
                foreach (SettingAuthenticationLevel member in this)
                {
                    if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
                    {
                        return member;
                    }
                }
                return null;
            }
        }
		
        /// <summary>
        /// Returns object by id
        /// </summary>
        /// <param name="enumKey">id</param>
        /// <returns>object by id</returns>
        public SettingAuthenticationLevel this[ESettingAuthenticationLevel enumKey]
        {
            // The enum value is turned into an ObjectId by Id() and looked up through the id-keyed
            // indexer of the filtered base collection. The cast picks that base indexer rather
            // than this class's own indexers.
            get { return ((FilteredCollection<ObjectId, SettingAuthenticationLevel>)this)[enumKey.Id()]; }
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.SettingAuthenticationLevel;
        }
        
        internal override SettingAuthenticationLevel CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id comes from the row at the id property's index, via its string form.
            ObjectId id = new ObjectId(data[(int)ObjectProperties.IdProperty.Index].ToString());

            var item = Repository.Factory.CreateSettingAuthenticationLevel(id);

            // Row data is applied only to an instance that is not yet valid. An already filled
            // instance is returned untouched.
            if (item != null && item.IsValid == false)
            {
                item.InitObjectData(data, loadingType);
            }

            return item;
        }

        internal override bool IsStandardRefresh
        {
            get { return false; }
        }

        /// <summary>
        /// Add new item to collection
        /// </summary>
        public SettingAuthenticationLevel Add()
        {
            // Each call mints a new id for the added setting.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Add new item to collection
        /// </summary>
        /// <param name="id"></param>
        public SettingAuthenticationLevel Add(ObjectId id)
        {
            SettingAuthenticationLevel item = null;
            // A read-only collection, such as a filtered view, throws instead of adding.
            if (!IsReadOnly)
            {
                item = Repository.Factory.CreateSettingAuthenticationLevel(id);
                // If the factory gives null or a valid instance, nothing is added and that value
                // is returned.
                if (item != null && item.IsValid == false)
                {
                    item.InitNewObject();                    
                    
                    this.AddMemberToCollection(item, true);
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }
            return item;
        }
		

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Inserts are ignored while the collection is read-only or a refresh has been
            // requested.
            if (!IsReadOnly && IsRefreshRequested == false)
            {
                // The id cell is cast to ObjectId, so it must already be one.
                ObjectId id = (ObjectId)notification.Data[(int)ObjectProperties.IdProperty.Index];

                SettingAuthenticationLevel item = Repository.Factory.CreateSettingAuthenticationLevel(id);
                if (item != null && item.IsValid == false)
                {
                    item.InitObjectData(notification);
                    this.AddMemberToCollection(item, true);
                }
            }
        }


        /// <summary>
        /// Get factory to create filtered views
        /// </summary>
        public SettingAuthenticationLevelsViewFactory ViewFactory
        {
            get
            {
                // A new view factory over this collection is created on every access.
                return new SettingAuthenticationLevelsViewFactory(this);
            }
        }


		#region View Factory
        /// <summary>
        /// Used for filtered view creation
        /// </summary>
        public sealed class SettingAuthenticationLevelsViewFactory : CollectionViewFactory<SettingAuthenticationLevels, SettingAuthenticationLevel>
		{
			internal SettingAuthenticationLevelsViewFactory(SettingAuthenticationLevels collection) : base(collection)
			{
			}

			/// <summary>
			/// Creates filtered view
			/// </summary>
			/// <param name="filter">filter object</param>
			/// <returns>filtered view</returns>
			public SettingAuthenticationLevels CreateFilteredView(SelectionFilter filter)
			{
				// A null filter is rejected before any collection is created.
				ArgumentValidator.IsNotNull("filter", filter);

                SettingAuthenticationLevels newCollection = Collection.Repository.Factory.CreateSettingAuthenticationLevels(null, true);

				if (newCollection != null)
				{
					// The view takes its setup from the source collection, adds the filter's
					// string form as a custom filter and is made read-only, so Add on the view
					// throws.
					newCollection.Init(Collection);
					newCollection.SelectionSettings.CustomFilters.Add(filter.ToString());

					newCollection.IsReadOnly = true;
				}

				return newCollection;
			}
		}
		#endregion
        
    }
        
}
