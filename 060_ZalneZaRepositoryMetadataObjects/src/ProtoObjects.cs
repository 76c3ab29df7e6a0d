using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Prototype of the ContentProvider public object.
    /// </summary>
    public class ContentProvider : DataObjectBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContentProvider" /> class.
        /// </summary>
        protected internal ContentProvider() : base()
        {
        }

        /// <summary>
        /// Gets object descriptor of the object.
        /// </summary>
        /// <value>Type: ObjectDescriptor.</value>
        public override ObjectDescriptor GetObjectType()
        {
            // The descriptor is the shared static one, so every instance of the type reports the
            // same descriptor.
            return ObjectType;
        }

        /// <summary>
        /// Start size of the internal data store for this type; two matches the single declared
        /// property plus the id.
        /// </summary>
        internal override int InitialCapacity
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Invalidates the raw data to prepare the instance to be moved from the cache to the garbage.
        /// </summary>
        internal override void Cleanup()
        {
            // Only the raw data is invalidated; this type has no child collections to release.
            RawData.Invalidate();
        }

        /// <summary>
        /// Reads new data from library for a member or clears it for a delete operation.
        /// </summary>
        /// <param name="recursive">Check descendants</param>
        /// <param name="keepPrivateData">Discard referential changes.</param>
        /// <param name="invalidationType">Determines invalidation type.</param>
        internal override void InvalidateCollections( bool recursive, bool keepPrivateData, InvalidationType invalidationType )
        {
        }

        /// <summary>
        /// Frees child objects if they are set to null and RawData of child objects are unchanged
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// A content provider has no child types, so child notifications are read and then ignored.
        /// </summary>
        internal override void OnChildObjectAdded( ObjectInsertedNotification notification )
        {
            ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded( ObjectDescriptor childObjectType )
        {
        }

        /// <summary>
        /// Always returns false, because no child type is accepted by this object.
        /// </summary>
        internal override bool AddChildObject( DataObjectBase dataObject, bool initializeCollection )
        {
            ObjectDescriptor objType = dataObject.GetObjectType();

            return false;
        }

        /// <summary>
        /// Sends updated data to the server.
        /// </summary>
        /// <param name="recursive">Specifies whether or not to operate on all loaded members of the entire hierarchy</param>
        /// <param name="throwException">True if method should throw an exception in the event of an error and false otherwise</param>
        /// <param name="immediateCheckin">Performs immediate check in</param>
        /// <returns>True if operation succeeded and false otherwise</returns>
        internal override bool PerformUpdate( bool recursive, bool throwException, bool immediateCheckin )
        {
            // Invalid objects and objects neither checked out nor new are skipped and count as
            // success; only a failed data update returns false.
            if( IsValid )
            {
                if( IsCheckedout || IsNew )
                {
                    if( !UpdateData( throwException, immediateCheckin ) )
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Check if passed parent user and parent object are possible parent combination of the object.
        /// </summary>
        /// <param name="user">System user on whose behalf the logic object is loaded</param>
        /// <param name="parentObject">Parent object of a library object</param>
        /// <returns>True if the parent object is null and false otherwise</returns>
        internal override bool IsMyParent( UserDescriptor user, DataObjectBase parentObject )
        {
            // A content provider sits at the root, so only a null parent matches.
            if( parentObject == null )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Called by the IDs library service when the parent of an object has been changed.
        /// </summary>
        /// <param name="user">System user on whose behalf the logic object is loaded</param>
        internal override void OnObjectParentChanged( UserDescriptor user )
        {
        }

        /// <summary>
        /// There are no child collections, so bulk data brings nothing further to load.
        /// </summary>
        internal override void LoadDataFromBulk( Dictionary<ObjectDescriptor, BulkLoadData> bulkData )
        {
        }

        /// <summary>
        /// Gets an instance of the ContentProviderHistories history object which tracks objects of the same type.
        /// </summary>
        public ContentProviderHistories History
        {
            get
            {
                // A new history container is built on every access, so callers should keep the
                // result rather than read the property repeatedly.
                return Repository.Factory.CreateContentProviderHistories( Repository, this );
            }
        }

        /// <summary>
        /// Gets or sets the value of the IDProvider property for ContentProvider object.
        /// </summary>
        /// <value>Type: ObjectId.</value>
        public ObjectId IDProvider
        {
            get
            {
                return GetValue<ObjectId>( ObjectType.Properties.IDProvider );
            }

            set
            {
                // The value is validated before it is stored, so a rejected value leaves the old
                // one in place.
                ValidatePropertyValue( ObjectType.Properties.IDProvider, value, "IDProvider" );
                SetValue<ObjectId>( ObjectType.Properties.IDProvider, value );
            }
        }

        internal override void InitializeDefaultValues( ArrayList data )
        {
        }

        /// <summary>
        /// Object descriptor type for the ContentProvider object.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ContentProvider ObjectType = ObjectDescriptors.ContentProvider;
    }

    /// <summary>
    /// ContentProviderHistories is a history container collection of ContentProviderHistory objects.
    /// </summary>
    public class ContentProviderHistories : HistoryCollectionBase< ContentProviderHistory >
    {
        /// <summary>
        /// Creates instance of ContentProvider history object.
        /// </summary>
        /// <returns>ContentProvider history type object</returns>
        protected override ContentProviderHistory CreateHistory()
        {
            // Each history record is created with the same parent as its container.
            return Repository.Factory.CreateContentProviderHistory( Repository, Parent );
        }
    }
}
