using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Register link between repository role & authorization object
  /// </summary>
  public class AuthorizationObjectRepositoryRole : DataObjectBase
  {
    internal const string CLASSNAME = "AuthorizationObjectRepositoryRole";
    internal const string OBJECT_TYPE = "AuthorizationObjectRepositoryRole";
    internal const bool OBJECTGROUP_SSO = false;

    //
    // Member names
    //
    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_IDREPOSITORYROLE = "IDRepositoryRole";
    internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";

    //
    // Property backends
    //
    private Guid m_ID;
    private Guid m_IDRepositoryRole;
    private Guid m_IDAuthorizationObject;

    //
    // Property names
    //
    public static string Property_ID { get { return (MEMBER_ID); } }
    public static string Property_IDRepositoryRole { get { return (MEMBER_IDREPOSITORYROLE); } }
    public static string Property_IDAuthorizationObject { get { return (MEMBER_IDAUTHORIZATIONOBJECT); } }

    /// <summary>
    /// Lists the same three column names that RefreshMember reads and UpdateMember writes.
    /// </summary>
    internal override StringCollection DataMembers()
    {
      StringCollection result = new StringCollection();
      result.Add(MEMBER_ID);
      result.Add(MEMBER_IDREPOSITORYROLE);
      result.Add(MEMBER_IDAUTHORIZATIONOBJECT);

      return result;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="Parent">the collection object that items will belong to.</param>
    protected internal AuthorizationObjectRepositoryRole(DataCollectionBase Parent, bool ReadOnly) :
      base(Parent, ReadOnly)
    {
    }

    /// <summary>
    /// Accessor for Identification field.
    /// </summary>
    public override Guid Identification()
    {
      return (m_ID);
    }
    internal override void Identification(Guid ID)
    {
      m_ID = ID;
    }
    internal override string IdentificationColumn() { return MEMBER_ID; }

    internal override bool IsSsoMember()
    {
      return false;
    }

    internal override bool MultipleParentType()
    {
      return true;
    }

    public override string IdentificationName()
    {
      // A link has no name of its own, so the name is empty and MakeNameUnique reports false.
      return string.Empty;
    }

    public override string ObjectType()
    {
      return AuthorizationObjectRepositoryRole.OBJECT_TYPE;
    }

    public static string ObjectName()
    {
      return AuthorizationObjectRepositoryRole.CLASSNAME;
    }

    protected override void RefreshCollections()
    {
    }

    protected override bool MakeNameUnique()
    {
      return false;
    }

    /// <summary>
    /// This function clears the members of any state and resets them to a default empty value. 
    /// </summary>
    protected internal override void Clear()
    {
      // After clearing, both links are Guid.Empty, so the RepositoryRole and AuthorizationObject
      // getters throw until they are set again.
      base.Clear();
      m_IDRepositoryRole = Guid.Empty;
      m_IDAuthorizationObject = Guid.Empty;
    }

    /// <summary>
    /// Support dynamic properties loading when object is persistent 
    /// - set SupportLazyLoading to true if object has NeedsLazyLoading() && supports laziliness,
    /// - false otherwise
    /// </summary>
    internal override bool SupportLazyLoading()
    {
      // All three columns load eagerly in RefreshMember, so LoadLazy and
      // FreeUnchangedLazyProperties have nothing to do.
      return false;
    }

    /// <summary>
    /// This function refreshes the members with values from a record. the passed record can be invalid.
    /// </summary>
    internal override void RefreshMember(DataRow dr)
    {
      m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
      m_IDRepositoryRole = DWConvertion.ToGuid(dr[MEMBER_IDREPOSITORYROLE].ToString());
      m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
    
    }

    /// <summary>
    /// This function refreshes the data members with values from the members.
    /// </summary>
    protected override void UpdateMember(DataTable dt, ref object[] arr)
    {
      // Positions are found by column name, so the table's column order does not matter; a missing
      // column makes IndexOf return -1 and the assignment throws.
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_IDREPOSITORYROLE)] = m_IDRepositoryRole;
      arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
    }

    protected override void UpdateMemberFinished()
    {
    }

    protected override void LoadLazy(DataRow dr, bool refresh)
    {
    }

    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
    }

    /// <summary>
    /// Update child collections with parent's modifications.
    /// Call this function only if object is not new or has changed.
    /// This method is optional and only used for hierarchy data guarantee.
    /// </summary>
    /// <returns>true if all child objects were updated, false otherwise</returns>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      // This link has no child collections, so only the object itself is written, and only when it
      // is valid and either checked out or new. Nothing to write counts as success.
      if (IsValid && (IsCheckedout || IsNew))
      {
        if (!Update(throwException))
          return false;
      }
      return true;
    }

    /// <summary>
    /// Gets the unique identifier of this object.
    /// </summary>
    public Guid ID
    {
      get
      {
        return m_ID;
      }
    }

    /// <summary>
    /// Gets the collection where this object belongs.
    /// </summary>
    public new AuthorizationObjectRepositoryRoles Parent
    {
      get
      {
        OnAccess();
        return ((AuthorizationObjectRepositoryRoles)m_Parent);
      }
    }

    /// <summary>
    /// Gets a collection of history entries for the IDAuthorizationObjectRepositoryRole object.
    /// </summary>
    public AuthorizationObjectRepositoryRoleHistories History
    {
      get
      {
        // Each read calls the factory again; nothing is held on this object.
        AuthorizationObjectRepositoryRoleHistories result = Root().Factory.CreateAuthorizationObjectRepositoryRoleHistories(Root(), this);
        return result;
      }
    }

    ///<summary>
    /// Gets/Sets The Unique identfier of the parent RepositoryRole object.
    /// </summary>
    public Guid RepositoryRoleID
    {
      get
      {
        return m_IDRepositoryRole;
      }
      // The internal setter skips CanChange and does not call SetChanged.
      internal set
      {
        m_IDRepositoryRole = value;
      }
    }
    /// <summary>
    /// Gets/Sets the associated RepositoryRole object.
    /// </summary>
    public RepositoryRole RepositoryRole
    {
      get
      {
        // An empty link throws EmptyMemberPropertyException rather than returning null.
        if (m_IDRepositoryRole != Guid.Empty)
        {
          // The root's cache is tried first; only on a miss is a collection loaded, filtered on
          // the upper-cased ID.
          ITreeBase tree = Root().Cache.GetObject(m_IDRepositoryRole);
          if (tree is RepositoryRole)
            return ((RepositoryRole)tree);
          RepositoryRoles coll = Root().Factory.CreateRepositoryRoles(null, IsReadOnly);
          coll.Init(WC_PREFIX + "ID='" + m_IDRepositoryRole.ToString().ToUpper() + "'");
          // If the row is not found, the result is null, or an exception when the root's
          // IndexerThrowsException is set.
          return coll[m_IDRepositoryRole];
        }
        else
          throw (new EmptyMemberPropertyException(ObjectType(), Identification(), "RepositoryRole"));
      }
      set
      {
        // OnAccess runs only when the root allows setters to refresh the member.
        if (Root().AllowSetterToRefreshMember)
        {
          OnAccess();
        }

        // When CanChange is false the assignment is skipped without error. Null and a role from
        // another root both throw, and SetChanged runs only after a successful assignment.
        if (CanChange(true))
        {
          if (value != null)
          {
            if (Root() == value.Root())
              m_IDRepositoryRole = value.Identification();
            else
              throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
          }
          else
            throw new DWCoreEmptyArgumentException("RepositoryRole");
          SetChanged();
        }
      }
    }
    ///<summary>
    /// Gets/Sets The Unique identfier of the parent AuthorizationObject object.
    /// </summary>
    public Guid AuthorizationObjectID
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
    /// <summary>
    /// Gets/Sets the associated AuthorizationObject object.
    /// </summary>
    public AuthorizationObject AuthorizationObject
    {
      get
      {
        // Same lookup as RepositoryRole: an empty ID throws, the cache is tried first, then a
        // filtered load whose missing result follows IndexerThrowsException.
        if (m_IDAuthorizationObject != Guid.Empty)
        {
          ITreeBase tree = Root().Cache.GetObject(m_IDAuthorizationObject);
          if (tree is AuthorizationObject)
            return ((AuthorizationObject) tree);
          AuthorizationObjects coll = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
          coll.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
          return coll[m_IDAuthorizationObject];
        }
        else
          throw (new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject"));
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
        {
          OnAccess();
        }

        // Same rules as the RepositoryRole setter: skipped when CanChange is false, throws on null
        // or a foreign root.
        if (CanChange(true))
        {
          if (value != null)
          {
            if (Root() == value.Root())
              m_IDAuthorizationObject = value.Identification();
            else
              throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
          }
          else
            throw new DWCoreEmptyArgumentException("AuthorizationObject");
          SetChanged();
        }
      }
    }
  }
}
