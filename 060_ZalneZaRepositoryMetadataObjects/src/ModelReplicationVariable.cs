using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Log;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    ///<summary>
    /// Object to hold a Model Replication Variable.
    ///</summary>
    ///<value />
    ///<example>
    /// <code>
    /// // Get a Repository object
    /// var repository = MyApplication.GetRepositoryConnection();
    /// 
    /// // Get an MetadataObject.
    /// var myObject = repository.XXXX[ObjectId.FromString("3c91026f-de88-4ed9-8c86-09ee501e0eee")];
    /// </code>
    /// </example>
    public class ModelReplicationVariable : DataObjectBase
    {
       #region Public Properties

        #region Managed Properties

        ///<summary>
        /// Represents IDReplicationVariableSet
        ///</summary>
        public static readonly PropertyDescriptor IDReplicationVariableSetProperty = new PropertyDescriptor("IDReplicationVariableSet", 1, false, 0);
        ///<summary>
        /// Represents Name
        ///</summary>
        public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
        ///<summary>
        /// Represents Description
        ///</summary>
        public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
        ///<summary>
        /// Represents Value
        ///</summary>
        public static readonly PropertyDescriptor ValueProperty = new PropertyDescriptor("Value", 12, true, 1073741823);
        #endregion Managed Properties

        #region ObjectType

        /// <summary>
        /// Represents the <see cref="ObjectDescriptor"/> for this object type.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelReplicationVariable", "ModelReplicationVariable", IDReplicationVariableSetProperty, null);

        #endregion ObjectType

        #endregion Public Properties

        #region Internal Methods

        /// <summary>
        /// Initialize a new <see cref="ModelReplicationVariable"/>.
        /// </summary>
        protected internal ModelReplicationVariable()
        {
        }


        #endregion Internal Methods

        /// <summary>
        /// The parent reference comes first; this array is what the base class uses as the property
        /// list.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] 
        {
            IDReplicationVariableSetProperty,
            NameProperty,
            DescriptionProperty, 
            ValueProperty
        };

        #region DataObjectBase Members

        ///<summary>
        /// Returns the identifying member value of the object.
        ///</summary>
        public override string IdentificationName
        {
            get { return GetValue<string>(NameProperty); }
        }


        #region EditableMetaObject members

        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            get { return ObjectType; }
        }

        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get { return AllDescriptors; }
        }

        internal override int InitialCapacity
        {
            // The capacity follows the descriptor count, so adding a descriptor to the array also
            // grows it.
            get { return (AllDescriptors.Length); }
        }

        internal override int InitialLazyCapacity
        {
            get { return 1; }
        }

        /// <summary>
        /// Dropping the raw data makes the object invalid until it is loaded again.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        /// <summary>
        /// There is nothing to invalidate because this type has no child collections.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {

        }

        /// <summary>
        /// Variables have no children, so no object is ever accepted as a child.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            return false;
        }

        /// <summary>
        /// Saves only when valid and either new or checked out. It returns false only when Update
        /// fails.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A null parent always matches. Otherwise the parent must be the variable set stored for
        /// this user's view of the data.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            //Does this object have a required parent?
            if (parentObject == null)
                return true;

            // The parent id is read per user, so another user's pending change does not affect the
            // match.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDReplicationVariableSetProperty))
                return true;

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            //if IDReplicationVariableSet changes, this method will be called.
            //this is so that if we are viewing a specific parent, but the child
            //moves to a new parent, it can show up in both views!
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDReplicationVariableSetProperty));

        }


        #endregion EditableMetaObject members


        #endregion //DataObjectBase Members

        #region Class Methods

        /// <summary>
        /// Only Name gets a default, an empty string. The parent id and the nullable fields are
        /// left unset.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {

            data[NameProperty.Index] = string.Empty;

        }


        #endregion Class Methods

        #region Property Definitions

        #region Public Properties

        #region Common Properties

        #region IDReplicationVariableSet

        ///<summary>
        /// Gets or sets a <see cref="ObjectId"/> value that represents the IDReplicationVariableSet.
        ///</summary>
        public ObjectId IDReplicationVariableSet
        {
            get
            {
                return (GetValue<ObjectId>(IDReplicationVariableSetProperty));
            }
            set
            {
                ValidatePropertyValue(IDReplicationVariableSetProperty, value, "IDReplicationVariableSet");
                SetValue<ObjectId>(IDReplicationVariableSetProperty, value);
                // This runs after SetValue, so ApplyParentChanges sees the new set id and parent
                // views can update.
                OnObjectParentChanged(CurrentUser);
            }

        }
        #endregion IDReplicationVariableSet
        #region ReplicationVariableSet

        ///<summary>
        /// Gets the <see cref="ModelReplicationVariableSet"/> that this variable belongs to.
        ///</summary>
        public ModelReplicationVariableSet ReplicationVariableSet
        {
            get
            {
                // Resolved again on every access. It is null when the set id is empty or the set
                // cannot be found.
                return ModelReplicationVariableSets.GetOrSelect(Repository, GetValue<ObjectId>(IDReplicationVariableSetProperty), true);
            }
        }
        #endregion ReplicationVariableSet
        #region Name

        ///<summary>
        /// Gets or sets a <see cref="System.String"/> value that represents the Name.
        ///</summary>
        public string Name
        {
            get
            {
                return (GetValue<string>(NameProperty));
            }
            set
            {
                ValidatePropertyValue(NameProperty, value, "Name");
                SetValue<string>(NameProperty, value);
            }

        }
        #endregion Name
        #region Description

        ///<summary>
        /// Gets or sets a <see cref="System.String"/> value that represents the Description.
        ///</summary>
        public string Description
        {
            get
            {
                return (GetValue<string>(DescriptionProperty));
            }
            set
            {
                ValidatePropertyValue(DescriptionProperty, value, "Description");
                SetValue<string>(DescriptionProperty, value);
            }

        }
        #endregion Description
        #region Value

        ///<summary>
        /// Gets or sets a <see cref="System.String"/> value that represents the Value.
        ///</summary>
        public string Value
        {
            get
            {
                return (GetValue<string>(ValueProperty));
            }
            set
            {
                ValidatePropertyValue(ValueProperty, value, "Value");
                SetValue<string>(ValueProperty, value);
            }

        }
        #endregion Value

        #endregion Common Properties

        #endregion Public Properties

        #region Children Properties

        #region Histories

        /// <summary>
        /// Gets the histories that are related to this ModelReplicationVariable object.
        /// </summary>
        /// <value>
        /// The associated <see cref="ModelReplicationVariableHistories"/> object histories collection.
        /// </value>
        public ModelReplicationVariableHistories History
        {
            get
            {
                // Creates a new history collection on every access.
                return Repository.Factory.CreateModelReplicationVariableHistories(Repository, this);
            }
        }


        #endregion Histories

        #endregion Children Properties

        #endregion Property Definitions
    }
}
