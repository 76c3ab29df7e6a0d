/*
 * Represents one row that links a ModelAttribute to a ModelAttributeTable at an ordinal position.
 * RefreshMember copies a DataRow into the private fields, and UpdateMember writes them back into a
 * row array by column name, both using the MEMBER_ constants that DataMembers lists. The link
 * getters resolve the referenced object from the root cache first and otherwise load it through a
 * one-item collection filtered on its ID. The setters store only the referenced object's Guid.
 * Public setters pass through CanChange and end with SetChanged, while the internal Guid setters
 * write the field directly.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;


namespace AlnoLix.Tree
{
    public class ModelAttributeTableMap : DataObjectBase
    {
        #region Class-scope field definitions

        internal const string CLASSNAME = "ModelAttributeTableMap";
        internal const string OBJECT_TYPE = "ModelAttributeTableMap";
		internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// Each of these names must match a column of the rows read and written; DataMembers,
        /// RefreshMember and UpdateMember all index rows by them.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDMODELATTRIBUTE = "IDModelAttribute";
        internal const string MEMBER_IDMODELATTRIBUETABLE = "IDModelAttribueTable";
        internal const string MEMBER_ORDINAL = "Ordinal";

        #endregion

        #region Class constructors, destructors

        protected internal ModelAttributeTableMap(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        #endregion

        #region Private utility methods (not accessible) and Properties

        /// <summary>
        /// m_ID is the identity returned by Identification and written to the ID column; the two
        /// Guid fields hold only the ids of the linked objects, never the objects themselves.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDModelAttribute;
        private Guid m_IDModelAttribueTable;
        private Int32 m_Ordinal;


        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDModelAttribute { get { return MEMBER_IDMODELATTRIBUTE; } }
        public static string Property_IDModelAttribueTable { get { return MEMBER_IDMODELATTRIBUETABLE; } }
        public static string Property_Ordinal { get { return MEMBER_ORDINAL; } }
        /// <summary>
        /// Builds a new StringCollection on each call, in the order ID, IDModelAttribute,
        /// IDModelAttribueTable, Ordinal.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection col = new StringCollection();
            col.Add(MEMBER_ID);
            col.Add(MEMBER_IDMODELATTRIBUTE);
            col.Add(MEMBER_IDMODELATTRIBUETABLE);
            col.Add(MEMBER_ORDINAL);
            return col;
        }

        public override Guid Identification()
        {
            return m_ID;
        }

        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// There is no name column, so the name is always empty and MakeNameUnique returns false.
        /// </summary>
        public override string IdentificationName()
        {
            return string.Empty;
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }


        /// <summary>
        /// This type has no child collections, so apart from the early return on an empty ID there
        /// is nothing to refresh.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty)
            {
                return;
            }
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// base.Clear runs first. This override does not reset m_ID, so the identity stays while
        /// the two link ids become Guid.Empty and the ordinal becomes 0.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDModelAttribute = Guid.Empty;
            m_IDModelAttribueTable = Guid.Empty;
            m_Ordinal = 0;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// The Ordinal column goes through Convert.ToInt32, which throws InvalidCastException for a
        /// DBNull cell.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDModelAttribute = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDMODELATTRIBUTE].ToString());
            m_IDModelAttribueTable = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDMODELATTRIBUETABLE].ToString());
            m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);
        }

        /// <summary>
        /// Each value goes to the slot at its column's index in dt; a column missing from dt makes
        /// IndexOf return -1, and the assignment throws IndexOutOfRangeException.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDMODELATTRIBUTE)] = m_IDModelAttribute;
            arr[dt.Columns.IndexOf(MEMBER_IDMODELATTRIBUETABLE)] = m_IDModelAttribueTable;
            arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            bool initialized = this.IsValid;
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// Writes only an object that is valid and also checked out or new, and returns false only
        /// when Update fails. An invalid or untouched object counts as success. The recursive flag
        /// has no children to act on here.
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
        #endregion

        #region Class Property Declarations

        public System.Guid ID { get { return m_ID; } }

        /// <summary>
        /// Hides the base Parent with the typed collection; OnAccess runs before the cast, and a
        /// parent of another type throws InvalidCastException.
        /// </summary>
        public new ModelAttributeTableMaps Parent
        {
            get
            {
                OnAccess();
                return (ModelAttributeTableMaps)m_Parent;
            }
        }
                
        /// <summary>
        /// A new history collection is built on every read and is not cached.
        /// </summary>
        public ModelAttributeTableMapHistories History 
		{ 
			get 
			{ 
				ModelAttributeTableMapHistories col = this.Root().Factory.CreateModelAttributeTableMapHistories(this.Root(), this);
				return col;
			} 
		} 
        /// <summary>
        /// Reads the raw id without OnAccess. The internal setter bypasses CanChange and
        /// SetChanged, so a change made through it is not marked.
        /// </summary>
        public System.Guid ModelAttributeID
        {
            get
            {
                return m_IDModelAttribute;
            }
			
			internal set
			{
				m_IDModelAttribute = value;
			}
        }

        public ModelAttribute ModelAttribute
        {
            get
            {
                // An empty id throws EmptyMemberPropertyException instead of returning null.
                if (m_IDModelAttribute != Guid.Empty)
                {
                    ITreeBase aggregated = this.Root().Cache.GetObject(m_IDModelAttribute);
                    if (aggregated is ModelAttribute)
                    {
                        return (ModelAttribute)aggregated;
                    }
                    else
                    {
                        // On a cache miss, or when the cached object has another type, a
                        // collection from the factory (given null and IsReadOnly) is initialised
                        // with a filter on ID equal to the upper-case Guid text and then indexed
                        // by that Guid. What comes back when nothing loads is decided by that
                        // collection's indexer.
                        ModelAttributes coll = this.Root().Factory.CreateModelAttributes(null, IsReadOnly);
                        coll.Init(WC_PREFIX + Property_ID + "='" + m_IDModelAttribute.ToString().ToUpper() + "'");
                        return coll[m_IDModelAttribute];
                    }
                }
                else
                {
                    throw (new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelAttribute"));
                }
            }

            // OnAccess runs first only when the root's AllowSetterToRefreshMember is set. If
            // CanChange(true) is false the setter does nothing and raises nothing, not even for
            // null. Otherwise null throws DWCoreEmptyArgumentException, and an object from another
            // root throws InconsistentMemberPropertyException with both CosID values. Only the
            // accepted object's Guid is stored, and then SetChanged marks the change.
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDModelAttribute = value.Identification();
                        }
                        else
                        {
                            throw (new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID));
                        }
                    }
                    else
                    {
                        throw (new AlnoLix.Tools.DWCoreEmptyArgumentException("ModelAttribute"));
                    }

                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Same direct-write rule as ModelAttributeID; the value maps to the IDModelAttribueTable
        /// column.
        /// </summary>
        public System.Guid ModelAttributeTableID
        {
            get
            {
                return m_IDModelAttribueTable;
            }
			
			internal set
			{
				m_IDModelAttribueTable = value;
			}
        }

        public ModelAttributeTable ModelAttributeTable
        {
            get
            {
                // Resolves the table the same way as ModelAttribute: cache first, then a one-item
                // ModelAttributeTables collection filtered on ID.
                if (m_IDModelAttribueTable != Guid.Empty)
                {
                    ITreeBase aggregated = this.Root().Cache.GetObject(m_IDModelAttribueTable);
                    if (aggregated is ModelAttributeTable)
                    {
                        return (ModelAttributeTable)aggregated;
                    }
                    else
                    {
                        ModelAttributeTables coll = this.Root().Factory.CreateModelAttributeTables(null, IsReadOnly);
                        coll.Init(WC_PREFIX + Property_ID + "='" + m_IDModelAttribueTable.ToString().ToUpper() + "'");
                        return coll[m_IDModelAttribueTable];
                    }
                }
                else
                {
                    throw (new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelAttributeTable"));
                }
            }

            // Same guards in the same order as the ModelAttribute setter, storing the table's
            // Guid.
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDModelAttribueTable = value.Identification();
                        }
                        else
                        {
                            throw (new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID));
                        }
                    }
                    else
                    {
                        throw (new AlnoLix.Tools.DWCoreEmptyArgumentException("ModelAttributeTable"));
                    }

                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Unlike the Guid id properties, the getter calls OnAccess before returning the field. The
        /// setter accepts any Int32 without range checks.
        /// </summary>
        public Int32 Ordinal
        {
            get
            {
                OnAccess();
                return m_Ordinal;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Ordinal = value;
                    SetChanged();
                }
            }
        }
		#endregion
    }
}
