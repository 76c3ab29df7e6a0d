/*
 * Represents an authorization object whose type id classifies it as user, group or unknown. It
 * maps seven columns between a DataRow, its fields and an update array. RefreshMember fills the
 * fields from a row, UpdateMember writes them back by column index, and Clear resets every field
 * except the id. Most getters call OnAccess first; setters call it only when
 * Root().AllowSetterToRefreshMember, then change a field only if CanChange(true) and mark it with
 * SetChanged. Related role-link collections and effective groups are fetched by building where
 * clauses from this object's id and passing them to Init on factory-made collections.
 */
using System;
using System.Text;
using System.Collections.Specialized;

using System.Reflection;

using System.Data;
using System.Data.SqlClient;

using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

using ZalneZa.Repository.Roles;
using ZalneZa.Repository.Sso;
using ZalneZa.Repository.LegacyRights;


namespace AlnoLix.Tree
{
    public class AuthorizationObject : DataObjectBase
    {       
        /// <summary>
        /// The MEMBER_ constants are the column names used by DataMembers, RefreshMember and
        /// UpdateMember, and returned by the Property_ accessors.
        /// </summary>
        internal const string CLASSNAME = "AuthorizationObject";
        internal const string OBJECT_TYPE = "AuthorizationObject";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDAUTHORIZATIONOBJECTTYPE = "IDAuthorizationObjectType";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_IDENTITY = "Identity";
        internal const string MEMBER_ACTIVE = "Active";
        internal const string MEMBER_ADDEDBYLOGON = "AddedByLogon";

        /// <summary>
        /// These two type ids are checked first by AuthorizationObjectGroup, before any SSO
        /// provider types.
        /// </summary>
        static readonly Guid BasicUserType = new Guid("CBDF3849-24F6-4162-A1CF-40820E174BFA");
        static readonly Guid BasicGroupType = new Guid("57E2F1AA-9E96-46B4-9E11-C437711F1A98");

        /// <summary>
        /// Result of AuthorizationObjectGroup; Unknown when the type id matches none of the known
        /// user or group types.
        /// </summary>
        public enum AuthorizationObjectGroupEnum
        {
            Unknown,
            User,
            Group
        }
        
        /// <summary>
        /// Built from m_ID on the first Oid read and reused after that.
        /// </summary>
        private ZalneZa.Common.ObjectId _id = null;                       
        private Guid m_ID = new Guid(); 
        private Guid m_IDAuthorizationObjectType = new Guid(); 
        private string m_Description = null; 
        private bool m_Active = new bool();         
        private bool m_AddedByLogon = new bool();
        
