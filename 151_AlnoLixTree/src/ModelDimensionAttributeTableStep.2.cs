/*
 * Represents one step of a ModelDimensionAttributeTable. It holds typed columns for text, integer,
 * double, Guid, date-time and boolean, plus a StepNull flag. RefreshMember converts a DataRow into
 * these fields, and UpdateMember writes them back by column index over the same nine columns that
 * DataMembers lists. The owning table is reached through its Guid, resolved via the root cache or
 * a one-item filtered collection. Public setters run OnAccess when the root allows it, pass
 * through CanChange and call SetChanged, while the internal setters of the Guid properties write
 * directly.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;


namespace AlnoLix.Tree
{
    public class ModelDimensionAttributeTableStep : DataObjectBase
    {
        #region Class-scope field definitions

        internal const string CLASSNAME = "ModelDimensionAttributeTableStep";
        internal const string OBJECT_TYPE = "ModelDimensionAttributeTableStep";
		internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// Each name must match a column of the rows read and written.
        /// IDModelDimensionAttributTable is also the filter column ModelDimensionAttributeTable
        /// uses to load its steps.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDMODELDIMENSIONATTRIBUTTABLE = "IDModelDimensionAttributTable";
        internal const string MEMBER_STEPTEXT = "StepText";
        internal const string MEMBER_STEPINT = "StepInt";
        internal const string MEMBER_STEPDOUBLE = "StepDouble";
        internal const string MEMBER_STEPGUID = "StepGuid";
        internal const string MEMBER_STEPDATETIME = "StepDateTime";
        internal const string MEMBER_STEPBOOL = "StepBool";
        internal const string MEMBER_STEPNULL = "StepNull";

        #endregion

        #region Class constructors, destructors

        protected internal ModelDimensionAttributeTableStep(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        #endregion

        #region Private utility methods (not accessible) and Properties

        /// <summary>
        /// One field per column. This class does not decide which typed field carries a given step;
        /// all of them are read and written every time.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDModelDimensionAttributTable;
        private String m_StepText;
        private Int32 m_StepInt;
        private Double m_StepDouble;
        private Guid m_StepGuid;
        private DateTime m_StepDateTime;
        private Boolean m_StepBool;
        private Boolean m_StepNull;


        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDModelDimensionAttributTable { get { return MEMBER_IDMODELDIMENSIONATTRIBUTTABLE; } }
        public static string Property_StepText { get { return MEMBER_STEPTEXT; } }
        public static string Property_StepInt { get { return MEMBER_STEPINT; } }
        public static string Property_StepDouble { get { return MEMBER_STEPDOUBLE; } }
        public static string Property_StepGuid { get { return MEMBER_STEPGUID; } }
        public static string Property_StepDateTime { get { return MEMBER_STEPDATETIME; } }
        public static string Property_StepBool { get { return MEMBER_STEPBOOL; } }
        public static string Property_StepNull { get { return MEMBER_STEPNULL; } }
        /// <summary>
        /// Returns a new collection on each call with the nine columns in declaration order.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection col = new StringCollection();
            col.Add(MEMBER_ID);
            col.Add(MEMBER_IDMODELDIMENSIONATTRIBUTTABLE);
            col.Add(MEMBER_STEPTEXT);
            col.Add(MEMBER_STEPINT);
            col.Add(MEMBER_STEPDOUBLE);
            col.Add(MEMBER_STEPGUID);
            col.Add(MEMBER_STEPDATETIME);
            col.Add(MEMBER_STEPBOOL);
            col.Add(MEMBER_STEPNULL);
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
        /// No child collections exist, so there is nothing to refresh after the empty-ID check.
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
        /// After base.Clear, every value field returns to its empty form: an empty string, zeros,
        /// Guid.Empty, SystemDateTime.MinValue and false. m_ID is left to the base.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDModelDimensionAttributTable = Guid.Empty;
            m_StepText = String.Empty;
            m_StepInt = 0;
            m_StepDouble = 0;
            m_StepGuid = Guid.Empty;
            m_StepDateTime = SystemDateTime.MinValue;
            m_StepBool = false;
            m_StepNull = false;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        internal override void RefreshMember(DataRow dr)
        {
            m_ID = new Guid(dr[MEMBER_ID].ToString());
            m_IDModelDimensionAttributTable = new Guid(dr[MEMBER_IDMODELDIMENSIONATTRIBUTTABLE].ToString());
            m_StepText = dr[MEMBER_STEPTEXT].ToString();
            m_StepInt = Convert.ToInt32(dr[MEMBER_STEPINT]);
            m_StepDouble = Convert.ToDouble(dr[MEMBER_STEPDOUBLE]);
            m_StepGuid = new Guid(dr[MEMBER_STEPGUID].ToString());
            m_StepDateTime = Convert.ToDateTime(dr[MEMBER_STEPDATETIME]);
            m_StepBool = Convert.ToBoolean(dr[MEMBER_STEPBOOL]);
            m_StepNull = Convert.ToBoolean(dr[MEMBER_STEPNULL]);
        }

        /// <summary>
        /// Writes each field to its column's index in dt; a missing column gives IndexOf -1 and
        /// throws IndexOutOfRangeException. A null StepText is written as null.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDMODELDIMENSIONATTRIBUTTABLE)] = m_IDModelDimensionAttributTable;
            arr[dt.Columns.IndexOf(MEMBER_STEPTEXT)] = m_StepText;
            arr[dt.Columns.IndexOf(MEMBER_STEPINT)] = m_StepInt;
            arr[dt.Columns.IndexOf(MEMBER_STEPDOUBLE)] = m_StepDouble;
            arr[dt.Columns.IndexOf(MEMBER_STEPGUID)] = m_StepGuid;
            arr[dt.Columns.IndexOf(MEMBER_STEPDATETIME)] = m_StepDateTime;
            arr[dt.Columns.IndexOf(MEMBER_STEPBOOL)] = m_StepBool;
            arr[dt.Columns.IndexOf(MEMBER_STEPNULL)] = m_StepNull;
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
        /// Writes only when the object is valid and checked out or new; false comes only from a
        /// failed Update, and an invalid object returns true.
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
        /// Typed parent; OnAccess runs before the cast.
        /// </summary>
        public new ModelDimensionAttributeTableSteps Parent
        {
            get
            {
                OnAccess();
                return (ModelDimensionAttributeTableSteps)m_Parent;
            }
        }
                
        /// <summary>
        /// A new history collection on every read.
        /// </summary>
        public ModelDimensionAttributeTableStepHistories History 
		{ 
			get 
			{ 
				ModelDimensionAttributeTableStepHistories col = this.Root().Factory.CreateModelDimensionAttributeTableStepHistories(this.Root(), this);
				return col;
			} 
		} 
        /// <summary>
        /// Read without OnAccess; the internal setter skips CanChange and SetChanged, so the change
        /// is not marked.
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
                // An empty id throws EmptyMemberPropertyException. Otherwise the cache is tried,
                // then a ModelDimensionAttributeTables collection filtered on this class's ID
                // column name, which equals ModelDimensionAttributeTable's own ID column.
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
                // Uses CanChange(true) with no argument. When it is false the value is dropped without
                // an error, and a null is not rejected either.
                if (CanChange(true))
                {
                    // Null throws DWCoreEmptyArgumentException, and a value from another root
                    // throws InconsistentMemberPropertyException carrying both CosID values. Only
                    // the Guid of an accepted value is kept before SetChanged runs.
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
        /// Any string, null included, is accepted and later written as is; a reload turns a DBNull
        /// cell into an empty string.
        /// </summary>
        public String StepText
        {
            get
            {
                OnAccess();
                return m_StepText;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_StepText = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Read through OnAccess. A write is kept only when CanChange(true) allows it, and is then
        /// marked by SetChanged.
        /// </summary>
        public Int32 StepInt
        {
            get
            {
                OnAccess();
                return m_StepInt;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_StepInt = value;
                    SetChanged();
                }
            }
        }

        public Double StepDouble
        {
            get
            {
                OnAccess();
                return m_StepDouble;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_StepDouble = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Unlike the other step values, it is read without OnAccess and settable only internally,
        /// without CanChange or SetChanged.
        /// </summary>
        public System.Guid StepGuid
        {
            get
            {
                return m_StepGuid;
            }
			
			internal set
			{
				m_StepGuid = value;
			}
        }

        /// <summary>
        /// Clear resets it to SystemDateTime.MinValue; RefreshMember fills it through
        /// Convert.ToDateTime.
        /// </summary>
        public DateTime StepDateTime
        {
            get
            {
                OnAccess();
                return m_StepDateTime;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_StepDateTime = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Read through OnAccess; Clear resets it to false.
        /// </summary>
        public Boolean StepBool
        {
            get
            {
                OnAccess();
                return m_StepBool;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_StepBool = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// StepNull is a separate flag stored in its own column; setting it leaves the other step
        /// fields as they are.
        /// </summary>
        public Boolean StepNull
        {
            get
            {
                OnAccess();
                return m_StepNull;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_StepNull = value;
                    SetChanged();
                }
            }
        }
		#endregion
    }
}
