/*
 * Implements the COM-visible collection of Permission objects, keyed by Guid, on top of
 * DataCollectionBase. Lookups by Guid, numeric index and case-insensitive name all run
 * CheckTimeStamp and OnAccess before reading m_Collection, either directly or through
 * GetStrongEnumerator. CreateMember builds members from database rows through Root.Factory, and
 * Add creates new Inserted members under a fresh Guid. A family of typed methods maps a permission
 * enum value to the Guid held in an EnumMetaIdentificationAttribute on its field, then delegates
 * to ItemByGuid. Most public members wrap failures in COMTreeException, and Trashcan returns
 * deleted members as a separate read-only collection.
 */
namespace FendeZo
{
  using AlnoLix.ServerAPI.Database;
  using AlnoLix.Tools;
  using System;
  using System.Collections;
  using System.Collections.Generic;

  using System.Data;
  using System.Reflection;
  using System.Runtime.InteropServices;

  /// <summary>
  /// Represents the collection of Permission objects. COM member
  /// </summary>
  [ComVisible(true)]
  [Guid("0d1e7e75-b5cf-4b9e-8b9c-e9aa3d4cc86f")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  [System.ComponentModel.Description("The collection object for data type Permission")]
  public class Permissions : DataCollectionBase
  {
    /// <summary>
    /// ReadOnly is handed to the base class; Add later checks it through IsReadOnly, and it is
    /// passed to every member the factory creates.
    /// </summary>
    protected internal Permissions(DataObjectBase Parent, bool ReadOnly)
      : base(Parent, ReadOnly)
    {
    }

    /// <summary>
    /// Runs the timestamp check and the access hook, then returns a typed wrapper over
    /// m_Collection.Values; Item and Name both iterate through this, so each of their calls repeats
    /// those checks.
    /// </summary>
    internal PermissionsEnumerator GetStrongEnumerator()
    {
      CheckTimeStamp();
      OnAccess();

      return new PermissionsEnumerator(this.m_Collection.Values.GetEnumerator());
    }

    /// <summary>
    /// Returns an object by ID
    /// </summary>
    /// <param name="key"></param>
    /// <returns>Object</returns>
    [System.ComponentModel.Description("Returns a Permission object by key. the function returns an exception " +
        "if the key does not exist.")]
    [DispId(50000)]
    public Permission ItemByGuid(string key)
    {
      try
      {
        CheckTimeStamp();
        OnAccess();

        // The string is parsed before the lookup: a malformed key raises FormatException and a
        // null key raises ArgumentNullException, and both surface as COMTreeException like the
        // not-found case.
        object o = this.m_Collection[new Guid(key)];
        // A missing Guid shows up as a null entry, which becomes
        // MemberDoesNotExistOrIsNotAccessibleException and is then wrapped by the catch below.
        if (o == null)
          throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);

        return (Permission)o;
      }
      catch (Exception e)
      {
        throw new COMTreeException(e);
      }
    }

    /// <summary>
    /// Returns an object by ID
    /// </summary>
    /// <param name="key"></param>
    /// <returns>Object</returns>
    internal Permission ItemByGuid(Guid key)
    {
      try
      {
        CheckTimeStamp();
        OnAccess();

        // Same lookup as the string overload, without the parsing step; the enum-based accessors
        // below end here, so their not-found case is this exception.
        object o = this.m_Collection[key];
        if (o == null)
          throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);

        return (Permission)o;
      }
      catch (Exception e)
      {
        throw new COMTreeException(e);
      }
    }

