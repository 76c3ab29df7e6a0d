/*
 * Represents one stored row that holds a string value for a setting, tied to an IDProjectOrModel
 * entry and optionally to an authorization object. It is built on DataObjectBase. RefreshMember
 * loads the fields from a DataRow, the property setters change fields and mark the object changed,
 * and UpdateMember writes them back when UpdateWithChildCollections triggers a save. The
 * authorization object link is optional: Guid.Empty in memory stands for NULL in the table, in
 * both directions. Linked objects are resolved by ID, first from the root's cache and otherwise by
 * loading a one-row collection through the factory.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using AlnoLix.Tools;
using AlnoLix.Resource;
using AlnoLix.ServerConnect;
using AlnoLix.ServerAPI;
using AlnoLix.LogAPI;
using AlnoLix.Tree;
using AlnoLix.ServerLibrary;
using QuateTo.Tools;

namespace AlnoLix.Tree
{
    public class ApplicationPlanningUserSetting : DataObjectBase
    {

        #region CONSTANTS
        internal const string CLASSNAME = "ApplicationPlanningUserSetting";
        /// <summary>
        /// ObjectType and ObjectName return this string rather than CLASSNAME.
        /// </summary>
        internal const string OBJECT_TYPE = "ProjectOrModelUserSetting";
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// Column names used both for reading rows in RefreshMember and for locating array slots in
        /// UpdateMember.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        internal const string MEMBER_IDSETTING = "IDSetting";
        internal const string MEMBER_VALUE = "Value";

        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }
        public static string Property_IDProjectOrModel
        {
            get { return MEMBER_IDPROJECTORMODEL; }
        }
        public static string Property_IDAuthorizationObject
        {
            get { return MEMBER_IDAUTHORIZATIONOBJECT; }
        }
        public static string Property_IDSetting
        {
            get { return MEMBER_IDSETTING; }
        }
        public static string Property_Value
        {
            get { return MEMBER_VALUE; }
        }
        /// <summary>
        /// Returns a new collection on each call with the five columns in the order ID,
        /// IDProjectOrModel, IDAuthorizationObject, IDSetting, Value.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() { MEMBER_ID, MEMBER_IDPROJECTORMODEL, MEMBER_IDAUTHORIZATIONOBJECT, MEMBER_IDSETTING, MEMBER_VALUE };
        }
        #endregion

        #region CONSTRUCTION
        protected internal ApplicationPlanningUserSetting(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
        #endregion

        #region DATAOBJECTBASE IMPLEMENTATION
        public override Guid Identification()
        {
            return m_ID;
        }
        /// <summary>
        /// Lets the base class assign the key; it is the same value that Identification() and the
        /// ID property return.
        /// </summary>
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
            // Reports an empty name for every instance.
            return string.Empty;
        }
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }
        public static string ObjectName() { return OBJECT_TYPE; }
        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty) return;
        }
        protected override bool MakeNameUnique()
        {
            return false;
        }
        /// <summary>
        /// Calls the base reset first, then empties all links and the value; m_ID is not reset
        /// here.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();

            m_IDProjectOrModel = Guid.Empty;
            m_IDAuthorizationObject = Guid.Empty;
            m_IDSetting = Guid.Empty;
            m_Value = null;
        }
        internal override bool SupportLazyLoading()
        {
            return false;
        }
        /// <summary>
        /// Copies one row into the fields. IDProjectOrModel and IDSetting are parsed from their
        /// text without a NULL check, while IDAuthorizationObject and Value are tested for DBNull
        /// first.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {

            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
            // A NULL authorization column becomes Guid.Empty. UpdateMember turns Guid.Empty back
            // into DBNull.Value, so a row without an authorization object keeps NULL after a load
            // and save.
            if (!(dr[MEMBER_IDAUTHORIZATIONOBJECT] is DBNull))
            {
                m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
            }
            else
            {
                m_IDAuthorizationObject = Guid.Empty;
            }
            m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
            if (!(dr[MEMBER_VALUE] is DBNull))
            {
                // The cast requires the Value column to hold text whenever it is not NULL.
                m_Value = (string)dr[MEMBER_VALUE];
            }
            else
            {
                m_Value = null;
            }
        }
        /// <summary>
        /// Fills each slot at the index the table reports for the column name, so the column order
        /// of dt does not matter.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
            // For example, after the AuthorizationObject setter is given null,
            // m_IDAuthorizationObject is Guid.Empty, and this branch writes DBNull.Value instead
            // of Guid.Empty.
            if (m_IDAuthorizationObject.Equals(Guid.Empty))
            {
                arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
            }
            arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
            arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
        }
        protected override void UpdateMemberFinished()
        {
        }
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (IsValid) return;
        }
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// Writes this object's row only when it is valid and is either checked out or new.
        /// Otherwise it returns true without saving. False is returned only when
        /// Update(throwException) fails.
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

        #region PROPERTIES
        public Guid ID
        {
            get { return m_ID; }
        }
        public ApplicationPlanningUserSettings Parent
        {
            get
            {
                // OnAccess runs before m_Parent is cast to ApplicationPlanningUserSettings and
                // returned.
                OnAccess();
                return (ApplicationPlanningUserSettings)m_Parent;
            }
        }
        public ApplicationPlanningUserSettingHistories History
        {
            get
            {
                // Every read builds a new history collection from the root's factory for this
                // object.
                ApplicationPlanningUserSettingHistories list = this.Root().Factory.CreateApplicationPlanningUserSettingHistories(this.Root(), this);
                return list;
            }
        }
        public Guid IDProjectOrModel
        {
            get { OnAccess(); return m_IDProjectOrModel; }
            set
            {
                // OnAccess runs first only when the root allows setters to refresh members. The
                // field changes and SetChanged runs only when CanChange(true) returns true;
                // otherwise the new value is dropped silently.
                if (this.Root().AllowSetterToRefreshMember == true)
                {
                    OnAccess();
                }
                if (CanChange(true) == true)
                {
                    m_IDProjectOrModel = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Returns null for an empty ID. Otherwise it returns the cached ApplicationPlanning. When
        /// the cache has no object of that type, it creates a parentless ApplicationPlannings
        /// collection, filters it on the upper-cased ID, and indexes it by that ID.
        /// </summary>
        public ApplicationPlanning ProjectOrModel
        {
            get
            {
                if (!m_IDProjectOrModel.Equals(Guid.Empty))
                {
                    ITreeBase item = this.Root().Cache.GetObject(m_IDProjectOrModel);
                    if (item is ApplicationPlanning)
                    {
                        return (ApplicationPlanning)item;
                    }
                    else
                    {
                        ApplicationPlannings list = this.Root().Factory.CreateApplicationPlannings(null, IsReadOnly);
                        // The filter is WC_PREFIX followed by ID='<GUID>', with the GUID in upper
                        // case.
                        list.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
                        return list[m_IDProjectOrModel];
                    }
                }
                else
                {
                    return null;
                }
            }
        }
        public Guid AuthorizationObjectID
        {
            get { return m_IDAuthorizationObject; }
            // The internal setter writes the field directly, skipping OnAccess, CanChange and
            // SetChanged.
            internal set { m_IDAuthorizationObject = value; }
        }
        /// <summary>
        /// The link is optional, so an empty ID yields null rather than an exception; a non-empty
        /// ID is resolved through the cache or a one-row AuthorizationObjects collection.
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                OnAccess();
                if (!m_IDAuthorizationObject.Equals(Guid.Empty))
                {
                    ITreeBase item = this.Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (item is AuthorizationObject)
                    {
                        return (AuthorizationObject)item;
                    }
                    else
                    {
                        AuthorizationObjects list = this.Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
                        list.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                        return list[m_IDAuthorizationObject];
                    }
                }
                else
                {
                    return null;
                }
            }
            // Unlike the Setting setter, this one never throws for bad input. A null object or an
            // object from another root clears the link to Guid.Empty, and SetChanged runs in every
            // case that CanChange(true) allowed.
            set
            {
                if (this.Root().AllowSetterToRefreshMember == true)
                {
                    OnAccess();
                }
                if (CanChange(true) == true)
                {
                    if (value != null)
                    {
                        // Only an object whose root equals this object's root is linked; any other
                        // object leaves the link empty.
                        if (this.Root().Equals(value.Root()))
                        {
                            m_IDAuthorizationObject = value.Identification();
                        }
                        else
                        {
                            m_IDAuthorizationObject = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDAuthorizationObject = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }
        public Guid SettingID
        {
            get { return m_IDSetting; }
            internal set { m_IDSetting = value; }
        }
        /// <summary>
        /// The setting link is required: an empty m_IDSetting makes the getter throw
        /// EmptyMemberPropertyException. A set ID is resolved through the cache first and then
        /// through a one-row Settings collection.
        /// </summary>
        public Setting Setting
        {
            get
            {
                OnAccess();
                if (!m_IDSetting.Equals(Guid.Empty))
                {
                    ITreeBase item = this.Root().Cache.GetObject(m_IDSetting);
                    if (item is Setting)
                    {
                        return (Setting)item;
                    }
                    else
                    {
                        Settings list = this.Root().Factory.CreateSettings(null, IsReadOnly);
                        list.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
                        return list[m_IDSetting];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Setting");
                }
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember == true)
                {
                    OnAccess();
                }
                if (CanChange(true) == true)
                {
                    // A null value throws DWCoreEmptyArgumentException, and a setting from another
                    // root throws InconsistentMemberPropertyException with both root CosIDs.
                    // Neither case reaches SetChanged, so the stored ID and change state are kept.
                    if (value != null)
                    {
                        if (this.Root().Equals(value.Root()))
                        {
                            m_IDSetting = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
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
        public string Value
        {
            // Reading calls OnAccess first. Writing follows the same refresh and CanChange gate as
            // the other setters, and a null value is stored as null.
            get { OnAccess(); return m_Value; }
            set
            {
                if (this.Root().AllowSetterToRefreshMember == true)
                {
                    OnAccess();
                }
                if (CanChange(true) == true)
                {
                    m_Value = value;
                    SetChanged();
                }
            }
        }
        #endregion

        #region DATAMEMBERS
        /// <summary>
        /// Backing fields; Guid.Empty marks an absent link, and it is written as NULL for the
        /// authorization object column.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDProjectOrModel;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDSetting;
        private string m_Value;
        #endregion
    }

}
