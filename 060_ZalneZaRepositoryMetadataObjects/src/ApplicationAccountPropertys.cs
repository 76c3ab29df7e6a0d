/*
 * Holds ApplicationAccountProperty objects and finds them in three ways: by id through a static
 * lookup that checks the repository cache first, and by case-insensitive name or enum key within a
 * loaded collection. Loaded rows, new members and insert notifications each get their instance
 * from Repository.Factory.CreateApplicationAccountProperty. Each fills that instance only while it
 * is not yet valid. CreateMember hands back an already valid instance as is, while Add returns
 * null for it. The nested view factory builds read-only copies of a collection narrowed by a
 * selection filter.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections;
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Contracts.DataContracts;

    public class ApplicationAccountPropertys : DataCollectionBase<ApplicationAccountProperty>
    {
        
        /// <summary>
        /// Returns null for a null or empty id. Otherwise it first asks the repository cache for an
        /// object visible to this repository's user, passing checkTypeConsistency through. On a
        /// miss it creates a parentless collection, initializes it with the id and returns what
        /// GetOnlyOne yields. A null collection from the factory also ends in null.
        /// </summary>
        internal static ApplicationAccountProperty GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ApplicationAccountProperty objectCached;
                // The user comes from the repository's registration id, so the visibility check is
                // made for the user tied to this repository.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<ApplicationAccountProperty>(user, id, out objectCached, checkTypeConsistency))
                {
                    return objectCached;
                }
                else
                {
                    ApplicationAccountPropertys collection = repository.Factory.CreateApplicationAccountPropertys(null, true);
                    if (collection != null)
                    {
                        collection.Init(id);
                        return collection.GetOnlyOne();
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationAccountPropertys"/> class.
        /// </summary>
        /// <param name="parent">Parent object.</param>
        protected internal ApplicationAccountPropertys(DataObjectBase parent) : base(parent)
        {
        }
        

        /// <summary>
        /// Gets the <see cref="ApplicationAccountProperty"/> with the specified member name.
        /// </summary>
        /// <param name="memberName">Member name</param>
        /// <returns>Collection item or null.</returns>
        public ApplicationAccountProperty this[string memberName]
        {
             get
             {
                // A miss returns null unless Repository.IndexerThrowsException is set. In that
                // case it throws with the collection type, the object descriptor and the requested
                // name.
                ApplicationAccountProperty retVal = Name(memberName);
                if (retVal == null && Repository.IndexerThrowsException) 
                {
                  throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(),this.GetObjectType(), memberName);
                }
                return retVal;
             }
        }
        
        /// <summary>
        /// Contains the specified name.
        /// </summary>
        /// <param name="name">Name of ApplicationAccountProperty.</param>
        /// <returns>True for succesfull method invoking.</returns>
        public bool ContainsName(string name)
        {
             // Uses the same lookup as the indexer, so it ignores case and returns false for a
             // null name, without ever throwing.
             return Name(name) != null;
        }

        /// <summary>
        /// Tries the get.
        /// </summary>
        /// <param name="name">member name.</param>
        /// <param name="item">OUT parameter, found member or null</param>
        /// <returns>True for succesfull method invoking.</returns>
        public Boolean TryGet(string name, out ApplicationAccountProperty item)
        {
             // The out value is null whenever false is returned.
             item = Name(name);
             return item != null;
        }
        
        /// <summary>
        /// Tries to get.
        /// </summary>
        /// <param name="name">Name of ApplicationAccountProperty.</param>
        /// <returns>ApplicationAccountProperty.</returns>
        public ApplicationAccountProperty TryGet(string name)
        {
             return Name(name);
        }
        
        /// <summary>
        /// A linear scan that compares both names after ToUpper, which uses the current culture.
        /// For example, "abc" finds an item named "ABC". The first match wins, so if two names
        /// differ only in case, the earlier member is returned. A null membername, null items and
        /// items with a null Name never match.
        /// </summary>
        private ApplicationAccountProperty Name(string membername)
        {
            if (membername == null)
                return null;

            foreach (ApplicationAccountProperty item in this)
            {
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return item;
                }
            }

            return null;
        }

        
        public ApplicationAccountProperty this [EApplicationAccountProperty enumKey]
        {
            get
            {
                // Turns the key into its id string and goes through the string indexer, so a miss
                // follows the same null-or-throw rule.
                return this[enumKey.Id()];
            }
        }
        
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ApplicationAccountProperty;
        }
        
        internal override ApplicationAccountProperty CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the string form of the row's Id column. Fields are copied
            // from the row only if the factory's instance is not yet valid, so an instance that is
            // already valid keeps its data.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var obj = Repository.Factory.CreateApplicationAccountProperty(id);
            if (obj != null && !obj.IsValid)
            {
                obj.InitObjectData(data, loadingType);
            }
            return obj;
        }

        internal override bool IsStandardRefresh
        {
            get { return false; }
        }
        
        public ApplicationAccountProperty Add()
        {
            // Generates a fresh id for each call.
            return Add(ObjectId.NewId());
        }
        
        public ApplicationAccountProperty Add(ObjectId id)
        {
            ApplicationAccountProperty retVal = null;
            // A read-only collection throws CollectionIsReadOnlyException. If the factory returns
            // null or an already valid object, nothing is added and null is returned.
            if (!IsReadOnly)
            {
                var obj = Repository.Factory.CreateApplicationAccountProperty(id);
                if (obj != null && !obj.IsValid)
                {
                    obj.InitNewObject();
                    AddMemberToCollection(obj);
                    retVal = obj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }
            return retVal;
        }
        
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored while the collection is read-only or a refresh is pending.
            // Otherwise the id is cast from the notification's Id column, and a not-yet-valid
            // instance is filled from the notification and appended.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var obj = Repository.Factory.CreateApplicationAccountProperty(id);
                if (obj!=null && !obj.IsValid)
                {
                    obj.InitObjectData(notification);
                    AddMemberToCollection(obj);
                }
            }
        }
        
        public ApplicationAccountPropertysViewFactory ViewFactory
        {
            // Each access builds a new factory bound to this collection.
            get { return new ApplicationAccountPropertysViewFactory(this); }
        }
        
        public sealed class ApplicationAccountPropertysViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ApplicationAccountPropertys, ApplicationAccountProperty>
        {
            internal ApplicationAccountPropertysViewFactory(ApplicationAccountPropertys collection)
                : base(collection)
            {
            }
            
            public ApplicationAccountPropertys CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected first. The view is a parentless collection initialized
                // from the source, with the filter's string form added to its custom filters.
                // Because it is marked read-only, Add on the view throws and insert notifications
                // are ignored. If the factory returns null, null is returned.
                ArgumentValidator.IsNotNull("filter", filter);
                var result = Collection.Repository.Factory.CreateApplicationAccountPropertys(null, true);
                if (result != null)
                {
                    result.Init(Collection);
                    result.SelectionSettings.CustomFilters.Add(filter.ToString());
                    result.IsReadOnly = true;
                }
                return result;
            }
        }

    }
}
