using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    #region CLASS: ProjectPreferredRole

/// <summary>
/// <para>
/// A ProjectPreferredRole is the class which contains the information about a preferred product department for a project. 
/// Each project should have at least one preferred product department for which at least the view authorization is granted.
/// Further authorizations will be checked as soon as a preferred product department is selected in the current session.
/// </para>
/// </summary>
public class ProjectPreferredRole : DataObjectBase
{
	#region Private attributes
		internal const string CLASSNAME     = "ProjectPreferredRole";
		internal const string OBJECT_TYPE = "PreferredModelRoleAuthorizationObject";
		internal const bool OBJECTGROUP_SSO		= false;
		
		/// <summary>
		/// Each MEMBER_ constant is both the data column name and the published property name.
		/// </summary>
		internal const string MEMBER_ID		= "ID";
		internal const string MEMBER_IDPROJECTORMODEL		= "IDProjectOrModel";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT		= "IDAuthorizationObject";
		internal const string MEMBER_IDROLE		= "IDRole";
		
		private System.Guid m_ID;
		private System.Guid m_IDProjectOrModel;
		private System.Guid m_IDAuthorizationObject;
		private System.Guid m_IDRole;
		
	#endregion
	
    #region Property names

	/// <summary>
	/// Name of the property ID
	/// </summary>
    public static string Property_ID
	{
		get { return MEMBER_ID; }
	}
	
	/// <summary>
	/// Name of the property IDProjectOrModel
	/// </summary>
    public static string Property_IDProjectOrModel
	{
		get { return MEMBER_IDPROJECTORMODEL; }
	}
	
	/// <summary>
	/// Name of the property IDAuthorizationObject
	/// </summary>
    public static string Property_IDAuthorizationObject
	{
		get { return MEMBER_IDAUTHORIZATIONOBJECT; }
	}
	
	/// <summary>
	/// Name of the property IDRole
	/// </summary>
    public static string Property_IDRole
	{
		get { return MEMBER_IDROLE; }
	}
	
	/// <summary>
	/// List of all class members
	/// </summary>
	internal override StringCollection DataMembers() 
	{
		// These names are the column names read by RefreshMember and written by UpdateMember, so
		// all three lists must stay in step.
		StringCollection	stringcoll = new StringCollection();
		
		stringcoll.Add( MEMBER_ID );
		stringcoll.Add( MEMBER_IDPROJECTORMODEL );
		stringcoll.Add( MEMBER_IDAUTHORIZATIONOBJECT );
		stringcoll.Add( MEMBER_IDROLE );
		
		return stringcoll;
	}
    #endregion

    #region Constructors
	/// <summary>
	/// Creates a new instance of ProjectPreferredRole.
	/// </summary>
	/// <param name="Parent">Collection object containing all instances of this object.</param>
	/// <param name="ReadOnly">Should ProjectPreferredRole be accessed for update?</param>
	internal protected ProjectPreferredRole(DataCollectionBase Parent, bool ReadOnly) : base( Parent, ReadOnly ) {}
	#endregion
	
	#region Private property methods

	/// <summary>
	/// Returns the identification of the object.
	/// </summary>
	/// <returns>Id which identifies the object</returns>
	public override System.Guid Identification() 
	{
		return m_ID;
	}
	
	/// <summary>
	/// set the identification to the object
	/// </summary>
	/// <param name="ID">the id</param>
	internal override void Identification(System.Guid ID)
	{
		this.m_ID = ID;
	}
	
	/// <summary>
	/// The ID column identifies the row, matching the value returned by Identification().
	/// </summary>
	internal override string IdentificationColumn()
	{
			return MEMBER_ID;
	}
	
	/// <summary>
	/// Reports OBJECTGROUP_SSO, which is false for this class.
	/// </summary>
	internal override bool IsSsoMember() 	
	{
		return OBJECTGROUP_SSO;
	}
	
	internal override bool MultipleParentType()
		{
			return true;
		}
	
	/// <summary>
	/// Returns a unique name of the object.
	/// </summary>
	/// <returns>Name which identifies the object</returns>
	public override string IdentificationName() 
	{
		// This object has no name of its own, so the name is always empty and MakeNameUnique
		// always reports false.
		return string.Empty;
	}
		
	/// <summary>
	/// Returns a string representing the class type.
	/// </summary>
	/// <returns>A string representing the class type</returns>
	public override string ObjectType()
	{
		// ObjectType and the static ObjectName return the same OBJECT_TYPE string.
		return OBJECT_TYPE;
	}
	
	/// <summary>
	/// Returns a string representing the class type.
	/// </summary>
	/// <returns>A string representing the class type</returns>
	public static string ObjectName()
	{
		return OBJECT_TYPE;
	}
		
	#endregion
		
	#region Private Method implementations

	/// <summary>
	/// Refreshes all child collections of this type.
	/// </summary>
	protected override void RefreshCollections()
	{
		if ( ID == System.Guid.Empty ) return ;
	}
	
