/*
 * Stores one ordered parameter of a model replication item: its own ID, the owning item's ID, an
 * Ordinal and an optional string Value, mapped to and from a DataRow by column name.
 * ReplicationItem resolves the owning item from the root cache, or loads it by ID. Setting
 * IDReplicationItem can also move the object to the owning item's parameter collection. There are
 * no child collections, so the lifecycle overrides only guard or save the object itself.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using ZalneZa.Common;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    public class ModelReplicationItemParameter : DataObjectBase
    {
        internal const string CLASSNAME = "ModelReplicationItemParameter";
        internal const string OBJECT_TYPE = "ModelReplicationItemParameter";

        internal const Boolean OBJECTGROUP_SSO = false; //NOSONAR: parameterized dynamic codegeneration

        internal const String MEMBER_ID = "ID";
        internal const String MEMBER_IDREPLICATIONITEM = "IDReplicationItem";
        internal const String MEMBER_ORDINAL = "Ordinal";
        /// <summary>
        /// Value is the only nullable column: RefreshMember maps DBNull to null, and the Value
        /// property accepts null.
        /// </summary>
        internal const String MEMBER_VALUE = "Value";

        private ObjectId _id;
        private Guid m_ID;
        private Guid m_IDReplicationItem;
        private Int32 m_Ordinal;
        private String m_Value;
        
        public static String Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }

        public static String Property_IDReplicationItem
        {
            get
            {
                return MEMBER_IDREPLICATIONITEM;
            }
        }

        public static String Property_Ordinal
        {
            get
            {
                return MEMBER_ORDINAL;
            }
        }

        public static String Property_Value
        {
            get
            {
                return MEMBER_VALUE;
            }
        }

        internal override StringCollection DataMembers()
        {
            StringCollection result = new StringCollection();

            result.Add(MEMBER_ID);
            result.Add(MEMBER_IDREPLICATIONITEM);
            result.Add(MEMBER_ORDINAL);
            result.Add(MEMBER_VALUE);
            return result;

        }

        protected internal ModelReplicationItemParameter(DataCollectionBase<ModelReplicationItemParameter> Parent, Boolean ReadOnly) : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Returns the unique ID of the object.
        /// </summary>
        /// <returns>the unique ID of the object</returns>
        public override Guid Identification() 
        {
            return m_ID;
        }

        /// <summary>
        /// Sets the unique ID of the object.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override String IdentificationColumn()
        {
           return MEMBER_ID;
        }

        internal override Boolean IsSsoMember()
        {
           return OBJECTGROUP_SSO;
        }

        internal override Boolean MultipleParentType()
        {
           return true;
        }

        /// <summary>
        /// Returns the property name used as object name.
        /// </summary>
        public override String IdentificationName()
        {
            return "";
        }

        /// <summary>
        /// Object type of the class as used in data objects and collections.
        /// </summary>       
        public override String ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Object type of the class as used in data objects and collections.
        /// </summary>       
        public static String ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty) 
            {
                return; 
            }
        }

        protected override Boolean MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Resets the owner ID, Ordinal and Value; m_ID is left unchanged.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();

            m_IDReplicationItem = System.Guid.Empty;
            m_Ordinal = 0;
            m_Value = null;
        }

        internal override Boolean SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// The ID and owner columns go through DWConvertion.ToGuid, and Ordinal through
        /// Convert.ToInt32, which throws InvalidCastException on DBNull, so Ordinal must always
        /// hold a value.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDReplicationItem = DWConvertion.ToGuid(dr[MEMBER_IDREPLICATIONITEM].ToString());
            m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);

            // A DBNull Value becomes null; any other content is cast to String, so the column must
            // hold text.
            if ( ! (dr[MEMBER_VALUE] is DBNull) )
            {
                m_Value = (String)dr[MEMBER_VALUE];
            }
            else
            {
                m_Value = null; 
            }
        }

        /// <summary>
        /// Copies the four fields into arr at the index of their named columns in dt.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDREPLICATIONITEM)] = m_IDReplicationItem;
            arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
            arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, Boolean refresh) 
        {
            Boolean dummy = IsValid; 
        } 

        protected override void FreeUnchangedLazyProperties(Boolean recursive)
        {

        }

        internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
        {

            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (! Update(throwException)) 
                    { 
                        return false; 
                    }
                }
            }
            return true; 
        }

        public Guid ID             
        {            
            get             
            {             
                return m_ID;
            }
        }

        public ObjectId Oid
        {
            get
            {
                if (_id == null)
                {
                    _id = new ObjectId(m_ID);
                }
                return _id;
            }
        }

        public ModelReplicationItemParameterHistories History
        {
            get
            {
                ModelReplicationItemParameterHistories histories = Root().Factory.CreateModelReplicationItemParameterHistories(Root(), this);
                return histories; 
            }
        }

        /// <summary>
        /// Unlike the Guid properties in the sibling classes, this getter calls OnAccess, and the
        /// setter is public and goes through CanChange and SetChanged.
        /// </summary>
        public Guid IDReplicationItem
        {
            get
            {
                OnAccess();
                return m_IDReplicationItem;
            }
            set
            {
                if ( Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if ( CanChange(true) )
                {
                    // The field is assigned before ReplicationItem is read, because that getter
                    // resolves the owner from m_IDReplicationItem. If the new owner resolves and
                    // Parent is not its ModelReplicationItemParameters collection, the move is
                    // logged and Parent is switched to that collection. With Guid.Empty,
                    // ReplicationItem is null and Parent stays as it was.
                    m_IDReplicationItem = value;

                    // Set a new parent replication item if applicable
                    //
                    if ( ReplicationItem != null && !Parent.Equals(ReplicationItem.ModelReplicationItemParameters) )
                    {
                        ApplicationContext.Log.Debug( GetType(), 101, "ModelReplicationItemParameter {0} is changing Parent to {1}", Identification(), ReplicationItem.Identification() );
                        Parent = ReplicationItem.ModelReplicationItemParameters;
                    }
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Read-only; the owner is set through IDReplicationItem.
        /// </summary>
        public ModelReplicationItem ReplicationItem
        {
            get
            {
                // Looks in the root cache first, and on a miss or a type mismatch loads
                // ModelReplicationItems filtered by the upper-case ID and indexes the result by
                // Guid.
                if (m_IDReplicationItem != Guid.Empty)
                {
                    ITreeBase tmp = Root().Cache.GetObject(m_IDReplicationItem);
                    if (tmp is ModelReplicationItem)
                    {
                        return (ModelReplicationItem)tmp; 
                    }

                    ModelReplicationItems objs = Root().Factory.CreateModelReplicationItems(null, IsReadOnly);
                    objs.Init(WC_PREFIX + "ID='" + m_IDReplicationItem.ToString().ToUpper() + "'");
                    return objs[m_IDReplicationItem];
                }
                // An empty owner ID returns null rather than throwing, which lets the
                // IDReplicationItem setter test for a missing owner.
                return null;
            }
        }

        /// <summary>
        /// The getter calls OnAccess before reading; the setter stores only when CanChange(true)
        /// passes and then marks the object changed.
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
                if ( Root().AllowSetterToRefreshMember)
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
        /// Follows the same pattern as Ordinal; null is accepted and is read back as null.
        /// </summary>
        public String Value
        {
            get
            {
                OnAccess();
                return m_Value;
            }
            set
            {
                if ( Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Value = value; 
                    SetChanged(); 
                }
            }
        }
    }
}
