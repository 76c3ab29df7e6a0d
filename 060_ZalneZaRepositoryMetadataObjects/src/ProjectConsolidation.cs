/*
 * Represents one repository record whose values live in a property buffer keyed by the
 * ProjectConsolidation descriptor held in ObjectType. Typed getters read through GetValue, and
 * setters validate the value before passing it to SetValue. The object owns no children or
 * collections, so the child, collection and bulk hooks are empty and PerformUpdate saves only this
 * object's own data. Its parent is the object whose Id matches IDApplicationBookingStore:
 * IsMyParent compares against that stored ID, and the setter calls OnObjectParentChanged to apply
 * it again. Reference properties keep only an ObjectId and resolve the related object through
 * GetOrSelect on each read.
 */
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ProjectConsolidation : DataObjectBase
    {
        #region Constructors

        /// -------------------------------------------------------------------
        /// <summary>
        /// Initialisation du constructeur.
        /// </summary>
        /// -------------------------------------------------------------------
        protected internal ProjectConsolidation()
            : base()
        {
            // Constructeur
        }
        #endregion

        #region Public members

        /// -------------------------------------------------------------------
        /// <summary>
        /// Identification name of object
        /// </summary>
        /// -------------------------------------------------------------------
        public override string IdentificationName { get { return GetValue<string>(ObjectType.Properties.Name); } }


        /// -------------------------------------------------------------------
        /// <summary>
        /// Retourne une instance de l'e type d'objet.
        /// </summary>
        /// <returns>Retourne une instance de l'e type d'objet.</returns>
        /// -------------------------------------------------------------------
        public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType() { return ObjectType; }

        #endregion

        #region DataObjectBase members

        #region Internal methods

        /// <summary>
        /// Returns a fixed 7 to the base class; this class reads and writes seven descriptor
        /// properties (IDProject, Name, Description, IDProjectNameSharedString,
        /// IDXMLObjectDefinition, IDApplicationBookingStore and XML).
        /// </summary>
        internal override int InitialCapacity
        {
            get { return 7; }
        }

        /// <summary>
        /// Returns a fixed 1 to the base class, alongside InitialCapacity; nothing in this class
        /// changes either value.
        /// </summary>
        internal override int InitialLazyCapacity
        {
            get { return 1; }
        }

        /// <summary>
        /// Drops the raw property buffer through RawData.Invalidate; the only field the class
        /// declares is the static ObjectType, so there is no instance state of its own left to
        /// reset.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        /// <summary>
        /// Empty because the class owns no collections, so every combination of recursive,
        /// keepPrivateData and invalidation type has nothing to act on.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // Pas de collection
        }

        /// <summary>
        /// Nothing to free, since no child objects exist to hold lazy properties.
        /// </summary>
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
        /// Rejects every child: the method returns false whatever object is passed and whatever
        /// initializeCollection says.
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
            // Worked cases: an invalid object returns true without saving; a valid object that is
            // neither checked out nor new also returns true; only a valid checked-out or new
            // object reaches UpdateData.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    // Both flags go to UpdateData unchanged, and a false result from it is the
                    // only way this method returns false.
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                }
            }
            return true;
        }

        #endregion

        #region Parent handling

        /// <summary>
        /// A null parent always counts as a match. Otherwise the parent matches only when its Id
        /// equals the IDApplicationBookingStore value read from RawData for the given user.
        /// </summary>
        internal override bool IsMyParent(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user, Objects.DataObjectBase parentObject)
        {
            // No container
            if (parentObject == null)
                return true;

            // Parent correspond à la propriété
            if (parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDApplicationBookingStore))
                return true;

            return false;
        }

        internal override void OnObjectParentChanged(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user)
        {
            // Reads the stored parent ID again for the user and hands it to ApplyParentChanges.
            // The IDApplicationBookingStore setter calls this after SetValue, so the read returns
            // the new ID.
            ApplyParentChanges(RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDApplicationBookingStore));
        }

        #endregion

        #region Loading from bulk

        /// <summary>
        /// No child types exist, so the bulk data for every descriptor in the dictionary is
        /// ignored.
        /// </summary>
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
        public ProjectConsolidationHistories History
        {
            // Calls the factory on every read with this object as parent, and this class keeps no
            // reference, so keep the returned collection if you use it repeatedly.
            get { return Repository.Factory.CreateProjectConsolidationHistories(Repository, this); }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Property IDProject
        /// </summary>
        /// -------------------------------------------------------------------
        public ZalneZa.Common.ObjectId IDProject
        {
            get { return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProject); }
            set
            {
                // Validation against the descriptor property comes before SetValue; every
                // validated setter in this class keeps that order.
                ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
                SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProject, value);
            }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Property Name
        /// </summary>
        /// -------------------------------------------------------------------
        public string Name
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue<string>(ObjectType.Properties.Name, value);
            }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Property Description
        /// </summary>
        /// -------------------------------------------------------------------
        public string Description
        {
            get { return GetValue<string>(ObjectType.Properties.Description); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue<string>(ObjectType.Properties.Description, value);
            }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// ID of the project name shared string
        /// </summary>
        /// -------------------------------------------------------------------
        public ZalneZa.Common.ObjectId ProjectNameSharedStringID
        {
            // Same stored ID that ProjectNameSharedString resolves. The internal setter writes it
            // directly, without the ValidateObjectPropertyValue step that the object setter
            // performs.
            get { return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectNameSharedString); }
            internal set { SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectNameSharedString, value); }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Project name shared string
        /// </summary>
        /// -------------------------------------------------------------------
        public ProjectSharedString ProjectNameSharedString
        {
            // Resolves the stored ID on every read through ProjectSharedStrings.GetOrSelect with
            // the flag set to true; no resolved object is cached here.
            get { return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectNameSharedString), true); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectNameSharedString, value, "ProjectNameSharedString");
                // A null value stores a null ID and clears the reference. A non-null value stores
                // only its Id, and the object is looked up again on the next read.
                ZalneZa.Common.ObjectId id = value != null ? value.Id : null;
                SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectNameSharedString, id);
            }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// ID of the XML object definition
        /// </summary>
        /// -------------------------------------------------------------------
        public ZalneZa.Common.ObjectId XMLObjectDefinitionID
        {
            get { return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDXMLObjectDefinition); }
            // Writes the raw ID with no validation, unlike the XMLObjectDefinition setter, which
            // works on the same property.
            internal set { SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDXMLObjectDefinition, value); }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// XML object definition
        /// </summary>
        /// -------------------------------------------------------------------
        public XMLType XMLObjectDefinition
        {
            // Looked up on each read through XMLTypes.GetOrSelect from the stored ID.
            get { return XMLTypes.GetOrSelect(Repository, GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDXMLObjectDefinition), true); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDXMLObjectDefinition, value, "XMLObjectDefinition");
                // Null becomes a null ID, so assigning null clears the XML definition reference.
                ZalneZa.Common.ObjectId id = value != null ? value.Id : null;
                SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDXMLObjectDefinition, id);
            }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Property IDApplicationBookingStore
        /// </summary>
        /// -------------------------------------------------------------------
        public ZalneZa.Common.ObjectId IDApplicationBookingStore
        {
            get { return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDApplicationBookingStore); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDApplicationBookingStore, value, "IDApplicationBookingStore");
                SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDApplicationBookingStore, value);
                // This must follow SetValue, because OnObjectParentChanged reads the ID back from
                // RawData. If it ran first, it would apply the old parent.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Parent application booking store
        /// </summary>
        /// -------------------------------------------------------------------
        public ApplicationBookingStore ApplicationBookingStore
        {
            // Read-only navigation to the parent. Change the parent through
            // IDApplicationBookingStore so that the parent change is applied.
            get { return ApplicationBookingStores.GetOrSelect(Repository, GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDApplicationBookingStore), true); }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// Property XML
        /// </summary>
        /// -------------------------------------------------------------------
        public string XML
        {
            get { return GetValue<string>(ObjectType.Properties.XML); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XML, value, "XML");
                SetValue<string>(ObjectType.Properties.XML, value);
            }
        }

        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            // Only Name gets a default, string.Empty, so both Name and IdentificationName start
            // empty on a new object. The list must already have an entry at Name.Index, because
            // assigning an ArrayList index at or past Count throws ArgumentOutOfRangeException.
            data[ObjectType.Properties.Name.Index] = string.Empty;
        }

        /// <summary>
        /// Shared descriptor behind every property access in this class; each Properties member
        /// carries the Index that InitializeDefaultValues uses to address the data list.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectConsolidation ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectConsolidation;

        #endregion

    }
}
