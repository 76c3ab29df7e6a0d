using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using ZalneZa.Repository.Sso;

namespace AlnoLix.Tree
{
	/// <summary>
	/// 	<para>
	/// 		Class AuthorizationObject.
	/// 	</para>
	/// </summary>
	public class AuthorizationObject : DataObjectBase
	{
		#region Constants
		/// <summary>
		/// Class name.
		/// </summary>
		internal const string CLASSNAME = "AuthorizationObject";

	    /// <summary>
	    /// The name of the object this class represents.
	    /// </summary>
	    internal const string OBJECT_TYPE = "AuthorizationObject";

		/// <summary>
        /// Is this type a group-type for SSO Security
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// These strings are both the DataRow column names read in RefreshMember and UpdateMember
		/// and the column names used in the where clauses, so renaming one has to match the table.
		/// </summary>
		internal const string MEMBER_ID = "ID" ;

		internal const string MEMBER_IDAUTHORIZATIONOBJECTTYPE = "IDAuthorizationObjectType" ;

		internal const string MEMBER_NAME = "Name" ;

		internal const string MEMBER_DESCRIPTION = "Description" ;

		internal const string MEMBER_IDENTITY = "Identity" ;

		internal const string MEMBER_ACTIVE = "Active" ;

		internal const string MEMBER_ADDEDBYLOGON = "AddedByLogon" ;

		#endregion
		#region Operators

		#region Properties

		/// <summary>
		/// Gets the ID.
		/// </summary>
		public static string Property_ID
		{
			get { return MEMBER_ID ; }
		}

		/// <summary>
		/// Gets the IDAuthorizationObjectType.
		/// </summary>
		public static string Property_IDAuthorizationObjectType
		{
			get { return MEMBER_IDAUTHORIZATIONOBJECTTYPE ; }
		}

		/// <summary>
		/// Gets the Name.
		/// </summary>
		public static string Property_Name
		{
			get { return MEMBER_NAME ; }
		}

