/*
 * Holds one row that ties a role GUID and a setting GUID to a string value, and moves that data
 * between a DataRow and private fields for the DataObjectBase machinery. RefreshMember fills the
 * fields from a row, UpdateMember writes them back into an array laid out by the table's columns,
 * and Clear resets them. Public setters check CanChange and then call SetChanged so that the base
 * class sees the edit. Role and Setting turn the stored GUIDs into objects, first through the
 * root's cache and then by loading a collection filtered on that ID.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Collections.Specialized;
using System.ComponentModel;
using AlnoLix.Tree;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
    public class ApplicationBookingStoreRoleSetting : DataObjectBase
    {
        #region Constants

        internal const string CLASSNAME							= "ApplicationBookingStoreRoleSetting";

        internal const string OBJECT_TYPE						= "ProjectOrModelRoleSetting";
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// Column names of the backing row. DataMembers, RefreshMember and UpdateMember all look
        /// columns up by these strings, so each one must match a column of the table.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDROLE = "IDRole";
        internal const string MEMBER_IDSETTING = "IDSetting";
        internal const string MEMBER_VALUE = "Value";
        #endregion Constants

        #region Lazy Properties

        #endregion Lazy Properties

        #region Attributes
        /// <summary>
        /// Filled by RefreshMember or Identification(Guid). Clear does not reset it, so the object
        /// keeps its identity when its data is cleared.
        /// </summary>
        private System.Guid m_ID;
        private System.Guid m_IDRole;
        private System.Guid m_IDSetting;
        private string m_Value;
        #endregion Attributes

        #region Init and Predefined methods

        #region Property Names access
        public static string Property_ID
        {
            get { return MEMBER_ID;}
        }
        public static string Property_IDRole
        {
            get { return MEMBER_IDROLE;}
        }
        public static string Property_IDSetting
        {
            get { return MEMBER_IDSETTING;}
        }
        public static string Property_Value
        {
            get { return MEMBER_VALUE;}
        }
        #endregion Property Names access

        /// <summary>
        /// Builds a new collection on each call, listing the four columns in the order ID, IDRole,
        /// IDSetting, Value.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection col = new StringCollection();
            col.Add(MEMBER_ID);
            col.Add(MEMBER_IDROLE);
            col.Add(MEMBER_IDSETTING);
            col.Add(MEMBER_VALUE);
            return col;
        }

        protected internal ApplicationBookingStoreRoleSetting(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        public override System.Guid Identification()
        {
            return this.m_ID;
        }

        /// <summary>
        /// Assigns the key directly, without CanChange or SetChanged, unlike the public setters.
        /// </summary>
        internal override void Identification(System.Guid ID)
        {
            this.m_ID = ID;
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
            string res = string.Empty;
            return res;
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Resets the data fields after the base class clears its own state; m_ID is left as it is.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
m_IDRole = System.Guid.Empty;
m_IDSetting = System.Guid.Empty;
			m_Value = null;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }


        #endregion Init and Predefined methods

        #region Refresh and Update methods

        internal override void RefreshMember(DataRow dr)
        {

			// Each GUID column is read through its string form and passed to DWConvertion.ToGuid,
			// so only the text of the column value matters here.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
m_IDSetting = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
// A database NULL in Value becomes a null string. Any other value is cast to string, so a
// non-string column would throw InvalidCastException.
if (!(dr[MEMBER_VALUE] is System.DBNull)) m_Value = (string)dr[MEMBER_VALUE];
else m_Value = null;
        }

        /// <summary>
        /// Writes each field into arr at its column's position in dt. DataColumnCollection.IndexOf
        /// returns -1 for a missing column, so all four columns must exist or the array write
        /// throws.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = this.m_IDRole;
arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = this.m_IDSetting;
arr[dt.Columns.IndexOf(MEMBER_VALUE)] = this.m_Value;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if(!IsValid)
            {

            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// Writes only when the object is valid and either checked out or new; otherwise nothing is
        /// saved and true is returned. False comes back only when Update fails, and throwException
        /// decides whether that failure throws.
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

        #endregion Refresh and Update methods

        #region Externally Visible Methods

        //-------------------------------------------------------------
        //------------------- Public stuffs ---------------------------
        //-------------------------------------------------------------


        public System.Guid ID
        {
            get
            {

                return m_ID;
            }
        }

        public ApplicationBookingStoreRoleSettings Parent
        {
            get
            {
                this.OnAccess();
                return (ApplicationBookingStoreRoleSettings)m_Parent;
            }
        }

        public ApplicationBookingStoreRoleSettingHistories History
        {
            get
            {
                // Each read asks the root's factory for a new history collection bound to this
                // object. Nothing is cached here, so repeated reads build separate collections.
                ApplicationBookingStoreRoleSettingHistories col = this.Root().Factory.CreateApplicationBookingStoreRoleSettingHistories(this.Root(),this);
                return col;
            }
        }
        public System.Guid IDRole
        {
            get
            {
                this.OnAccess();
                return m_IDRole;
            }
            set
            {
				// OnAccess runs first only when the root allows setters to refresh the member. If
				// CanChange(true) returns false, the value is not stored and SetChanged is not
				// called.
				if (this.Root().AllowSetterToRefreshMember) this.OnAccess();
                if (CanChange(true))
                {
                    m_IDRole = value;
                    this.SetChanged();
                }
            }
        }
        /// <summary>
        /// An empty IDRole gives null, whereas Setting throws in the same case. This getter also
        /// calls OnAccess first.
        /// </summary>
        public ApplicationBookingStoreRole Role
        {
            get
            {
                this.OnAccess();
                if (m_IDRole != System.Guid.Empty)
                {
                    // The cache is tried first. If it holds nothing of the Role type for this
                    // GUID, a collection is built with this object's read-only flag and loaded
                    // with a where clause on ID (the GUID as upper-case text), and the result is
                    // taken from it by key.
                    ITreeBase res = this.Root().Cache.GetObject(m_IDRole);
                    if (res is ApplicationBookingStoreRole) return (ApplicationBookingStoreRole)res;
                    ApplicationBookingStoreRoles objects = this.Root().Factory.CreateApplicationBookingStoreRoles(null, this.IsReadOnly);
                    objects.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                    return objects[m_IDRole];
                }
                return null;
            }
        }
        /// <summary>
        /// Gives the raw setting key without calling OnAccess. The internal setter writes the field
        /// directly and does not mark the object changed, whereas the Setting setter does.
        /// </summary>
        public System.Guid SettingID
        {
            get
            {
                return m_IDSetting;
            }
            internal set
            {
                m_IDSetting = value;
            }
        }
        public Setting Setting
        {
            get
            {
                this.OnAccess();
                if (m_IDSetting != System.Guid.Empty)
                {
                    // Resolved like Role: cache first, then a Settings collection filtered on the
                    // GUID and indexed by it. An empty key raises EmptyMemberPropertyException
                    // carrying this object's type and ID.
                    ITreeBase res = this.Root().Cache.GetObject(m_IDSetting);
                    if (res is Setting) return (Setting)res;
                    Settings objects = this.Root().Factory.CreateSettings(null, this.IsReadOnly);
                    objects.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
                    return objects[m_IDSetting];
                }

                throw new EmptyMemberPropertyException(ObjectType(),Identification(),"Setting");
            }
            set
            {
				if (this.Root().AllowSetterToRefreshMember) this.OnAccess();
                if (CanChange(true))
                {
                    // A null argument throws DWCoreEmptyArgumentException, and a Setting from
                    // another root throws InconsistentMemberPropertyException with both roots'
                    // CosID values. SetChanged runs only after the key has been stored.
                    if (value!=null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDSetting = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,ObjectType(),this.Root().CosID,value.Root().CosID);
                        }
                    }
                    else throw new  DWCoreEmptyArgumentException("Setting");
                    this.SetChanged();
                }
            }
        }
        public string Value
        {
            get
            {
                this.OnAccess();
                return m_Value;
            }
            set
            {
				if (this.Root().AllowSetterToRefreshMember) this.OnAccess();
                if (CanChange(true))
                {
                    m_Value = value;
                    this.SetChanged();
                }
            }
        }





        #endregion Externally Visible Methods

    }
}
