/*
 * Represents a database provider record in the repository: a name, a description and five boolean
 * flags, plus two child collections, authentications and data types. Each collection is created
 * lazily and loaded with the members whose provider id equals this object's id. Insert
 * notifications, bulk loads, invalidation, lazy-property unloading and updates are passed to
 * whichever collection has been created; a collection that was never read stays null and is
 * skipped. PerformUpdate saves the object's own data first and then, when recursive, the
 * authentications followed by the data types, stopping at the first failure.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System.Collections;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class DatabaseProvider : DataObjectBase
    {
        /// <summary>
        /// Both collection fields stay null until their property getter is first read, and every
        /// routing method below checks them for null, so child traffic for an unread collection is
        /// ignored rather than forcing a load.
        /// </summary>
        private DatabaseProviderAuthentications _collDatabaseProviderAuthentications;
        private DatabaseProviderDataTypes _collDatabaseProviderDataTypes;
        #region [ Fields, Properties ]

        /// <summary>
        /// Indicates the object type that pertains to this instance in the Repository Object Model.
        /// </summary>
        public static readonly global::ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DatabaseProvider ObjectType = ObjectDescriptors.DatabaseProvider;

        #endregion

        #region Constructors

        /// <summary>
        /// Protected constructor to prevent public instantiation
        /// </summary>
        protected internal DatabaseProvider() { }

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Used for early bound creation of the Name (Unique) in the Repository
        /// </summary>
        public override string IdentificationName
        {
            get
            {
                // Returns the same stored value as the Name property.
                return GetValue<string>(ObjectType.Properties.Name);
            }
        }

        /// <summary>
        /// Gets the <see cref="ObjectDescriptor"/> that pertains to this instance in the Repository Object Model.
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get
            {
                return 8;
            }
        }

        /// <summary>
        /// The collection references are dropped before the raw data is invalidated, so the objects
        /// they held are no longer reachable from this provider.
        /// </summary>
        internal override void Cleanup()
        {
			//Free collections
			_collDatabaseProviderAuthentications = null;
			_collDatabaseProviderDataTypes = null;

			//Free data
            RawData.Invalidate();
        }

        /// <summary>
        /// Only collections that have already been created are invalidated; the flags are passed
        /// through unchanged to each one.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            if (_collDatabaseProviderAuthentications != null)
            {
                _collDatabaseProviderAuthentications.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collDatabaseProviderDataTypes != null)
            {
                _collDatabaseProviderDataTypes.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
			// The argument true is passed unchanged to each created collection's
			// UnloadLazyProperties.
			if (_collDatabaseProviderAuthentications != null)
			{
				_collDatabaseProviderAuthentications.UnloadLazyProperties(true);
			}
			if (_collDatabaseProviderDataTypes != null)
			{
				_collDatabaseProviderDataTypes.UnloadLazyProperties(true);
			}
        }

        /// <summary>
        /// Processes messages of child notifications to handle added child objects.
        /// </summary>
        /// <param name="notification">The object inserted notification describing the change of the child object.</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The child's type decides the target collection; the first match returns, and a child
            // of any other type, or one whose collection is still null, is ignored.
            ObjectDescriptor childType = notification.ObjectTypePacket.Unwrap();
            if (_collDatabaseProviderAuthentications != null && childType.Equals(ObjectDescriptors.DatabaseProviderAuthentication))
            {
                _collDatabaseProviderAuthentications.OnObjectAdded(notification);
                return;
            }
            if (_collDatabaseProviderDataTypes != null && childType.Equals(ObjectDescriptors.DatabaseProviderDataType))
            {
                _collDatabaseProviderDataTypes.OnObjectAdded(notification);
                return;
            }
        }

        /// <summary>
        /// Processes messages of child notifications to handle bulk inserted children.
        /// </summary>
        /// <param name="childObjectType">The type of the child object insert.</param>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            // A bulk insert carries no member data here, so the created collection is invalidated
            // instead (non-recursive, keeping private data) and reloads on its next use.
            if (_collDatabaseProviderAuthentications != null && childObjectType.Equals(ObjectDescriptors.DatabaseProviderAuthentication))
            {
                _collDatabaseProviderAuthentications.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collDatabaseProviderDataTypes != null && childObjectType.Equals(ObjectDescriptors.DatabaseProviderDataType))
            {
                _collDatabaseProviderDataTypes.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
        }

        /// <summary>
        /// Returns false for any child type other than the two handled here.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor childType = dataObject.GetObjectType();
            if (childType.Equals(ObjectDescriptors.DatabaseProviderAuthentication))
            {
                // When the collection is still null and initializeCollection is false, the &&
                // short-circuits and nothing is loaded. When initializeCollection is true, the
                // property getter first creates and loads the collection and then Add runs on it.
                return (_collDatabaseProviderAuthentications != null || initializeCollection) && DatabaseProviderAuthentications.Add(dataObject);
            }
            else if (childType.Equals(ObjectDescriptors.DatabaseProviderDataType))
            {
                return (_collDatabaseProviderDataTypes != null || initializeCollection) && DatabaseProviderDataTypes.Add(dataObject);
            }

            return false;
        }

        /// <summary>
        /// An invalid object reports success because it has nothing to save. The object's own data
        /// is written only when it is checked out or new.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid == false)
            {
                return true;
            }

            if (IsCheckedout || IsNew)
            {
                if (!UpdateData(throwException, immediateCheckin))
                {
                    return false;
                }
            }

            if (recursive)
            {
                // Authentications are saved before data types. A false result from either
                // collection returns false at once, leaving the later collection unsaved.
                if (_collDatabaseProviderAuthentications != null && !_collDatabaseProviderAuthentications.UpdateChilds(recursive, throwException, immediateCheckin))
                {
                    return false;
                }
                if (_collDatabaseProviderDataTypes != null && !_collDatabaseProviderDataTypes.UpdateChilds(recursive, throwException, immediateCheckin))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true only when no parent is given, because a provider is never a child of
        /// another object.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
        }

        /// <summary>
        /// Unlike the other routing methods, this one reads the properties rather than the fields,
        /// so the collection is created whenever the bulk data contains its type.
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            if (bulkData.ContainsKey(DatabaseProviderAuthentication.ObjectType))
            {
                DatabaseProviderAuthentications.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(DatabaseProviderDataType.ObjectType))
            {
                DatabaseProviderDataTypes.LoadDataFromBulk(bulkData);
            }
        }

        #endregion

        #region [ Properties ]

        #region [ Reference properties ]

        //[ Child properties ]

        /// <summary>
        /// Gets the <see cref="DatabaseProviderHistories"/> collection containing the child objects.
        /// </summary>
        public DatabaseProviderHistories History
        {
            get
            {
                // A new collection is built by the factory on every read and is never stored in a
                // field, so Cleanup, invalidation and updates do not reach it.
                return Repository.Factory.CreateDatabaseProviderHistories(Repository, this);
            }
        }

		#endregion

        #region [ Non Nullable Properties ]

        /// <summary>
        /// Gets the value of the Name property
        /// </summary>
        public string Name
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Name);
            }
            set
            {
                // The value is validated before it is stored.
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue<string>(ObjectType.Properties.Name, value);
            }
        }

        /// <summary>
        /// Gets the value of the Description property
        /// </summary>
        public string Description
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Description);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue<string>(ObjectType.Properties.Description, value);
            }
        }

        /// <summary>
        /// Gets the value of the UseODBO property
        /// </summary>
        public bool UseODBO
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.UseODBO);
            }
            set
            {
                ValidatePropertyValue<bool>(ObjectType.Properties.UseODBO, value, "UseODBO");
                SetValue<bool>(ObjectType.Properties.UseODBO, value);
            }
        }

        /// <summary>
        /// Gets the value of the NTAuthPossible property
        /// </summary>
        public bool NTAuthPossible
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.NTAuthPossible);
            }
            set
            {
                ValidatePropertyValue<bool>(ObjectType.Properties.NTAuthPossible, value, "NTAuthPossible");
                SetValue<bool>(ObjectType.Properties.NTAuthPossible, value);
            }
        }

        /// <summary>
        /// Gets the value of the IsRDBMS property
        /// </summary>
        public bool IsRDBMS
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.IsRDBMS);
            }
            set
            {
                ValidatePropertyValue<bool>(ObjectType.Properties.IsRDBMS, value, "IsRDBMS");
                SetValue<bool>(ObjectType.Properties.IsRDBMS, value);
            }
        }

        /// <summary>
        /// Gets the value of the IsOLAP property
        /// </summary>
        public bool IsOLAP
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.IsOLAP);
            }
            set
            {
                ValidatePropertyValue<bool>(ObjectType.Properties.IsOLAP, value, "IsOLAP");
                SetValue<bool>(ObjectType.Properties.IsOLAP, value);
            }
        }

        /// <summary>
        /// Gets the value of the IsSAP property
        /// </summary>
        public bool IsSAP
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.IsSAP);
            }
            set
            {
                ValidatePropertyValue<bool>(ObjectType.Properties.IsSAP, value, "IsSAP");
                SetValue<bool>(ObjectType.Properties.IsSAP, value);
            }
        }

		#endregion
		
        #region [ Associated collections ]

        /// <summary>
        /// Gets the associated <see cref="DatabaseProviderAuthentication"/> child object collection <see cref="DatabaseProviderAuthentications"/>.
        /// </summary>
        public DatabaseProviderAuthentications DatabaseProviderAuthentications
        {
            get
            {
                // The initializer creates the collection only while the field is still null; after
                // that the same instance is returned.
                return EnsureInitialized<DatabaseProviderAuthentications>(ref _collDatabaseProviderAuthentications, () =>
                {
					DatabaseProviderAuthentications result = null;
                    // When Id is null no collection is created, and the getter gives back null.
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateDatabaseProviderAuthentications(this, false);
						// The child collection inherits the parent's partial-load state, so a
						// partially loaded provider also gets partially loaded children.
						result.IsPartiallyLoaded = IsPartiallyLoaded;
                        // The members are selected by their IDDatabaseProvider property, compared
                        // with this id as an upper-case string; an id of "ab12-..." becomes
                        // "AB12-...".
                        result.Init(DatabaseProviderAuthentication.ObjectType.Properties.IDDatabaseProvider, Id.ToString().ToUpper());
                    }
					return result;
                });
            }
        }

        /// <summary>
        /// Gets the associated <see cref="DatabaseProviderDataType"/> child object collection <see cref="DatabaseProviderDataTypes"/>.
        /// </summary>
        public DatabaseProviderDataTypes DatabaseProviderDataTypes
        {
            get
            {
                return EnsureInitialized<DatabaseProviderDataTypes>(ref _collDatabaseProviderDataTypes, () =>
                {
					DatabaseProviderDataTypes result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateDatabaseProviderDataTypes(this, false);
						result.IsPartiallyLoaded = IsPartiallyLoaded;
                        result.Init(DatabaseProviderDataType.ObjectType.Properties.IDDatabaseProvider, Id.ToString().ToUpper());
                    }
					return result;
                });
            }
        }

		#endregion
		
        #region [ Initialization of default values ]

        /// <summary>
        /// Fills the slots of a new object: Name becomes an empty string and the five flags become
        /// false. The Description slot is not set here.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
			data[DatabaseProvider.ObjectType.Properties.Name.Index] = string.Empty;
			data[DatabaseProvider.ObjectType.Properties.UseODBO.Index] = false;
			data[DatabaseProvider.ObjectType.Properties.NTAuthPossible.Index] = false;
			data[DatabaseProvider.ObjectType.Properties.IsRDBMS.Index] = false;
			data[DatabaseProvider.ObjectType.Properties.IsOLAP.Index] = false;
			data[DatabaseProvider.ObjectType.Properties.IsSAP.Index] = false;
        }

		#endregion
		
        #endregion
    }
}
