/*
 * A data object for one user setting row that links a project or model, an optional authorization
 * object and a setting to a string value. RefreshMember copies a DataRow into private fields, and
 * UpdateMember writes them back into a row array by column index, mapping an empty authorization
 * GUID to DBNull and back. Most getters call OnAccess before reading, and setters take effect only
 * when CanChange allows, then mark the object with SetChanged. Related objects are resolved by
 * looking the stored GUID up in the root's cache first, then falling back to a collection filtered
 * by ID.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    /// <summary>
    /// User setting of a project or model.
    /// </summary>
    public class VisualFrameworkUserSetting : DataObjectBase
    {
        /// <summary>
        /// This class's property names inside the database.
        /// </summary>
        internal const string CLASSNAME = "VisualFrameworkUserSetting";
        /// <summary>
        /// OBJECT_TYPE differs from CLASSNAME, so ObjectType and ObjectName report
        /// "ProjectOrModelUserSetting" rather than the class name.
        /// </summary>
        internal const string OBJECT_TYPE = "ProjectOrModelUserSetting";
        /// <summary>
        /// IsSsoMember returns this value, so this type reports false.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// These column names key every DataRow and DataTable access in RefreshMember, UpdateMember
        /// and DataMembers; renaming one breaks the mapping for that column.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        internal const string MEMBER_IDSETTING = "IDSetting";
        internal const string MEMBER_VALUE = "Value";

        /// <summary>
        /// Gets the name or DataKey of this class's ID property.
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }

        /// <summary>
        /// Gets the name or DataKey of this class's ProjectOrModelID property.
        /// </summary>
        public static string Property_IDProjectOrModel { get { return MEMBER_IDPROJECTORMODEL; } }

        /// <summary>
        /// Gets the name or DataKey of this class's AuthorizationObjectID property.
        /// </summary>
        public static string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }

        /// <summary>
        /// Gets the name or DataKey of this class's SettingID property.
        /// </summary>
        public static string Property_IDSetting { get { return MEMBER_IDSETTING; } }

        /// <summary>
        /// Gets the name or DataKey of this class's Value property.
        /// </summary>
        public static string Property_Value { get { return MEMBER_VALUE; } }


        /// <summary>
        /// Lists the five column constants; a new column needs an entry here as well as in
        /// RefreshMember and UpdateMember.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new System.Collections.Specialized.StringCollection() { MEMBER_ID, MEMBER_IDPROJECTORMODEL, MEMBER_IDAUTHORIZATIONOBJECT, MEMBER_IDSETTING, MEMBER_VALUE };
        }

        // initialize member variables
        private ZalneZa.Common.ObjectId _id; // cached object OID
        /// <summary>
        /// Set only by Identification(Guid) or RefreshMember; Clear leaves it untouched, so a
        /// cleared object keeps its identity.
        /// </summary>
        private Guid m_ID = Guid.Empty;
        private Guid m_IDProjectOrModel = Guid.Empty;
        /// <summary>
        /// Guid.Empty stands for "no authorization object" and is stored as DBNull.
        /// </summary>
        private Guid m_IDAuthorizationObject = Guid.Empty;
        private Guid m_IDSetting = Guid.Empty;
        /// <summary>
        /// null means no value; RefreshMember maps DBNull to null.
        /// </summary>
        private string m_Value = null;

        /**
         *	default constructor
         *	\param Parent the collection, which contains this object
         *  \param ReadOnly read only
         */
        protected internal VisualFrameworkUserSetting(DataCollectionBase<VisualFrameworkUserSetting> Parent, bool ReadOnly)
            :
            base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// This method returns the internal object identification.
        /// </summary>
        /// <returns></returns>
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Only for Core internal. In the most cases this is the ID
        /// </summary>
        /// <param name="ID"></param>
        internal override void Identification(Guid ID)
        {
            // Assigns the ID directly, with no CanChange check and no SetChanged.
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return VisualFrameworkUserSetting.OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }


        /// <summary>
        /// Return the identification name for this object
        /// </summary>
        /// <returns></returns>
        public override string IdentificationName()
        {
            // Always returns an empty string, without calling OnAccess.
            return "";
        }

        /// <summary>
        /// Return the objecttype (Class name) for this object
        /// </summary>
        /// <returns></returns>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Return the objectname for this class (static)
        /// </summary>
        /// <returns></returns>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
            if (ID == System.Guid.Empty) { }
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        protected internal override void Clear()
        {
            // base.Clear runs first; only the four link and value fields are reset here, while
            // m_ID and the cached _id stay as they are.
            base.Clear();
            m_IDProjectOrModel = System.Guid.Empty;
            m_IDAuthorizationObject = System.Guid.Empty;
            m_IDSetting = System.Guid.Empty;
            m_Value = null;
        }


        internal override bool SupportLazyLoading()
        {
            // Reports that this type has no lazily loaded members, which is why LoadLazy and
            // FreeUnchangedLazyProperties do nothing here.
            return false;
        }

        internal override void RefreshMember(DataRow dr)
        {
            // Each GUID column is turned into a string and passed through DWConvertion.ToGuid.
            this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

            // IDProjectOrModel and IDSetting are read without a DBNull check, unlike
            // IDAuthorizationObject and Value.
            m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());

            // DBNull becomes Guid.Empty, mirroring UpdateMember, which writes DBNull for
            // Guid.Empty, so a missing authorization link survives a load and save round trip.
            if (!(dr[MEMBER_IDAUTHORIZATIONOBJECT] is System.DBNull))
            {
                m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
            }
            else
            {
                m_IDAuthorizationObject = System.Guid.Empty;
            }

            m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());

            if (!(dr[MEMBER_VALUE] is System.DBNull))
            {
                // The direct cast requires a string cell; any other non-null type throws
                // InvalidCastException.
                m_Value = (string)dr[MEMBER_VALUE];
            }
            else
            {
                m_Value = null;
            }
        }

        /// <summary>
        /// Each field goes to the array slot found by looking up its column name in dt, so arr must
        /// be laid out like dt's columns; a missing column makes IndexOf return -1 and the
        /// assignment throw.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;

            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;

            // Example: an object whose authorization object was set from another root holds
            // Guid.Empty, so DBNull is written here.
            if (m_IDAuthorizationObject==Guid.Empty)
            {
                arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = System.DBNull.Value;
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

        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (this.IsValid == false) { }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// Returns false only when Update(throwException) fails; it returns true both after a
        /// successful save and when nothing was saved.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            bool ret = true;
            // A save happens only for a valid object that is checked out or new.
            if (this.IsValid)
            {
                // only update if needed
                if (this.IsCheckedout || this.IsNew)
                {
                    if (this.Update(throwException) == false)
                    {
                        return false;
                    }
                }
            }

            return ret;
        }


        /// <summary>
        /// Gets the ID member as reference	
        /// </summary>
        public System.Guid ID
        {
            get
            {
                // Unlike the other getters, ID does not call OnAccess.
                return this.m_ID;
            }
        }

        /// <summary>
        /// Gets the ObjectId of this object
        /// </summary>
        public ObjectId Oid
        {
            get
            {
                // Built once from m_ID on first read and then reused, so a later change of m_ID
                // does not replace the cached ObjectId.
                if (_id == null)
                {
                    _id = new ObjectId(this.m_ID);
                }
                return _id;
            }
        }

        /// <summary>
        /// Get the collection of history data
        /// </summary>
        public VisualFrameworkUserSettingHistories History
        {
            get
            {
                // Each read asks the factory for a new histories collection, so callers that need
                // the same instance should keep the returned reference.
                VisualFrameworkUserSettingHistories histories;
                // get the collection of history data
                histories = this.Root().Factory.CreateVisualFrameworkUserSettingHistories(this.Root(), this);
                return histories;
            }
        }

        /// <summary>
        /// Gets or sets the IDProjectOrModel property	
        /// </summary>
        public Guid IDProjectOrModel
        {
            get
            {
                OnAccess();

                return m_IDProjectOrModel;
            }
            set
            {

                // The setter reloads through OnAccess only when the root's
                // AllowSetterToRefreshMember flag is set.
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                // When CanChange returns false, the new value is dropped without an exception.
                if (CanChange())
                {
                    m_IDProjectOrModel = value;

                    // After the ID changes, ProjectOrModel resolves the new project or model; if
                    // its VisualFrameworkUserSettings collection is not the current Parent, this
                    // object is moved into that collection.
                    if (ProjectOrModel != null && (Parent.Equals(ProjectOrModel.VisualFrameworkUserSettings) == false))
                    {
                        ApplicationContext.Log.Debug(this.GetType(), 101, "VisualFrameworkUserSetting {0} is changing Parent to {1}", this.Identification(), ProjectOrModel.Identification());
                        this.Parent = ProjectOrModel.VisualFrameworkUserSettings;
                    }
                    // The object is marked changed whether or not its parent moved.
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Gets the ProjectOrModel member	
        /// </summary>
        public VisualFramework ProjectOrModel
        {
            get
            {
                // An empty ID yields null; this getter does not call OnAccess.
                if (m_IDProjectOrModel != System.Guid.Empty)
                {
                    // The cache hit is used only if the object found is a VisualFramework; any
                    // other type falls through to the query.
                    ITreeBase obj = Root().Cache.GetObject(m_IDProjectOrModel);
                    if (obj is VisualFramework) return (VisualFramework)obj;

                    // The fallback builds a parentless collection with this object's read-only
                    // flag, filters it by the upper-case GUID string behind WC_PREFIX, and then
                    // indexes it by the same GUID.
                    VisualFrameworks objs = Root().Factory.CreateVisualFrameworks(null, this.IsReadOnly);
                    objs.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
                    return objs[m_IDProjectOrModel];
                }
                return null;
            }
        }

        /// <summary>
        /// Gets or sets the IDAuthorizationObject property
        /// </summary>
        public Guid AuthorizationObjectID
        {
            // Raw access to the stored ID with no OnAccess; the internal setter bypasses CanChange
            // and SetChanged.
            get
            {
                return m_IDAuthorizationObject;
            }
            internal set
            {
                m_IDAuthorizationObject = value;
            }
        }

        /// <summary>
        /// Gets or sets the AuthorizationObject member	
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                OnAccess();

                // Same lookup order as ProjectOrModel: empty ID gives null, then cache, then a
                // query by ID.
                if (m_IDAuthorizationObject != System.Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (obj is AuthorizationObject) return (AuthorizationObject)obj;

                    AuthorizationObjects objs = Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
                    objs.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                    return objs[m_IDAuthorizationObject];
                }
                return null;

            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange())
                {
                    // Both null and an object from a different root clear the link to Guid.Empty
                    // without an error.
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDAuthorizationObject = value.Identification();
                        }
                        else
                        {
                            m_IDAuthorizationObject = System.Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDAuthorizationObject = System.Guid.Empty;
                    }
                    // SetChanged runs whenever CanChange allowed the set, including when the link
                    // was cleared.
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the IDSetting property	
        /// </summary>
        public Guid SettingID
        {
            // Raw access to the setting ID; the internal setter skips OnAccess, CanChange and
            // SetChanged.
            get
            {
                return m_IDSetting;
            }
            internal set
            {
                m_IDSetting = value;
            }
        }
        /// <summary>
        /// Gets or sets the Setting member	
        /// </summary>
        public Setting Setting
        {
            get
            {
                OnAccess();
                if (m_IDSetting != System.Guid.Empty)
                {

                    ITreeBase obj = Root().Cache.GetObject(m_IDSetting);
                    if (obj is Setting) return (Setting)obj;

                    Settings objs = Root().Factory.CreateSettings(null, this.IsReadOnly);
                    objs.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
                    return objs[m_IDSetting];
                }

                // A setting is required: an empty ID throws EmptyMemberPropertyException instead
                // of returning null as the other link getters do.
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange())
                {
                    // Stricter than the AuthorizationObject setter: null throws
                    // DWCoreEmptyArgumentException and an object from another root throws, so
                    // SetChanged runs only after a successful assignment.
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDSetting = value.Identification();
                        }
                        else
                        {
                            // The exception carries both roots' CosID values to show which trees
                            // were mixed.
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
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
        /// <summary>
        /// Gets or sets the Value property	
        /// </summary>
        public string Value
        {
            get
            {
                OnAccess();

                return m_Value;
            }
            set
            {

                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange())
                {
                    // null is accepted and is loaded back as null when the column holds DBNull.
                    m_Value = value;
                    SetChanged();
                }
            }
        }

    }
}
