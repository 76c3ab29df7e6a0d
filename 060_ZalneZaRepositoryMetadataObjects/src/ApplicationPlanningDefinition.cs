/*
 * Represents an application planning definition record: a named entry under an application
 * planning object that carries a description, an XML text and a link to an XMLType. Values are
 * read and written through GetValue and SetValue with static descriptors, the public setters
 * validating first, while XMLDefinitionID has an internal setter that stores without validation.
 * IDApplicationPlanning is the parent link used by ObjectType, IsMyParent and
 * OnObjectParentChanged. Past states are reached through History, which builds a fresh
 * ApplicationPlanningDefinitionHistories collection from the factory on each access.
 */
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ApplicationPlanningDefinition : DataObjectBase
    {
        /// <summary>
        /// internal constructor
        /// </summary>
        protected internal ApplicationPlanningDefinition()
            : base()
        {
        }

        /// <summary>
        /// Represents the identification name of the object. It is required when executing a list object action on an object in the UI
        /// </summary>
        public override string IdentificationName
        {
            // Returns Name, which a new object starts as the empty string through
            // InitializeDefaultValues.
            get
            {
                return this.GetValue<string>(NameProperty);
            }
        }

        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            get
            {
                return ApplicationPlanningDefinition.ObjectType;
            }
        }

        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get
            {
                return ApplicationPlanningDefinition.AllDescriptors;
            }
        }

        internal override int InitialCapacity
        {
            get
            {
                return 5;
            }
        }

        internal override int InitialLazyCapacity
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Invalidates the cached raw values only; History is built per access and is not held
        /// here.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        /// <summary>
        /// Empty because History is not kept as a field, so there is no collection to invalidate.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <devdoc>
        /// By default do nothing. Override this method in your subclasses to
        /// perform specific logic. Called whenever new chidl object is being added to the object.
        /// Calling that method in response to ObjectInserted notification from the server.
        /// </devdoc>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
        }

        /// <summary>
        /// Always returns false, so no object is accepted as a child of a definition through this
        /// path.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            return false;
        }

        /// <summary>
        /// Saves this record alone; history entries are not updated and recursive is ignored.
        /// Invalid records, and records that are neither checked out nor new, are skipped and yield
        /// true; false comes only from a failed Update.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A null parent always matches; otherwise the parent's Id must equal IDApplicationPlanning
        /// as stored for that user.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }

            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDApplicationPlanningProperty))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes the user's stored parent id to ApplyParentChanges, so the new id has to be stored
        /// first.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDApplicationPlanningProperty));
        }

        /// <summary>
        /// Asks the factory for a new history collection bound to this definition on every read, so
        /// each read creates another collection object.
        /// </summary>
        public ApplicationPlanningDefinitionHistories History
        {
            get
            {
                return this.Repository.Factory.CreateApplicationPlanningDefinitionHistories(this.Repository, this);
            }
        }

        public ObjectId IDApplicationPlanning
        {
            get
            {
                return GetValue<ObjectId>(ApplicationPlanningDefinition.IDApplicationPlanningProperty);
            }
            set
            {
                ValidatePropertyValue(ApplicationPlanningDefinition.IDApplicationPlanningProperty, value, "IDApplicationPlanning");
                SetValue<ObjectId>(ApplicationPlanningDefinition.IDApplicationPlanningProperty, value);
                // Called after SetValue since OnObjectParentChanged reads the id back from RawData
                // for CurrentUser.
                OnObjectParentChanged(CurrentUser);
            }
        }

        public ApplicationPlanning ApplicationPlanning
        {
            get
            {
                // Read-only navigation, looked up again on every read; the parent is changed
                // through IDApplicationPlanning.
                return ApplicationPlannings.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ApplicationPlanningDefinition.IDApplicationPlanningProperty), true);
            }
        }

        public string Name
        {
            get
            {
                return GetValue<string>(ApplicationPlanningDefinition.NameProperty);
            }
            set
            {
                ValidatePropertyValue(ApplicationPlanningDefinition.NameProperty, value, "Name");
                SetValue<string>(ApplicationPlanningDefinition.NameProperty, value);
            }
        }

        public string Description
        {
            get
            {
                return GetValue<string>(ApplicationPlanningDefinition.DescriptionProperty);
            }
            set
            {
                ValidatePropertyValue(ApplicationPlanningDefinition.DescriptionProperty, value, "Description");
                SetValue<string>(ApplicationPlanningDefinition.DescriptionProperty, value);
            }
        }

        public ObjectId XMLDefinitionID
        {
            get
            {
                return GetValue<ObjectId>(ApplicationPlanningDefinition.IDXMLDefinitionProperty);
            }
            // Skips ValidatePropertyValue, unlike the public setters, so internal callers must
            // supply an acceptable id themselves.
            internal set
            {
                SetValue<ObjectId>(ApplicationPlanningDefinition.IDXMLDefinitionProperty, value);
            }
        }

        public XMLType XMLDefinition
        {
            get
            {
                // Looks the XMLType up by the stored id on each read with type checking on.
                return XMLTypes.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ApplicationPlanningDefinition.IDXMLDefinitionProperty), true);
            }
            set
            {
                // Validates the object itself, then stores only its Id, or a null id for null, so
                // XMLDefinitionID and XMLDefinition always read the same stored value.
                ValidateObjectPropertyValue(ApplicationPlanningDefinition.IDXMLDefinitionProperty, value, "XMLDefinition");
                var value_id = value == null ? (ObjectId)null : value.Id;
                SetValue<ObjectId>(ApplicationPlanningDefinition.IDXMLDefinitionProperty, value_id);
            }
        }

        public static readonly PropertyDescriptor IDXMLDefinitionProperty = new PropertyDescriptor("IDXMLDefinition", 4, true, 0);

        public static readonly PropertyDescriptor IDApplicationPlanningProperty = new PropertyDescriptor("IDApplicationPlanning", 1, false, 0);

        public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);

        public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);

        public string XML
        {
            get
            {
                return GetValue<string>(ApplicationPlanningDefinition.XMLProperty);
            }
            set
            {
                ValidatePropertyValue(ApplicationPlanningDefinition.XMLProperty, value, "XML");
                SetValue<string>(ApplicationPlanningDefinition.XMLProperty, value);
            }
        }     

        public static readonly PropertyDescriptor XMLProperty = new PropertyDescriptor("XML", 13, false, 1073741823);

        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Only Name gets a default, the empty string, so a new definition's Name and
            // IdentificationName start empty.
            data[NameProperty.Index] = string.Empty;
        }

        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ApplicationPlanningDefinition", "ApplicationPlanningDefinition", ApplicationPlanningDefinition.IDApplicationPlanningProperty, null);
        /// <summary>
        /// Declared after all five descriptors it lists because static field initializers run in
        /// textual order; moved above them, the array would hold nulls.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] { IDApplicationPlanningProperty, NameProperty, DescriptionProperty, IDXMLDefinitionProperty, XMLProperty };
    }
}
