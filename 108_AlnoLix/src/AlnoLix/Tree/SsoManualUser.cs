/*
 * Maps one row of the manual SSO user table onto an object holding name, description, password and
 * password date, account flags, a bad-login count, and culture, security and validity strings.
 * RefreshMember fills every field except PasswordHistory, which LoadLazy loads on demand and
 * FreeUnchangedLazyProperties can drop again unless it was edited. UpdateMember makes sure lazy
 * data is loaded and then writes all thirteen columns by index. Three child collections are
 * created on first access, refreshed by RefreshCollections, dropped by Clear and saved after this
 * object by UpdateWithChildCollections. ValidityDate and Security turn the Validity and
 * UserSecurity strings into objects.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Specialized;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;
using AlnoLix.Tools;
using AlnoLix.Tools.SSO;

namespace AlnoLix.Tree
{
  //Summary:
  //Represents a Management Studio SsoManualUser object. Do not use the constructor.
  /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="SsoManualUser"]/*' />
  public class SsoManualUser : DataObjectBase
  {
	#region Class Constants

    internal const string CLASSNAME = "SsoManualUser";
    internal const string OBJECT_TYPE = "SsoManualUser";
    /// <summary>
    /// Belongs to the SSO object group, matching IsSsoMember returning true.
    /// </summary>
    internal const bool OBJECTGROUP_SSO = true;

    /// <summary>
    /// Column names shared by DataMembers, RefreshMember, UpdateMember and LoadLazy; each must
    /// match a column of the rows and tables passed in.
    /// </summary>
    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_NAME = "Name";
    internal const string MEMBER_DESCRIPTION = "Description";
    internal const string MEMBER_PASSWORD = "Password";
    internal const string MEMBER_PASSWORDDATE = "PasswordDate";
    internal const string MEMBER_FORCEPASSWORDCHANGE = "ForcePasswordChange";
    internal const string MEMBER_PASSWORDLIFETIMECHECKDISABLED = "PasswordLifetimeCheckDisabled";
    internal const string MEMBER_ACCOUNTDISABLED = "AccountDisabled";
    internal const string MEMBER_BADLOGINCOUNT = "BadLoginCount";
    internal const string MEMBER_PASSWORDHISTORY = "PasswordHistory";
    internal const string MEMBER_CULTURE = "Culture";
    internal const string MEMBER_USERSECURITY = "UserSecurity";
    internal const string MEMBER_VALIDITY = "Validity";

	#endregion

	#region Class Members

    /// <summary>
    /// Backing field for Oid, created on first read of Oid from the value m_ID has at that moment.
    /// </summary>
    private ObjectId _id;
    private Guid m_ID = new Guid();
    /// <summary>
    /// Name starts as an empty string, not null, and Clear restores that.
    /// </summary>
    private String m_Name = "";
    private String m_Description;
    private String m_Password;
    /// <summary>
    /// Defaults to the local time at construction; Clear does not reset it, so the field keeps its
    /// last value until RefreshMember or the setter changes it.
    /// </summary>
    private DateTime m_PasswordDate = DateTime.Now;
    private Boolean m_ForcePasswordChange;
    private Boolean m_PasswordLifetimeCheckDisabled;
    private Boolean m_AccountDisabled;
    private Int32 m_BadLoginCount;
    private String m_PasswordHistory;
    /// <summary>
    /// Lazy flag: true once PasswordHistory holds a loaded or assigned value. The changed flag
    /// below is true from an assignment until a save finishes. Together they decide whether
    /// LoadLazy reloads the value and whether FreeUnchangedLazyProperties may drop it.
    /// </summary>
    private bool m_Lazy_PasswordHistory = false;
    private bool m_Changed_PasswordHistory = false;
    private String m_Culture;
    private String m_UserSecurity;
    private String m_Validity;

    #endregion

    #region Property Names

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Property_ID"]/*' />
    public static string Property_ID
    {
      get { return MEMBER_ID; }
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Property_Name"]/*' />
    public static string Property_Name
    {
      get { return MEMBER_NAME; }
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Property_Description"]/*' />
    public static string Property_Description
    {
      get { return MEMBER_DESCRIPTION; }
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Property_Password"]/*' />
    public static string Property_Password
    {
      get { return MEMBER_PASSWORD; }
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Property_PasswordDate"]/*' />
    public static string Property_PasswordDate
    {
      get { return MEMBER_PASSWORDDATE; }
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Property_ForcePasswordChange"]/*' />
    public static string Property_ForcePasswordChange
    {
      get { return MEMBER_FORCEPASSWORDCHANGE; }
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Property_PasswordLifetimeCheckDisabled"]/*' />
    public static string Property_PasswordLifetimeCheckDisabled
    {
      get { return MEMBER_PASSWORDLIFETIMECHECKDISABLED; }
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Property_AccountDisabled"]/*' />
    public static string Property_AccountDisabled
    {
      get { return MEMBER_ACCOUNTDISABLED; }
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Property_BadLoginCount"]/*' />
    public static string Property_BadLoginCount
    {
      get { return MEMBER_BADLOGINCOUNT; }
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Property_PasswordHistory"]/*' />
    public static string Property_PasswordHistory
    {
      get { return MEMBER_PASSWORDHISTORY; }
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Property_Culture"]/*' />
    public static string Property_Culture
    {
      get { return MEMBER_CULTURE; }
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Property_UserSecurity"]/*' />
    public static string Property_UserSecurity
    {
      get { return MEMBER_USERSECURITY; }
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Property_Validity"]/*' />
    public static string Property_Validity
    {
      get { return MEMBER_VALIDITY; }
    }
    #endregion

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="DataMembers"]/*' />
    internal override StringCollection DataMembers()
    {
       // Includes PasswordHistory although RefreshMember skips it; that column is read in LoadLazy
       // instead.
       return (new StringCollection { MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_PASSWORD, MEMBER_PASSWORDDATE, MEMBER_FORCEPASSWORDCHANGE, 
     MEMBER_PASSWORDLIFETIMECHECKDISABLED, MEMBER_ACCOUNTDISABLED, MEMBER_BADLOGINCOUNT, MEMBER_PASSWORDHISTORY, MEMBER_CULTURE, 
     MEMBER_USERSECURITY, MEMBER_VALIDITY });
    }

    #region Constructors
    //Summary:
    //Create an isntance of class SsoManualUser. Do not use this constructor.
    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="SsoManualUser.#ctor"]/*' />
    protected internal SsoManualUser(DataCollectionBase<SsoManualUser> Parent, Boolean ReadOnly) : base(Parent, ReadOnly)
    {
    }
	#endregion

    #region Identification

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Identification"]/*' />
    public override Guid Identification()
    {
      return m_ID;
    }

    internal override void Identification(System.Guid ID)
    {
      this.m_ID = ID;
    }

    internal override String IdentificationColumn()
    {
      return MEMBER_ID;
    }

    internal override bool IsSsoMember()
    {
      return true;
    }

    internal override bool MultipleParentType()
    {
      return true;
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="IdentificationName"]/*' />
    public override string IdentificationName()
    {
      // OnAccess runs before m_Name is returned, so the name comes from the Name column as last
      // loaded or set.
      OnAccess();
      return this.m_Name;
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="ObjectType"]/*' />
    public override string ObjectType()
    {
      return OBJECT_TYPE;
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="ObjectName"]/*' />
    public static string ObjectName()
    {
      return OBJECT_TYPE;
    }
    #endregion

    #region Members handling

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="RefreshCollections"]/*' />
    protected override void RefreshCollections()
    {
      // Without an identity there are no child rows to refresh.
      if (ID == System.Guid.Empty)
        return;

	
	// Only collections that a getter has already created are refreshed; the others stay null and
	// are built with a fresh query on first access.
	if (this.m_SsoManualUserManualGroups != null)
	{
	  this.m_SsoManualUserManualGroups.ForceRefresh();
	}

    if (this.m_SsoManualUserRoles != null)
    {
      this.m_SsoManualUserRoles.ForceRefresh();
    }

    if (this.m_SsoManualUserPropertyValues != null)
    {
      this.m_SsoManualUserPropertyValues.ForceRefresh();
    }
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="MakeNameUnique"]/*' />
    protected override bool MakeNameUnique()
    {
      return false;
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Clear"]/*' />
    protected internal override void Clear()
    {
      base.Clear();
      m_Name = "";
      m_Description = null;
      m_Password = null;
      m_ForcePasswordChange = false;
      m_PasswordLifetimeCheckDisabled = false;
      m_AccountDisabled = false;
      m_BadLoginCount = 0;
      m_PasswordHistory = null;
      m_Culture = null;
      m_UserSecurity = null;
      m_Validity = null;
	
	
	// Setting the collections to null makes each getter build a new one with a new query on its
	// next access.
	this.m_SsoManualUserManualGroups = null;

	this.m_SsoManualUserRoles = null;

	this.m_SsoManualUserPropertyValues = null;
    }
    #endregion

	#region DB Handling

    /// <summary>
    /// Marks this type as having lazily loaded data, which LoadLazy and FreeUnchangedLazyProperties
    /// handle for PasswordHistory.
    /// </summary>
    internal override bool SupportLazyLoading()
    {
         return true;
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="RefreshMember"]/*' />
    internal override void RefreshMember(DataRow dr)
    {
      this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
      // Name is cast without a DBNull check, so a null Name column throws InvalidCastException;
      // PasswordDate is cast the same way.
      m_Name = (String)dr[MEMBER_NAME];
      if ((!(dr[MEMBER_DESCRIPTION] is DBNull)))
      {
        m_Description = (String)dr[MEMBER_DESCRIPTION];
      }
      else
      {
        m_Description = null;
      }
      if ((!(dr[MEMBER_PASSWORD] is DBNull)))
      {
        m_Password = (String)dr[MEMBER_PASSWORD];
      }
      else
      {
        m_Password = null;
      }
      m_PasswordDate = (DateTime)dr[MEMBER_PASSWORDDATE];
      // The flags go through DWConvertion.ToBoolean and the count through Convert.ToInt32, which
      // accepts any numeric column type that fits in Int32.
      m_ForcePasswordChange = DWConvertion.ToBoolean(dr[MEMBER_FORCEPASSWORDCHANGE]);
      m_PasswordLifetimeCheckDisabled = DWConvertion.ToBoolean(dr[MEMBER_PASSWORDLIFETIMECHECKDISABLED]);
      m_AccountDisabled = DWConvertion.ToBoolean(dr[MEMBER_ACCOUNTDISABLED]);
      m_BadLoginCount = Convert.ToInt32(dr[MEMBER_BADLOGINCOUNT]);
      if ((!(dr[MEMBER_CULTURE] is DBNull)))
      {
        m_Culture = (String)dr[MEMBER_CULTURE];
      }
      else
      {
        m_Culture = null;
      }
      if ((!(dr[MEMBER_USERSECURITY] is DBNull)))
      {
        m_UserSecurity = (String)dr[MEMBER_USERSECURITY];
      }
      else
      {
        m_UserSecurity = null;
      }
      if ((!(dr[MEMBER_VALIDITY] is DBNull)))
      {
        m_Validity = (String)dr[MEMBER_VALIDITY];
      }
      else
      {
        m_Validity = null;
      }
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="UpdateMember"]/*' />
    protected override void UpdateMember(DataTable dt, ref object[] arr)
    {
      // If lazy data is not loaded yet, it is loaded first, so the PasswordHistory slot below gets
      // the stored value and not the unloaded null.
      if (!LazyLoaded()) LoadLazyProperties(true);
      // dt must contain every column: IndexOf returns -1 for a missing one, and the assignment
      // then throws IndexOutOfRangeException.
      arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
      arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
      arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
      arr[dt.Columns.IndexOf(MEMBER_PASSWORD)] = this.m_Password;
      arr[dt.Columns.IndexOf(MEMBER_PASSWORDDATE)] = this.m_PasswordDate;
      arr[dt.Columns.IndexOf(MEMBER_FORCEPASSWORDCHANGE)] = this.m_ForcePasswordChange;
      arr[dt.Columns.IndexOf(MEMBER_PASSWORDLIFETIMECHECKDISABLED)] = this.m_PasswordLifetimeCheckDisabled;
      arr[dt.Columns.IndexOf(MEMBER_ACCOUNTDISABLED)] = this.m_AccountDisabled;
      arr[dt.Columns.IndexOf(MEMBER_BADLOGINCOUNT)] = this.m_BadLoginCount;
      arr[dt.Columns.IndexOf(MEMBER_PASSWORDHISTORY)] = this.m_PasswordHistory;
      arr[dt.Columns.IndexOf(MEMBER_CULTURE)] = this.m_Culture;
      arr[dt.Columns.IndexOf(MEMBER_USERSECURITY)] = this.m_UserSecurity;
      arr[dt.Columns.IndexOf(MEMBER_VALIDITY)] = this.m_Validity;
    }
    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="UpdateMemberFinished"]/*' />
    protected override void UpdateMemberFinished()
    {
      // After a save the edited PasswordHistory counts as unchanged again, so
      // FreeUnchangedLazyProperties may drop it.
      this.m_Changed_PasswordHistory = false;
    }

    protected override void LoadLazy(DataRow dr, Boolean refresh)
    {
      // Nothing is loaded for an object that is not valid.
      if (IsValid)
      {
        // The test reduces to "not loaded yet, or refresh requested". For example, after the
        // setter assigned a value, refresh false keeps that value, while refresh true replaces it
        // with the row's value and clears the changed flag.
        if (!this.m_Lazy_PasswordHistory || (this.m_Lazy_PasswordHistory && (refresh != false)))
        {
          if ((!(dr[MEMBER_PASSWORDHISTORY] is DBNull)))
          {
            m_PasswordHistory = (String)dr[MEMBER_PASSWORDHISTORY];
          }
          else
          {
            m_PasswordHistory = null;
          }
          this.m_Lazy_PasswordHistory = true;
          this.m_Changed_PasswordHistory = false;
        }
        
      }
    }

    protected override void FreeUnchangedLazyProperties(Boolean recursive)
    {
      // Only a loaded value that was not edited is dropped; an edited one is kept until
      // UpdateMemberFinished clears its changed flag.
      if (this.m_Lazy_PasswordHistory && !this.m_Changed_PasswordHistory)
      {
        this.m_Lazy_PasswordHistory = false;
        this.m_PasswordHistory = null;
      }
      // With recursive set, the request is passed on to each child collection that has already
      // been created.
      if (recursive)
      {
        if (m_SsoManualUserManualGroups != null) m_SsoManualUserManualGroups.UnloadLazyProperties(true);
        if (m_SsoManualUserRoles != null) m_SsoManualUserRoles.UnloadLazyProperties(true);
        if (m_SsoManualUserPropertyValues != null) m_SsoManualUserPropertyValues.UnloadLazyProperties(true);
      }
    }


    #endregion

    #region Update Childs

    /// <summary>
    /// Saves this user first when it is valid and checked out or new, then the property values,
    /// manual groups and roles, in that order. The first false result stops the chain and is
    /// returned. Collections never opened are skipped, and an invalid object returns true without
    /// saving anything.
    /// </summary>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      if (IsValid)
      {
        if (IsCheckedout || IsNew)
          if (!Update(throwException)) return false;

        if (m_SsoManualUserPropertyValues != null)
          if (!m_SsoManualUserPropertyValues.UpdateChilds(recursive, throwException))
            return false;
        if (m_SsoManualUserManualGroups != null)
          if (!m_SsoManualUserManualGroups.UpdateChilds(recursive, throwException))
            return false;
        if (m_SsoManualUserRoles != null)
          if (!m_SsoManualUserRoles.UpdateChilds(recursive, throwException))
            return false;
      }
      return true;
    }
    #endregion

  #region Standard Member Properties

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="ID"]/*' />
    public Guid ID
    {
      get { return this.m_ID; }
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Oid"]/*' />
    public ObjectId Oid
    {
      // The ?? operator creates the ObjectId once and returns the same instance on later reads.
      get { return _id ?? (_id = new ObjectId(m_ID)); }
    }
    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="History"]/*' />
    public SsoManualUserHistories History
    {
      get
      {
        // The factory builds a new histories collection on every read, and nothing is cached.
        SsoManualUserHistories histories = (this.Root().Factory.CreateSsoManualUserHistories(this.Root(), this));
        return (histories);
      }
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Name"]/*' />
    public String Name
    {
      get
      {
        OnAccess();
        return m_Name;
      }
      set
      {
        // Every setter in this class follows this pattern: OnAccess only when the root allows it,
        // then assignment and SetChanged only when CanChange(true) passes; otherwise the value is
        // dropped.
        if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
        if (CanChange(true))
        {
      
          m_Name = value;
          SetChanged();
        }
      }
    }
    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Description"]/*' />
    public String Description
    {
      get
      {
        OnAccess();
        return m_Description;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
        if (CanChange(true))
        {
      
          m_Description = value;
          SetChanged();
        }
      }
    }
    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Password"]/*' />
    public String Password
    {
      get
      {
        OnAccess();
        return m_Password;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
        if (CanChange(true))
        {
      
          // The string is stored exactly as given, and UpdateMember writes it unchanged to the
          // Password column.
          m_Password = value;
          SetChanged();
        }
      }
    }
    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="PasswordDate"]/*' />
    public DateTime PasswordDate
    {
      get
      {
        OnAccess();
        return m_PasswordDate;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
        if (CanChange(true))
        {
      
          m_PasswordDate = value;
          SetChanged();
        }
      }
    }
    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="ForcePasswordChange"]/*' />
    public Boolean ForcePasswordChange
    {
      get
      {
        OnAccess();
        return m_ForcePasswordChange;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
        if (CanChange(true))
        {
      
          m_ForcePasswordChange = value;
          SetChanged();
        }
      }
    }
    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="PasswordLifetimeCheckDisabled"]/*' />
    public Boolean PasswordLifetimeCheckDisabled
    {
      get
      {
        OnAccess();
        return m_PasswordLifetimeCheckDisabled;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
        if (CanChange(true))
        {
      
          m_PasswordLifetimeCheckDisabled = value;
          SetChanged();
        }
      }
    }
    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="AccountDisabled"]/*' />
    public Boolean AccountDisabled
    {
      get
      {
        OnAccess();
        return m_AccountDisabled;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
        if (CanChange(true))
        {
      
          m_AccountDisabled = value;
          SetChanged();
        }
      }
    }
    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="BadLoginCount"]/*' />
    public Int32 BadLoginCount
    {
      get
      {
        OnAccess();
        return m_BadLoginCount;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
        if (CanChange(true))
        {
      
          // Any Int32 is accepted, including negative values.
          m_BadLoginCount = value;
          SetChanged();
        }
      }
    }
    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="PasswordHistory"]/*' />
    public String PasswordHistory
    {
      get
      {
        OnAccess();
        // Loads lazy data on first read when neither this property's flag nor the base class's
        // LazyLoaded() reports it as loaded.
        if ((!this.m_Lazy_PasswordHistory) && (!LazyLoaded()))
          LoadLazyProperties(true);
        return m_PasswordHistory;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
        if (CanChange(true))
        {
            // Assigning sets both flags, so a later LoadLazy without refresh keeps this value and
            // FreeUnchangedLazyProperties does not drop it before a save.
            m_PasswordHistory = value;
            this.m_Lazy_PasswordHistory = true;
            this.m_Changed_PasswordHistory = true;
            SetChanged();
        }
      }
    }
    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Culture"]/*' />
    public String Culture
    {
      get
      {
        OnAccess();
        return m_Culture;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
        if (CanChange(true))
        {
      
          m_Culture = value;
          SetChanged();
        }
      }
    }
    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="UserSecurity"]/*' />
    public String UserSecurity
    {
      get
      {
        OnAccess();
        return m_UserSecurity;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
        if (CanChange(true))
        {
      
          m_UserSecurity = value;
          SetChanged();
        }
      }
    }
    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Validity"]/*' />
    public String Validity
    {
      get
      {
        OnAccess();
        return m_Validity;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
        if (CanChange(true))
        {
      
          m_Validity = value;
          SetChanged();
        }
      }
    }
    #endregion
    #region Collections

	
	/// <summary>
	/// Each child collection field is null until its getter first runs and becomes null again after
	/// Clear.
	/// </summary>
	private SsoManualUserManualGroups m_SsoManualUserManualGroups;
	/// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="SsoManualUserManualGroups"]/*' />
	public SsoManualUserManualGroups SsoManualUserManualGroups
	{
	  get
	  {	
		// Created once, and only for an object with an identity; before that the getter returns
		// null. The query filters IDManualUser on this user's upper-cased GUID.
		if (m_SsoManualUserManualGroups == null && Identification() != Guid.Empty)
		{
          m_SsoManualUserManualGroups = this.Root().Factory.CreateSsoManualUserManualGroups(this, IsReadOnly);
          m_SsoManualUserManualGroups.Init(DataObjectBase.WC_PREFIX + "IDManualUser='" + Identification().ToString().ToUpper() + "'", !IsNew);
		}
		return m_SsoManualUserManualGroups;
	  }
	}

	private SsoManualUserRoles m_SsoManualUserRoles;
	/// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="SsoManualUserRoles"]/*' />
	public SsoManualUserRoles SsoManualUserRoles
	{
	  get
	  {	
		if (m_SsoManualUserRoles == null && Identification() != Guid.Empty)
		{
          m_SsoManualUserRoles = this.Root().Factory.CreateSsoManualUserRoles(this, IsReadOnly);
          // Unlike the manual groups collection, roles and property values filter on
          // IDCombAuthObj.
          m_SsoManualUserRoles.Init(DataObjectBase.WC_PREFIX + "IDCombAuthObj='" + Identification().ToString().ToUpper() + "'", !IsNew);
		}
		return m_SsoManualUserRoles;
	  }
	}

	private SsoManualUserPropertyValues m_SsoManualUserPropertyValues;
	/// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="SsoManualUserPropertyValues"]/*' />
	public SsoManualUserPropertyValues SsoManualUserPropertyValues
	{
	  get
	  {	
		if (m_SsoManualUserPropertyValues == null && Identification() != Guid.Empty)
		{
          m_SsoManualUserPropertyValues = this.Root().Factory.CreateSsoManualUserPropertyValues(this, IsReadOnly);
          m_SsoManualUserPropertyValues.Init(DataObjectBase.WC_PREFIX + "IDCombAuthObj='" + Identification().ToString().ToUpper() + "'", !IsNew);
		}
		return m_SsoManualUserPropertyValues;
	  }
	}

    #endregion
    #region automatic code generation for properties with OBJECTGROUP = SSO

    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="ValidityDate"]/*' />
    public ValidityDate ValidityDate
    {
      get
      {
        // A new ValidityDate is built from Validity on every read, so changes to the returned
        // object have no effect until it is assigned back through the setter.
        ValidityDate m_ValidityDate = new ValidityDate();
        m_ValidityDate.Deserialize(this.Validity);
        return m_ValidityDate;
      }
      set
      {
        ValidityDate m_ValidityDate = value;
        // The setter writes through the Validity property, so the CanChange and SetChanged rules
        // of that setter apply.
        this.Validity = m_ValidityDate.Serialize();
      }
    }


    /// <include file='..\..\include_server_api.xml' path='SsoManualUser/Doc[@for="Security"]/*' />
    public UserSecurity Security
    {
      get
      {
        // A new UserSecurity object is built from the UserSecurity string on every read; edits to
        // it are kept only once it is assigned back.
        UserSecurity m_UserSecurity = new UserSecurity();
        m_UserSecurity.Deserialize(this.UserSecurity);
        return m_UserSecurity;
      }
      set
      {
        UserSecurity m_UserSecurity = value;
        // The serialized text goes through the UserSecurity property setter, so its CanChange and
        // SetChanged rules apply.
        this.UserSecurity = m_UserSecurity.Serialize();
      }
    }
    #endregion
  }
}
