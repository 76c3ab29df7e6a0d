/*
 * Represents one persisted role setting with the columns ID, IDRole, IDSetting and Value.
 * RefreshMember copies a DataRow into the m_ fields, and UpdateMember writes them back into an
 * array ordered like a DataTable's columns. Public setters go through OnAccess, CanChange and
 * SetChanged, so an edit is kept and flagged only when the object may change. Role and Setting
 * turn their Guid keys into objects by checking the root cache first and otherwise loading a
 * one-item collection filtered by ID. Lazy loading is off and no child collection is held, so
 * saving updates only this object.
 */
namespace AlnoLix.Tree
{
    //File generated from ORM schema 'DataWarehouse' version '2010120901'
    using System;
    using System.Diagnostics;
    using System.Data;
    using System.Collections.Specialized;
    using ZalneZa.Common.Application;
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;

    /// <summary>
    /// AleaRoleSetting is a DEFAULT object class.
    /// </summary>
    public class AleaRoleSetting : DataObjectBase
    {
        #region CLASSMEMBER

        /// <summary>
        /// Returns the persistency class name
        /// </summary>
        internal const string CLASSNAME = "AleaRoleSetting";
        /// <summary>
        /// Returns the persistency class name
        /// </summary>
        internal const string OBJECT_TYPE = "ProjectOrModelRoleSetting";

        #region PERSISTENCY
        /// <summary>
        /// Stays false, matching the false returned by IsSsoMember below.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// These column names are the keys both RefreshMember and UpdateMember index by, so each
        /// must match its database column exactly.
        /// </summary>
        internal const String MEMBER_ID = "ID";
        internal const String MEMBER_IDROLE = "IDRole";
        internal const String MEMBER_IDSETTING = "IDSetting";
        internal const String MEMBER_VALUE = "Value";

        #region initializing