		/// <summary>
		/// Gets the Description.
		/// </summary>
		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION ; }
		}

		/// <summary>
		/// Gets the Identity.
		/// </summary>
		public static string Property_Identity
		{
			get { return MEMBER_IDENTITY ; }
		}

		/// <summary>
		/// Gets the Active.
		/// </summary>
		public static string Property_Active
		{
			get { return MEMBER_ACTIVE ; }
		}

		/// <summary>
		/// Gets the AddedByLogon.
		/// </summary>
		public static string Property_AddedByLogon
		{
			get { return MEMBER_ADDEDBYLOGON ; }
		}
		#endregion

		#region DataMembers

		internal override StringCollection DataMembers()
		{
			// The order and contents of this list define which columns the base class treats as
			// this object's data; UpdateMember writes exactly these seven.
			return new StringCollection() { MEMBER_ID, MEMBER_IDAUTHORIZATIONOBJECTTYPE, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_IDENTITY, MEMBER_ACTIVE, MEMBER_ADDEDBYLOGON } ;
		}
		#endregion
		#endregion

		#region Fields
		private Guid m_ID  = Guid.Empty ;

		private Guid m_IDAuthorizationObjectType  = Guid.Empty ;

		private string m_Name = string.Empty;

		private string m_Description  = null  ;

		private string m_Identity = string.Empty;

		private bool m_Active  = false ;

		private bool m_AddedByLogon  = false ;
		#endregion

		#region Constructor & Destructor
		/// <summary>
		/// Initializes a new instance of the AuthorizationObject class.
		/// </summary>
		/// <param name="Parent">The Parent collection.</param>
		/// <param name="ReadOnly">Is this instance to be read-only.</param>
		protected internal AuthorizationObject(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		#endregion
		#region Methods

		/// <summary>
		/// Retrieves the Identification for this object if it has one.
		/// </summary>
		/// <returns>The Identification.</returns>
		/// <remarks>
		/// <para>The general implementation of this abstract class.</para>
		/// <para>Some objects override this method since all objects does not have an identification.</para>
		/// </remarks>
		public override Guid Identification()
		{
			return m_ID;
		}
		
		/// <summary>
		/// Sets the identification of this object.
		/// </summary>
		/// <param name="ID">The identification.</param>
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}
		
		/// <summary>
		/// Returns the column name for the object identification.
		/// </summary>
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
		/// Gets the instance identification, this is not the same as the object identification.
		/// </summary>
		/// <returns>The name.</returns>
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}

		/// <summary>
		/// The name of the class instance.
		/// </summary>
		/// <returns>Name.</returns>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		/// <summary>
		/// The name of the class instance.
		/// </summary>
		/// <returns>Name.</returns>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Refresh histories and code word collections.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty)
			{
				return;
			}
		}

		/// <summary>
		/// Checks that the instance name is unique.
		/// </summary>
		/// <returns>True if making unique was successful, otherwise false.</returns>
		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Clears the object to the initial state.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear ();

			m_IDAuthorizationObjectType  = Guid.Empty ;

			m_Name = string.Empty;

			m_Description  = null ;

			m_Identity = string.Empty;

			m_Active  = false ;

			m_AddedByLogon  = false ;

		}

		internal override bool SupportLazyLoading()
		{
			return false;	
		}

	
		#region Load & Save

		internal override void RefreshMember(DataRow dr)
		{
			// ToString followed by ToGuid lets the column come back as either a Guid or a string.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

			m_IDAuthorizationObjectType = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECTTYPE].ToString());

			// Name and Identity are cast directly, so a DBNull in either column throws
			// InvalidCastException; only Description is allowed to be null.
			m_Name = (string)dr[MEMBER_NAME];
			
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)) 
			{
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			else 
			{
				m_Description = null ;
			}
				m_Identity = (string)dr[MEMBER_IDENTITY];

			
			m_Active = AlnoLix.Tools.DWConvertion.ToBoolean(dr[MEMBER_ACTIVE]);

			m_AddedByLogon = AlnoLix.Tools.DWConvertion.ToBoolean(dr[MEMBER_ADDEDBYLOGON]);

		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;

			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECTTYPE)] = m_IDAuthorizationObjectType;
			
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name; 
			
			// A null Description is put into the row array as a null reference, not as
			// DBNull.Value.
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description ;
			
			arr[dt.Columns.IndexOf(MEMBER_IDENTITY)] = m_Identity; 

			arr[dt.Columns.IndexOf(MEMBER_ACTIVE)] = m_Active;

			arr[dt.Columns.IndexOf(MEMBER_ADDEDBYLOGON)] = m_AddedByLogon;
		}

		protected override void UpdateMemberFinished()
		{
		}

		#region Lazy loading
		/// <summary>
		/// Called if a lazy loading property need to retrieve data
		/// </summary>
		/// <param name="dr">Needed for some private load methods.</param>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// Cant do anything if object is invalid
			if (!IsValid)
				return;
		}

		/// <summary>
		/// Frees all unchanged deep lazy properties
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
		#endregion

		/// <summary>
		/// Saves all changed objects in the tree. 
		/// </summary>
		/// <returns>Returns false if not all children could be updated.</returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Only valid objects are to be updated
			if (IsValid)
			{
				// Update if the object has been chaged or if its new
				if (IsCheckedout || IsNew)
				{
					// A failed update returns false only when the Update call does not itself
					// throw, which depends on throwException.
					if (!Update(throwException))
					{
						return false;
					}
				}
			}
			return true;
		}

		#endregion Load & Save

		#endregion

		#region Public attributes

		#region Get Properties
		/// <summary>
		/// Gets the ID.
		/// </summary>
		public Guid ID
		{
			get
			{ return m_ID; }
		}

		/// <summary>
		/// Returns the Parent object for this object.
		/// </summary>
		public new AuthorizationObjects Parent
		{
			get
			{
				OnAccess();
				return (AuthorizationObjects)(m_Parent);
			}
		}

		/// <summary>
		/// Gets the AuthorizationObjectHistories.
		/// </summary>
		public AuthorizationObjectHistories History
		{
			get
			{
				// A new histories collection is made through the factory on every read, so callers
				// who need it more than once should keep the returned instance.
				AuthorizationObjectHistories histories = Root().Factory.CreateAuthorizationObjectHistories(Root(), this);
				return histories;
			}
		}