    /// <summary>
    /// Returns an object by numeric index
    /// </summary>
    /// <param name="Index">numeric index</param>
    /// <returns>Permission</returns>
    [System.ComponentModel.Description("Returns a Permission object by numeric index. The function returns null " +
        "if no Permission object with the given index was found.")]
    [DispId(50001)]
    public Permission Item(int Index)
    {
      try
      {
        // Index is zero-based and is found by walking the enumerator, so the cost grows with
        // Index. For example, Index 2 returns on the third step, when i has moved -1, 0, 1, 2. The
        // order is whatever m_Collection.Values yields. Negative or too-large values fall through
        // and return null instead of throwing.
        int i = -1;
        Permission _m = null;

        PermissionsEnumerator _em = GetStrongEnumerator();
        while (_em.MoveNext())
        {
          i++;
          _m = _em.Current;
          if (i == Index)
            return _m;
        }
        return null;
      }
      catch (Exception e)
      {
        throw new COMTreeException(e);
      }
    }

    /// <summary>
    /// Returns an object by the name of the object
    /// </summary>
    /// <param name="memberName"></param>
    /// <returns>Member</returns>
    [System.ComponentModel.Description("Returns a Permission by name. Returns an exception if no Permission object " +
        "with name memberName was found.")]
    [DispId(50002)]
    public Permission ItemByName(String memberName)
    {
      try
      {
        CheckTimeStamp();
        OnAccess();

        // Name does its own enumeration, so the timestamp check and the access hook run twice for
        // this call.
        Permission _m = Name(memberName);
        if (_m == null)
          throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);

        return _m;
      }
      catch (Exception e)
      {
        throw new COMTreeException(e);
      }
    }

    /// <summary>
    /// Tests if the member with the name is contained in this collection
    /// </summary>
    /// <param name="name"></param>
    /// <returns>bool</returns>
    [System.ComponentModel.Description("Tests if the member with the name is contained in this collection.")]
    [DispId(50003)]
    public bool ContainsName(string name)
    {
      // There is no try/catch here, so exceptions from the enumeration reach the caller unwrapped.
      return !(this.Name(name) == null);
    }

    private Permission Name(string membername)
    {
      // A null name matches nothing, so ItemByName(null) reports not-found and ContainsName(null)
      // returns false.
      if (membername == null) return null;

      Permission _m = null;


      PermissionsEnumerator _em = GetStrongEnumerator();
      while (_em.MoveNext())
      {
        _m = _em.Current;
        // The comparison ignores case by applying ToUpper on both sides. If two members differ
        // only in case, the first in enumeration order wins. Null entries and null names are
        // skipped.
        if (_m != null && _m.Name != null && _m.Name.ToUpper().Equals(membername.ToUpper()))
          return _m;
      }

      return null;
    }

    /// <summary>
    /// Die Objekte im Papierkorb
    /// </summary>
    [System.ComponentModel.Description("Returns the deleted Permissions which were moved to the trashcan. A " +
        "checkin empties the trashcan.")]
    [DispId(50005)]
    public Permissions Trashcan()
    {
      try
      {
        CheckTimeStamp();
        OnAccess();

        // The result is a detached collection with no parent and the read-only flag set; it is
        // marked as trash and shares this collection's root.
        Permissions c = new Permissions(null, true);
        c.m_isTrash = true;
        c.SetRoot(this.Root);
  
        // Members already recorded in m_trashcan are copied first, keyed by Identification(); null
        // entries are skipped.
        foreach (DictionaryEntry _m in this.m_trashcan)
        {
          Permission _dob = (Permission)_m.Value;
          if (_dob != null)
            c.m_Collection.Add(_dob.Identification(), _dob);
        }

        // The database is consulted only when that cache yields nothing, and whatever Refresh
        // loads is stored back into m_trashcan so the next call is served from it.
        if (c.Count == 0)
        {
          try
          {
            // do the refresh from database
            c.Refresh(true);

            // add the data to the trashcan dictionary
            foreach (DataObjectBase obj in c)
              this.m_trashcan[obj.Identification()] = obj;
          }
          catch (Exception e)
          {
            // A failed refresh is only logged, and the call goes on with whatever the collection
            // already holds.
            AlnoLix.Tools.Log.LOG.WriteError(e);
            // nothing happens
          }
        }

        // An empty trashcan is reported as null, not as an empty collection.
        return (c.Count == 0) ? null : c;
      }
      catch (Exception e)
      {
        throw new COMTreeException(e);
      }
    }

    /// <summary>
    /// For Interface internal use. Returns the name of the member object.
    /// </summary>
    /// <returns>Name of the member object type.</returns>
    [ComVisible(false)]
    public override String ObjectType()
    {
      return "Permission";
    }

    /// <summary>
    /// CreateMember reads each row's key from this column.
    /// </summary>
    internal override string IdentificationColumn()
    {
      return "ID";
    }

    internal override bool IsSsoMember()
    {
      return false;
    }

    internal override bool MultipleParentType()
    {
      return true;
    }

    internal override bool CheckoutEnabled()
    {
      return true;
    }

    protected internal override DataObjectBase CreateMember(DataRow dr)
    {
      // The key column is read through ToString and parsed again, so any value whose text is a
      // valid Guid works; otherwise the Guid constructor throws before any member is created.
      Guid _g = new Guid(dr[IdentificationColumn()].ToString());
      var _m = Root.Factory.CreatePermission(_g, this, this.IsReadOnly);
      if (_m != null)
      {
        // A member that is both valid and checked out keeps its current state; any other member is
        // refilled from this row.
        if (!_m.IsValid || !_m.IsCheckedout)
          _m.Refresh(dr);
      }
      try
      {
        // StampStatus is read as an integer and cast to EObjectStatus without a range check. Any
        // failure in this block is swallowed, including a missing column or a null member from the
        // factory, and the member is then left without this status initialization.
        EObjectStatus _stat = (EObjectStatus)(Convert.ToInt32(dr["StampStatus"]));
        _m.InitStatus(_stat, false);
        _m.PostInitialize();
      }
      catch (Exception) { }

      // This is null if the factory returned null.
      return _m;
    }

    /// <summary>
    /// Creates a new object and adds it to the collection. Note: Any created object 
    /// must be persisted (CheckIn()) to be reflected by any query!
    /// </summary>
    /// <returns>New Member</returns>
    [System.ComponentModel.Description("Create a new Permission object and add it to the collection")]
    [DispId(50010)]
    public Permission Add()
    {
      try
      {
        OnAccess();
        Permission _m = null;

        // The read-only check happens before any object is created, so a read-only collection gets
        // no new member and the caller receives the exception wrapped in COMTreeException.
        if (!IsReadOnly)
        {
          Guid _g = System.Guid.NewGuid();
          _m = Root.Factory.CreatePermission(_g, this, this.IsReadOnly);
          if (_m != null)
          {
            // InitStatus and PostInitialize run before AddMemberToCollection, so the member
            // already carries the Inserted status when it joins the collection.
            _m.InitStatus(EObjectStatus.Inserted, true);
            _m.PostInitialize();
            AddMemberToCollection(_m);
          }
        }
        else
        {
          throw new CollectionIsReadOnlyException(ObjectType());
        }

        // Null here means the factory returned null, and nothing was added.
        return _m;
      }
      catch (Exception e)
      {
        throw new COMTreeException(e);
      }
    }

    [Obsolete("Use Root.SsoManagement.Permissions.GetSsoPemission(ESssoPermission) instead.")]
    [DispId(50030)]
    [System.ComponentModel.Description("Returns a SsoPermission by enum. Returns an exception if no Permission " +
        "object for this enum was found.")]
    public Permission SsoPermission(ESsoPermission enumPermission)
    {
      // Always throws, whatever the argument, wrapped in COMTreeException.
      throw new COMTreeException(new DWCoreMethodIsObsoleteException("Permission SsoPermission(ESsoPermission enumPermission)"));
    }

    [System.ComponentModel.Description("Returns a AleaPermission by enum. Returns an exception if no Permission " +
        "object for this enum was found.")]
    public Permission AleaPermission(EAleaPermission enumPermission)
    {
      try
      {
        // The enum value is resolved to a Guid by reflection: the code looks up the field whose
        // name equals enumPermission.ToString() and scans its attributes. A value with no named
        // field gives a null FieldInfo, so GetCustomAttributes throws and the caller gets a
        // COMTreeException. Examples are an undefined cast integer or a combination rendered as a
        // comma list.
        EnumMetaIdentificationAttribute atIdentification = null;

        System.Type _t = typeof(EAleaPermission);
        FieldInfo m = _t.GetField(enumPermission.ToString());
        object[] _va = m.GetCustomAttributes(false);

        for (int i = 0; i < _va.Length; i++)
        {
          // The type test is exact, so attributes derived from EnumMetaIdentificationAttribute are
          // ignored. The loop does not stop early, so when several attributes match, the last one
          // wins.
          if (_va[i].GetType() == typeof(EnumMetaIdentificationAttribute))
          {
            atIdentification = (EnumMetaIdentificationAttribute)_va[i];
          }
        }
        // With no attribute, the lookup uses Guid.Empty; an attribute ID that is not a Guid string
        // throws in the constructor below.
        Guid _g = Guid.Empty;
        if (atIdentification != null)
        {
          _g = new Guid(atIdentification.ID);
        }
        // This delegates to the internal Guid overload, so a Guid absent from the collection
        // surfaces as a not-found exception, which the catch here wraps once more.
        return ItemByGuid(_g);
      }
      catch (Exception e)
      {
        throw new COMTreeException(e);
      }
    }

    [System.ComponentModel.Description("Returns a ApplicationDataPermission by enum. Returns an exception if no " +
        "Permission object for this enum was found.")]
    public Permission ApplicationDataPermission(EApplicationDataPermission enumPermission)
    {
      try
      {
        EnumMetaIdentificationAttribute atIdentification = null;

        // Same reflection lookup as AleaPermission, run against EApplicationDataPermission.
        System.Type _t = typeof(EApplicationDataPermission);
        FieldInfo m = _t.GetField(enumPermission.ToString());
        object[] _va = m.GetCustomAttributes(false);

        for (int i = 0; i < _va.Length; i++)
        {
          if (_va[i].GetType() == typeof(EnumMetaIdentificationAttribute))
          {
            atIdentification = (EnumMetaIdentificationAttribute)_va[i];
          }
        }
        Guid _g = Guid.Empty;
        if (atIdentification != null)
        {
          _g = new Guid(atIdentification.ID);
        }
        return ItemByGuid(_g);
      }
      catch (Exception e)
      {
        throw new COMTreeException(e);
      }
    }

    [System.ComponentModel.Description("Returns a ModelPermission by enum. Returns an exception if no " +
        "Permission object for this enum was found.")]
    public Permission ModelPermission(EModelPermission enumPermission)
    {
      try
      {
        EnumMetaIdentificationAttribute atIdentification = null;

        // Same attribute-to-Guid resolution, using the fields of EModelPermission.
        System.Type _t = typeof(EModelPermission);
        FieldInfo m = _t.GetField(enumPermission.ToString());
        object[] _va = m.GetCustomAttributes(false);

        for (int i = 0; i < _va.Length; i++)
        {
          if (_va[i].GetType() == typeof(EnumMetaIdentificationAttribute))
          {
            atIdentification = (EnumMetaIdentificationAttribute)_va[i];
          }
        }
        Guid _g = Guid.Empty;
        if (atIdentification != null)
        {
          _g = new Guid(atIdentification.ID);
        }
        return ItemByGuid(_g);
      }
      catch (Exception e)
      {
        throw new COMTreeException(e);
      }
    }

    [System.ComponentModel.Description("Returns a ObjectPermission by enum. Returns an exception if no " +
        "Permission object for this enum was found.")]
    public Permission ObjectPermission(EObjectPermission enumPermission)
    {
      try
      {
        EnumMetaIdentificationAttribute atIdentification = null;

        // Same attribute-to-Guid resolution, using the fields of EObjectPermission.
        System.Type _t = typeof(EObjectPermission);
        FieldInfo m = _t.GetField(enumPermission.ToString());
        object[] _va = m.GetCustomAttributes(false);

        for (int i = 0; i < _va.Length; i++)
        {
          if (_va[i].GetType() == typeof(EnumMetaIdentificationAttribute))
          {
            atIdentification = (EnumMetaIdentificationAttribute)_va[i];
          }
        }
        Guid _g = Guid.Empty;
        if (atIdentification != null)
        {
          _g = new Guid(atIdentification.ID);
        }
        return ItemByGuid(_g);
      }
      catch (Exception e)
      {
        throw new COMTreeException(e);
      }
    }

    [System.ComponentModel.Description("Returns a PlanningPermission by enum. Returns an exception if no " +
        "Permission object for this enum was found.")]
    public Permission PlanningPermission(EPlanningPermission enumPermission)
    {
      try
      {
        EnumMetaIdentificationAttribute atIdentification = null;

        // Same attribute-to-Guid resolution, using the fields of EPlanningPermission.
        System.Type _t = typeof(EPlanningPermission);
        FieldInfo m = _t.GetField(enumPermission.ToString());
        object[] _va = m.GetCustomAttributes(false);

        for (int i = 0; i < _va.Length; i++)
        {
          if (_va[i].GetType() == typeof(EnumMetaIdentificationAttribute))
          {
            atIdentification = (EnumMetaIdentificationAttribute)_va[i];
          }
        }
        Guid _g = Guid.Empty;
        if (atIdentification != null)
        {
          _g = new Guid(atIdentification.ID);
        }
        return ItemByGuid(_g);
      }
      catch (Exception e)
      {
        throw new COMTreeException(e);
      }
    }

    [System.ComponentModel.Description("Returns a ProjectPermission by enum. Returns an exception if no Permission " +
        "object for this enum was found.")]
    public Permission ProjectPermission(EProjectPermission enumPermission)
    {
      try
      {
        EnumMetaIdentificationAttribute atIdentification = null;

        // Same attribute-to-Guid resolution, using the fields of EProjectPermission.
        System.Type _t = typeof(EProjectPermission);
        FieldInfo m = _t.GetField(enumPermission.ToString());
        object[] _va = m.GetCustomAttributes(false);

        for (int i = 0; i < _va.Length; i++)
        {
          if (_va[i].GetType() == typeof(EnumMetaIdentificationAttribute))
          {
            atIdentification = (EnumMetaIdentificationAttribute)_va[i];
          }
        }
        Guid _g = Guid.Empty;
        if (atIdentification != null)
        {
          _g = new Guid(atIdentification.ID);
        }
        return ItemByGuid(_g);
      }
      catch (Exception e)
      {
        throw new COMTreeException(e);
      }
    }

    [System.ComponentModel.Description("Returns a ReportCatalogPermission by enum. Returns an exception if no " +
        "Permission object for this enum was found.")]
    public Permission ReportCatalogPermission(EReportCatalogPermission enumPermission)
    {
      try
      {
        EnumMetaIdentificationAttribute atIdentification = null;

        // Same attribute-to-Guid resolution, using the fields of EReportCatalogPermission.
        System.Type _t = typeof(EReportCatalogPermission);
        FieldInfo m = _t.GetField(enumPermission.ToString());
        object[] _va = m.GetCustomAttributes(false);

        for (int i = 0; i < _va.Length; i++)
        {
          if (_va[i].GetType() == typeof(EnumMetaIdentificationAttribute))
          {
            atIdentification = (EnumMetaIdentificationAttribute)_va[i];
          }
        }
        Guid _g = Guid.Empty;
        if (atIdentification != null)
        {
          _g = new Guid(atIdentification.ID);
        }
        return ItemByGuid(_g);
      }
      catch (Exception e)
      {
        throw new COMTreeException(e);
      }
    }

    [System.ComponentModel.Description("Returns a RepositoryPermission by enum. Returns an exception if no " +
        "Permission object for this enum was found.")]
    public Permission RepositoryPermission(ERepositoryPermission enumPermission)
    {
      try
      {
        EnumMetaIdentificationAttribute atIdentification = null;

        // Same attribute-to-Guid resolution, using the fields of ERepositoryPermission.
        System.Type _t = typeof(ERepositoryPermission);
        FieldInfo m = _t.GetField(enumPermission.ToString());
        object[] _va = m.GetCustomAttributes(false);

        for (int i = 0; i < _va.Length; i++)
        {
          if (_va[i].GetType() == typeof(EnumMetaIdentificationAttribute))
          {
            atIdentification = (EnumMetaIdentificationAttribute)_va[i];
          }
        }
        Guid _g = Guid.Empty;
        if (atIdentification != null)
        {
          _g = new Guid(atIdentification.ID);
        }
        return ItemByGuid(_g);
      }
      catch (Exception e)
      {
        throw new COMTreeException(e);
      }
    }

    [System.ComponentModel.Description("Returns a Unknown by enum. Returns an exception if no Permission " +
        "object for this enum was found.")]
    public Permission Unknown(EUnknown enumPermission)
    {
      try
      {
        EnumMetaIdentificationAttribute atIdentification = null;

        // Same attribute-to-Guid resolution, using the fields of EUnknown.
        System.Type _t = typeof(EUnknown);
        FieldInfo m = _t.GetField(enumPermission.ToString());
        object[] _va = m.GetCustomAttributes(false);

        for (int i = 0; i < _va.Length; i++)
        {
          if (_va[i].GetType() == typeof(EnumMetaIdentificationAttribute))
          {
            atIdentification = (EnumMetaIdentificationAttribute)_va[i];
          }
        }
        Guid _g = Guid.Empty;
        if (atIdentification != null)
        {
          _g = new Guid(atIdentification.ID);
        }
        return ItemByGuid(_g);
      }
      catch (Exception e)
      {
        throw new COMTreeException(e);
      }
    }

    [System.ComponentModel.Description("Returns a VisualFrameworkPermission by enum. Returns an exception if no " +
        "Permission object for this enum was found.")]
    public Permission VisualFrameworkPermission(EVisualFrameworkPermission enumPermission)
    {
      try
      {
        EnumMetaIdentificationAttribute atIdentification = null;

        // Same attribute-to-Guid resolution, using the fields of EVisualFrameworkPermission.
        System.Type _t = typeof(EVisualFrameworkPermission);
        FieldInfo m = _t.GetField(enumPermission.ToString());
        object[] _va = m.GetCustomAttributes(false);

        for (int i = 0; i < _va.Length; i++)
        {
          if (_va[i].GetType() == typeof(EnumMetaIdentificationAttribute))
          {
            atIdentification = (EnumMetaIdentificationAttribute)_va[i];
          }
        }
        Guid _g = Guid.Empty;
        if (atIdentification != null)
        {
          _g = new Guid(atIdentification.ID);
        }
        return ItemByGuid(_g);
      }
      catch (Exception e)
      {
        throw new COMTreeException(e);
      }
    }

    /// <summary>
    /// A simple Enumerator class.
    /// </summary>
    internal class PermissionsEnumerator
    {
      /// <summary>
      /// The wrapped enumerator; MoveNext and Reset pass straight through to it.
      /// </summary>
      IEnumerator baseEnumerator;

      public PermissionsEnumerator(IEnumerator baseEnum)
      {
        baseEnumerator = baseEnum;
      }

      public Boolean MoveNext()
      {
        Boolean i = baseEnumerator.MoveNext();
        return i;
      }

      public Permission Current
      {
        get
        {
          // Each element is cast to Permission, so a non-Permission value in m_Collection would
          // throw InvalidCastException here.
          object _o = baseEnumerator.Current;
          return (Permission)_o;
        }
      }

      public void Reset()
      {
        baseEnumerator.Reset();
      }
    }  // eo PermissionsEnumerator

  } // eo Permissions
}
