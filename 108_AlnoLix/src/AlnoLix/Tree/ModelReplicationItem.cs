namespace AlnoLix.Tree
{
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using System.Reflection;
    using ZalneZa.Common;
    using ZalneZa.Common.Application;
    using AlnoLix.Tools;

    /// <summary>
    /// Class representing a Model SDK object.
    /// *** This code is generated ***
    /// Collection is also accessible through the ModelReplicationItems in a ModelReplication Object.
    /// </summary>
    public class ModelReplicationItem : DataObjectBase
    {
        #region Properties
        /// <summary>
        /// Property Identification in Database
        /// </summary>
        internal const string CLASSNAME = "ModelReplicationItem";

        /// <summary>
        /// Enumeration of Object Type names
        /// </summary>
        internal const string OBJECT_TYPE = "ModelReplicationItem";

        /// <summary>
        /// Single Sign On
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        #endregion

        #region Member Names
        /// <summary>
        /// ID   Object identification
        /// </summary>
        internal const string MEMBER_ID = "ID";

        /// <summary>
        /// IDModelReplication   Parent replication identification
        /// </summary>
        internal const string MEMBER_IDMODELREPLICATION = "IDModelReplication";

        /// <summary>
        /// IDReplicationItemType   Replication item type identification
        /// </summary>
        internal const string MEMBER_IDREPLICATIONITEMTYPE = "IDReplicationItemType";

        /// <summary>
        /// Name   Object Name
        /// </summary>
        internal const string MEMBER_NAME = "Name";

        /// <summary>
        /// Description   Object Description
        /// </summary>
        internal const string MEMBER_DESCRIPTION = "Description";

        /// <summary>
        /// Ordinal   Object Order In Collection
        /// </summary>
        internal const string MEMBER_ORDINAL = "Ordinal";

        /// <summary>
        /// Operation   Object Operation
        /// </summary>
        internal const string MEMBER_OPERATION = "Operation";
        #endregion

        #region Accessors
        /// <summary>
        /// ID member name
        /// </summary> 
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }

        /// <summary>
        /// IDModelReplication member name
        /// </summary> 
        public static string Property_IDModelReplication
        {
            get
            {
                return MEMBER_IDMODELREPLICATION;
            }
        }

        /// <summary>
        /// IDReplicationItemType member name
        /// </summary> 
        public static string Property_IDReplicationItemType
        {
            get
            {
                return MEMBER_IDREPLICATIONITEMTYPE;
            }
        }

        /// <summary>
        /// Name member name
        /// </summary> 
        public static string Property_Name
        {
            get
            {
                return MEMBER_NAME;
            }
        }

        /// <summary>
        /// Description member name
        /// </summary> 
        public static string Property_Description
        {
            get
            {
                return MEMBER_DESCRIPTION;
            }
        }

        /// <summary>
        /// Ordinal member name
        /// </summary> 
        public static string Property_Ordinal
        {
            get
            {
                return MEMBER_ORDINAL;
            }
        }

        /// <summary>
        /// Operation member name
        /// </summary> 
        public static string Property_Operation
        {
            get
            {
                return MEMBER_OPERATION;
            }
        }
        #endregion
        #region Validation

        /// <summary>
        /// DataMembers (used in ValidateSave)
        /// </summary>
        /// <returns>A StringCollection</returns>
        internal override StringCollection DataMembers()
        {
          // Member names listed here are the ones ValidateSave checks; a new column needs both a
          // MEMBER_ constant and an entry here, or it is not validated.
          return new System.Collections.Specialized.StringCollection()
          {
          MEMBER_ID,
          MEMBER_IDMODELREPLICATION,
          MEMBER_IDREPLICATIONITEMTYPE,
          MEMBER_NAME,
          MEMBER_DESCRIPTION,
          MEMBER_ORDINAL,
          MEMBER_OPERATION
        };
    }
        #endregion

        #region Instance Data
        /// <summary>
        /// Built on first read of Oid from m_ID and kept afterwards, so a later
        /// Identification(Guid) call does not change an Oid that was already handed out.
        /// </summary>
        private global::ZalneZa.Common.ObjectId _id;
        private System.Guid m_ID;
        private System.Guid m_IDModelReplication;
        private System.Guid m_IDReplicationItemType;
        /// <summary>
        /// Name starts as an empty string, not null, and Clear resets it the same way; Description
        /// and Operation start as null.
        /// </summary>
        private string m_Name = "";
        private string m_Description;
        private int m_Ordinal;
        private string m_Operation;

        /// <summary>
        /// Created on first access through the ModelReplicationItemParameters property; null means
        /// not loaded yet, and RefreshCollections and UpdateWithChildCollections skip it then.
        /// </summary>
        private ModelReplicationItemParameters m_ModelReplicationItemParameters;
        #endregion
        #region Constructors

        /// <summary>
        /// Create an instance of ModelReplicationItem.
        /// </summary>
        /// <param name="Parent">Parent Collection</param>
        /// <param name="ReadOnly">Readonly flag</param>
        protected internal ModelReplicationItem(DataCollectionBase<ModelReplicationItem> Parent, bool ReadOnly)
            : base(Parent, ReadOnly) { }
        #endregion

        #region ITreeBase Members
        /// <summary>
        /// Retrieve the unique object Id
        /// </summary>
        /// <returns>Id</returns>
        public override System.Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Set the unique object Id
        /// </summary>
        /// <param name="ID">Id</param>
        internal override void Identification(System.Guid ID)
        {
            m_ID = ID;
        }

        /// <summary>
        /// Retrieve the unique object Id name (column) in the database
        /// </summary>
        /// <returns>Id name</returns>
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        /// <summary>
        /// Indicates if the object is an Single Sign On child object
        /// </summary>
        /// <returns>True if Single Sign On</returns>
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Indicates if the object is a child object to multiple parent types
        /// </summary>
        /// <returns>True if the object is a child object to multiple parent types</returns>
        internal override bool MultipleParentType()
        {
            // True because this item can sit under more than one parent type; the
            // IDModelReplication setter moves it between parent collections.
            return true;
        }

        /// <summary>
        /// Name for diagnostic use. Use ReadOnly Property "Name". Id must be valid.
        /// </summary>
        /// <returns>Id name</returns>
        public override string IdentificationName()
        {
            // OnAccess runs first so the returned name matches the back-end and not a stale copy.
            OnAccess();
            return m_Name;
        }
        #endregion


        #region ICESupport

        /// <summary>
        /// Retrieve the name of the object minus the collection suffix
        /// </summary>
        /// <returns>Object Type</returns>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Retrieve the name of the object minus the collection suffix
        /// </summary>
        /// <returns>Object Type</returns>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Called when parent is asked to refresh collections
        /// </summary>
        protected override void RefreshCollections()
        {
            // Empty.ID is our provisory ID. Refresh = noop
            if (ID == System.Guid.Empty)
                return ;

            // Refresh all initiated collections
            if (m_ModelReplicationItemParameters != null)
            {
                // Only collections that were already loaded get refreshed; ones not loaded yet
                // read fresh data on first access anyway.
                m_ModelReplicationItemParameters.ForceRefresh();
            }
        }

        /// <summary>
        /// Is overriden by class to construct unique name if name conflict in collection
        /// </summary>
        /// <returns>True if changed</returns>
        protected override bool MakeNameUnique()
        {
            return false;
        }
        #endregion

        #region DataObjectBase Members

        /// <summary>
        /// Clear the object to a newly-created empty object.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            // m_ID is left alone here, so the object keeps its identity after Clear and only its
            // content is reset.
            m_IDModelReplication = System.Guid.Empty;
            m_IDReplicationItemType = System.Guid.Empty;
            m_Name = "";
            m_Description = null;
            m_Ordinal = 0;
            m_Operation = null;
            // Dropping the child collection makes the next access build a new one from the
            // database.
            m_ModelReplicationItemParameters = null;
        }

        /// <summary>
        /// Does the class support lazy loading?
        /// </summary>
        /// <returns>True if class supports lazy loading</returns>
        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Refresh (full) the instance members
        /// </summary>
        /// <param name="dr">A DataRow to be used as data source. Column names are member names.</param>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // ID columns go through ToString before conversion, so the row may hold a Guid or its
            // text form.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDModelReplication = DWConvertion.ToGuid(dr[MEMBER_IDMODELREPLICATION].ToString());
            m_IDReplicationItemType = DWConvertion.ToGuid(dr[MEMBER_IDREPLICATIONITEMTYPE].ToString());
            // A NULL Name in the row is read as an empty string.
            if (!(dr[MEMBER_NAME] is System.DBNull))
                m_Name = (string)dr[MEMBER_NAME];
            else
                m_Name = "";
            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            else
                m_Description = null;
            // Convert.ToInt32 accepts any numeric column type, but DBNull in Ordinal throws.
            m_Ordinal = System.Convert.ToInt32(dr[MEMBER_ORDINAL]);
            if (!(dr[MEMBER_OPERATION] is System.DBNull))
                m_Operation = (string)dr[MEMBER_OPERATION];
            else
                m_Operation = null;
        }

        /// <summary>
        /// Update a row according to current instance member values
        /// </summary>
        /// <param name="dt">Table (to get send column indexes from)</param>
        /// <param name="arr">The row/row values to update</param>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Each value goes to the column index found by name, so the order of columns in dt
            // does not matter; IndexOf returns -1 for a missing column, and that throws here.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDMODELREPLICATION)] = m_IDModelReplication;
            arr[dt.Columns.IndexOf(MEMBER_IDREPLICATIONITEMTYPE)] = m_IDReplicationItemType;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            // A null Description or Operation is written as null and not as DBNull.Value.
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
            arr[dt.Columns.IndexOf(MEMBER_OPERATION)] = m_Operation;
        }

        /// <summary>
        /// Is called when instance has completed its commit.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
        }

        /// <summary>
        /// For lazy initialized objects
        /// </summary>
        /// <param name="dr">datarow</param>
        /// <param name="refresh">refresh all</param>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            // Without lazy loading there is nothing to load, so this method only checks IsValid.
            if (!IsValid)
                return;
        }

        /// <summary>
        /// Frees the property memory
        /// </summary>
        /// <param name="recursive">Children shall free their property memory</param>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // Only the child collection is unloaded; this object keeps its own members because it
            // does not lazy-load.
            if (recursive && m_ModelReplicationItemParameters != null)
                m_ModelReplicationItemParameters.UnloadLazyProperties(recursive);
        }

        /// <summary>
        /// The function updates the current object and all collection childs recursively.
        /// </summary>
        /// <param name="recursive">Are child collections to be updated</param>
        /// <param name="throwException">throw exception on exceptions</param>
        /// <returns>True, if update was successful</returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Empty objects has no childs (use always IsValid before accessing childs)
            if (this.IsValid)
            {
                // Update (ok if object is not checkedout)
                if (IsCheckedout || IsNew)
                    if (!Update(throwException))
                        return false;

                // Will handle other types in recursion if relevant
                if (recursive && m_ModelReplicationItemParameters != null)
                    if (!m_ModelReplicationItemParameters.UpdateChilds(recursive, throwException))
                        return false;

            }


            // Also true for an invalid object, because such an object has no children to save.
            return true;
        }

        #endregion
        #region Instance Property

        /// <summary>
        /// ID Guid.Empty if unknown
        /// </summary>
        public System.Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        /// <summary>
        /// Unique Object Identifier
        /// </summary>
        public global::ZalneZa.Common.ObjectId Oid
        {
            get
            {
                return this._id ?? (this._id = new global::ZalneZa.Common.ObjectId(this.m_ID));
            }
        }

        #endregion

        #region History

        /// <summary>
        /// Retrieve (parent) collection of ModelReplicationItemHistory
        /// </summary>
        public ModelReplicationItemHistories History
        {
            get
            {
                // A new history collection comes from the factory on every read, so it always
                // reflects current stored history and should be cached by the caller if used
                // repeatedly.
                var c = this.Root().Factory.CreateModelReplicationItemHistories(this.Root(), this);
                return c;
            }
        }


        #endregion

        #region Relationship IDs
        /// <summary>
        /// IDModelReplication Guid.Empty if unknown
        /// </summary> 
        public System.Guid IDModelReplication
        {
            get
            {
                OnAccess();
                return m_IDModelReplication;
            }

            set
            {
                // When the root allows it, the setter refreshes from the back-end before
                // CanChange, so the change applies to current data.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true) /* throws exception */)
                {
                    m_IDModelReplication = value;
                    // Changing the parent ID moves the item into the new replication's
                    // ModelReplicationItems collection, so parent membership follows the foreign
                    // key.
                    if ((ModelReplication != null) && (!Parent.Equals(ModelReplication.ModelReplicationItems)))
                    {
                        global::ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 101, "ModelReplicationItem {0} is changing Parent to {1}", Identification(), ModelReplication.Identification());
                        Parent = ModelReplication.ModelReplicationItems;
                    }
                    this.SetChanged();
                }
            }
        }
        #endregion
        #region Relationships
        /// <summary>
        /// Retrieve (parent) object ModelReplication
        /// </summary> 
        public ModelReplication ModelReplication
        {
            get
            {
                // Empty parent ID means no parent, and null is returned without a lookup.
                if (m_IDModelReplication != System.Guid.Empty)
                {
                    // The cache is checked first; a database query on the ID runs only on a cache
                    // miss.
                    var o = Root().Cache.GetObject(m_IDModelReplication);
                    if (o is ModelReplication)
                        return (ModelReplication)o;


                    ModelReplications l__Collection = this.Root().Factory.CreateModelReplications(null, this.IsReadOnly);
                    // The filter uses the uppercase Guid text, the same way every lookup by ID in
                    // these files is written.
                    l__Collection.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDModelReplication.ToString().ToUpper() + "'");
                    return l__Collection[m_IDModelReplication];
                }

                return null;
            }
        }
        #endregion

        #region Enumerations

        /// <summary>
        /// Maps the stored type ID to the enum member whose EnumMetaIdentificationAttribute ID
        /// equals it in uppercase. The getter returns Unknown when no member matches, and this
        /// includes Guid.Empty.
        /// </summary>
        public EModelReplicationItemType ReplicationItemTypeEnum
        {
            get
            {
                // Is object OK against back-end?
                OnAccess();

                var
                    type = typeof(EModelReplicationItemType);
                FieldInfo[]
                    fields = type.GetFields(BindingFlags.Public | BindingFlags.Static);
                foreach (var info in fields)
                {
                    var attributes = info.GetCustomAttributes(false);
                    for (int i = 0;
                        i < attributes.Length;
                        i++)
                    {
                        // The comparison is an exact string match against uppercase text, so an
                        // attribute ID written in lowercase would never match.
                        if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute) &&
                            m_IDReplicationItemType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attributes[i]).ID)
                            return (EModelReplicationItemType)info.GetValue(info);
                    }
                }

                return EModelReplicationItemType.Unknown;
            }

            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                var
                    type = value.GetType();
                var
                    info = type.GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);
                // A value that is not a named member, for example a cast integer, has no field;
                // the setter then leaves the type unchanged and raises no error.
                if (info != null && CanChange(true) /* throws exception */)
                {
                    var attributes = info.GetCustomAttributes(false);
                    for (int i = 0;
                        i < attributes.Length;
                        i++)
                    {
                        if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                        {
                            // CanChange is checked above, as in the other setters.
                            this.m_IDReplicationItemType = new System.Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
                            this.SetChanged();
                        }
                    }
                }
            }
        }

        public System.Guid ReplicationItemTypeID
        {
            get { return this.m_IDReplicationItemType; }
            // The internal setter writes the field directly, without SetChanged or a checkout
            // check.
            internal set { this.m_IDReplicationItemType = value; }
        }


        /// <summary>
        /// Reading this property with an empty type ID throws EmptyMemberPropertyException rather
        /// than returning null. Setting it requires a value from the same root.
        /// </summary>
        public ModelReplicationItemType ReplicationItemType
        {
            get
            {
                // Is object OK against back-end?
                OnAccess();

                if (m_IDReplicationItemType != System.Guid.Empty)
                {
                    var o = Root().Cache.GetObject(m_IDReplicationItemType);
                    if (o is ModelReplicationItemType)
                        return (ModelReplicationItemType)o;

                    ModelReplicationItemTypes l__Collection = this.Root().Factory.CreateModelReplicationItemTypes(null, this.IsReadOnly);
                    l__Collection.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDReplicationItemType.ToString().ToUpper() + "'");
                    return l__Collection[m_IDReplicationItemType];
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReplicationItemType");
            }

            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                // Check checkoutperm
                if (CanChange(true) /* throws exception */)
                {
                    if (value != null)
                    {
                        // Objects from another root are rejected, because their IDs would refer to
                        // a different repository.
                        if (Root() == value.Root())
                            m_IDReplicationItemType = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("ReplicationItemType");

                    this.SetChanged();
                }
            }
        }
        #endregion

        #region Instance Properties
        /// <summary>
        /// Name  NotNull false string.Empty if unknown Maximum Length 150
        /// </summary>
        public string Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }

            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true) /* throws exception */)
                {
                    m_Name = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>
        /// Description  NotNull false null if unknown Maximum Length 2147483646
        /// </summary>
        public string Description
        {
            get
            {
                OnAccess();
                return m_Description;
            }

            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true) /* throws exception */)
                {
                    m_Description = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>
        /// Ordinal  NotNull false
        /// </summary>
        public int Ordinal
        {
            get
            {
                OnAccess();
                return m_Ordinal;
            }

            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true) /* throws exception */)
                {
                    m_Ordinal = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>
        /// Operation  NotNull false null if unknown Maximum Length 2147483646
        /// </summary>
        public string Operation
        {
            get
            {
                OnAccess();
                return m_Operation;
            }

            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true) /* throws exception */)
                {
                    m_Operation = value;
                    this.SetChanged();
                }
            }
        }
        #endregion
        #region Collections
        /// <summary>
        /// Retrieve collection of ModelReplicationItemParameter
        /// </summary>
        public ModelReplicationItemParameters ModelReplicationItemParameters
        {
            get
            {
                // The collection is not created while the ID is empty, so the getter returns null
                // for an object with no identity.
                if (m_ModelReplicationItemParameters == null && Identification() != System.Guid.Empty)
                {
                    m_ModelReplicationItemParameters = this.Root().Factory.CreateModelReplicationItemParameters(this, this.IsReadOnly);
                    // The second argument is !IsNew: a new item has no stored parameters, so the
                    // collection is not loaded from the database.
                    m_ModelReplicationItemParameters.Init(DataObjectBase.WC_PREFIX + "IDReplicationItem='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_ModelReplicationItemParameters;
            }
        }
        #endregion
    }
}
