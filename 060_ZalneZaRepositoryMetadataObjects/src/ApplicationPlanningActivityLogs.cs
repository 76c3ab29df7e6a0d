/*
 * Loads, creates and filters ApplicationPlanningActivityLog records as a collection under a parent
 * object. GetOrSelect serves one record by id, trying the repository cache before loading a
 * single-record collection; CreateMember turns raw rows into objects, while Add and OnObjectAdded
 * insert new or server-announced records. Every path obtains instances through Repository.Factory
 * and initializes them only when they are not yet valid, so an object that already holds data is
 * left as is. Read-only collections, such as the filtered views made by the nested view factory,
 * reject Add with an exception and ignore insert notifications.
 */
using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ApplicationPlanningActivityLogs : DataCollectionBase<ApplicationPlanningActivityLog>
    {
        /// <summary>
        /// A null or empty id gives null. Otherwise the cache is asked first for an object visible
        /// to the repository's user; on a miss a parentless collection is initialized with the id
        /// and its single member is returned. If the factory yields no collection, the result is
        /// null.
        /// </summary>
        internal static ApplicationPlanningActivityLog GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ApplicationPlanningActivityLog obj;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<ApplicationPlanningActivityLog>(user, id, out obj, checkTypeConsistency))
                    return obj;

                var collection = repository.Factory.CreateApplicationPlanningActivityLogs(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }
            return null;
        }

        /// <summary>
        /// internal constructor
        /// </summary>
        protected internal ApplicationPlanningActivityLogs(DataObjectBase parent)
            : base(parent)
        {
        }

        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get
            {
                return ApplicationPlanningActivityLog.ObjectType;
            }
        }

        internal override ApplicationPlanningActivityLog CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the string form of the row's id column.
            var id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            var m = this.Repository.Factory.CreateApplicationPlanningActivityLog(id);
            // A valid instance returned by the factory keeps its current data, and the row is not
            // applied to it.
            if (m != null && !m.IsValid)
            {
                m.InitObjectData(data, loadingType);
            }
            return m;
        }

        internal override bool IsStandardRefresh
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Creates a new member of the collection
        /// </summary>
        public ApplicationPlanningActivityLog Add()
        {
            // Generates a fresh id and defers to Add(ObjectId).
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates a new member of the collection with the specified unique identifier
        /// </summary>
        /// <param name="id">The unique identifier to assign to the new collection member.</param>
        /// <returns>The new member of the collection</returns>
        public ApplicationPlanningActivityLog Add(ObjectId id)
        {
            ApplicationPlanningActivityLog result = null;
            // A read-only collection throws here instead of returning null.
            if (!IsReadOnly)
            {

                var member = this.Repository.Factory.CreateApplicationPlanningActivityLog(id);
                if (member != null)
                {

                    // An instance that is already valid is neither re-initialized nor added, and
                    // null is returned; the same happens when the factory returns null.
                    if (!member.IsValid)
                    {
                        member.InitNewObject();
                        // Needs a parent object; setting the link also runs the member's
                        // parent-change handling before the member enters the collection.
                        member.IDApplicationPlanning = ParentObject.Id;
                        this.AddMemberToCollection(member, true);
                        result = member;
                    }
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.ContentTypeDescriptor);
            }
            return result;
        }

        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are dropped while the collection is read-only or a refresh has been
            // requested.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // The id slot of the notification data must hold an ObjectId, or the cast throws.
                ObjectId memberId = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];

                var member = this.Repository.Factory.CreateApplicationPlanningActivityLog(memberId);
                if (member != null)
                {

                    if (!member.IsValid)
                    {
                        member.InitObjectData(notification);
                        this.AddMemberToCollection(member, true);
                    }
                }
            }
        }

        /// <summary>
        /// Object that provides method related to the view factory of the collection.
        /// </summary>
        public ApplicationPlanningActivityLogsViewFactory ViewFactory
        {
            get
            {
                // Creates a new factory on each read.
                return new ApplicationPlanningActivityLogsViewFactory(this);
            }
        }
        /// <summary>
        /// View factory of the ApplicationPlanningActivityLogs class
        /// </summary>
        public sealed class ApplicationPlanningActivityLogsViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ApplicationPlanningActivityLogs, ApplicationPlanningActivityLog>
        {
            internal ApplicationPlanningActivityLogsViewFactory(ApplicationPlanningActivityLogs collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Create a new filtered and readonly view of the collection
            /// </summary>
            /// <param name="filter">The filter</param>
            /// <returns>The filtered view</returns>
            public ApplicationPlanningActivityLogs CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws before anything is created.
                ArgumentValidator.IsNotNull("filter", filter);

                var filteredView = this.Collection.Repository.Factory.CreateApplicationPlanningActivityLogs(null, true);
                if (filteredView != null)
                {
                    // The view is initialized from the source collection, then the filter text is
                    // added and the view is locked read-only, so Add on it throws and insert
                    // notifications are ignored.
                    filteredView.Init(this.Collection);
                    filteredView.SelectionSettings.CustomFilters.Add(filter.ToString());
                    filteredView.IsReadOnly = true;
                }
                return filteredView;
            }
        }
    }
}
