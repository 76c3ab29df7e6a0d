using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlTypes;

using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Defines the AleaUserPermission class by inheriting from <see cref="DataObjectBase"/>.
  /// Legt die AleaUserPermission-Klasse fest, indem diese von <see cref="DataObjectBase"/> erbt.
  /// </summary>
  public class AleaUserPermission : DataObjectBase
  {
    #region Class Constants

    internal const string CLASSNAME = "AleaUserPermission";
    /// <summary>
    /// This is the same type string that the ApplicationPlanningUserPermissions collection reports.
    /// </summary>
    internal const string OBJECT_TYPE = "ProjectOrModelUserPermission";
    internal const bool OBJECTGROUP_SSO = false;
    /// <summary>
    /// These names are the database columns read in RefreshMember and written in UpdateMember.
    /// </summary>
    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_IDPERMISSION = "IDPermission";
    internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
    internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
    #endregion

    #region Class variables

    private System.Guid m_ID;
    private System.Guid m_IDPermission;
    private System.Guid m_IDAuthorizationObject;
    private System.Guid m_IDProjectOrModel;
    #endregion

    #region Class properties



    /// <summary>
    /// Returns the ID of the attribut.<br />
    /// Gibt die ID vom Attribut zurück.
    /// </summary>
    public static string Property_ID
    {
      get { return MEMBER_ID; }
    }

    /// <summary>
    /// Returns the ID of the attribut.<br />
    /// Gibt die ID vom Attribut zurück.
    /// </summary>
    public static string Property_IDPermission
    {
      get { return MEMBER_IDPERMISSION; }
    }

    /// <summary>
    /// Returns the ID of the attribut.<br />
    /// Gibt die ID vom Attribut zurück.
    /// </summary>
    public static string Property_IDAuthorizationObject
    {
      get { return MEMBER_IDAUTHORIZATIONOBJECT; }
    }

    /// <summary>
    /// Returns the ID of the attribut.<br />
    /// Gibt die ID vom Attribut zurück.
    /// </summary>
    public static string Property_IDProjectOrModel
    {
      get { return MEMBER_IDPROJECTORMODEL; }
    }
    #endregion

    #region Construction/methods

    /// <summary>
    /// Keep this list in step with RefreshMember and UpdateMember.
    /// </summary>
    internal override StringCollection DataMembers()
    {
      return (new StringCollection { MEMBER_ID, MEMBER_IDPERMISSION, MEMBER_IDAUTHORIZATIONOBJECT, MEMBER_IDPROJECTORMODEL });
    }


    protected internal AleaUserPermission(DataCollectionBase Parent, bool ReadOnly)
      :
      base(Parent, ReadOnly)
    {
    }

    #endregion

    #region Overrides

    /// <summary>
    /// <inheritdoc cref="DataObjectBase.Identification()" /><br/>
    /// <inheritdoc cref="DataObjectBase.Identification()" />
    /// </summary>
    public override System.Guid Identification()
    {
      return this.m_ID;
    }

    /// <summary>
    /// Sets the key directly, without CanChange or SetChanged.
    /// </summary>
    internal override void Identification(System.Guid ID)
    {
      this.m_ID = ID;
    }

    internal override string IdentificationColumn()
    {
      return (MEMBER_ID);
    }

    internal override bool IsSsoMember()
    {
      return (OBJECTGROUP_SSO);
    }
    internal override bool MultipleParentType() { return (true); }

    /// <summary>
    /// <inheritdoc cref="DataObjectBase.IdentificationName()" /><br/>
    /// <inheritdoc cref="DataObjectBase.IdentificationName()" />
    /// </summary>
    public override string IdentificationName()
    {
      // The record has no name of its own, so an empty string is returned.
      return string.Empty;
    }

    /// <summary>
    /// <inheritdoc cref="DataObjectBase.ObjectType()" /><br/>
    /// <inheritdoc cref="DataObjectBase.ObjectType()" />
    /// </summary>
    public override string ObjectType()
    {
      return (OBJECT_TYPE);
    }

    /// <summary>
    /// <inheritdoc cref="DataObjectBase.ObjectName()" /><br/>
    /// <inheritdoc cref="DataObjectBase.ObjectName()" />
    /// </summary>
    public new static string ObjectName()
    {
      return (OBJECT_TYPE);
    }

    /// <summary>
    /// <inheritdoc cref="DataObjectBase.RefreshCollections()" /><br/>
    /// <inheritdoc cref="DataObjectBase.RefreshCollections()" />
    /// </summary>
    protected override void RefreshCollections()
    {
    }

    /// <summary>
    /// <inheritdoc cref="DataObjectBase.MakeNameUnique()" /><br/>
    /// <inheritdoc cref="DataObjectBase.MakeNameUnique()" />
    /// </summary>
    protected override bool MakeNameUnique()
    {
      return (false);
    }

    /// <summary>
    /// <inheritdoc cref="DataObjectBase.Clear()" /><br/>
    /// <inheritdoc cref="DataObjectBase.Clear()" />
    /// </summary>
    protected internal override void Clear()
    {
      // Resetting the linked IDs to Guid.Empty makes the Permission, AuthorizationObject and Alea
      // getters throw EmptyMemberPropertyException. m_ID is not reset here.
      base.Clear();
      this.m_IDPermission = System.Guid.Empty;
      this.m_IDAuthorizationObject = System.Guid.Empty;
      this.m_IDProjectOrModel = System.Guid.Empty;
    }

    /// <summary>
    /// <inheritdoc cref="DataObjectBase.SupportLazyLoading()" /><br/>
    /// <inheritdoc cref="DataObjectBase.SupportLazyLoading()" />
    /// </summary>
    internal override bool SupportLazyLoading()
    {
      // Lazy loading is off, which is why LoadLazy and FreeUnchangedLazyProperties are empty.
      return false;
    }

    internal override void RefreshMember(DataRow dr)
    {
      // Each column is read through its text form and DWConvertion.ToGuid. m_ID is also taken from
      // the row.
      this.m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
      this.m_IDPermission = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
      this.m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
      this.m_IDProjectOrModel = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());

    }

    /// <summary>
    /// <inheritdoc cref="DataObjectBase.UpdateMember(DataTable,ref object[])" /><br/>
    /// <inheritdoc cref="DataObjectBase.UpdateMember(DataTable,ref object[])" />
    /// </summary>
    /// <param name="dt"><inheritdoc cref="DataObjectBase.UpdateMember(DataTable,ref object[])" /></param>
    /// <param name="arr"><inheritdoc cref="DataObjectBase.UpdateMember(DataTable,ref object[])" /></param>
    protected override void UpdateMember(DataTable dt, ref object[] arr)
    {
      // DataColumnCollection.IndexOf returns -1 for an absent column, so the table must hold all
      // four columns or the array write throws.
      arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
      arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = this.m_IDPermission;
      arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = this.m_IDAuthorizationObject;
      arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = this.m_IDProjectOrModel;

    }

    /// <summary>
    /// <inheritdoc cref="DataObjectBase.UpdateMemberFinished()" /><br/>
    /// <inheritdoc cref="DataObjectBase.UpdateMemberFinished()" />
    /// </summary>
    protected override void UpdateMemberFinished()
    {
    }
    #region Lazy Load

    /// <summary>
    /// <inheritdoc cref="DataObjectBase.LoadLazy(DataRow, bool)" /><br/>
    /// <inheritdoc cref="DataObjectBase.LoadLazy(DataRow, bool)" />
    /// </summary>
    /// <param name="dr"><inheritdoc cref="DataObjectBase.LoadLazy(DataRow, bool)" /></param>
    /// <param name="refresh"><inheritdoc cref="DataObjectBase.LoadLazy(DataRow, bool)" /></param>
    protected override void LoadLazy(DataRow dr, bool refresh)
    {
    }

    /// <summary>
    /// <inheritdoc cref="DataObjectBase.FreeUnchangedLazyProperties(bool)" /><br/>
    /// <inheritdoc cref="DataObjectBase.FreeUnchangedLazyProperties(bool)" />
    /// </summary>
    /// <param name="recursive"><inheritdoc cref="DataObjectBase.FreeUnchangedLazyProperties(bool)" /></param>
    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
    }

    /// <summary>
    /// <inheritdoc cref="DataObjectBase.UpdateWithChildCollections(bool,bool)" /><br/>
    /// <inheritdoc cref="DataObjectBase.UpdateWithChildCollections(bool,bool)" />
    /// </summary>
    /// <param name="recursive"><inheritdoc cref="DataObjectBase.UpdateWithChildCollections(bool,bool)" /></param>
    /// <param name="throwException"><inheritdoc cref="DataObjectBase.UpdateWithChildCollections(bool,bool)" /></param>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      // Only a valid object that is checked out or new is written. In every other case, and after
      // a successful update, true is returned.
      if (this.IsValid)
      {
        if (IsCheckedout || IsNew)
        {
          if (Update(throwException) == false)
          {
            return false;
          }
        }
      }
      return true;
    }
    #endregion

    #endregion

    #region Members

    /// <summary>
    /// Returns the ID of the <see cref="AleaUserPermission"/>.<br />
    /// Gibt die ID der <see cref="AleaUserPermission"/> zurück.
    /// </summary>
    public System.Guid ID
    {
      get { return this.m_ID; }
    }

    #region Properties

    /// <summary>
    /// Returns the <see cref="AleaUserPermissions">collection list</see> where the <see cref="AleaUserPermission"/> is included.<br/>
    /// Gibt die <see cref="AleaUserPermissions">Auflistung</see> zurück, in der die <see cref="AleaUserPermission"/> enthalten ist.
    /// </summary>
    public AleaUserPermissions Parent
    {
      get
      {
        this.OnAccess();
        // The cast requires the owning collection to be an AleaUserPermissions.
        return (AleaUserPermissions)this.m_Parent;
      }
    }
    /// <summary>
    /// Returns the linked object <see cref="AleaUserPermission">History</see> without evaluation.<br />
    /// Gibt die verknüpften Objekte <see cref="AleaUserPermission">History</see> ohne Auswertung zurück.
    /// </summary>
    public AleaUserPermissionHistories History
    {
      get
      {
        // A new collection is built on every access; nothing is kept on this object.
        AleaUserPermissionHistories list = this.Root().Factory.CreateAleaUserPermissionHistories(this.Root(), this);
        return (list);
      }
    }

    /// <summary>
    /// Permission ID of the <see cref="AleaUserPermission"/>.<br />
    /// Permission ID der <see cref="AleaUserPermission"/>.<br/>
    /// </summary>
    public System.Guid PermissionID
    {
      get { return (this.m_IDPermission); }
      // The internal setter bypasses CanChange, the root check and SetChanged.
      internal set { this.m_IDPermission = value; }
    }

    /// <summary>
    /// Permission of the <see cref="AleaUserPermission"/>.<br />
    /// Permission der <see cref="AleaUserPermission"/>.<br/>
    /// </summary>
    public Permission Permission
    {
      get
      {
        // Resolution order: an empty ID throws, then the root's cache is tried, then a query for
        // that one ID.
        if (this.m_IDPermission != System.Guid.Empty)
        {
          ITreeBase iObj = this.Root().Cache.GetObject(this.m_IDPermission);
          if (iObj is Permission)
            return ((Permission)iObj);

          Permissions col = this.Root().Factory.CreatePermissions(null, this.IsReadOnly);
          // The filter is WC_PREFIX followed by ID='…', holding the GUID in its default hyphenated
          // form in upper case: 36 characters between the quotes.
          col.Init(WC_PREFIX + MEMBER_ID + "='" + this.m_IDPermission.ToString().ToUpper() + "'");
          // A row that is not found gets the collection's key-indexer behaviour for a missing key.
          return (col[this.m_IDPermission]);
        }
        throw new Tree.EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Permission");
      }
      set
      {
        // OnAccess runs before the change only when the root's AllowSetterToRefreshMember is set.
        if (this.Root().AllowSetterToRefreshMember)
        {
          OnAccess();
        }
        // When CanChange returns false, nothing is assigned and the object is not marked changed.
        if (this.CanChange(true))
        {
          if (value != null)
          {
            // The linked object must share this object's root. Otherwise the exception reports
            // both CosID values.
            if (this.Root() == value.Root())
              this.m_IDPermission = value.Identification();
            else
              throw new Tree.InconsistentMemberPropertyException(Tree.InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
          }
          else
          {
            // Null is rejected, so this setter cannot clear the link.
            throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Permission");
          }
          this.SetChanged();
        }
      }
    }

    /// <summary>
    /// AuthorizationObject ID of the <see cref="AleaUserPermission"/>.<br />
    /// AuthorizationObject ID der <see cref="AleaUserPermission"/>.<br/>
    /// </summary>
    public System.Guid AuthorizationObjectID
    {
      get { return (this.m_IDAuthorizationObject); }
      internal set { this.m_IDAuthorizationObject = value; }
    }

    /// <summary>
    /// AuthorizationObject of the <see cref="AleaUserPermission"/>.<br />
    /// AuthorizationObject der <see cref="AleaUserPermission"/>.<br/>
    /// </summary>
    public AuthorizationObject AuthorizationObject
    {
      get
      {
        if (this.m_IDAuthorizationObject != System.Guid.Empty)
        {
          ITreeBase iObj = this.Root().Cache.GetObject(this.m_IDAuthorizationObject);
          if (iObj is AuthorizationObject)
            return ((AuthorizationObject)iObj);

          AuthorizationObjects col = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
          // This is the same lookup as Permission, run against authorization objects.
          col.Init(WC_PREFIX + MEMBER_ID + "='" + this.m_IDAuthorizationObject.ToString().ToUpper() + "'");
          return (col[this.m_IDAuthorizationObject]);
        }
        throw new Tree.EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AuthorizationObject");
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
        {
          OnAccess();
        }
        if (this.CanChange(true))
        {
          if (value != null)
          {
            if (this.Root() == value.Root())
              this.m_IDAuthorizationObject = value.Identification();
            else
              throw new Tree.InconsistentMemberPropertyException(Tree.InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
          }
          else
          {
            throw new AlnoLix.Tools.DWCoreEmptyArgumentException("AuthorizationObject");
          }
          this.SetChanged();
        }
      }
    }

    /// <summary>
    /// Alea ID of the <see cref="AleaUserPermission"/>.<br />
    /// Alea ID der <see cref="AleaUserPermission"/>.<br/>
    /// </summary>
    public System.Guid AleaID
    {
      // AleaID maps to the IDProjectOrModel column.
      get { return (this.m_IDProjectOrModel); }
      internal set { this.m_IDProjectOrModel = value; }
    }

    /// <summary>
    /// Alea of the <see cref="AleaUserPermission"/>.<br />
    /// Alea der <see cref="AleaUserPermission"/>.<br/>
    /// </summary>
    public Alea Alea
    {
      get
      {
        if (this.m_IDProjectOrModel != System.Guid.Empty)
        {
          ITreeBase iObj = this.Root().Cache.GetObject(this.m_IDProjectOrModel);
          if (iObj is Alea)
            return ((Alea)iObj);

          Aleas col = this.Root().Factory.CreateAleas(null, this.IsReadOnly);
          col.Init(WC_PREFIX + MEMBER_ID + "='" + this.m_IDProjectOrModel.ToString().ToUpper() + "'");
          return (col[this.m_IDProjectOrModel]);
        }
        throw new Tree.EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Alea");
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
        {
          OnAccess();
        }
        if (this.CanChange(true))
        {
          if (value != null)
          {
            // Only an Alea from the same root is accepted, as with the other two links.
            if (this.Root() == value.Root())
              this.m_IDProjectOrModel = value.Identification();
            else
              throw new Tree.InconsistentMemberPropertyException(Tree.InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
          }
          else
          {
            throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Alea");
          }
          this.SetChanged();
        }
      }
    }
    #endregion

    #endregion
  }
}
