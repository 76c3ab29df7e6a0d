namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using System.Collections.Specialized;

	using AlnoLix.Tools;
	using AlnoLix.Tools.Log;

  /// <summary>
  /// A user specific setting value of a project or model.
  /// </summary>
  public class ProjectUserSetting : DataObjectBase
  {
    //
    //
    // Constants
    //
    //

    #region Constants

    internal const string CLASSNAME  = "ProjectUserSetting";
    /// <summary>
    /// The type string differs from CLASSNAME. ObjectType and ObjectName both return this value.
    /// </summary>
    internal const string OBJECT_TYPE = "ProjectOrModelUserSetting";
	internal const bool OBJECTGROUP_SSO = false;

    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
    internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
    internal const string MEMBER_IDSETTING = "IDSetting";
    internal const string MEMBER_VALUE = "Value";

  
    #endregion

    //
    //
    // Attributes
    //
    //


    #region Attributes

    private Guid m_ID;
    private Guid m_IDProjectOrModel;
    private Guid m_IDAuthorizationObject;
    private Guid m_IDSetting;
    private String m_Value;

    #endregion
  
    //
    //
    // Properties
    //
    //

    #region Properties



		#region member names / XMLColumnNames

		/// <summary>
		/// Property of the member
		/// </summary>
		static public string Property_ID{get{return MEMBER_ID;}}

		/// <summary>
		/// Property of the member.
		/// </summary>
		static public string Property_IDProjectOrModel{get{return MEMBER_IDPROJECTORMODEL;}}

		/// <summary>
		/// Property of the member.
		/// </summary>
		static public string Property_IDAuthorizationObject{get{return MEMBER_IDAUTHORIZATIONOBJECT;}}

		/// <summary>
		/// Property of the member.
		/// </summary>
		static public string Property_IDSetting{get{return MEMBER_IDSETTING;}}

		/// <summary>
		/// Property of the member.
		/// </summary>
		static public string Property_Value{get{return MEMBER_VALUE;}}

		#endregion

    #endregion

    #region DataMembers

    /// <summary>
    /// Returns all the member names of the class as string.
    /// </summary>
    internal override StringCollection DataMembers()
    {
      // These names must match the column names used by RefreshMember and UpdateMember.
      StringCollection members = new StringCollection();
      members.Add(MEMBER_ID);
      members.Add(MEMBER_IDPROJECTORMODEL);
      members.Add(MEMBER_IDAUTHORIZATIONOBJECT);
      members.Add(MEMBER_IDSETTING);
      members.Add(MEMBER_VALUE);
      return members;
    }
    #endregion
  
    //
    //
    // Constructor
    //
    //

    #region Constructor
 
    /// <summary>
    ///   The constructor requests an instance of a collection as an argument.
    ///   This collection needs to derive from DataCollectionBase.
    /// </summary>
    protected internal ProjectUserSetting(DataCollectionBase Parent, Boolean ReadOnly) : base(Parent, ReadOnly)
    {
    }


    #endregion

    //
    //
    // Interface implementation
    //
    //


    #region Override functions


    /// <summary>
    /// Implementation of interface member.
    /// </summary>
    public override Guid Identification()
    {
      return m_ID;
    }


    /// <summary>
    /// Setting the column as identification.
    /// </summary>
    internal override void Identification(Guid ID)
    {
      m_ID = ID;
    }

    /// <summary>
    /// Returns the column name that indicates the identification and name.
    /// </summary>
    internal override string IdentificationColumn()
    {
      return MEMBER_ID;
    }


	/// <summary>
	/// For SSO tables this method only returns true.
	/// </summary>
	internal override bool IsSsoMember()
	{
		return false;
	}

    internal override bool MultipleParentType()
    {
      return true;
    }

    /// <summary>
    /// Returns an empty name, this object has no name of its own.
    /// </summary>
    public override string IdentificationName()
    {
      return string.Empty;
    }
    
    /// <summary>
    /// Returns the object type of the class as string for the user.
    /// </summary>
    public override string ObjectType()
    {
      return OBJECT_TYPE;
    }

    /// <summary>
    /// Returns the object type of the class as string.
    /// </summary>
    public static string ObjectName() 
    {
      return OBJECT_TYPE;
    } 


    protected override void RefreshCollections()
    {
    }


    /// <summary>
    /// Make the name unique after objects refresh
    /// </summary>
    protected override bool MakeNameUnique()
    {
      // The object has no name of its own (IdentificationName is empty), so there is nothing to
      // make unique.
      return false;
    }

    #endregion

    /// <summary>
    /// Clears the instance members
    /// </summary>
    protected internal override void Clear()
    {
      base.Clear();
      // m_ID is not reset here, so the object keeps its identity after Clear.
      m_IDProjectOrModel = Guid.Empty;
      m_IDAuthorizationObject = Guid.Empty;
      m_IDSetting = Guid.Empty;
      m_Value = null;
    }

    //
    //
    // IO
    //
    //

    #region IO

    #region Updating / Refreshing ( database mediation through dynamic table mapping )

    /// <summary>
    ///   If lazy loading is active for a class it will return true
    /// </summary>
    internal override bool SupportLazyLoading()
    {

      return false;
    }

    /// <summary>
    /// This function uses generic data types ( all object which derive from System.Object  )
    /// to refresh the member of this class.
    /// </summary>
    internal override void RefreshMember(System.Data.DataRow dr)
    {
      // ID, IDProjectOrModel and IDSetting are read without the DBNull check used for the other
      // two columns.
      m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
      m_IDProjectOrModel = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
      // IDAuthorizationObject may be NULL in the table. DBNull becomes Guid.Empty here, and
      // UpdateMember turns Guid.Empty back into DBNull, so a row with no authorization object
      // stays NULL after a round trip.
      if(!(dr[MEMBER_IDAUTHORIZATIONOBJECT] is DBNull))
        m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
      else
        m_IDAuthorizationObject = Guid.Empty;
      m_IDSetting = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
      // A NULL Value column is held as a null string.
      if(!(dr[MEMBER_VALUE] is DBNull))
        m_Value = (string) dr[MEMBER_VALUE];
      else
        m_Value = null;
    }
    
    /// <summary>
    /// This function uses generic data types ( optionally attribute changed ) to 
    /// update the contents of the corresponding row of the class.
    /// </summary>
    protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
    {
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
      if(m_IDAuthorizationObject == Guid.Empty)
        arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = DBNull.Value;
      else
        arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
      arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
      arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
    }
  
    /// <summary>
    /// This function finish the handling of changed attributes, update of database.
    /// </summary>
    protected override void UpdateMemberFinished()
    {
    }


    /// <summary>
    /// Initialise the lazy loadable properties
    /// </summary>
    protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
    {
    }

    /// <summary>
    /// Free unchanged lazy properties
    /// </summary>
    protected override void FreeUnchangedLazyProperties(bool recursive)
    {

    }

    /// <summary>
    /// Update this object and all its children recursively
    /// </summary>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
		// Only a valid object that is checked out or new is written; any other state returns true
		// without touching the database. There are no child collections, so recursive has no
		// effect.
		if (IsValid == true && (IsCheckedout == true || IsNew == true))
			if (Update(throwException) == false) return false;
	
		return true;
    }
    #endregion
    #endregion

    //
    //
    // Members
    //
    //

    #region Members

    /// <summary>
    /// Gets the primary key of the object.
    /// </summary>
    public Guid ID
    {
      get
      {
        return m_ID;
      }
    }

    /// <summary>
    /// Returns the collection that this member belongs to.
    /// </summary>
    public ProjectUserSettings Parent
    {
      get
      {
        OnAccess();
        return (ProjectUserSettings)m_Parent;
      }
    }

    /// <summary>
    /// Returns the collection that holds the history of this object.
    /// </summary>
    public ProjectUserSettingHistories History
    {
      get
      {
        // A new history collection is created on every access and is not cached.
        ProjectUserSettingHistories HistoryColl = this.Root().Factory.CreateProjectUserSettingHistories(this.Root(), this);
        return HistoryColl;
      }
    }


    /// <summary>
    /// Accessor to get or retreive the value of the attribute( Guid) field.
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
				// The member is refreshed before assignment only when the root allows it. If
				// CanChange is false, the value is not stored and nothing is marked changed.
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if( CanChange(true) )  
				{
					m_IDProjectOrModel = value;
					SetChanged();
				}
			}
    }

    /// <summary>
    /// Returns the object to which this GUID points.
    /// </summary>
    public Project ProjectOrModel
    {
      get
      {
        if(m_IDProjectOrModel != Guid.Empty)
        {
          // Lookup order is the cache first, then a query for the single row with the upper-case
          // ID. Guid.Empty returns null without a query.
          ITreeBase obj = this.Root().Cache.GetObject(m_IDProjectOrModel);
          if(obj is Project)
            return (Project)obj;

          Projects coll = this.Root().Factory.CreateProjects(null, IsReadOnly);
          coll.Init(WC_PREFIX + "ID='"+m_IDProjectOrModel.ToString().ToUpper()+"'");
          return coll[m_IDProjectOrModel];
        }
        return null;
      }
    }


    /// <summary>
    /// Accessor to get or retreive the value of the attribute( Guid) field.
    /// </summary>
    public Guid AuthorizationObjectID
    {
      get
      {
        // Unlike IDProjectOrModel, this getter does not call OnAccess, so it returns the field as
        // currently loaded. The same holds for SettingID.
        return m_IDAuthorizationObject;
      }
      // This internal setter skips CanChange and SetChanged, so a value set here is not flagged as
      // changed. The same holds for SettingID.
      internal set
      {
				m_IDAuthorizationObject = value;
      }
    }

    /// <summary>
    /// Returns the object to which this GUID points.
    /// </summary>
    public AuthorizationObject AuthorizationObject
    {
      get
      {
        OnAccess();
        if(m_IDAuthorizationObject != Guid.Empty)
        {
          ITreeBase obj = this.Root().Cache.GetObject(m_IDAuthorizationObject);
          if(obj is AuthorizationObject)
            return (AuthorizationObject)obj;

          AuthorizationObjects coll = this.Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
          coll.Init(WC_PREFIX + "ID='"+m_IDAuthorizationObject.ToString().ToUpper()+"'");
          return coll[m_IDAuthorizationObject];
        }
        return null;
      }
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if( CanChange(true) )  
				{
					if(value != null)
					{
						// An authorization object from another root, or null, clears the link to
						// Guid.Empty without an error.
						if(this.Root() == value.Root())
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


    /// <summary>
    /// Accessor to get or retreive the value of the attribute( Guid) field.
    /// </summary>
    public Guid SettingID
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

		/// <summary>
		/// Returns the object to which this GUID points.
		/// </summary>
		public Setting Setting
		{
			get
			{
        OnAccess();
				if(m_IDSetting != Guid.Empty)
				{
          ITreeBase obj = this.Root().Cache.GetObject(m_IDSetting);
          if(obj is Setting)
            return (Setting)obj;

          Settings coll = this.Root().Factory.CreateSettings(null, IsReadOnly);
          coll.Init(WC_PREFIX + "ID='"+m_IDSetting.ToString().ToUpper()+"'");
          return coll[m_IDSetting];
				}
        throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Setting" );	
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if( CanChange(true) )  
				{
					if(value != null)
					{
						// Setting is mandatory: a foreign root or null throws, and the getter
						// throws when the ID is empty. AuthorizationObject, by contrast, accepts
						// both and just clears the link.
						if(this.Root() == value.Root())
						{
							m_IDSetting = value.Identification();
						}
						else
						{
              throw new InconsistentMemberPropertyException(
					      InconsistentMemberPropertyException.Property.Root, ObjectType(), 
					      Root().CosID, value.Root().CosID);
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
    /// Accessor to get or retreive the value of the attribute( string) field.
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
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if( CanChange(true) )  
				{
					m_Value = value;
					SetChanged();
				}
			}
    }

    #endregion
	} // ProjectUserSetting
} 
