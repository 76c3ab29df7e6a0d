/*
 * Represents one attribute value of a model member. It ties a ModelAttribute and a
 * ModelDimensionAttributeTable together with a SequentialKey, and holds the value in typed columns
 * for integer, double, Guid, date-time, boolean and text. RefreshMember converts a DataRow into
 * the fields, and UpdateMember writes them into a row array by column index over the ten columns
 * DataMembers names. The two link getters resolve their Guid through the root cache or a one-item
 * filtered collection. The public setters run OnAccess when allowed, pass CanChange and call
 * SetChanged. ModelDimensionAttributeTable loads these objects by filtering on
 * IDModelDimensionAttributTable.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;


namespace AlnoLix.Tree
{
    public class ModelMemberAttributeValue : DataObjectBase
    {
        #region Class-scope field definitions

        internal const string CLASSNAME = "ModelMemberAttributeValue";
        internal const string OBJECT_TYPE = "ModelMemberAttributeValue";
		internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// Each name must match a column of the rows read and written, because DataMembers,
        /// RefreshMember and UpdateMember index rows by it.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDMODELATTRIBUTE = "IDModelAttribute";
        internal const string MEMBER_IDMODELDIMENSIONATTRIBUTTABLE = "IDModelDimensionAttributTable";
        internal const string MEMBER_SEQUENTIALKEY = "SequentialKey";
        internal const string MEMBER_ATTRIBUTEVALUEINT = "AttributeValueInt";
        internal const string MEMBER_ATTRIBUTEVALUEDOUBLE = "AttributeValueDouble";
        internal const string MEMBER_ATTRIBUTEVALUEGUID = "AttributeValueGuid";
        internal const string MEMBER_ATTRIBUTEVALUEDATETIME = "AttributeValueDateTime";
        internal const string MEMBER_ATTRIBUTEVALUEBOOL = "AttributeValueBool";
        internal const string MEMBER_ATTRIBUTEVALUETEXT = "AttributeValueText";

        #endregion

        #region Class constructors, destructors

        protected internal ModelMemberAttributeValue(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        #endregion

        #region Private utility methods (not accessible) and Properties

        /// <summary>
        /// m_ID is the row identity; the two Guid link fields store ids only, never the linked
        /// objects.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDModelAttribute;
        private Guid m_IDModelDimensionAttributTable;
        /// <summary>
        /// SequentialKey is an Int64 read with Convert.ToInt64, so values beyond Int32.MaxValue
        /// keep their full value through a load and a write.
        /// </summary>
        private Int64 m_SequentialKey;
        private Int32 m_AttributeValueInt;
        private Double m_AttributeValueDouble;
        private Guid m_AttributeValueGuid;
        private DateTime m_AttributeValueDateTime;
        private Boolean m_AttributeValueBool;
        private String m_AttributeValueText;


        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDModelAttribute { get { return MEMBER_IDMODELATTRIBUTE; } }
        public static string Property_IDModelDimensionAttributTable { get { return MEMBER_IDMODELDIMENSIONATTRIBUTTABLE; } }
        public static string Property_SequentialKey { get { return MEMBER_SEQUENTIALKEY; } }
        public static string Property_AttributeValueInt { get { return MEMBER_ATTRIBUTEVALUEINT; } }
        public static string Property_AttributeValueDouble { get { return MEMBER_ATTRIBUTEVALUEDOUBLE; } }
        public static string Property_AttributeValueGuid { get { return MEMBER_ATTRIBUTEVALUEGUID; } }
        public static string Property_AttributeValueDateTime { get { return MEMBER_ATTRIBUTEVALUEDATETIME; } }
        public static string Property_AttributeValueBool { get { return MEMBER_ATTRIBUTEVALUEBOOL; } }
        public static string Property_AttributeValueText { get { return MEMBER_ATTRIBUTEVALUETEXT; } }
        /// <summary>
        /// Returns a fresh collection on each call, with the ten columns in declaration order.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection col = new StringCollection();
            col.Add(MEMBER_ID);
            col.Add(MEMBER_IDMODELATTRIBUTE);
            col.Add(MEMBER_IDMODELDIMENSIONATTRIBUTTABLE);
            col.Add(MEMBER_SEQUENTIALKEY);
            col.Add(MEMBER_ATTRIBUTEVALUEINT);
            col.Add(MEMBER_ATTRIBUTEVALUEDOUBLE);
            col.Add(MEMBER_ATTRIBUTEVALUEGUID);
            col.Add(MEMBER_ATTRIBUTEVALUEDATETIME);
            col.Add(MEMBER_ATTRIBUTEVALUEBOOL);
            col.Add(MEMBER_ATTRIBUTEVALUETEXT);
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
        /// There is no name column: IdentificationName is empty and MakeNameUnique returns false.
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
        /// Apart from the empty-ID check there is nothing to refresh, as this type has no child
        /// collections.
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
        /// base.Clear runs first. The links and value fields then go back to Guid.Empty, zero,
        /// SystemDateTime.MinValue, false and an empty string. This override touches neither m_ID
        /// nor m_SequentialKey.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDModelAttribute = Guid.Empty;
            m_IDModelDimensionAttributTable = Guid.Empty;
            m_AttributeValueInt = 0;
            m_AttributeValueDouble = 0;
            m_AttributeValueGuid = Guid.Empty;
            m_AttributeValueDateTime = SystemDateTime.MinValue;
            m_AttributeValueBool = false;
            m_AttributeValueText = string.Empty;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// The three Guid columns are parsed with new Guid on the cell text, which throws
        /// FormatException for DBNull. The Convert calls throw InvalidCastException for DBNull,
        /// while the text column turns DBNull into an empty string.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = new Guid(dr[MEMBER_ID].ToString());
            m_IDModelAttribute = new Guid(dr[MEMBER_IDMODELATTRIBUTE].ToString());
            m_IDModelDimensionAttributTable = new Guid(dr[MEMBER_IDMODELDIMENSIONATTRIBUTTABLE].ToString());
            m_SequentialKey = Convert.ToInt64(dr[MEMBER_SEQUENTIALKEY]);
            m_AttributeValueInt = Convert.ToInt32(dr[MEMBER_ATTRIBUTEVALUEINT]);
            m_AttributeValueDouble = Convert.ToDouble(dr[MEMBER_ATTRIBUTEVALUEDOUBLE]);
            m_AttributeValueGuid = new Guid(dr[MEMBER_ATTRIBUTEVALUEGUID].ToString());
            m_AttributeValueDateTime = Convert.ToDateTime(dr[MEMBER_ATTRIBUTEVALUEDATETIME]);
            m_AttributeValueBool = Convert.ToBoolean(dr[MEMBER_ATTRIBUTEVALUEBOOL]);
            m_AttributeValueText = dr[MEMBER_ATTRIBUTEVALUETEXT].ToString();
        }

        /// <summary>
        /// Each field goes to the index of its column in dt. A missing column gives IndexOf -1 and
        /// an IndexOutOfRangeException, so dt must contain all ten columns.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDMODELATTRIBUTE)] = m_IDModelAttribute;
            arr[dt.Columns.IndexOf(MEMBER_IDMODELDIMENSIONATTRIBUTTABLE)] = m_IDModelDimensionAttributTable;
            arr[dt.Columns.IndexOf(MEMBER_SEQUENTIALKEY)] = m_SequentialKey;
            arr[dt.Columns.IndexOf(MEMBER_ATTRIBUTEVALUEINT)] = m_AttributeValueInt;
            arr[dt.Columns.IndexOf(MEMBER_ATTRIBUTEVALUEDOUBLE)] = m_AttributeValueDouble;
            arr[dt.Columns.IndexOf(MEMBER_ATTRIBUTEVALUEGUID)] = m_AttributeValueGuid;
            arr[dt.Columns.IndexOf(MEMBER_ATTRIBUTEVALUEDATETIME)] = m_AttributeValueDateTime;
            arr[dt.Columns.IndexOf(MEMBER_ATTRIBUTEVALUEBOOL)] = m_AttributeValueBool;
            arr[dt.Columns.IndexOf(MEMBER_ATTRIBUTEVALUETEXT)] = m_AttributeValueText;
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
        /// Only an object that is valid and checked out or new is written. False means Update
        /// failed, and recursive has no children to reach.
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
        /// Typed parent, returned after OnAccess; a parent of another type throws
        /// InvalidCastException.
        /// </summary>
        public new ModelMemberAttributeValues Parent
        {
            get
            {
                OnAccess();
                return (ModelMemberAttributeValues)m_Parent;
            }
        }
                
        /// <summary>
        /// A new history collection on every read, never cached.
        /// </summary>
        public ModelMemberAttributeValueHistories History 
		{ 
			get 
			{ 
				ModelMemberAttributeValueHistories col = this.Root().Factory.CreateModelMemberAttributeValueHistories(this.Root(), this);
				return col;
			} 
		} 
        /// <summary>
        /// Read without OnAccess; the internal setter writes without CanChange or SetChanged, so
        /// the change is not marked.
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
                // An empty id throws EmptyMemberPropertyException. Otherwise the cache is tried,
                // then a ModelAttributes collection from the factory filtered on ID equal to the
                // upper-case Guid and indexed by that Guid.
                if (m_IDModelAttribute != Guid.Empty)
                {
                    ITreeBase aggregated = this.Root().Cache.GetObject(m_IDModelAttribute);
                    if (aggregated is ModelAttribute)
                    {
                        return (ModelAttribute)aggregated;
                    }
                    else
                    {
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

            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                // This type calls CanChange(true) without an argument, unlike the link objects, which
                // pass true. When it returns false the assignment is silently skipped.
                if (CanChange(true))
                {
                    // Null throws DWCoreEmptyArgumentException, and a value from another root
                    // throws InconsistentMemberPropertyException with both CosID values. Only the
                    // accepted value's Guid is stored before SetChanged.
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
        /// Same as ModelAttributeID: a raw read, and an internal write outside change tracking.
        /// </summary>
        public System.Guid ModelDimensionAttributTableID
        {
            get
            {
                return m_IDModelDimensionAttributTable;
            }
			
			internal set
			{
				m_IDModelDimensionAttributTable = value;
			}
        }

        public ModelDimensionAttributeTable ModelDimensionAttributTable
        {
            get
            {
                // Resolution as for ModelAttribute, but through ModelDimensionAttributeTables. The
                // filter uses this class's ID column name, which equals
                // ModelDimensionAttributeTable's own ID column.
                if (m_IDModelDimensionAttributTable != Guid.Empty)
                {
                    ITreeBase aggregated = this.Root().Cache.GetObject(m_IDModelDimensionAttributTable);
                    if (aggregated is ModelDimensionAttributeTable)
                    {
                        return (ModelDimensionAttributeTable)aggregated;
                    }
                    else
                    {
                        ModelDimensionAttributeTables coll = this.Root().Factory.CreateModelDimensionAttributeTables(null, IsReadOnly);
                        coll.Init(WC_PREFIX + Property_ID + "='" + m_IDModelDimensionAttributTable.ToString().ToUpper() + "'");
                        return coll[m_IDModelDimensionAttributTable];
                    }
                }
                else
                {
                    throw (new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelDimensionAttributTable"));
                }
            }

            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                // When CanChange(true) is false, a null value is not rejected either, because the
                // check sits inside this block.
                if (CanChange(true))
                {
                    // Same checks, in the same order, as the ModelAttribute setter.
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDModelDimensionAttributTable = value.Identification();
                        }
                        else
                        {
                            throw (new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID));
                        }
                    }
                    else
                    {
                        throw (new AlnoLix.Tools.DWCoreEmptyArgumentException("ModelDimensionAttributTable"));
                    }

                    SetChanged();
                }
            }
        }

        /// <summary>
        /// The getter calls OnAccess. The setter accepts any Int64; no uniqueness or ordering is
        /// checked in this class.
        /// </summary>
        public Int64 SequentialKey
        {
            get
            {
                OnAccess();
                return m_SequentialKey;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_SequentialKey = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Each value type has its own column, so setting this leaves the other typed values as
        /// they were.
        /// </summary>
        public Int32 AttributeValueInt
        {
            get
            {
                OnAccess();
                return m_AttributeValueInt;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_AttributeValueInt = value;
                    SetChanged();
                }
            }
        }

        public Double AttributeValueDouble
        {
            get
            {
                OnAccess();
                return m_AttributeValueDouble;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_AttributeValueDouble = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Unlike the other value properties, it is read without OnAccess and settable only
        /// internally, without change tracking.
        /// </summary>
        public System.Guid AttributeValueGuid
        {
            get
            {
                return m_AttributeValueGuid;
            }
			
			internal set
			{
				m_AttributeValueGuid = value;
			}
        }

        /// <summary>
        /// RefreshMember fills it through Convert.ToDateTime; Clear sets SystemDateTime.MinValue.
        /// </summary>
        public DateTime AttributeValueDateTime
        {
            get
            {
                OnAccess();
                return m_AttributeValueDateTime;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_AttributeValueDateTime = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Read through OnAccess; a write rejected by CanChange(true) is dropped without
        /// SetChanged.
        /// </summary>
        public Boolean AttributeValueBool
        {
            get
            {
                OnAccess();
                return m_AttributeValueBool;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_AttributeValueBool = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Accepts null, which UpdateMember then writes into the array as null, while a reload
        /// turns a DBNull cell into an empty string.
        /// </summary>
        public String AttributeValueText
        {
            get
            {
                OnAccess();
                return m_AttributeValueText;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_AttributeValueText = value;
                    SetChanged();
                }
            }
        }
		#endregion
    }
}
