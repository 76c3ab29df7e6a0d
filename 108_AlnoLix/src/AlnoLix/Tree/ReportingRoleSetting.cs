/*
 * Maps one row of a role-setting table onto an object that links a reporting role to a setting and
 * carries a string value. RefreshMember copies a DataRow into the private fields, and UpdateMember
 * writes those fields back into a row array by column name; DataMembers lists the four columns
 * both of them use. Getters call OnAccess before reading a field, and setters go through CanChange
 * before they store a value and call SetChanged. Role and Setting turn the stored GUIDs into
 * objects, first through the root's cache and then through a newly created, filtered collection.
 * No column is lazily loaded.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Specialized;

using ZalneZa.Common.Application;
using ZalneZa.Common;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Represents ReportingRoleSetting object.     
    /// </summary>
    public class ReportingRoleSetting : DataObjectBase
    {

        #region [ Class Const ]
        internal const string CLASSNAME = "ReportingRoleSetting";
        /// <summary>
        /// ObjectType and ObjectName both return this value, not CLASSNAME, so the two strings are
        /// not interchangeable.
        /// </summary>
        internal const string OBJECT_TYPE = "ProjectOrModelRoleSetting";
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// These column names are shared by DataMembers, RefreshMember and UpdateMember, and are
        /// exposed to callers through the static Property_ accessors.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDROLE = "IDRole";
        internal const string MEMBER_IDSETTING = "IDSetting";
        internal const string MEMBER_VALUE = "Value";
        #endregion [ Class Const ]

        #region [ Member variables ]
        /// <summary>
        /// Backing field for Oid; it stays null until Oid is first read.
        /// </summary>
        private ObjectId _id;
        private System.Guid m_ID;
        private System.Guid m_IDRole;
        private System.Guid m_IDSetting;
        private string m_Value;
        #endregion [ Member variables ] 



        #region [ Short Properties declarations ]
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDRole { get { return MEMBER_IDROLE; } }
        public static string Property_IDSetting { get { return MEMBER_IDSETTING; } }
        public static string Property_Value { get { return MEMBER_VALUE; } }

        /// <summary>
        /// Builds a new collection on every call, so a caller that edits the result does not change
        /// what later calls return.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection { 
										MEMBER_ID,
										MEMBER_IDROLE,
										MEMBER_IDSETTING,
										MEMBER_VALUE,
             };
        }
        #endregion

        #region [ Constructor ]
        protected internal ReportingRoleSetting(DataCollectionBase<ReportingRoleSetting> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
        #endregion

        #region Public base class method
        public override System.Guid Identification()
        {
            return this.m_ID;
        }
        /// <summary>
        /// Writes the same field that the public overload reads; IdentificationColumn names the
        /// column it maps to.
        /// </summary>
        internal override void Identification(Guid ID)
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
        /// <summary>
        /// Returns an empty string because this type has no name column.
        /// </summary>
        public override string IdentificationName()
        {
            return "";
        }
        public override string ObjectType()
        {
            return ReportingRoleSetting.OBJECT_TYPE;
        }
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }
        /// <summary>
        /// There are no child collections, so both the empty-ID case and the normal case do
        /// nothing.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (this.ID == Guid.Empty)
                return;
        }
        protected override bool MakeNameUnique()
        {
            return false;
        }
        /// <summary>
        /// Resets the base state first and then the three data fields; m_ID and the cached Oid are
        /// left untouched here.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            this.m_IDRole = Guid.Empty;
            this.m_IDSetting = Guid.Empty;
            this.m_Value = null;
        }
        #endregion Public base class method

        #region Internal base class method
        /// <summary>
        /// Returning false means that RefreshMember alone supplies every column, so LoadLazy and
        /// FreeUnchangedLazyProperties have nothing to load or free.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }

        #endregion Internal base class method

        #region Protected abstract and virtual class method
        internal override void RefreshMember(DataRow dr)
        {
            // The GUID columns are converted from their string form, so the cell type only needs a
            // usable ToString.
            this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            this.m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
            this.m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
            // A DBNull Value cell becomes null, so the getter returns null rather than DBNull.
            if (dr[MEMBER_VALUE] != System.DBNull.Value)
            {
                this.m_Value = (string)dr[MEMBER_VALUE];
            }
            else
            {
                this.m_Value = null;
            }
        }
        /// <summary>
        /// Each field is placed at the index of its named column, so the order of the table's
        /// columns does not matter; if a column is missing, IndexOf returns -1 and the assignment
        /// throws IndexOutOfRangeException.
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
            if (!this.IsValid)
            {
                return;
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// An invalid object counts as success. Only a checked-out or new object is saved, and a
        /// false result from Update is passed up unchanged.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (!this.IsValid)
                return true;
            if (this.IsCheckedout || this.IsNew)
            {
                if (!this.Update(throwException))
                    return false;
            }
            return true;
        }

        #endregion Protected abstract and virtual class method

        #region [ Public Properties ]
        /// <summary>
        /// Gets ID which represents the unique identifier of this object in the given model.
        /// </summary>
        public System.Guid ID
        {
            get
            {
                return this.m_ID;
            }
        }

        /// <summary>
        /// Gets ObjectId which represents the uniqueObject identifier.
        /// </summary>
        public ZalneZa.Common.ObjectId Oid
        {
            get 
            { 
                // The ObjectId is built once, from m_ID as it is at first read, and the same
                // instance is returned afterwards.
                return _id ?? (_id = new ObjectId(m_ID)); 
            }
        }

        /// <summary>
        /// Gets ReportingRoleSettingHistories which contain all ReportingRoleSettingHistory objects related to this instance.
        /// </summary>
        public ReportingRoleSettingHistories History
        {
            get
            {
                // A new history collection is created on every read and is not cached.
                ReportingRoleSettingHistories rst = this.Root().Factory.CreateReportingRoleSettingHistories(this.Root(), this);
                return rst;
            }
        }
        /// <summary> Sets or gets IDRole of the object.</summary>
        public System.Guid IDRole
        {
            get
            {
                OnAccess();
                return this.m_IDRole;
            }
            set
            {
                // OnAccess runs in a setter only when the root's AllowSetterToRefreshMember flag
                // is set; if CanChange returns false, the setter does nothing and throws nothing.
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    this.m_IDRole = value;
                    // Role is evaluated after the new ID is stored, so it resolves the new role.
                    // When that role's ReportingRoleSettings collection is not the current Parent,
                    // the object moves into it. An empty ID gives a null Role, so Parent stays as
                    // it was.
                    if ((Role != null) && !this.Parent.Equals(this.Role.ReportingRoleSettings))
                    {
                        ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 101, "ReportingRoleSetting {0} is changing Parent to {1}", Identification(), this.Role.Identification());
                        this.Parent = this.Role.ReportingRoleSettings;
                    }
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Gets Role object that related to this instance.
        /// </summary>
        public ReportingRole Role
        {
            get
            {
                // An empty ID yields null. Otherwise a cached ReportingRole is returned, or a
                // parentless collection filtered on the upper-case ID is initialised and indexed
                // by the GUID.
                if (this.m_IDRole != Guid.Empty)
                {
                    ITreeBase rt = this.Root().Cache.GetObject(this.m_IDRole);
                    if (rt is ReportingRole)
                    {
                        return (ReportingRole)rt;
                    }
                    else
                    {
                        ReportingRoles oclFather = this.Root().Factory.CreateReportingRoles(null, this.IsReadOnly);
                        oclFather.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDRole.ToString().ToUpper() + "'");
                        return oclFather[this.m_IDRole];
                    }
                }
                return null;
            }
        }
        public System.Guid SettingID
        {
            get { return m_IDSetting; }
            // The internal setter writes the field directly, without the CanChange check or the
            // SetChanged call that the Setting setter performs.
            internal set { m_IDSetting = value; }
        }

        public Setting Setting
        {
            get
            {
                OnAccess();
                // Unlike Role, an empty ID here throws EmptyMemberPropertyException instead of
                // returning null.
                if (this.m_IDSetting != Guid.Empty)
                {
                    ITreeBase ot = this.Root().Cache.GetObject(this.m_IDSetting);
                    if (ot is Setting)
                    {
                        return (Setting)ot;
                    }
                    else
                    {
                        Settings rdts = this.Root().Factory.CreateSettings(null, this.IsReadOnly);
                        rdts.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDSetting.ToString().ToUpper() + "'");
                        return rdts[this.m_IDSetting];
                    }
                }
                throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "Setting");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    // The null check sits inside the CanChange block, so assigning null throws
                    // only when a change is allowed. The two roots must be the same instance,
                    // compared with ==.
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            this.m_IDSetting = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("Setting");
                    }
                    SetChanged();
                }
            }
        }
        /// <summary> Sets or gets Value of the object.</summary>
        public string Value
        {
            get
            {
                OnAccess();
                return this.m_Value;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    // SetChanged is called even when the new value equals the old one.
                    this.m_Value = value;
                    SetChanged();
                }
            }
        }
        #endregion [ Public Properties ]



        #region [ Attributes ]
        #endregion [ Attributes ]

        #region [ Counters ]
        #endregion

        #region [ Members declaration procedures ]

        #region [ Remove member procedures ]
        #endregion [ Remove member procedures ]

        #endregion [ Members declaration procedures ]

    }
}