        /// <summary>
        /// The Property_ getters expose the column-name constants for building where clauses, as
        /// GetEffectiveAuthorizationGroups does with Property_ID.
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return AuthorizationObject.MEMBER_ID;
            }
        }
        
        public static string Property_IDAuthorizationObjectType
        {
            get
            {
                return AuthorizationObject.MEMBER_IDAUTHORIZATIONOBJECTTYPE;
            }
        }
        
        public static string Property_Name
        {
            get
            {
                return AuthorizationObject.MEMBER_NAME;
            }
        }
        
        public static string Property_Description
        {
            get
            {
                return AuthorizationObject.MEMBER_DESCRIPTION;
            }
        }
        
        public static string Property_Identity
        {
            get
            {
                return AuthorizationObject.MEMBER_IDENTITY;
            }
        }
        
        public static string Property_Active
        {
            get
            {
                return AuthorizationObject.MEMBER_ACTIVE;
            }
        }
        public static string Property_AddedByLogon
        {
            get
            {
                return AuthorizationObject.MEMBER_ADDEDBYLOGON;
            }
        }
        
        /// <summary>
        /// Returns a new collection on each call, listing the seven columns in the same order as
        /// the constants.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new System.Collections.Specialized.StringCollection() 
            {
                AuthorizationObject.MEMBER_ID, 
                AuthorizationObject.MEMBER_IDAUTHORIZATIONOBJECTTYPE, 
                AuthorizationObject.MEMBER_NAME, 
                AuthorizationObject.MEMBER_DESCRIPTION, 
                AuthorizationObject.MEMBER_IDENTITY, 
                AuthorizationObject.MEMBER_ACTIVE, 
                AuthorizationObject.MEMBER_ADDEDBYLOGON
            };
        }
        
        /// <summary>
        /// Name and Identity default to "" while Description defaults to null; Clear restores the
        /// same defaults.
        /// </summary>
        private string m_Name = "";   
        private string m_Identity = "";        

        protected internal AuthorizationObject(DataCollectionBase<AuthorizationObject> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
        
        
        /// <summary>
        /// Returns the id without calling OnAccess, unlike IdentificationName.
        /// </summary>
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
            OnAccess();
            return this.m_Name;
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
        /// m_ID is not reset, so the object keeps its identity after a clear.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();            
            m_IDAuthorizationObjectType = new Guid();
            m_Name = ""; 
            m_Description = null;
            m_Identity = "";
            m_Active = new bool();
            m_AddedByLogon = new bool();
            
        }
        
        internal override bool SupportLazyLoading()
        {
            return false;
        }
        
        /// <summary>
        /// RefreshMember casts Name and Identity directly, so a DBNull in either column throws
        /// InvalidCastException. Only Description maps DBNull to null.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDAuthorizationObjectType = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECTTYPE].ToString());
            m_Name = ((string) (dr[MEMBER_NAME]));
            if ((!(dr[MEMBER_DESCRIPTION] is DBNull)))
            {
                m_Description = ((string) (dr[MEMBER_DESCRIPTION]));
            }
            else
            {
                m_Description = null;
            }
            m_Identity = ((string) (dr[MEMBER_IDENTITY]));
            m_Active = DWConvertion.ToBoolean(dr[MEMBER_ACTIVE]);
            m_AddedByLogon = DWConvertion.ToBoolean(dr[MEMBER_ADDEDBYLOGON]);
        }
        
        /// <summary>
        /// dt must contain all seven columns. IndexOf returns -1 for a missing name, and writing
        /// arr[-1] throws.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECTTYPE)] = m_IDAuthorizationObjectType;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_IDENTITY)] = m_Identity;
            arr[dt.Columns.IndexOf(MEMBER_ACTIVE)] = m_Active;
            arr[dt.Columns.IndexOf(MEMBER_ADDEDBYLOGON)] = m_AddedByLogon;
        }
        
        protected override void UpdateMemberFinished()
        {
        }
               
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            bool TEST__valid__ = IsValid;
        }
        
        
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }
            
        /// <summary>
        /// No child collections exist, so only this object is saved. Update runs only when the
        /// object is valid and either checked out or new. The method returns false only when Update
        /// fails; it returns true when nothing needed saving.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if ((this.IsCheckedout || this.IsNew))
                {
                    if (!(Update(throwException)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        
        /// <summary>
        /// Reads m_ID directly without OnAccess.
        /// </summary>
        public Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID));
            }
        }

        /// <summary>
        /// A new history collection is created from the factory on every read.
        /// </summary>
        public AuthorizationObjectHistories History
        {
            get
            {                
                AuthorizationObjectHistories histories = Root().Factory.CreateAuthorizationObjectHistories(Root(), this);
                return histories;
            }
        }
        
        /// <summary>
        /// Scans the public static fields of EAuthorizationObjectType for an
        /// EnumMetaIdentificationAttribute of that exact type. A field matches when the attribute's
        /// ID equals the upper-cased string form of m_IDAuthorizationObjectType, so the attribute
        /// IDs must be stored upper-case to ever match. With no match, the getter returns Unknown.
        /// </summary>
        public EAuthorizationObjectType AuthorizationObjectTypeEnum
        {
            get
            {
                OnAccess();
                Type t = typeof(EAuthorizationObjectType);
                FieldInfo[] fields = t.GetFields(BindingFlags.Static | BindingFlags.Public);
                foreach (FieldInfo info in fields)
                       {
                    object[] metas = info.GetCustomAttributes(false);
                    for (int i = 0; i < metas.Length; i++)
                           {
                        if((metas[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                            &&(m_IDAuthorizationObjectType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)metas[i]).ID))
                        {
                            return (EAuthorizationObjectType)info.GetValue(info);
                        }
                    }

                }
                return EAuthorizationObjectType.Unknown;
            }
            // Looks up the field named by value.ToString(). A value with no such field, or a field
            // with no attribute, leaves the type id unchanged and calls no SetChanged. An
            // attribute ID that is not a Guid makes new Guid throw.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                Type t = value.GetType();
                FieldInfo field = t.GetField(value.ToString(),BindingFlags.Static | BindingFlags.Public);
                                if(field != null)
                {
                    object[] metas = field.GetCustomAttributes(false);
                    for (int i = 0; i < metas.Length; i++)
                                       {
                        if(metas[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                        {
                            m_IDAuthorizationObjectType = new Guid(((EnumMetaIdentificationAttribute)metas[i]).ID);
                            SetChanged();
                        }
                    }
                }

            }
        }
        
        /// <summary>
        /// The internal setter assigns the raw Guid without CanChange or SetChanged, so the object
        /// is not marked changed.
        /// </summary>
        public Guid AuthorizationObjectTypeID
        {
            get
            {
                return m_IDAuthorizationObjectType;
            }
            internal set 
            {
                m_IDAuthorizationObjectType = value;
            }
        }
        
        /// <summary>
        /// An empty type id throws EmptyMemberPropertyException. Otherwise the Root cache is tried
        /// first; on a miss, a collection filtered to that ID is loaded and indexed by the Guid.
        /// </summary>
        public AuthorizationObjectType AuthorizationObjectType
        {
            get
            {
                OnAccess();
                if ((!(m_IDAuthorizationObjectType == Guid.Empty)))
                {
                    ITreeBase refObject = Root().Cache.GetObject(m_IDAuthorizationObjectType);
                    if ((refObject is AuthorizationObjectType))
                    {
                        return ((AuthorizationObjectType)(refObject));
                    }
                    AuthorizationObjectTypes refCollection = Root().Factory.CreateAuthorizationObjectTypes(null, IsReadOnly);
                    refCollection.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObjectType.ToString().ToUpper() + "'");
                    return refCollection[m_IDAuthorizationObjectType];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObjectType");
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                // The new type must be non-null and share this object's Root, otherwise an
                // exception is thrown. SetChanged runs only after a successful assignment.
                if (CanChange(true))
                {
                    if ((value != null))
                    {
                        if ((Root() == value.Root()))
                        {
                            m_IDAuthorizationObjectType = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("AuthorizationObjectType");
                    }
                    SetChanged();
                }
            }
        }
        
        public string Name
        {
            get
            {
                OnAccess();
                return this.m_Name;
            }
            // Same setter pattern as the other properties: an optional OnAccess, then a change
            // only when CanChange(true) allows it, followed by SetChanged.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    this.m_Name = value;
                    SetChanged();
                }
            }
        }
        
        public string Description
        {
            get
            {
                OnAccess();
                return this.m_Description;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    this.m_Description = value;
                    SetChanged();
                }
            }
        }
        
        public string Identity
        {
            get
            {
                OnAccess();
                return this.m_Identity;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    this.m_Identity = value;
                    SetChanged();
                }
            }
        }
        
        public bool Active
        {
            get
            {
                OnAccess();
                return this.m_Active;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    this.m_Active = value;
                    SetChanged();
                }
            }
        }

        public bool AddedByLogon
        {
            get
            {
                OnAccess();
                return this.m_AddedByLogon;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    this.m_AddedByLogon = value;
                    SetChanged();
                }
            }
        }
        
        /// <summary>
        /// Returns null while the object has no id (Guid.Empty); otherwise returns links filtered
        /// by IDAuthorizationObject equal to the upper-cased id.
        /// </summary>
        public AuthorizationObjectRepositoryRoles AuthorizationObjectRepositoryRoles()
        {
            AuthorizationObjectRepositoryRoles refCol = null;
            if ((Identification() != new Guid()))
            {
                string strWhereclause = WC_PREFIX + "IDAuthorizationObject='" + Identification().ToString().ToUpper() + "'";
                refCol = Root().Factory.CreateAuthorizationObjectRepositoryRoles(this, IsReadOnly);
                if ((refCol != null))
                {
                    refCol.Init(strWhereclause);
                }
            }
            return refCol;
        }

        /// <summary>
        /// Returns null for a null project or an empty id. Otherwise it keeps only links whose
        /// IDRole appears in cCombModelRole for the project's upper-cased ID. The Alea, Reporting
        /// and Model variants below follow the same pattern.
        /// </summary>
        public ProjectRoleAuthorizationObjects ProjectRoleAuthorizationObjects(Project objProject)
        {
            ProjectRoleAuthorizationObjects refCol = null;
            if (objProject != null && Identification() != new Guid())
            {
                string strWhereclause = WC_PREFIX + "IDAuthorizationObject='" + Identification().ToString().ToUpper() + "' AND ("
                    + WC_PREFIX + "IDRole in (select IDCombModelRole from cCombModelRole #NOLOCKHINT# where IDCombModel='" + objProject.ID.ToString().ToUpper() + "'))";

                refCol = Root().Factory.CreateProjectRoleAuthorizationObjects(this, IsReadOnly);
                if ((refCol != null))
                {
                    refCol.Init(strWhereclause);
                }
            }
            return refCol;
        }

        public AleaRoleAuthorizationObjects AleaRoleAuthorizationObjects(Alea objAlea)
        {
            AleaRoleAuthorizationObjects refCol = null;
            if (objAlea != null && Identification() != new Guid())
            {
                string strWhereclause = WC_PREFIX + "IDAuthorizationObject='" + Identification().ToString().ToUpper() + "' AND ("
                    + WC_PREFIX + "IDRole in (select IDCombModelRole from cCombModelRole #NOLOCKHINT# where IDCombModel='" + objAlea.ID.ToString().ToUpper() + "'))";

                refCol = Root().Factory.CreateAleaRoleAuthorizationObjects(this, IsReadOnly);
                if ((refCol != null))
                {
                    refCol.Init(strWhereclause);
                }
            }
            return refCol;
        }

        public ReportingRoleAuthorizationObjects ReportingRoleAuthorizationObjects(Reporting objReporting)
        {
            ReportingRoleAuthorizationObjects refCol = null;
            if (objReporting != null && Identification() != new Guid())
            {
                string strWhereclause = WC_PREFIX + "IDAuthorizationObject='" + Identification().ToString().ToUpper() + "' AND ("
                    + WC_PREFIX + "IDRole in (select IDCombModelRole from cCombModelRole #NOLOCKHINT# where IDCombModel='" + objReporting.ID.ToString().ToUpper() + "'))";

                refCol = Root().Factory.CreateReportingRoleAuthorizationObjects(this, IsReadOnly);
                if ((refCol != null))
                {
                    refCol.Init(strWhereclause);
                }
            }
            return refCol;
        }

        /// <summary>
        /// Unlike the sibling methods, this one puts catalog.Oid's string form into the subquery
        /// instead of an upper-cased ID.
        /// </summary>
        public DashboardCatalogRoleAuthorizationObjects DashboardCatalogRoleAuthorizationObjects(DashboardCatalog catalog)
        {
            DashboardCatalogRoleAuthorizationObjects refCol = null;
            if (catalog != null && Identification() != new Guid())
            {
                string strWhereclause = WC_PREFIX + "IDAuthorizationObject='" + Identification().ToString().ToUpper() + "' AND ("
                    + WC_PREFIX + "IDRole in (select IDCombModelRole from cCombModelRole #NOLOCKHINT# where IDCombModel='" + catalog.Oid + "'))";

                refCol = Root().Factory.CreateDashboardCatalogRoleAuthorizationObjects(this, IsReadOnly);
                if ((refCol != null))
                {
                    refCol.Init(strWhereclause);
                }
            }
            return refCol;
        }

        public ModelRoleAuthorizationObjects ModelRoleAuthorizationObjects(Model objModel)
        {
            ModelRoleAuthorizationObjects refCol = null;
            if (objModel != null && Identification() != new Guid())
            {
                string strWhereclause = WC_PREFIX + "IDAuthorizationObject='" + Identification().ToString().ToUpper() + "' AND ("
                    + WC_PREFIX + "IDRole in (select IDCombModelRole from cCombModelRole #NOLOCKHINT# where IDCombModel='" + objModel.ID.ToString().ToUpper() + "'))";

                refCol = Root().Factory.CreateModelRoleAuthorizationObjects(this, IsReadOnly);
                if ((refCol != null))
                {
                    refCol.Init(strWhereclause);
                }
            }
            return refCol;
        }

        /// <summary>
        /// The result is read-only. Each row returned by GetAuthorizationGroups adds an ID clause,
        /// joined with " or "; for two rows A and B this gives prefix ID='A' or prefix ID='B'. The
        /// DataTable is disposed once the clause is built.
        /// </summary>
        public AuthorizationObjects GetEffectiveAuthorizationGroups()
        {
            AuthorizationObjects refCollection = Root().Factory.CreateAuthorizationObjects(this, true);

            string whereClause;
            using (DataTable dtGroups = Root().Data.GetAuthorizationGroups(Identification().ToString().ToUpper()))
            {
                StringBuilder sb = new StringBuilder();
                foreach (DataRow dr in dtGroups.Rows)
                {
                    string andClause = WC_PREFIX + AuthorizationObject.Property_ID + "='" + dr[AuthorizationObject.MEMBER_ID].ToString().ToUpper() + "'";
                    if (sb.Length > 0)
                        sb.Append(" or ");
                    sb.Append(andClause);
                }
                whereClause = sb.ToString();
            }
            // With no groups, "0=1" makes Init match nothing instead of running with an empty
            // filter.
            if (whereClause.Length <= 0)
                whereClause = "0=1";
            refCollection.Init(whereClause);
            return refCollection;
        }

        internal Guid IDAuthorizationObjectType
        {
            get
            {
                return m_IDAuthorizationObjectType;
            }
        }

	/// <summary>
	/// Reads m_IDAuthorizationObjectType without OnAccess. The two basic types are checked first,
	/// then each SSO provider's user type and group type in turn; the first match wins, and Unknown
	/// is returned when nothing matches.
	/// </summary>
	public AuthorizationObjectGroupEnum AuthorizationObjectGroup
        {
            get
            {
                if (m_IDAuthorizationObjectType == BasicUserType)
                    return AuthorizationObjectGroupEnum.User;

                if (m_IDAuthorizationObjectType == BasicGroupType)
                    return AuthorizationObjectGroupEnum.Group;

                ISsoProviderInformations informations = Root().SsoManagement.Providers;
                foreach (ISsoProviderInformation information in informations)
                {
                    if (m_IDAuthorizationObjectType == information.ProviderUserType)
                        return AuthorizationObjectGroupEnum.User;

                    if (m_IDAuthorizationObjectType == information.ProviderGroupType)
                        return AuthorizationObjectGroupEnum.Group;
                }

                return AuthorizationObjectGroupEnum.Unknown;
            }
        }
    }
}
