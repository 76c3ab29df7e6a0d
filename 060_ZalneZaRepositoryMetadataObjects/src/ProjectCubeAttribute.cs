/*
 * Represents a cube attribute record stored in a property buffer keyed by the ProjectCubeAttribute
 * descriptor in ObjectType, with typed getters over GetValue and setters that validate before
 * SetValue. The parent is the object whose Id matches IDProjectAlias: its setter stores the ID and
 * then calls OnObjectParentChanged, which reads the ID back and passes it to ApplyParentChanges.
 * One stored ID for the project cache type is shown three ways: as the raw ID, as an
 * EProjectCacheType converted by ExtenderEProjectCacheType, and as a ProjectCacheType object
 * resolved on read. There are no children or collections, so those hooks are empty and
 * PerformUpdate saves only this object.
 */
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ProjectCubeAttribute : DataObjectBase
    {
        #region Constructors

        /// -------------------------------------------------------------------
        /// <summary>
        /// Initialisation du constructeur.
        /// </summary>
        protected internal ProjectCubeAttribute()
            : base()
        {
            // Constructeur
        }
        #endregion

        #region Public members

        /// <summary>
        /// Retourne une instance de l'e type d'objet.
        /// </summary>
        /// <returns>Retourne une instance de l'e type d'objet.</returns>
        public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType() { return ObjectType; }

        #endregion

        #region DataObjectBase members

        #region Internal methods

        /// <summary>
        /// Fixed values returned to the base class: 10 here and 2 in InitialLazyCapacity. Nothing
        /// in this class changes them.
        /// </summary>
        internal override int InitialCapacity
        {
            get { return 10; }
        }

        internal override int InitialLazyCapacity
        {
            get { return 2; }
        }

        /// <summary>
        /// Invalidates the raw property buffer. Apart from the static ObjectType, the class
        /// declares no fields, so no other state needs clearing.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        /// <summary>
        /// No collections are owned, so this does nothing for any flags or invalidation type.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // Pas de collection
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
            // Pas d'objet enfant
        }

        internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            // Pas d'objet enfant
            notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ZalneZa.Repository.Common.Metadata.ObjectDescriptor childObjectType)
        {
            // Pas d'objet enfant
        }

        /// <summary>
        /// Every child is rejected: the result is false for any object passed in.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ZalneZa.Repository.Common.Metadata.ObjectDescriptor objectType = dataObject.GetObjectType();

            // Pas d'objet enfant
            return false;
        }

        /// ----------------------------------------
        /// <summary>
        /// Performs updating of the object
        /// </summary>
        /// <param name="recursive">changes in children are performed if true</param>
        /// <param name="throwException">Lance une exception</param>
        /// <param name="immediateCheckin">Checkin immediat</param>
        /// <returns>True if the operation was successful</returns>
        /// ----------------------------------------
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Worked cases: an invalid object returns true and saves nothing; a valid object that
            // is neither checked out nor new returns true; only a valid checked-out or new object
            // goes on to UpdateData.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    // Both flags are forwarded unchanged, and a false result from UpdateData is
                    // the only path that makes PerformUpdate return false.
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                }
            }
            return true;
        }

        #endregion

        #region Parent handling

        /// <summary>
        /// A null parent is always accepted. Otherwise the result is true only when the parent's Id
        /// equals IDProjectAlias as read from RawData for the given user.
        /// </summary>
        internal override bool IsMyParent(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user, Objects.DataObjectBase parentObject)
        {
            // No container
            if (parentObject == null)
                return true;

            // Parent correspond à la propriété
            if (parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDProjectAlias))
                return true;

            return false;
        }

        internal override void OnObjectParentChanged(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user)
        {
            // Reads the parent ID back for the user. The IDProjectAlias setter calls this only
            // after SetValue, so the new alias is the one applied.
            ApplyParentChanges(RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDProjectAlias));
        }

        #endregion

        #region Loading from bulk

        internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ZalneZa.Repository.Common.Metadata.ObjectDescriptor, Bulk.BulkLoadData> bulkData)
        {
            // Pas d'objet enfant
        }

        #endregion

        #endregion

        #region Properties

        /// -------------------------------------------------------------------
        /// <summary>
        /// History of the object
        /// </summary>
        /// -------------------------------------------------------------------
        public ProjectCubeAttributeHistories History
        {
            // The factory is called on every read with this object as parent; nothing is kept
            // here, so keep the result if you need it more than once.
            get { return Repository.Factory.CreateProjectCubeAttributeHistories(Repository, this); }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Property IDCube
        /// </summary>
        /// -------------------------------------------------------------------
        public ZalneZa.Common.ObjectId IDCube
        {
            get { return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDCube); }
            set
            {
                // Validation against the descriptor property precedes SetValue, the same order
                // every validated setter in this class follows.
                ValidatePropertyValue(ObjectType.Properties.IDCube, value, "IDCube");
                SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDCube, value);
            }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Property CubeName
        /// </summary>
        /// -------------------------------------------------------------------
        public string CubeName
        {
            get { return GetValue<string>(ObjectType.Properties.CubeName); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.CubeName, value, "CubeName");
                SetValue<string>(ObjectType.Properties.CubeName, value);
            }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Property LastAccess
        /// </summary>
        /// -------------------------------------------------------------------
        public System.DateTime LastAccess
        {
            get { return GetValue<System.DateTime>(ObjectType.Properties.LastAccess); }
            set
            {
                // The generic ValidatePropertyValue overload is used for the value-type properties
                // (DateTime, int, bool). Strings, IDs and the byte array use the non-generic call.
                ValidatePropertyValue<System.DateTime>(ObjectType.Properties.LastAccess, value, "LastAccess");
                SetValue<System.DateTime>(ObjectType.Properties.LastAccess, value);
            }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Property DisplayLevel
        /// </summary>
        /// -------------------------------------------------------------------
        public int DisplayLevel
        {
            // Read as int; a new object starts at 0 from InitializeDefaultValues.
            get { return GetValue<int>(ObjectType.Properties.DisplayLevel); }
            set
            {
                ValidatePropertyValue<int>(ObjectType.Properties.DisplayLevel, value, "DisplayLevel");
                SetValue<int>(ObjectType.Properties.DisplayLevel, value);
            }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Property IsListResultCache
        /// </summary>
        /// -------------------------------------------------------------------
        public bool IsListResultCache
        {
            // A new object starts at false.
            get { return GetValue<bool>(ObjectType.Properties.IsListResultCache); }
            set
            {
                ValidatePropertyValue<bool>(ObjectType.Properties.IsListResultCache, value, "IsListResultCache");
                SetValue<bool>(ObjectType.Properties.IsListResultCache, value);
            }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Project cache type as enumeration
        /// </summary>
        /// -------------------------------------------------------------------
        public EProjectCacheType ProjectCacheTypeEnum
        {
            get
            {
                // Worked cases: a null stored ID returns EProjectCacheType.Unknown without calling
                // Convert. Any non-null ID, including an empty one, goes to
                // ExtenderEProjectCacheType.Convert, and its result is returned as is.
                ZalneZa.Common.ObjectId id = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectCacheType);
                if (id != null)
                    return ExtenderEProjectCacheType.Convert(id);
                return EProjectCacheType.Unknown;
            }
            // Stores the ID that ExtenderEProjectCacheType.Id gives for the enum value, with no
            // validation call. ProjectCacheTypeID and ProjectCacheType read the same property, so
            // all three views change together.
            set { SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectCacheType, ExtenderEProjectCacheType.Id(value)); }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// ID of the project cache type
        /// </summary>
        /// -------------------------------------------------------------------
        public ZalneZa.Common.ObjectId ProjectCacheTypeID
        {
            get { return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectCacheType); }
            // The internal setter writes the raw ID without validation, and it affects both the
            // enum view and the object view.
            internal set { SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectCacheType, value); }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Project cache type
        /// </summary>
        /// -------------------------------------------------------------------
        public ProjectCacheType ProjectCacheType
        {
            get
            {
                ZalneZa.Common.ObjectId id = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectCacheType);
                // Unlike ProjectCacheTypeEnum, which returns Unknown, this getter throws
                // EmptyMemberPropertyException when the ID is null or empty. Callers that may meet
                // an unset cache type should check ProjectCacheTypeID first.
                if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
                    throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "ProjectCacheType");
                // Resolved on each read through ProjectCacheTypes.GetOrSelect with the flag set to
                // true; no object is cached.
                return ProjectCacheTypes.GetOrSelect(Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectCacheType, value, "ProjectCacheType");
                // Only the object's Id is stored, and the object is looked up again from that ID
                // on the next read.
                SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectCacheType, value.Id);
            }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Property RefreshDefinition
        /// </summary>
        /// -------------------------------------------------------------------
        public string RefreshDefinition
        {
            get { return GetValue<string>(ObjectType.Properties.RefreshDefinition); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.RefreshDefinition, value, "RefreshDefinition");
                SetValue<string>(ObjectType.Properties.RefreshDefinition, value);
            }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Property IDProjectAlias
        /// </summary>
        /// -------------------------------------------------------------------
        public ZalneZa.Common.ObjectId IDProjectAlias
        {
            get { return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectAlias); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDProjectAlias, value, "IDProjectAlias");
                SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectAlias, value);
                // Must come after SetValue, because OnObjectParentChanged reads the alias ID back
                // from RawData; calling it earlier would apply the previous parent.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Parent project alias
        /// </summary>
        /// -------------------------------------------------------------------
        public ProjectAlias ProjectAlias
        {
            // Read-only navigation through ProjectAliass.GetOrSelect. Change the parent through
            // IDProjectAlias so that parent handling runs.
            get { return ProjectAliass.GetOrSelect(Repository, GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectAlias), true); }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Property IsAttributeCache
        /// </summary>
        /// -------------------------------------------------------------------
        public bool IsAttributeCache
        {
            get { return GetValue<bool>(ObjectType.Properties.IsAttributeCache); }
            set
            {
                ValidatePropertyValue<bool>(ObjectType.Properties.IsAttributeCache, value, "IsAttributeCache");
                // A new object starts at false.
                SetValue<bool>(ObjectType.Properties.IsAttributeCache, value);
            }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Property XMLDefaultView
        /// </summary>
        /// -------------------------------------------------------------------
        public string XMLDefaultView
        {
            get { return GetValue<string>(ObjectType.Properties.XMLDefaultView); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XMLDefaultView, value, "XMLDefaultView");
                SetValue<string>(ObjectType.Properties.XMLDefaultView, value);
            }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Property DefaultViewStream
        /// </summary>
        /// -------------------------------------------------------------------
        public byte[] DefaultViewStream
        {
            get { return GetValue<byte[]>(ObjectType.Properties.DefaultViewStream); }
            set
            {
                // The array is handed to SetValue after validation in the same order as the other
                // setters.
                ValidatePropertyValue(ObjectType.Properties.DefaultViewStream, value, "DefaultViewStream");
                SetValue<byte[]>(ObjectType.Properties.DefaultViewStream, value);
            }
        }

        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            // LastAccess takes DateTime.Now, the local clock time when the defaults are filled,
            // not UTC. Properties not listed here, such as the IDs, CubeName, XMLDefaultView and
            // DefaultViewStream, keep whatever the list already holds.
            data[ObjectType.Properties.LastAccess.Index] = System.DateTime.Now;
            // Stored as a boxed int, matching the GetValue<int> read in DisplayLevel. Every index
            // assigned here must already exist in the list, because setting an ArrayList index at
            // or past Count throws ArgumentOutOfRangeException.
            data[ObjectType.Properties.DisplayLevel.Index] = 0;
            data[ObjectType.Properties.IsListResultCache.Index] = false;
            // RefreshDefinition starts as an empty string rather than unset.
            data[ObjectType.Properties.RefreshDefinition.Index] = string.Empty;
            data[ObjectType.Properties.IsAttributeCache.Index] = false;
        }

        /// <summary>
        /// Shared descriptor used by every property access in this class; each Properties member
        /// supplies the Index used by InitializeDefaultValues.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectCubeAttribute ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectCubeAttribute;

        #endregion

    }
}
