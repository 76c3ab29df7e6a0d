/*
 * Maps one project media type row, with the columns ID, Name, Description and Enum, onto a data
 * object: RefreshMember reads a row into the fields, UpdateMember writes them back by column
 * index, and Clear resets them. Property getters call OnAccess before returning a value, while
 * setters go through CanChange and SetChanged so edits are tracked. The type keeps no child
 * collections or lazy properties, and GetEnumID maps an EProjectMediaType value to the Guid stored
 * in an attribute on its enum field.
 */
namespace AlnoLix.Tree
{
  using System;
  using System.Data;
  using System.Collections.Specialized;
  using AlnoLix;
  using AlnoLix.Tools;
  using ZalneZa.Common.Application;

  public class ProjectMediaType : DataObjectBase
  {
    internal const string CLASSNAME = "ProjectMediaType";
    internal const string OBJECT_TYPE = "ProjectMediaType";
    internal const bool OBJECTGROUP_SSO = false;

    // MEMBERS
    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_NAME = "Name";
    internal const string MEMBER_DESCRIPTION = "Description";
    internal const string MEMBER_ENUM = "Enum";

    public static string Property_ID { get { return ProjectMediaType.MEMBER_ID; } }
    public static string Property_Name { get { return ProjectMediaType.MEMBER_NAME; } }
    public static string Property_Description { get { return ProjectMediaType.MEMBER_DESCRIPTION; } }
    public static string Property_Enum { get { return ProjectMediaType.MEMBER_ENUM; } }

    /// <summary>
    /// Caches the ObjectId built from m_ID on the first read of Oid and reuses it afterwards.
    /// </summary>
    private global::ZalneZa.Common.ObjectId _id = null;
    // Code-O-Matic
    internal override System.Collections.Specialized.StringCollection DataMembers()
    {
      System.Collections.Specialized.StringCollection sc = new System.Collections.Specialized.StringCollection();
      sc.Add(MEMBER_ID);
      sc.Add(MEMBER_NAME);
      sc.Add(MEMBER_DESCRIPTION);
      sc.Add(MEMBER_ENUM);
      return sc;
    }

    // MEMBER VARIABLES
    private System.Guid m_ID;
    /// <summary>
    /// Name starts as an empty string, while Description stays null until it is set or read from a
    /// row.
    /// </summary>
    private string m_Name = "";
    private string m_Description;
    private int m_Enum;

    // INITIALIZE INSTANCE

    protected internal ProjectMediaType(DataCollectionBase<ProjectMediaType> Parent, bool ReadOnly)
      : base(Parent, ReadOnly)
    {
    }

    // DataObjectBase IMPLEMENTATION

    public override System.Guid Identification()
    {
      return m_ID;
    }

    internal override void Identification(System.Guid ID)
    {
      m_ID = ID;
    }

    internal override string IdentificationColumn()
    {
      return ProjectMediaType.MEMBER_ID;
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
      return m_Name;
    }

    public override string ObjectType()
    {
      return "ProjectMediaType";
    }

    public static string ObjectName()
    {
      return "ProjectMediaType";
    }

    protected override void RefreshCollections()
    {
      // Secure save by checking explicite if the Object exists.
      if (this.ID == System.Guid.Empty)
        return;
    }

    protected override bool MakeNameUnique()
    {
      return false;
    }

    // Code-O-Matic
    protected internal override void Clear()
    {
      // Do not call similar method, since this method should override
      base.Clear();

      // Setting member variables to default values
      m_Name = "";
      // Only these value fields are reset; m_ID is left unchanged, so the object keeps its
      // identity after being cleared.
      m_Description = null;
      m_Enum = 0;
    }

    internal override bool SupportLazyLoading()
    {
      return false;
    }