/// <summary>
/// Gets or sets the AuthorizationObjectType property.
/// </summary>
public EAuthorizationObjectType AuthorizationObjectTypeEnum
{
    get
    {
        OnAccess();
        System.Type enumType = typeof(EAuthorizationObjectType);
        System.Reflection.FieldInfo[] values = enumType.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
        foreach (System.Reflection.FieldInfo @field in values)
        {
            object[] attributes = @field.GetCustomAttributes(false);
            for (int j = 0; j < attributes.Length; j++)
            {
                if (attributes[j].GetType() == typeof(EnumMetaIdentificationAttribute))
                {
                    string id = ((EnumMetaIdentificationAttribute)attributes[j]).ID;
                    // The stored GUID is upper-cased before comparing, so the attribute IDs must
                    // be upper-case text in the default "D" format (with hyphens, no braces), or
                    // nothing matches and Unknown is returned.
                    if (m_IDAuthorizationObjectType.ToString().ToUpper() == id)
                    {
                        // Passing the FieldInfo as the target is harmless because the field is
                        // static and the target is ignored.
                        return (EAuthorizationObjectType)@field.GetValue(@field);
                    }
                }
            }
        }
        return EAuthorizationObjectType.Unknown;
    }
    set
    {
        // Like the other setters, this one changes the type ID only when CanChange allows it.
        if (Root().AllowSetterToRefreshMember)
        {
            OnAccess();
        }
        // Get the enum Type
        System.Type enumType = value.GetType();
        // Get the field information for the class
        System.Reflection.FieldInfo info = enumType.GetField(value.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
        // Get the Attributes
        if (CanChange(true) && info != null)
        {
            object[] attributes = info.GetCustomAttributes(false);
            for (int i = 0; i < attributes.Length; i++)
            {
                if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                {
                    // The attribute ID is parsed with new Guid, so a malformed ID throws
                    // FormatException here.
                    AuthorizationObjectTypeID = new Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
                    SetChanged();
                }
            }
        }
    }
}

/// <summary>
/// Gets or sets the AuthorizationObjectType property.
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
/// Gets or sets the AuthorizationObjectType property.
/// </summary>
public AuthorizationObjectType AuthorizationObjectType
        {
            get
            {
                 OnAccess();
                if (m_IDAuthorizationObjectType != Guid.Empty)
                {
                    // The cache is tried first; on a miss a one-row collection is loaded by ID and
                    // then indexed by that same ID.
                    ITreeBase obj = Root().Cache.GetObject(m_IDAuthorizationObjectType);
                    if (obj is AuthorizationObjectType)
                    {
                        return (AuthorizationObjectType)obj;
                    }
                    else
                    {
                        AuthorizationObjectTypes mems = Root().Factory.CreateAuthorizationObjectTypes(null, IsReadOnly);

                        mems.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObjectType.ToString().ToUpper() + "'");
                        return mems[m_IDAuthorizationObjectType];
                    }
                }
                // An empty type ID is treated as a missing required member and throws instead of
                // returning null.
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObjectType");
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // The type object must come from the same Root, because only its ID is
                        // stored and it is later looked up in this Root's cache.
                        if (Root() == value.Root())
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


		/// <summary>
		/// Gets or sets the Name member.
		/// </summary>
        public string Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }	

		/// <summary>
		/// Gets or sets the Description.
		/// </summary>
        public string Description
        {
            get
            {
                OnAccess();
                return m_Description;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }	

		/// <summary>
		/// Gets or sets the Identity.
		/// </summary>
        public string Identity
        {
            get
            {
                OnAccess();
                return m_Identity;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Identity = value;
                    SetChanged();
                }
            }
        }	

		/// <summary>
		/// Gets or sets the Active.
		/// </summary>
        public bool Active
        {
            get
            {
                OnAccess();
                return m_Active;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Active = value;
                    SetChanged();
                }
            }
        }	

		/// <summary>
		/// Gets or sets the AddedByLogon.
		/// </summary>
        public bool AddedByLogon
        {
            get
            {
                OnAccess();
                return m_AddedByLogon;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_AddedByLogon = value;
                    SetChanged();
                }
            }
        }	
		#endregion

		#region Get Collection methods

    /// <summary>
	/// Returns all child objects in the collection AuthorizationObjectRepositoryRole 
	/// with the given filter.
	/// </summary>
	public AuthorizationObjectRepositoryRoles AuthorizationObjectRepositoryRoles()
    {
        AuthorizationObjectRepositoryRoles mems = null;
        // An unsaved object with an empty ID gets null back, not an empty collection, so callers
        // must check for null.
        if (Identification() != Guid.Empty)
        {
            string whereClause = WC_PREFIX + "IDAuthorizationObject='" + Identification().ToString().ToUpper() + "'";
            mems = Root().Factory.CreateAuthorizationObjectRepositoryRoles(this, IsReadOnly );

            if (mems != null)
            {
                mems.Init(whereClause);
            }
        }
        return mems;
    }

	/// <summary>
	/// Returns all child objects in the collection ProjectAuthorizationObject 
	/// with the given filter.
	/// </summary>
	public ProjectRoleAuthorizationObjects ProjectRoleAuthorizationObjects(Project objProject)
    {
        ProjectRoleAuthorizationObjects mems = null;
        if (objProject != null && Identification() != Guid.Empty)
        {
            // IDs are inserted into the where clause as text, upper-cased to match the rest of the
            // stored IDs. #NOLOCKHINT# is a placeholder that stays in the query text as it is
            // written here.
            string whereClause = WC_PREFIX + "IDAuthorizationObject='" + Identification().ToString().ToUpper() + "' AND (" + WC_PREFIX + "IDRole in (select IDCombModelRole from cCombModelRole #NOLOCKHINT# where IDCombModel='" + objProject.ID.ToString().ToUpper() + "'))";
            mems = Root().Factory.CreateProjectRoleAuthorizationObjects(this, IsReadOnly);

            if (mems != null)
            {
                mems.Init(whereClause);
            }
        }
        return mems;
    }

	/// <summary>
	/// Returns all child objects in the collection AleaRoleAuthorizationObject 
	/// with the given filter.
	/// </summary>
	public AleaRoleAuthorizationObjects AleaRoleAuthorizationObjects(Alea objAlea)
    {
        AleaRoleAuthorizationObjects mems = null;
        if (objAlea != null && Identification() != Guid.Empty)
        {
            string whereClause = WC_PREFIX + "IDAuthorizationObject='" + Identification().ToString().ToUpper() + "' AND (" + WC_PREFIX + "IDRole in (select IDCombModelRole from cCombModelRole #NOLOCKHINT# where IDCombModel='" + objAlea.ID.ToString().ToUpper() + "'))";
            mems = Root().Factory.CreateAleaRoleAuthorizationObjects(this, IsReadOnly);

            if (mems != null)
            {
                mems.Init(whereClause);
            }
        }
        return mems;
    }

	/// <summary>
	/// Returns all child objects in the collection ReportingRoleAuthorizationObject 
	/// with the given filter.
	/// </summary>
	public ReportingRoleAuthorizationObjects ReportingRoleAuthorizationObjects(Reporting objReporting)
    {
        ReportingRoleAuthorizationObjects mems = null;
        if (objReporting != null && Identification() != Guid.Empty)
        {
            string whereClause = WC_PREFIX + "IDAuthorizationObject='" + Identification().ToString().ToUpper() + "' AND (" + WC_PREFIX + "IDRole in (select IDCombModelRole from cCombModelRole #NOLOCKHINT# where IDCombModel='" + objReporting.ID.ToString().ToUpper() + "'))";
            mems = Root().Factory.CreateReportingRoleAuthorizationObjects(this, IsReadOnly);

            if (mems != null)
            {
                mems.Init(whereClause);
            }
        }
        return mems;
    }

	/// <summary>
	/// Returns all child objects in the collection ModelRoleAuthorizationObject 
	/// with the given filter.
	/// </summary>
	public ModelRoleAuthorizationObjects ModelRoleAuthorizationObjects(Model objModel)
    {
        ModelRoleAuthorizationObjects mems = null;
        if (objModel != null && Identification() != Guid.Empty)
        {
            string whereClause = WC_PREFIX + "IDAuthorizationObject='" + Identification().ToString().ToUpper() + "' AND (" + WC_PREFIX + "IDRole in (select IDCombModelRole from cCombModelRole #NOLOCKHINT# where IDCombModel='" + objModel.ID.ToString().ToUpper() + "'))";
            mems = Root().Factory.CreateModelRoleAuthorizationObjects(this, IsReadOnly);

            if (mems != null)
            {
                mems.Init(whereClause);
            }
        }
        return mems;
    }

		#region BuildIn Backreferences

        public AuthorizationObjects GetEffectiveAuthorizationGroups()
        {
            string whereClause = string.Empty;
            // The collection is made read-only (true), so the groups returned cannot be edited
            // through it.
            AuthorizationObjects obj = Root().Factory.CreateAuthorizationObjects(this, true);

            // The data layer returns the effective groups as ID rows; each row becomes one
            // "ID='…'" term joined by " or ", for example "ID='A' or ID='B'".
            DataTable dt = Root().Data.GetAuthorizationGroups(Identification().ToString().ToUpper());
            try
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                foreach (DataRow dr in dt.Rows)
                {
                    string subwhereClause = WC_PREFIX + MEMBER_ID + "='" + dr[MEMBER_ID].ToString().ToUpper() + "'";

                    if (builder.Length > 0)
                    {
                        builder.Append(" or ");
                    }
                    builder.Append(subwhereClause);

                }
                whereClause = builder.ToString();
            }
            finally
            {
                if (dt != null) 
                {
                    dt.Dispose();
                }
            }

            if (whereClause.Length == 0)
            {
                // With no groups the clause would be empty and could select every row; "0=1" makes
                // the load return nothing instead.
                whereClause = "0=1";
            }
            obj.Init(whereClause);
            return obj;
        }

		#endregion
		#endregion

		#endregion Public attributs

		#region Properties
		internal Guid IDAuthorizationObjectType
		{
			get { return m_IDAuthorizationObjectType; }
		}

		/// <summary>
		/// Gets whether this object is a user or a group.
		/// </summary>
		public AuthorizationObjectGroupEnum AuthorizationObjectGroup
		{
			get
			{
				if (m_IDAuthorizationObjectType == BasicUserType)
				{
					return AuthorizationObjectGroupEnum.User;
				}
				if (m_IDAuthorizationObjectType == BasicGroupType)
				{
					return AuthorizationObjectGroupEnum.Group;
				}
				// Types other than the two built-in ones are resolved against the SSO providers in
				// turn; the first provider whose user or group type matches decides the result.
				ISsoProviderInformations providers = Root().SsoManagement.Providers;
				foreach (ISsoProviderInformation provider in (IEnumerable<ISsoProviderInformation>)providers)
				{
					if (m_IDAuthorizationObjectType == provider.ProviderUserType)
					{
						return AuthorizationObjectGroupEnum.User;
					}
					if (m_IDAuthorizationObjectType == provider.ProviderGroupType)
					{
						return AuthorizationObjectGroupEnum.Group;
					}
				}
				return AuthorizationObjectGroupEnum.Unknown;
			}
		}
		
		public enum AuthorizationObjectGroupEnum
		{
			Unknown = 0,
			User = 1,
			Group = 2,
			AuthorizationObject,
			Basic,
			Custom,
		}
		#endregion Properties

/// <summary>
/// These two fixed IDs are the built-in user and group types, checked before any SSO provider is
/// consulted.
/// </summary>
private static readonly Guid BasicUserType = new Guid("CBDF3849-24F6-4162-A1CF-40820E174BFA");
private static readonly Guid BasicGroupType = new Guid("57E2F1AA-9E96-46B4-9E11-C437711F1A98");

	}
}