        /// <summary>
        /// A new StringCollection is built on every call, so a caller that changes the result does
        /// not affect later calls.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() { MEMBER_ID,
                                MEMBER_IDROLE,
                                MEMBER_IDSETTING,
                                MEMBER_VALUE
                              };
        }

        #endregion initializing
        #endregion PERSISTENCY

        #region Properties

        /// <summary>
        /// These expose the internal column-name constants as public static properties.
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDRole { get { return MEMBER_IDROLE; } }
        public static string Property_IDSetting { get { return MEMBER_IDSETTING; } }
        public static string Property_Value { get { return MEMBER_VALUE; } }
        #endregion Properties

        #region Declarations

        /// <summary>
        /// Built by Oid from m_ID on first read and reused after that.
        /// </summary>
        private ZalneZa.Common.ObjectId _id;

        System.Guid m_ID;
        System.Guid m_IDRole;
        System.Guid m_IDSetting;
        String m_Value;

        #endregion Declarations

        #region ctor

        protected internal AleaRoleSetting(DataCollectionBase<AleaRoleSetting> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        { }

        #endregion ctor
        #endregion CLASSMEMBER

        #region REPLACEDBASE
        #region identification

        /// <summary
        /// Returns the value of the identifying member
        /// </summary>
        public override System.Guid Identification()
        {
            // Returns the key field directly, without OnAccess.
            return m_ID;
        }

        /// <summary
        /// Sets the value of the identifying member
        /// </summary>
        internal override void Identification(System.Guid ID)
        {
            // Replaces the key without calling CanChange or SetChanged, so the change is not
            // flagged.
            m_ID = ID;
        }

        /// <summary>
        /// Returns persistency column which identifies the object
        /// </summary>
        internal override String IdentificationColumn()
        {
            return MEMBER_ID;
        }

        /// <summary>
        /// Identifies whether the object is an SSO member.
        /// </summary>
        internal override bool IsSsoMember()
        {
            return false;
        }

        /// <summary>
        /// Identifies whether the object can be nested by different parent types.
        /// </summary>
        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Returns the identifying name
        /// </summary>
        /// <remarks>The identification method may not return a string, like when it is of datatype integer. Therefore a separate method is provided to request the assosiate name of the member which identifies this business object.</remarks>
        public override string IdentificationName()
        {
            // There is no name member, so an empty string is returned.
            return "";
        }


        #endregion identification
        #region General
        /// <summary>
        /// Returns object type
        /// </summary>
        public override string ObjectType()
        {
            return AleaRoleSetting.OBJECT_TYPE;
        }

        /// <summary>
        /// static function ObjectName
        /// </summary>
        public static String ObjectName()
        {
            return AleaRoleSetting.OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
            if (this.ID != Guid.Empty)
            {
            }
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        protected internal override void Clear()
        {
            // base.Clear runs first. Then role, setting and value are reset. m_ID is private to
            // this class and is not touched here, so the object keeps its key.
            base.Clear();

            m_IDRole = Guid.Empty;

            m_IDSetting = Guid.Empty;

            m_Value = null;
        }
        #endregion General


        /// <summary>
        /// Lazy loading is disabled
        /// </summary>
        /// <returns></returns>
        internal override bool SupportLazyLoading()
        { return false; }
        /// <summary>
        /// The Guid columns pass through their string form before DWConvertion.ToGuid. Value is the
        /// only column with a DBNull branch: DBNull becomes null, because casting DBNull to String
        /// would throw InvalidCastException.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());

            m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());

            if (!(dr[MEMBER_VALUE] is System.DBNull))
                m_Value = (String)dr[MEMBER_VALUE];
            else
                m_Value = null;
        }
        /// <summary>
        /// Each field goes to the index its column has in dt, so the array follows the table's
        /// column order, not the DataMembers order. If a column is missing, IndexOf returns -1 and
        /// the assignment throws IndexOutOfRangeException.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;

            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;

            arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;

            arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (!IsValid)
                return;
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        #region Update
        /// <summary>
        /// Update is called only when the object is valid and also checked out or new. A false
        /// result from Update is returned at once. In every other case, including invalid or
        /// unchanged objects, the method returns true.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!this.Update(throwException))
                        return false;
                }
            }
            return true;
        }
        #endregion Update

        #region IDataObject support

        #region Unload/Reload

        #region Unload

        #endregion Unload

        #region Reload

        #endregion Reload
        #endregion Unload/Reload

        #endregion IDataObject support
        #endregion REPLACEDBASE

        #region Properties

        #region Get

        public System.Guid ID
        {

            get
            {
                // Unlike the other getters, ID reads the field without calling OnAccess.
                return m_ID;
            }
        }

        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                // The null-coalescing assignment creates the ObjectId on the first read and
                // returns that same instance afterwards.
                return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID));
            }
        }


        public AleaRoleSettingHistories History
        {
            get
            {
                // The factory creates a new history collection on every read. Nothing is cached in
                // this object.
                AleaRoleSettingHistories ret = Root().Factory.CreateAleaRoleSettingHistories(Root(), this);
                return ret;
            }
        }

        /// <summary>
        /// Description may contain up to 255 chars
        /// </summary>
        public System.Guid IDRole
        {

            get
            {
                // OnAccess runs before the field is read.
                OnAccess();
                return m_IDRole;
            }
            set
            {
                // OnAccess is called in setters only when the root's AllowSetterToRefreshMember is
                // true.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                // When CanChange(true) returns false, nothing is assigned and SetChanged is not
                // called.
                if (CanChange(true))
                {
                    m_IDRole = value;

                    //-- Attach new Parent collection if it differs from present collection

                    if (Role != null && !Parent.Equals(Role.AleaRoleSettings))
                    {
                        ApplicationContext.Log.Debug(GetType(), 101, "AleaRoleSetting {0} is changing Parent to {1}", Identification(), Role.Identification());
                        this.Parent = Role.AleaRoleSettings;
                    }

                    // The change is flagged only after the key is stored and any parent switch is
                    // done.
                    SetChanged();
                }
            }
        }


        /// <summary>
        /// Description may contain up to 255 chars
        /// </summary>
        public AleaRole Role
        {

            get
            {
                // Resolution order is the root cache first, then a database-backed collection. An
                // empty key returns null here, while Setting throws in that case. This getter does
                // not call OnAccess.
                if (m_IDRole != System.Guid.Empty)
                {
                    ITreeBase elem = Root().Cache.GetObject(m_IDRole);
                    if (elem is AleaRole)
                        return (AleaRole)elem;

                    // The temporary collection has no parent and takes this object's read-only
                    // flag. Its where clause matches ID against the upper-case Guid text, and the
                    // result is then looked up by the same Guid.
                    AleaRoles col = Root().Factory.CreateAleaRoles(null, IsReadOnly);
                    col.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                    return col[m_IDRole];
                }
                return null;
            }
        }


        /// <summary>
        /// Description may contain up to 255 chars
        /// </summary>
        public System.Guid SettingID
        {

            get
            {
                return m_IDSetting;
            }
            // The internal setter writes m_IDSetting directly, with no OnAccess, CanChange or
            // SetChanged.
            internal set
            {
                m_IDSetting = value;
            }
        }


        /// <summary>
        /// Description may contain up to 255 chars
        /// </summary>
        public Setting Setting
        {

            get
            {
                // Unlike Role, an empty setting key throws EmptyMemberPropertyException instead of
                // returning null.
                OnAccess();
                if (m_IDSetting != System.Guid.Empty)
                {
                    ITreeBase elem = Root().Cache.GetObject(m_IDSetting);
                    if (elem is Setting)
                        return (Setting)elem;

                    Settings col = Root().Factory.CreateSettings(null, IsReadOnly);
                    col.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
                    return col[m_IDSetting];
                }
                // This throw is reached only when m_IDSetting is Guid.Empty.
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    // A null value throws DWCoreEmptyArgumentException, and a Setting from another
                    // root throws InconsistentMemberPropertyException. Both throws happen before
                    // SetChanged, so the key changes only for a non-null Setting of the same root.
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDSetting = value.Identification();
                        }
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("Setting");

                    SetChanged();
                }
            }
        }


        /// <summary>
        /// Description may contain up to 255 chars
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
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    // The value is stored as given, null included, and then flagged as changed.
                    m_Value = value;
                    SetChanged();
                }
            }
        }


        #endregion Get

        #endregion Properties
    }
}