	/// <summary>
	/// Append unique number to name.
	/// </summary>
	/// <returns>Successful</returns>
	protected override bool MakeNameUnique()
	{
		return false;
	}
		
	/// <summary>
	/// Clear the object to stadard entrys.
	/// </summary>
	protected internal override void Clear()
	{
		// Only the three link ids are reset here, and m_ID is not touched by this method.
		base.Clear();
		
		m_IDProjectOrModel = System.Guid.Empty;
		m_IDAuthorizationObject = System.Guid.Empty;
		m_IDRole = System.Guid.Empty;
	}
	
	/// <summary>
	/// Lazy loading is off, so RefreshMember loads all four ids at once.
	/// </summary>
	internal override bool SupportLazyLoading() 
	{
		return false;
	}
	
	/// <summary>
	/// Refreshes the entries of the Data Object from DataRow
	/// </summary>
	/// <param name="dr">the dataRow to get the new datas for the Entrys</param>
	internal override void RefreshMember(DataRow dr)
	{
		// Every member column must exist in the row, because the DataRow indexer throws for an
		// unknown column name. Each value is converted through its string form.
		m_ID				= DWConvertion.ToGuid( dr[ MEMBER_ID ].ToString() );
		m_IDProjectOrModel				= DWConvertion.ToGuid( dr[ MEMBER_IDPROJECTORMODEL ].ToString() );
		m_IDAuthorizationObject				= DWConvertion.ToGuid( dr[ MEMBER_IDAUTHORIZATIONOBJECT ].ToString() );
		m_IDRole				= DWConvertion.ToGuid( dr[ MEMBER_IDROLE ].ToString() );
	}
	
	/// <summary>
	/// Write all Entrys to the database
	/// </summary>
	/// <param name="dt">the Data Table to update</param>
	/// <param name="arr">all Entrys to write to the database</param>
	protected override void UpdateMember(DataTable dt, ref object[] arr)
	{
		// Column positions are looked up by name. If a column is missing, IndexOf gives -1 and the
		// array write throws IndexOutOfRangeException.
		arr[dt.Columns.IndexOf( MEMBER_ID )] = m_ID;
		arr[dt.Columns.IndexOf( MEMBER_IDPROJECTORMODEL )] = m_IDProjectOrModel;
		arr[dt.Columns.IndexOf( MEMBER_IDAUTHORIZATIONOBJECT )] = m_IDAuthorizationObject;
		arr[dt.Columns.IndexOf( MEMBER_IDROLE )] = m_IDRole;
	}
		
	/// <summary>
	/// Run after update a member.
	/// </summary>
	protected override void UpdateMemberFinished()
	{
	}
	
	/// <summary>
	/// Load all lazy loading propertys from Datarow
	/// </summary>
	/// <param name="dr"></param>
	/// <param name="refresh">Load the member new.</param>
	/// <remarks>Override in the class if needed.</remarks>
	protected override void LoadLazy(DataRow dr, bool refresh)
	{
		if (this.IsValid)
		{	
		}
	}
	
	/// <summary>
	/// Free all lazy loading propertys for that no changes are made.
	/// </summary>
	/// <remarks>Override in the class if needed.</remarks>
	protected override void FreeUnchangedLazyProperties(bool recursive)
	{
	}
	
	/// <summary>
	/// Updates the member to the database. (Root update can be called), all all contained classes should write in the cache.
	/// </summary>
	internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
	{
		// Update is attempted only for a valid object that is checked out or new. False is
		// returned only when that Update fails, and every skipped case returns true.
		if ( IsValid && (IsCheckedout || IsNew) && !Update(throwException) )
		{
			return false;
		}		
		return true;
	}
    #endregion
		
    #region Object Interface
    
    /// <summary>Get number of unique identification</summary>
    /// <value>Number of unique identification</value>
    /// <remarks>ReadOnly property</remarks>
    public System.Guid ID
    {
    	get { return m_ID; }
    }
    
    /// <summary>Get reference to Parent</summary>
    /// <value>Reference to Parent</value>
    /// <remarks>ReadOnly property</remarks>	
    public new ProjectPreferredRoles Parent 
	{
		get 
		{ 
			// OnAccess runs before the parent is returned. The cast throws if m_Parent is not a
			// ProjectPreferredRoles.
			OnAccess();
			return (ProjectPreferredRoles)m_Parent;
		}
	}
	
	/// <summary>Get reference to ProjectPreferredRoleHistories of this DataObject</summary>
    /// <value>Reference to ProjectPreferredRoleHistories</value>
    /// <remarks>ReadOnly property</remarks>	
	public ProjectPreferredRoleHistories History
	{
		get
		{
			// Each read asks the factory for a new history collection, and the result is not kept
			// on this object.
			ProjectPreferredRoleHistories	projectpreferredroles = Root().Factory.CreateProjectPreferredRoleHistories(Root(), this);
			return projectpreferredroles;
		}
	}

