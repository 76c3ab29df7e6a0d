/*
 * Represents a row linking a ModelDimension to a ModelAttributeTable at an ordinal position, and
 * owns two child collections: its steps and its member attribute values. Field values move between
 * a DataRow and the private fields through RefreshMember and UpdateMember. The link getters
 * resolve ids through the root cache or a one-item filtered collection. The child collections are
 * created on first read and cached in fields. RefreshCollections refreshes them, Clear drops them,
 * and UpdateWithChildCollections saves them after the object itself. Both child collections are
 * filtered on their IDModelDimensionAttributTable column equal to this object's ID.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;


namespace AlnoLix.Tree
{
    public class ModelDimensionAttributeTable : DataObjectBase
    {
        #region Class-scope field definitions

        internal const string CLASSNAME = "ModelDimensionAttributeTable";
        internal const string OBJECT_TYPE = "ModelDimensionAttributeTable";
		internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// Each name must match a column of the rows read and written, because DataMembers,
        /// RefreshMember and UpdateMember index rows by it.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDMODELDIMENSION = "IDModelDimension";
        internal const string MEMBER_IDMODELATTRIBUTETABLE = "IDModelAttributeTable";
        internal const string MEMBER_ORDINAL = "Ordinal";

        #endregion

        #region Class constructors, destructors

        protected internal ModelDimensionAttributeTable(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        #endregion

        #region Private utility methods (not accessible) and Properties

        /// <summary>
        /// Ids of this row and of the linked dimension and attribute table; the linked objects
        /// themselves are not held here.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDModelDimension;
        private Guid m_IDModelAttributeTable;
        private Int32 m_Ordinal;

        /// <summary>
        /// Cached child collection that stays null until first read through its property and is set
        /// back to null by Clear.
        /// </summary>
        private ModelDimensionAttributeTableSteps m_ModelDimensionAttributeTableSteps;

        private ModelMemberAttributeValues m_ModelMemberAttributeValues;

        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDModelDimension { get { return MEMBER_IDMODELDIMENSION; } }
        public static string Property_IDModelAttributeTable { get { return MEMBER_IDMODELATTRIBUTETABLE; } }
        public static string Property_Ordinal { get { return MEMBER_ORDINAL; } }

        /// <summary>
        /// Lists only the four row columns; the child collections are not part of the row. A new
        /// collection is built on each call.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection col = new StringCollection();
            col.Add(MEMBER_ID);
            col.Add(MEMBER_IDMODELDIMENSION);
            col.Add(MEMBER_IDMODELATTRIBUTETABLE);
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
        /// An empty ID skips everything. Otherwise only collections that already exist are
        /// force-refreshed; one never read stays null and is built fresh on first access.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty)
            {
                return;
            }
            if (m_ModelDimensionAttributeTableSteps != null)
            {
                m_ModelDimensionAttributeTableSteps.ForceRefresh();
            }
            if (m_ModelMemberAttributeValues != null)
            {
                m_ModelMemberAttributeValues.ForceRefresh();
            }
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Nulling the child collections makes the next property read build and Init them again.
        /// This override leaves m_ID to the base.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDModelDimension = Guid.Empty;
            m_IDModelAttributeTable = Guid.Empty;
            m_Ordinal = 0;
            m_ModelDimensionAttributeTableSteps = null;
            m_ModelMemberAttributeValues = null;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// DWConvertion.ToGuid handles the three id columns, while Ordinal uses Convert.ToInt32,
        /// which throws InvalidCastException on DBNull.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDModelDimension = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDMODELDIMENSION].ToString());
            m_IDModelAttributeTable = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDMODELATTRIBUTETABLE].ToString());
            m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);
        }

        /// <summary>
        /// Values land at each column's index in dt; a column missing from dt makes IndexOf return
        /// -1, and the write throws IndexOutOfRangeException.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDMODELDIMENSION)] = m_IDModelDimension;
            arr[dt.Columns.IndexOf(MEMBER_IDMODELATTRIBUTETABLE)] = m_IDModelAttributeTable;
            arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            bool initialized = this.IsValid;
        }

        /// <summary>
        /// Unloading reaches the child collections only when recursive is true, and only those
        /// already created; the object itself has no lazy fields.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (recursive)
            {
                if (m_ModelDimensionAttributeTableSteps != null)
                {
                    m_ModelDimensionAttributeTableSteps.UnloadLazyProperties(recursive);
                }
                if (m_ModelMemberAttributeValues != null)
                {
                    m_ModelMemberAttributeValues.UnloadLazyProperties(recursive);
                }
            }
        }

        /// <summary>
        /// The object is written first, but only when it is valid and checked out or new. Then,
        /// when recursive, the member attribute values and finally the steps are saved, each only
        /// if already created. The first false stops the sequence, so a failing value update leaves
        /// the steps unwritten. An invalid object returns true without touching its children, while
        /// a valid but unchanged one still saves them.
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
                if (recursive)
                {
                    if (m_ModelMemberAttributeValues != null)
                    {
                        if (!m_ModelMemberAttributeValues.UpdateChilds(recursive, throwException))
                        {
                            return false;
                        }
                    }
                }
                if (recursive)
                {
                    if (m_ModelDimensionAttributeTableSteps != null)
                    {
                        if (!m_ModelDimensionAttributeTableSteps.UpdateChilds(recursive, throwException))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        #endregion

        #region Class Property Declarations

        public System.Guid ID { get { return m_ID; } }

        /// <summary>
        /// Typed view of the base parent; OnAccess runs before the cast.
        /// </summary>
        public new ModelDimensionAttributeTables Parent
        {
            get
            {
                OnAccess();
                return (ModelDimensionAttributeTables)m_Parent;
            }
        }
                
        /// <summary>
        /// Builds a new history collection on each read without caching it.
        /// </summary>
        public ModelDimensionAttributeTableHistories History 
		{ 
			get 
			{ 
				ModelDimensionAttributeTableHistories col = this.Root().Factory.CreateModelDimensionAttributeTableHistories(this.Root(), this);
				return col;
			} 
		} 
        /// <summary>
        /// Returns the raw id without OnAccess; the internal setter skips CanChange and SetChanged.
        /// </summary>
        public System.Guid ModelDimensionID
        {
            get
            {
                return m_IDModelDimension;
            }
			
			internal set
			{
				m_IDModelDimension = value;
			}
        }

        public ModelDimension ModelDimension
        {
            get
            {
                // An empty id throws EmptyMemberPropertyException. On a cache miss, or a cached
                // object of another type, a ModelDimensions collection from the factory is
                // initialised with ID equal to the upper-case Guid and indexed by that Guid.
                if (m_IDModelDimension != Guid.Empty)
                {
                    ITreeBase aggregated = this.Root().Cache.GetObject(m_IDModelDimension);
                    if (aggregated is ModelDimension)
                    {
                        return (ModelDimension)aggregated;
                    }
                    else
                    {
                        ModelDimensions coll = this.Root().Factory.CreateModelDimensions(null, IsReadOnly);
                        coll.Init(WC_PREFIX + Property_ID + "='" + m_IDModelDimension.ToString().ToUpper() + "'");
                        return coll[m_IDModelDimension];
                    }
                }
                else
                {
                    throw (new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelDimension"));
                }
            }

            // OnAccess runs first only when the root's AllowSetterToRefreshMember is set. A false
            // CanChange(true) makes the setter a silent no-op, even for null. Otherwise null
            // throws DWCoreEmptyArgumentException, and a value from a different root throws
            // InconsistentMemberPropertyException. The stored Guid is followed by SetChanged.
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
                            m_IDModelDimension = value.Identification();
                        }
                        else
                        {
                            throw (new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID));
                        }
                    }
                    else
                    {
                        throw (new AlnoLix.Tools.DWCoreEmptyArgumentException("ModelDimension"));
                    }

                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Same direct internal write as ModelDimensionID, with no change marking.
        /// </summary>
        public System.Guid ModelAttributeTableID
        {
            get
            {
                return m_IDModelAttributeTable;
            }
			
			internal set
			{
				m_IDModelAttributeTable = value;
			}
        }

        public ModelAttributeTable ModelAttributeTable
        {
            get
            {
                // Resolution follows ModelDimension: cache first, then a one-item
                // ModelAttributeTables collection filtered on ID.
                if (m_IDModelAttributeTable != Guid.Empty)
                {
                    ITreeBase aggregated = this.Root().Cache.GetObject(m_IDModelAttributeTable);
                    if (aggregated is ModelAttributeTable)
                    {
                        return (ModelAttributeTable)aggregated;
                    }
                    else
                    {
                        ModelAttributeTables coll = this.Root().Factory.CreateModelAttributeTables(null, IsReadOnly);
                        coll.Init(WC_PREFIX + Property_ID + "='" + m_IDModelAttributeTable.ToString().ToUpper() + "'");
                        return coll[m_IDModelAttributeTable];
                    }
                }
                else
                {
                    throw (new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelAttributeTable"));
                }
            }

            // Same guards in the same order as the ModelDimension setter.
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
                            m_IDModelAttributeTable = value.Identification();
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
        /// The getter calls OnAccess first, unlike the Guid id properties; the setter accepts any
        /// Int32.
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
        /// <summary>
        /// Created once, and only while Identification is not empty; before that it returns null.
        /// The filter compares IDModelDimensionAttributTable with the upper-case ID. Init receives
        /// !IsNew, so a new object passes false.
        /// </summary>
        public ModelDimensionAttributeTableSteps ModelDimensionAttributeTableSteps 
        { 
            get 
            { 
                if (m_ModelDimensionAttributeTableSteps == null && Identification() != Guid.Empty) 
                { 
                    m_ModelDimensionAttributeTableSteps = this.Root().Factory.CreateModelDimensionAttributeTableSteps(this, IsReadOnly); 
                    m_ModelDimensionAttributeTableSteps.Init(WC_PREFIX + AlnoLix.Tree.ModelDimensionAttributeTableStep.MEMBER_IDMODELDIMENSIONATTRIBUTTABLE 
                            + "='" + Identification().ToString().ToUpper() + "'", !IsNew); 
                } 
                return m_ModelDimensionAttributeTableSteps; 
            } 
        } 

        /// <summary>
        /// Built the same way as the steps collection but filtered on ModelMemberAttributeValue's
        /// IDModelDimensionAttributTable column; a later Clear discards the cached instance, and
        /// the next read creates it again.
        /// </summary>
        public ModelMemberAttributeValues ModelMemberAttributeValues 
        { 
            get 
            { 
                if (m_ModelMemberAttributeValues == null && Identification() != Guid.Empty) 
                { 
                    m_ModelMemberAttributeValues = this.Root().Factory.CreateModelMemberAttributeValues(this, IsReadOnly); 
                    m_ModelMemberAttributeValues.Init(WC_PREFIX + AlnoLix.Tree.ModelMemberAttributeValue.MEMBER_IDMODELDIMENSIONATTRIBUTTABLE 
                            + "='" + Identification().ToString().ToUpper() + "'", !IsNew); 
                } 
                return m_ModelMemberAttributeValues; 
            } 
        } 
		#endregion
    }
}
