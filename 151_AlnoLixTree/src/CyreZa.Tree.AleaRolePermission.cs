/*
 * Represents one role-to-permission link stored as three Guid columns, ID, IDRole and
 * IDPermission, which RefreshMember reads from a data row and UpdateMember writes back into a row
 * array by column name. The AleaRole and Permission properties turn the stored IDs into objects,
 * trying the root's cache before querying a fresh collection, and their setters keep only the
 * chosen object's ID. A child AleaRegisterredRolePermissions collection is created lazily and is
 * carried along by refresh, unloading and UpdateWithChildCollections.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.ServerAPI.Database;
using QuateTo.Tools;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
  public class AleaRolePermission : DataObjectBase
  {
    internal protected AleaRolePermission ( DataCollectionBase Parent , bool ReadOnly ) : base ( Parent , ReadOnly ) { }

    internal const string CLASSNAME = "AleaRolePermission";
    internal const string OBJECT_TYPE = "ProjectOrModelRolePermission";
    internal const bool OBJECTGROUP_SSO = false;

    #region Private members
    private System.Guid   m_ID           ;

    private System.Guid   m_IDRole       ;
    private System.Guid   m_IDPermission ;

    private AleaRegisterredRolePermissions m_RegisterredRolePermissions;
    #endregion // Private members

    #region Publics
    #region Property Identifiers
    public static string Property_ID { get { return MEMBER_ID; } }

    public static string Property_IDRole { get { return MEMBER_IDROLE; } }
    public static string Property_IDPermission { get { return MEMBER_IDPERMISSION; } }
    #endregion // Property Identifiers
    #endregion // Publics

    #region Self-Dependent Methods
    /// <summary>
    /// These names are both the data column names used by RefreshMember and UpdateMember and the
    /// values the Property_ identifiers return.
    /// </summary>
    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_IDROLE = "IDRole";
    internal const string MEMBER_IDPERMISSION = "IDPermission";

    internal override System.Collections.Specialized.StringCollection DataMembers ( )
    {
      return new System.Collections.Specialized.StringCollection ( ) 
        { MEMBER_ID , MEMBER_IDROLE , MEMBER_IDPERMISSION };
    }

    public override System.Guid Identification ( ) { return m_ID; }

    internal override void Identification ( System.Guid ID ) { m_ID = ID; }
    internal override string IdentificationColumn ( ) { return MEMBER_ID; }
    internal override bool IsSsoMember ( ) { return OBJECTGROUP_SSO; }
    internal override bool MultipleParentType ( ) { return true; }

    public override string IdentificationName ( ) { return String.Empty; }

    public override string ObjectType ( ) { return OBJECT_TYPE; }

    public static string ObjectName ( ) { return OBJECT_TYPE; }

    /// <summary>
    /// An object without an ID has no child rows to reload, and a child collection never read stays
    /// unloaded.
    /// </summary>
    protected override void RefreshCollections ( )
    {
      if (ID == Guid.Empty) return;

      if (m_RegisterredRolePermissions != null)
        m_RegisterredRolePermissions.ForceRefresh();

    }

    protected override bool MakeNameUnique ( ) { return false;}

    /// <summary>
    /// Only the role and permission IDs and the child collection are reset here; m_ID keeps its
    /// value.
    /// </summary>
    protected internal override void Clear ( )
    {
      base.Clear ( );

      m_IDRole = Guid.Empty;
      m_IDPermission = Guid.Empty;

      m_RegisterredRolePermissions = null;
    }

    internal override bool SupportLazyLoading ( ) { return false; }
    internal override void RefreshMember ( DataRow dr )
    {
      m_ID = dr[MEMBER_ID].ToString().ToGuid();
      m_IDRole = dr[MEMBER_IDROLE].ToString().ToGuid();
      m_IDPermission = dr[MEMBER_IDPERMISSION].ToString().ToGuid();
    }

    /// <summary>
    /// The table must contain all three columns: DataTable.Columns.IndexOf gives -1 for a missing
    /// one, and writing arr[-1] throws.
    /// </summary>
    protected override void UpdateMember ( DataTable dt , ref Object[] arr )
    {
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;

      arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
      arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
    }

    protected override void UpdateMemberFinished ( ) { }
    #endregion // Self-Dependent Methods

    #region Lazy Loading
    protected override void LoadLazy(System.Data.DataRow dr, bool refresh) { bool valid = IsValid; }

    /// <summary>
    /// Only a recursive unload reaches the child collection.
    /// </summary>
    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
      if (!recursive) return;

      if (m_RegisterredRolePermissions != null)
        m_RegisterredRolePermissions.UnloadLazyProperties(recursive);


    }
    #endregion // Lazy Loading

    #region Child collections
    /// <summary>
    /// Saves this object only when it is checked out or new, then its child collection if loaded,
    /// returning false at the first failed step; an invalid object is skipped and counts as
    /// success.
    /// </summary>
    internal override bool UpdateWithChildCollections ( bool recursive , bool throwException)
    {
      if (IsValid)
      {
        // update database
        if (IsCheckedout || IsNew)
          if (!Update(throwException)) return false;

        // update child collections
        if (m_RegisterredRolePermissions != null)
          if (!m_RegisterredRolePermissions.UpdateChilds(recursive, throwException)) return false;
      }
      return true;
    }
    #endregion //Child collections 

    #region Properties
    public System.Guid ID { get { return m_ID; } }

    public AleaRolePermissions Parent { get { OnAccess ( ); return (AleaRolePermissions) m_Parent; } }
  
    /// <summary>
    /// Each read creates a new histories object from the factory; nothing is kept.
    /// </summary>
    public AleaRolePermissionHistories History
    {
      get
      {
        AlnoLix.Tree.AleaRolePermissionHistories history = Root().Factory.CreateAleaRolePermissionHistories(Root(), this);
        return history;
      }
    }

    /// <summary>
    /// The internal setter changes the ID directly, with no CanChange check and no SetChanged call.
    /// </summary>
    public System.Guid AleaRoleID
    {
      get { return m_IDRole; }
      internal set { m_IDRole = value; }
    }

    /// <summary>
    /// An empty role ID throws EmptyMemberPropertyException. Otherwise the cache is tried first; on
    /// a miss a new parentless AleaRoles collection with this object's read-only flag is
    /// initialised with a where clause on the upper-case ID and indexed by that Guid.
    /// </summary>
    public AleaRole AleaRole
    {
      get
      {
        if( m_IDRole != System.Guid.Empty )
        {
          ITreeBase o = Root().Cache.GetObject( m_IDRole );
          if( o is AleaRole )
            return (AleaRole) o;

          AleaRoles parentCollection = Root().Factory.CreateAleaRoles( null, IsReadOnly );
          parentCollection.Init( DataObjectBase.WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper()  + "'" );
          return parentCollection[ m_IDRole ];
        }
        throw new EmptyMemberPropertyException( ObjectType( ), Identification( ), "AleaRole" );
      }
      // Null throws DWCoreEmptyArgumentException and an object from another root throws
      // InconsistentMemberPropertyException naming both CosIDs; SetChanged runs only after the ID
      // is stored, and when CanChange(true) is false the value is ignored.
      set
      {
        if( Root().AllowSetterToRefreshMember ) OnAccess( );
        if( CanChange( true ) )
        {
          if( value != null )
            if( Root( ) == value.Root( ) )
              m_IDRole = value.Identification( );
            else
              throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.Root,
                 ObjectType( ), Root( ).CosID, value.Root( ).CosID );
          else
            throw new DWCoreEmptyArgumentException( "AleaRole" );
          SetChanged( );
        }
      }
    }
   
    public System.Guid PermissionID
    {
      get { return m_IDPermission; }
      internal set { m_IDPermission = value; }
    }

    /// <summary>
    /// Resolves like AleaRole: cache first, then a Permissions collection queried by the upper-case
    /// ID, throwing EmptyMemberPropertyException when no ID is set.
    /// </summary>
    public Permission Permission
    {
      get
      {
        if( m_IDPermission != System.Guid.Empty )
        {
          ITreeBase o = Root().Cache.GetObject( m_IDPermission );
          if( o is Permission )
            return (Permission) o;

          Permissions parentCollection = Root().Factory.CreatePermissions( null, IsReadOnly );
          parentCollection.Init( DataObjectBase.WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper()  + "'" );
          return parentCollection[ m_IDPermission ];
        }
        throw new EmptyMemberPropertyException( ObjectType( ), Identification( ), "Permission" );
      }
      // Same checks as the AleaRole setter: null and cross-root values throw, and only a stored ID
      // marks the object changed.
      set
      {
        if( Root().AllowSetterToRefreshMember ) OnAccess( );
        if( CanChange( true ) )
        {
          if( value != null )
            if( Root( ) == value.Root( ) )
              m_IDPermission = value.Identification( );
            else
              throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.Root,
                 ObjectType( ), Root( ).CosID, value.Root( ).CosID );
          else
            throw new DWCoreEmptyArgumentException( "Permission" );
          SetChanged( );
        }
      }
    }
    
    /// <summary>
    /// Created on first read and kept afterwards, filtered by IDRolePerm equal to this object's
    /// upper-case ID; returns null while the ID is empty. Init gets !IsNew, so an object not yet
    /// saved passes false.
    /// </summary>
    public AleaRegisterredRolePermissions AleaRoleRegisterredRolePermissions
    {
      get 
      {
        if (m_RegisterredRolePermissions == null && Identification() != System.Guid.Empty)
        {
          m_RegisterredRolePermissions = Root().Factory.CreateAleaRegisterredRolePermissions(this, IsReadOnly);
          m_RegisterredRolePermissions.Init(DataObjectBase.WC_PREFIX + "IDRolePerm='" + Identification().ToString().ToUpper() + "'", !IsNew);
        }
        return m_RegisterredRolePermissions;

      }
      
    }
    #endregion // Properties
  }
}