	/// <summary></summary>
    /// <value>Number</value>
    /// <remarks></remarks>	
    public System.Guid ProjectID
    {
    	get 
    	{ 
    		return m_IDProjectOrModel;
    	}
    	
    	// This internal setter writes the id directly, with no CanChange check, no root check and
    	// no SetChanged, unlike the Project setter.
    	internal set
    	{
    		m_IDProjectOrModel = value;
    	}
    }
    
    public Project Project
    {
    	get 
    	{
    		// An empty project id throws EmptyMemberPropertyException instead of returning null.
    		if ( m_IDProjectOrModel != System.Guid.Empty )
    		{
    			// Check if in cache and returning object
    			ITreeBase objectClass = Root().Cache.GetObject(m_IDProjectOrModel);
    			if (objectClass is Project)
    			{
    				return (Project)objectClass;
    			}
    			
    			// load the object filtered by its id
    			Projects projects = Root().Factory.CreateProjects(null, this.IsReadOnly);
    			// The filter compares ID with the GUID in upper case, for example "0A1B..." rather
    			// than "0a1b...".
    			projects.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
    			return projects[m_IDProjectOrModel];
    		}
    		else throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Project");
    	}
    	set
    	{
    		// OnAccess runs only when the root allows setters to refresh members, and it runs
    		// before CanChange is checked.
    		if (Root().AllowSetterToRefreshMember)
    		{
    		    OnAccess();
    		}

    		if (this.CanChange( true ) )
    		{
                if (value != null)
                {
				    // The linked object must belong to the same root as this object. Otherwise the
				    // exception reports both CosIDs.
				    if (this.Root() == value.Root())
                    {
                        m_IDProjectOrModel = value.Identification();
                    }
                    else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                }
                else throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Project");
                // SetChanged is reached only after a link id was stored, because a null value or
                // one from another root throws first. The same holds in the other two object
                // setters.
                SetChanged();
    		}
    	}
    }

	/// <summary></summary>
    /// <value>Number</value>
    /// <remarks></remarks>	
    public System.Guid AuthorizationObjectID
    {
    	get 
    	{ 
    		return m_IDAuthorizationObject;
    	}
    	
    	internal set
    	{
    		m_IDAuthorizationObject = value;
    	}
    }
    
    public AuthorizationObject AuthorizationObject
    {
    	get 
    	{
    		if ( m_IDAuthorizationObject != System.Guid.Empty )
    		{
    			// Check if in cache and returning object
    			ITreeBase objectClass = Root().Cache.GetObject(m_IDAuthorizationObject);
    			if (objectClass is AuthorizationObject)
    			{
    				return (AuthorizationObject)objectClass;
    			}
    			
    			// load the object filtered by its id
    			AuthorizationObjects authorizationObjects = Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
    			authorizationObjects.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
    			return authorizationObjects[m_IDAuthorizationObject];
    		}
    		else throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AuthorizationObject");
    	}
    	set
    	{
    		if (Root().AllowSetterToRefreshMember)
    		{
    		    OnAccess();
    		}

    		if (this.CanChange( true ) )
    		{
                if (value != null)
                {
				    if (this.Root() == value.Root())
                    {
                        m_IDAuthorizationObject = value.Identification();
                    }
                    else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                }
                else throw new AlnoLix.Tools.DWCoreEmptyArgumentException("AuthorizationObject");
                SetChanged();
    		}
    	}
    }

	/// <summary></summary>
    /// <value>Number</value>
    /// <remarks></remarks>	
    public System.Guid ProjectRoleID
    {
    	get 
    	{ 
    		return m_IDRole;
    	}
    	
    	internal set
    	{
    		m_IDRole = value;
    	}
    }
    
    public ProjectRole ProjectRole
    {
    	get 
    	{
    		if ( m_IDRole != System.Guid.Empty )
    		{
    			// Check if in cache and returning object
    			ITreeBase objectClass = Root().Cache.GetObject(m_IDRole);
    			if (objectClass is ProjectRole)
    			{
    				return (ProjectRole)objectClass;
    			}
    			
    			// load the object filtered by its id
    			ProjectRoles projectRoles = Root().Factory.CreateProjectRoles(null, this.IsReadOnly);
    			projectRoles.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
    			return projectRoles[m_IDRole];
    		}
    		else throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ProjectRole");
    	}
    	set
    	{
    		if (Root().AllowSetterToRefreshMember)
    		{
    		    OnAccess();
    		}

    		if (this.CanChange( true ) )
    		{
                if (value != null)
                {
				    if (this.Root() == value.Root())
                    {
                        m_IDRole = value.Identification();
                    }
                    else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                }
                else throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ProjectRole");
                SetChanged();
    		}
    	}
    }

    #endregion
}
#endregion
}
