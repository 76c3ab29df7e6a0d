/*
 * Links one SSO custom user to one SSO role as a persisted data object with three Guid columns:
 * ID, IDCombAuthObj and IDRole. RefreshMember fills the fields from a DataRow, UpdateMember writes
 * them back by column position, and DataMembers names the same three. SsoCustomUser and SsoRole
 * resolve their IDs through the root cache and fall back to a filtered collection load; their
 * setters accept only objects from the same root. There are no child collections, so saving it
 * saves only itself.
 */
using System;


using System.Data;
using System.Collections.Specialized;

using ZalneZa.Common;
using ZalneZa.Common.Application;

using AlnoLix;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
    public class SsoCustomUserRole : DataObjectBase
    {

        internal const string CLASSNAME = "SsoCustomUserRole";
        /// <summary>
        /// ObjectType and ObjectName report this value, which differs from CLASSNAME.
        /// </summary>
        internal const string OBJECT_TYPE = "SsoRoleAuthenticationObj";
        /// <summary>
        /// True here, matching IsSsoMember returning true.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = true;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
        internal const string MEMBER_IDROLE = "IDRole";

        

        /// <summary>
        /// Built lazily from m_ID by the Oid getter and kept afterwards.
        /// </summary>
        private ObjectId _id;
        private Guid m_ID;
        /// <summary>
        /// Exposed raw as SsoCustomUserID and resolved to an object by the SsoCustomUser property.
        /// </summary>
        private Guid m_IDCombAuthObj;
        private Guid m_IDRole;


        // Konstruktor
        protected internal SsoCustomUserRole(DataCollectionBase<SsoCustomUserRole> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static string Property_IDCombAuthObj
        {
            get { return MEMBER_IDCOMBAUTHOBJ; }
        }

        public static string Property_IDRole
        {
            get { return MEMBER_IDROLE; }
        }

   

        /// <summary>
        /// This must name the same columns that RefreshMember reads and UpdateMember writes.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() { MEMBER_ID, MEMBER_IDCOMBAUTHOBJ, MEMBER_IDROLE };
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
            return (bool)true;
        }


        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// There is no name column, so the empty string is returned without calling OnAccess.
        /// </summary>
        public override string IdentificationName()
        {

            return "";




        }

        public override string  ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string  ObjectName()
        {
            return OBJECT_TYPE;
        }





        /// <summary>
        /// There are no child collections, so nothing is refreshed beyond the ID check.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty) return;

        }





        protected override bool MakeNameUnique()
        {
            return false;
        }




        /// <summary>
        /// Resets both link IDs to Guid.Empty; m_ID is kept.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDCombAuthObj = new Guid();
            m_IDRole = new Guid();
        }



        internal override bool SupportLazyLoading()
        {
            return false;
        }





        /// <summary>
        /// Every column goes through ToString and ToGuid with no DBNull check, so all three are
        /// treated as required.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDCombAuthObj = DWConvertion.ToGuid(dr[MEMBER_IDCOMBAUTHOBJ].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
        }

        /// <summary>
        /// Writes each field at the index the DataTable gives for its column name.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDCOMBAUTHOBJ)] = m_IDCombAuthObj;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
        }


        protected override void UpdateMemberFinished()
        {

        }


        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!IsValid)
            {
            }
        }


        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }






        /// <summary>
        /// Saves the object when it is valid and either checked out or new. The recursive flag has
        /// no effect here, and an invalid object returns true without saving.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException)) return false;
                }

            }
            return true;
        }




        // Members


        public Guid ID { get { return m_ID; } }

        public ObjectId Oid { get { return _id ?? (_id = new ObjectId(m_ID)); } }

        /// <summary>
        /// Each read asks the factory for a new history collection; nothing is cached.
        /// </summary>
        public SsoCustomUserRoleHistories History
        {
            get
            {
                SsoCustomUserRoleHistories hisc = Root().Factory.CreateSsoCustomUserRoleHistories(this.Root(), this);
                return hisc;
            }
        }

        /// <summary>
        /// The getter skips OnAccess, and the internal setter changes the link without CanChange or
        /// SetChanged.
        /// </summary>
        public Guid SsoCustomUserID { get { return m_IDCombAuthObj; } internal set { m_IDCombAuthObj = value; } }

        public SsoCustomUser SsoCustomUser
        {
            get
            {

                // An empty ID throws EmptyMemberPropertyException. Otherwise the root cache is
                // tried first, and an object of another type there counts as a miss.
                if (m_IDCombAuthObj != Guid.Empty)
                {
                    ITreeBase comp = Root().Cache.GetObject(m_IDCombAuthObj);
                    if (comp is SsoCustomUser) return comp as SsoCustomUser;
                    SsoCustomUsers comps = Root().Factory.CreateSsoCustomUsers(null, IsReadOnly);
                    // On a miss, an SsoCustomUsers collection is loaded with the filter WC_PREFIX
                    // followed by ID='<upper-case Guid>' and indexed by the same ID.
                    comps.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDCombAuthObj.ToString().ToUpper() + "'");
                    return comps[m_IDCombAuthObj];

                }
                else throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoCustomUser");
            }
            // Accepts only a non-null user from the same root and stores its Identification. A
            // null or foreign-root value throws before SetChanged, so the object stays unflagged.
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDCombAuthObj = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else throw new DWCoreEmptyArgumentException("SsoCustomUser");
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Like SsoCustomUserID, this is a raw accessor whose internal setter bypasses CanChange
        /// and SetChanged.
        /// </summary>
        public Guid SsoRoleID { get { return m_IDRole; } internal set { m_IDRole = value; } }

        public SsoRole SsoRole
        {
            get
            {

                // Uses the same lookup as SsoCustomUser: an empty ID throws, then the cache is
                // tried, then an SsoRoles collection filtered on this ID is loaded.
                if (m_IDRole != Guid.Empty)
                {
                    ITreeBase comp = Root().Cache.GetObject(m_IDRole);
                    if (comp is SsoRole) return comp as SsoRole;
                    SsoRoles comps = Root().Factory.CreateSsoRoles(null, IsReadOnly);
                    comps.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDRole.ToString().ToUpper() + "'");
                    return comps[m_IDRole];

                }
                else throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoRole");
            }
            // Same guards as the SsoCustomUser setter: same root required, null rejected, and the
            // change flagged only after the ID is stored.
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDRole = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else throw new DWCoreEmptyArgumentException("SsoRole");
                    SetChanged();
                }
            }
        }



    }
}