    // Code-O-Matic
    internal override void RefreshMember(DataRow dr)
    {
      // Name is cast directly, so its column must not be DBNull, while a DBNull Description
      // becomes null; Enum goes through Convert.ToInt32, so a stored 2.6 would become 3.
      m_ID = DWConvertion.ToGuid(dr[ProjectMediaType.MEMBER_ID].ToString());
      m_Name = (string) dr[ProjectMediaType.MEMBER_NAME];
      if (!(dr[ProjectMediaType.MEMBER_DESCRIPTION] is System.DBNull))
        m_Description = (string) dr[ProjectMediaType.MEMBER_DESCRIPTION];
      else
        m_Description = null;
      m_Enum = System.Convert.ToInt32(dr[ProjectMediaType.MEMBER_ENUM]);
    }

    // Code-O-Matic
    protected override void UpdateMember(DataTable dt, ref object[] arr)
    {
      // Each field goes into the array slot of the column with the same name; IndexOf returns -1
      // for a missing column, and writing to that index throws.
      arr[dt.Columns.IndexOf(ProjectMediaType.MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(ProjectMediaType.MEMBER_NAME)] = m_Name;
      arr[dt.Columns.IndexOf(ProjectMediaType.MEMBER_DESCRIPTION)] = m_Description;
      arr[dt.Columns.IndexOf(ProjectMediaType.MEMBER_ENUM)] = m_Enum;
    }

    protected override void UpdateMemberFinished()
    {
    }

    protected override void LoadLazy(DataRow dr, bool refresh)
    {
      // Do nothing since there are no lazy properties
      if (!IsValid)
        return;
    }

    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
      if (!recursive)
        return;
    }

    // Code-O-Matic
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      // Saves only a valid object that is checked out or new; otherwise nothing is written and
      // true is returned, and false comes back only when Update fails.
      if (IsValid)
      {
        // Only update object if it is changed
        if (IsCheckedout || IsNew)
        {
          if (!Update(throwException))
            return false;
        }
      }

      return true;
    }

    // PROPERTIES / MEMBERS

    public System.Guid ID
    {
      get
      {
        return m_ID;
      }
    }

    /// <summary>
    /// Gets the ObjectID of this object.
    /// </summary>
    public global::ZalneZa.Common.ObjectId Oid
    {
      get
      {
        if (_id == null)
          _id = new global::ZalneZa.Common.ObjectId(m_ID);
        return _id;
      }
    }

    // Code-O-Matic
    public string Name
    {
      get
      {
        OnAccess();
        return m_Name;
      }
      set
      {
        // OnAccess runs only when the root allows setters to refresh; when CanChange(true) returns
        // false the field keeps its old value and the object is not marked changed.
        if (this.Root().AllowSetterToRefreshMember)
          OnAccess();

        if (CanChange(true))
        {
          
          m_Name = value;
          SetChanged();
        }
      }
    }  // Code-O-Matic

    // Code-O-Matic
    public string Description
    {
      get
      {
        OnAccess();
        return m_Description;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
          OnAccess();

        if (CanChange(true))
        {
          
          m_Description = value; SetChanged();
        }
      }
    }  // Code-O-Matic

    // Code-O-Matic
    public int Enum
    {
      get
      {
        OnAccess();
        return m_Enum;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
          OnAccess();

        if (CanChange(true))
        {
          
          m_Enum = value; SetChanged();
        }
      }
    }  // Code-O-Matic
    
    public static System.Guid GetEnumID(EProjectMediaType enumKey)
    {
      System.Guid result = System.Guid.Empty;
    
      Type type = enumKey.GetType();
    
      // Looks up the public static field named by the enum value; a value with no named field,
      // such as an undefined number whose string form is just digits, finds nothing and gives
      // Guid.Empty.
      System.Reflection.FieldInfo fieldInfo = type.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
      if (fieldInfo != null)
      {
        object[] info = fieldInfo.GetCustomAttributes(false);
        for (int i = 0; i < info.Length; i++)
        {
          // Only an attribute of exactly EnumMetaIdentificationAttribute counts, not a derived
          // type, and the first one found supplies the Guid, which must parse from its ID string.
          if (info[i].GetType() == typeof(AlnoLix.EnumMetaIdentificationAttribute))
          {
            result = new System.Guid(((AlnoLix.EnumMetaIdentificationAttribute) info[i]).ID);
            break;
          }
        }
      }
    
      return result;
    }
	}
}
