/*
 * Test is a data object whose typed fields mirror the columns named in DataMembers. RefreshMember
 * fills them from a DataRow, the setters change them and mark the object changed, and UpdateMember
 * writes them back into a row array. Two text and two binary columns are loaded lazily: a
 * per-field flag records whether the value is present, the getters call LoadLazyProperties when it
 * is not, and LoadLazy fills the fields from a row. Nullable columns use value wrappers or
 * Guid.Empty, which are translated to and from DBNull. A changed flag per lazy field lets
 * FreeUnchangedLazyProperties drop only unsaved-free values, and UpdateMemberFinished clears those
 * flags after a save.
 */
using System;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using Resources = AlnoLix.Resource.Strings;
using System.Collections.Specialized;
using System.Data;
using System.IO;

namespace AlnoLix.Tree
{
  public class Test : DataObjectBase  
  {
    #region Constants
    internal const string CLASSNAME = "Test";
    internal const string OBJECT_TYPE = "Test";
    /// <summary>
    /// Returned by IsSsoMember, so this type reports false there.
    /// </summary>
    internal const bool OBJECTGROUP_SSO = false;
    /// <summary>
    /// These names serve both as DataRow keys in RefreshMember and LoadLazy and as DataTable column
    /// names in UpdateMember, so renaming one changes which column is read and written.
    /// </summary>
    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_NAME = "Name";
    internal const string MEMBER_DESCRIPTION = "Description";
    internal const string MEMBER_INT1 = "Int1";
    internal const string MEMBER_INT2 = "Int2";
    internal const string MEMBER_FLOAT1 = "Float1";
    internal const string MEMBER_FLOAT2 = "Float2";
    internal const string MEMBER_BIT1 = "Bit1";
    internal const string MEMBER_BIT2 = "Bit2";
    internal const string MEMBER_TEXT1 = "Text1";
    internal const string MEMBER_TEXT2 = "Text2";
    internal const string MEMBER_BINARY1 = "Binary1";
    internal const string MEMBER_BINARY2 = "Binary2";
    internal const string MEMBER_DATE1 = "Date1";
    internal const string MEMBER_DATE2 = "Date2";
    internal const string MEMBER_GUID1 = "Guid1";
    internal const string MEMBER_GUID2 = "Guid2";
    internal const string MEMBER_STRING1 = "String1";
    internal const string MEMBER_STRING2 = "String2";
    #endregion

    #region Property Names
    /// <summary>
    /// Public copies of the internal column names, so code outside the assembly can name a column
    /// without the constants.
    /// </summary>
    public static string Property_ID
    {
      get { return MEMBER_ID; }
    }

    public static string Property_Name
    {
      get { return MEMBER_NAME; }
    }

    public static string Property_Description
    {
      get { return MEMBER_DESCRIPTION; }
    }

    public static string Property_Int1
    {
      get { return MEMBER_INT1; }
    }

    public static string Property_Int2
    {
      get { return MEMBER_INT2; }
    }

    public static string Property_Float1
    {
      get { return MEMBER_FLOAT1; }
    }

    public static string Property_Float2
    {
      get { return MEMBER_FLOAT2; }
    }

    public static string Property_Bit1
    {
      get { return MEMBER_BIT1; }
    }

    public static string Property_Bit2
    {
      get { return MEMBER_BIT2; }
    }

    public static string Property_Text1
    {
      get { return MEMBER_TEXT1; }
    }

    public static string Property_Text2
    {
      get { return MEMBER_TEXT2; }
    }

    public static string Property_Binary1
    {
      get { return MEMBER_BINARY1; }
    }

    public static string Property_Binary2
    {
      get { return MEMBER_BINARY2; }
    }

    public static string Property_Date1
    {
      get { return MEMBER_DATE1; }
    }

    public static string Property_Date2
    {
      get { return MEMBER_DATE2; }
    }

    public static string Property_Guid1
    {
      get { return MEMBER_GUID1; }
    }

    public static string Property_Guid2
    {
      get { return MEMBER_GUID2; }
    }

    public static string Property_String1
    {
      get { return MEMBER_STRING1; }
    }

    public static string Property_String2
    {
      get { return MEMBER_STRING2; }
    }
    #endregion

    /// <summary>
    /// Builds a new collection on each call holding all nineteen column names, including the four
    /// lazy ones that RefreshMember leaves to LoadLazy.
    /// </summary>
    internal override StringCollection DataMembers()
    {
      return new StringCollection() 
      {
        MEMBER_ID,
        MEMBER_NAME,
        MEMBER_DESCRIPTION,
        MEMBER_INT1,
        MEMBER_INT2,
        MEMBER_FLOAT1,
        MEMBER_FLOAT2,
        MEMBER_BIT1,
        MEMBER_BIT2,
        MEMBER_TEXT1,
        MEMBER_TEXT2,
        MEMBER_BINARY1,
        MEMBER_BINARY2,
        MEMBER_DATE1,
        MEMBER_DATE2,
        MEMBER_GUID1,
        MEMBER_GUID2,
        MEMBER_STRING1,
        MEMBER_STRING2,
      };
    }

    protected internal Test(DataCollectionBase Parent, bool ReadOnly)
      : base(Parent, ReadOnly)
    {
    }

    #region DataObjectBase Memberfunctions
    public override Guid Identification()
    {
      return m_ID;
    }

    /// <summary>
    /// Sets only m_ID, with no OnAccess, CanChange check or SetChanged call, unlike the property
    /// setters.
    /// </summary>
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

    /// <summary>
    /// Goes through OnAccess first, as the property getters do, before returning the name.
    /// </summary>
    public override string IdentificationName()
    {
      OnAccess();
      return m_Name;
    }


    public override string ObjectType()
    {
      return OBJECT_TYPE;
    }

    public static string ObjectName()
    {
      return OBJECT_TYPE;
    }

    #endregion

    #region Public Members
    public Guid ID
    {
      get
      {
        return m_ID;
      }
    }

    /// <summary>
    /// Casts the base parent to Tests; a parent of any other collection type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    public Tests Parent
    {
      get
      {
        OnAccess();
        return (Tests) m_Parent;
      }
    }

    public TestHistories History
    {
      get
      {
        // Each read builds a new histories object through the factory rather than reusing one.
        TestHistories h = Root().Factory.CreateTestHistories(Root(), this);
        return h;
      }
    }

    /// <summary>
    /// Properties of this object
    /// </summary>
    public Properties Properties
    {
      get
      {
        // Created and initialised on first read only; UpdateProperties later calls Update on it
        // only if this has happened.
        if (m_Properties == null)
        {
          m_Properties = new Properties(Root());
          m_Properties.Init(this);
        }
        return m_Properties;
      }
    }

    /// <summary>
    /// Name, default = empty string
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
        // Each setter runs OnAccess only when the root allows it, then stores the value and calls
        // SetChanged only if CanChange(true) returns true; when it returns false the field keeps
        // its old value.
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          m_Name = value;
          SetChanged();
        }
      }
    }

    /// <summary>
    /// Description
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
          OnAccess();
        if (CanChange(true))
        {
          m_Description = value;
          SetChanged();
        }
      }
    }

    /// <summary>
    /// Int1
    /// </summary>
    public int Int1
    {
      get
      {
        OnAccess();
        return m_Int1;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          m_Int1 = value;
          SetChanged();
        }
      }
    }

    /// <summary>
    /// Int2
    /// </summary>
    public IntValue Int2
    {
      // Int2 is a nullable wrapper: SetNull in RefreshMember and Clear puts it in the Null state,
      // which UpdateMember writes as DBNull.
      get
      {
        OnAccess();
        return m_Int2;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          m_Int2 = value;
          SetChanged();
        }
      }
    }

    /// <summary>
    /// Float1
    /// </summary>
    public double Float1
    {
      get
      {
        OnAccess();
        return m_Float1;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          m_Float1 = value;
          SetChanged();
        }
      }
    }

    /// <summary>
    /// Float2
    /// </summary>
    public DoubleValue Float2
    {
      get
      {
        OnAccess();
        return m_Float2;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          m_Float2 = value;
          SetChanged();
        }
      }
    }

    /// <summary>
    /// Bit1
    /// </summary>
    public bool Bit1
    {
      get
      {
        OnAccess();
        return m_Bit1;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          m_Bit1 = value;
          SetChanged();
        }
      }
    }

    /// <summary>
    /// Bit2
    /// </summary>
    public BoolValue Bit2
    {
      get
      {
        OnAccess();
        return m_Bit2;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          m_Bit2 = value;
          SetChanged();
        }
      }
    }

    /// <summary>
    /// Text1
    /// </summary>
    public string Text1
    {
      get
      {
        OnAccess();
        // Loads only when this field's lazy flag is false and LazyLoaded() returns false;
        // otherwise the field is returned as it stands.
        if (!m_Lazy_Text1 && !LazyLoaded())
          LoadLazyProperties(true);
        return m_Text1;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          m_Text1 = value;
          // Marking the field loaded and changed means LoadLazy without refresh will not overwrite
          // it, and FreeUnchangedLazyProperties keeps it until UpdateMemberFinished clears the
          // changed flag.
          m_Lazy_Text1 = true;
          m_Changed_Text1 = true;
          SetChanged();
        }
      }
    }

    /// <summary>
    /// Text2
    /// </summary>
    public string Text2
    {
      get
      {
        OnAccess();
        if (!m_Lazy_Text2 && !LazyLoaded())
          LoadLazyProperties(true);
        return m_Text2;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          m_Text2 = value;
          m_Lazy_Text2 = true;
          m_Changed_Text2 = true;
          SetChanged();
        }
      }
    }

    /// <summary>
    /// Binary1
    /// </summary>
    public byte[] Binary1
    {
      get
      {
        OnAccess();
        if (!m_Lazy_Binary1 && !LazyLoaded())
          LoadLazyProperties(true);
        return m_Binary1;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          m_Binary1 = value;
          m_Lazy_Binary1 = true;
          m_Changed_Binary1 = true;
          SetChanged();
        }
      }
    }

    /// <summary>
    /// Use this method to access Binary1 as a stream.
    /// </summary>
    public System.IO.Stream GetBinary1AsBlobStream(BlobAccess access)
    {
      // Passes the table, column and key column names with this object's ID to GetBlobStream,
      // giving stream access to the column without going through the Binary1 property.
      return GetBlobStream("tTest", MEMBER_BINARY1, "IDTest", m_ID, access);
    }

    /// <summary>
    /// Binary2
    /// </summary>
    public byte[] Binary2
    {
      get
      {
        OnAccess();
        if (!m_Lazy_Binary2 && !LazyLoaded())
          LoadLazyProperties(true);
        return m_Binary2;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          m_Binary2 = value;
          m_Lazy_Binary2 = true;
          m_Changed_Binary2 = true;
          SetChanged();
        }
      }
    }

    /// <summary>
    /// Use this method to access Binary2 as a stream.
    /// </summary>
    public System.IO.Stream GetBinary2AsBlobStream(BlobAccess access)
    {
      return GetBlobStream("tTest", MEMBER_BINARY2, "IDTest", m_ID, access);
    }

    /// <summary>
    /// Date1
    /// </summary>
    public DateTime Date1
    {
      get
      {
        OnAccess();
        return m_Date1;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          m_Date1 = value;
          SetChanged();
        }
      }
    }

    /// <summary>
    /// Date2
    /// </summary>
    public DateTimeValue Date2
    {
      get
      {
        OnAccess();
        return m_Date2;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          m_Date2 = value;
          SetChanged();
        }
      }
    }

    /// <summary>
    /// Guid1
    /// </summary>
    public Guid Guid1
    {
      get
      {
        OnAccess();
        return m_Guid1;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          m_Guid1 = value;
          SetChanged();
        }
      }
    }

    /// <summary>
    /// Guid2
    /// </summary>
    public Guid Guid2
    {
      get
      {
        OnAccess();
        return m_Guid2;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          m_Guid2 = value;
          SetChanged();
        }
      }
    }

    /// <summary>
    /// String1
    /// </summary>
    public string String1
    {
      get
      {
        OnAccess();
        return m_String1;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          m_String1 = value;
          SetChanged();
        }
      }
    }

    /// <summary>
    /// String2
    /// </summary>
    public string String2
    {
      get
      {
        OnAccess();
        return m_String2;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          m_String2 = value;
          SetChanged();
        }
      }
    }
    #endregion

    #region Private Members
    private Properties m_Properties = null;

    private Guid m_ID;
    private string m_Name = string.Empty;
    private string m_Description;
    private int m_Int1;
    private IntValue m_Int2 = new IntValue(IntValue.DefaultValue, false);
    private double m_Float1;
    private DoubleValue m_Float2 = new DoubleValue(DoubleValue.DefaultValue, false);
    private bool m_Bit1;
    private BoolValue m_Bit2 = new BoolValue(BoolValue.DefaultValue, false);
    /// <summary>
    /// Lazy flags start false, so the first read of Text1, Text2, Binary1 or Binary2 triggers a
    /// load.
    /// </summary>
    private bool m_Lazy_Text1;
    private bool m_Changed_Text1;
    private string m_Text1 = string.Empty;
    private bool m_Lazy_Text2;
    private bool m_Changed_Text2;
    private string m_Text2;
    private bool m_Lazy_Binary1;
    private bool m_Changed_Binary1;
    private byte[] m_Binary1;
    private bool m_Lazy_Binary2;
    private bool m_Changed_Binary2;
    private byte[] m_Binary2;
    /// <summary>
    /// Date1 defaults to the local time at which the instance is created.
    /// </summary>
    private DateTime m_Date1 = DateTime.Now;
    private DateTimeValue m_Date2 = new DateTimeValue(DateTimeValue.DefaultValue, false);
    private Guid m_Guid1;
    private Guid m_Guid2;
    private string m_String1 = string.Empty;
    private string m_String2;
    #endregion

    #region Internal Methods
    protected override void UpdateProperties()
    {
      if (m_Properties != null)
        m_Properties.Update();
    }

    protected override void RefreshCollections()
    {
    }

    protected override bool MakeNameUnique()
    {
      return false;
    }

    /// <summary>
    /// After the base class clears its state, the fields go back to defaults: wrappers to Null,
    /// Text1 and String1 to empty strings, other strings and byte arrays to null, Guids to
    /// Guid.Empty. The lazy and changed flags are not touched here.
    /// </summary>
    protected internal override void Clear()
    {
      base.Clear();

      m_Name = string.Empty;
      m_Description = null;
      m_Int1 = 0;
      m_Int2.SetNull();
      m_Float2.SetNull();
      m_Bit1 = false;
      m_Bit2.SetNull();
      m_Text1 = string.Empty;
      m_Text2 = null;
      m_Binary1 = null;
      m_Binary2 = null;
      m_Date2.SetNull();
      m_Guid1 = Guid.Empty;
      m_Guid2 = Guid.Empty;
      m_String1 = string.Empty;
      m_String2 = null;
    }

    internal override bool SupportLazyLoading()
    {
      return true;
    }

    internal override void RefreshMember(DataRow dr)
    {
      // Only the non-lazy columns are read here; Text1, Text2, Binary1 and Binary2 arrive through
      // LoadLazy.
      m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
      // Name, Int1, Float1, Date1 and String1 are cast or converted without a DBNull check, so a
      // DBNull in one of them throws InvalidCastException.
      m_Name = (string)dr[MEMBER_NAME];

      if (!(dr[MEMBER_DESCRIPTION] is DBNull))
        m_Description = (string)dr[MEMBER_DESCRIPTION];
      else
        m_Description = null;

      m_Int1 = Convert.ToInt32(dr[MEMBER_INT1]);

      if (!(dr[MEMBER_INT2] is DBNull))
        m_Int2.Value = Convert.ToInt32(dr[MEMBER_INT2]);
      else
        m_Int2.SetNull();

      m_Float1 = Convert.ToDouble(dr[MEMBER_FLOAT1]);

      if (!(dr[MEMBER_FLOAT2] is DBNull))
        m_Float2.Value = Convert.ToDouble(dr[MEMBER_FLOAT2]);
      else
        m_Float2.SetNull();

      m_Bit1 = DWConvertion.ToBoolean(dr[MEMBER_BIT1]);

      if (!(dr[MEMBER_BIT2] is DBNull))
        m_Bit2.Value = DWConvertion.ToBoolean(dr[MEMBER_BIT2]);
      else
        m_Bit2.SetNull();

      m_Date1 = (DateTime)dr[MEMBER_DATE1];

      if (!(dr[MEMBER_DATE2] is DBNull))
        m_Date2.Value = (DateTime)dr[MEMBER_DATE2];
      else
        m_Date2.SetNull();

      m_Guid1 = DWConvertion.ToGuid(dr[MEMBER_GUID1].ToString());

      // Guid2 has no wrapper: a DBNull is stored as Guid.Empty, and UpdateMember turns Guid.Empty
      // back into DBNull, so an explicitly set empty Guid is saved as null.
      if (!(dr[MEMBER_GUID2] is DBNull))
        m_Guid2 = DWConvertion.ToGuid(dr[MEMBER_GUID2].ToString());
      else
        m_Guid2 = Guid.Empty;

      m_String1 = (string)dr[MEMBER_STRING1];

      if (!(dr[MEMBER_STRING2] is DBNull))
        m_String2 = (string)dr[MEMBER_STRING2];
      else
        m_String2 = null;

    }

    protected override void UpdateMember(DataTable dt, ref object[] arr)
    {
      // Lazy fields are loaded before the row is built, so unread lazy columns are written with
      // loaded values rather than the placeholders held in the fields.
      if (!LazyLoaded())
        LoadLazyProperties(true);
      // Each value goes to the slot found by column name, so the column order in dt does not
      // matter; a column missing from dt gives IndexOf -1 and the assignment throws
      // IndexOutOfRangeException.
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
      arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
      arr[dt.Columns.IndexOf(MEMBER_INT1)] = m_Int1;

      // Example: Int2 in the Null state writes DBNull.Value, while Int2 holding 7 writes 7.
      if (m_Int2.Null)
        arr[dt.Columns.IndexOf(MEMBER_INT2)] = DBNull.Value;
      else
        arr[dt.Columns.IndexOf(MEMBER_INT2)] = m_Int2.Value;

      arr[dt.Columns.IndexOf(MEMBER_FLOAT1)] = m_Float1;

      if (m_Float2.Null)
        arr[dt.Columns.IndexOf(MEMBER_FLOAT2)] = DBNull.Value;
      else
        arr[dt.Columns.IndexOf(MEMBER_FLOAT2)] = m_Float2.Value;

      arr[dt.Columns.IndexOf(MEMBER_BIT1)] = m_Bit1;

      if (m_Bit2.Null)
        arr[dt.Columns.IndexOf(MEMBER_BIT2)] = DBNull.Value;
      else
        arr[dt.Columns.IndexOf(MEMBER_BIT2)] = m_Bit2.Value;

      arr[dt.Columns.IndexOf(MEMBER_TEXT1)] = m_Text1;
      arr[dt.Columns.IndexOf(MEMBER_TEXT2)] = m_Text2;
      arr[dt.Columns.IndexOf(MEMBER_BINARY1)] = m_Binary1;
      arr[dt.Columns.IndexOf(MEMBER_BINARY2)] = m_Binary2;
      arr[dt.Columns.IndexOf(MEMBER_DATE1)] = m_Date1;

      if (m_Date2.Null)
        arr[dt.Columns.IndexOf(MEMBER_DATE2)] = DBNull.Value;
      else
        arr[dt.Columns.IndexOf(MEMBER_DATE2)] = m_Date2.Value;

      arr[dt.Columns.IndexOf(MEMBER_GUID1)] = m_Guid1;

      if (m_Guid2 == System.Guid.Empty)
        arr[dt.Columns.IndexOf(MEMBER_GUID2)] = DBNull.Value;
      else
        arr[dt.Columns.IndexOf(MEMBER_GUID2)] = m_Guid2;

      arr[dt.Columns.IndexOf(MEMBER_STRING1)] = m_String1;
      arr[dt.Columns.IndexOf(MEMBER_STRING2)] = m_String2;
    }

    /// <summary>
    /// Runs after a save; clearing the changed flags lets FreeUnchangedLazyProperties release the
    /// saved lazy values.
    /// </summary>
    protected override void UpdateMemberFinished()
    {
      m_Changed_Text1 = false;
      m_Changed_Text2 = false;
      m_Changed_Binary1 = false;
      m_Changed_Binary2 = false;
    }

    protected override void LoadLazy(DataRow dr, bool refresh)
    {
      // Does nothing on an invalid object, leaving the lazy flags as they were.
      if (IsValid)
      {
        // The condition reduces to !m_Lazy_Text1 || refresh: an unloaded field is always read, and
        // a loaded one only on refresh, which also discards an unsaved change because the changed
        // flag is cleared.
        if (!m_Lazy_Text1 || (m_Lazy_Text1 && refresh == true))
        {
          if (!(dr[MEMBER_TEXT1] is DBNull))
            m_Text1 = (string)dr[MEMBER_TEXT1];
          else
            m_Text1 = null;
          m_Lazy_Text1 = true;
          m_Changed_Text1 = false;
        }

        if (!m_Lazy_Text2 || (m_Lazy_Text2 && refresh == true))
        {
          if (!(dr[MEMBER_TEXT2] is DBNull))
            m_Text2 = (string)dr[MEMBER_TEXT2];
          else
            m_Text2 = null;
          m_Lazy_Text2 = true;
          m_Changed_Text2 = false;
        }

        if (!m_Lazy_Binary1 || (m_Lazy_Binary1 && refresh == true))
        {
          if (!(dr[MEMBER_BINARY1] is DBNull))
            m_Binary1 = (byte[])dr[MEMBER_BINARY1];
          else
            m_Binary1 = null;
          m_Lazy_Binary1 = true;
          m_Changed_Binary1 = false;
        }

        if (!m_Lazy_Binary2 || (m_Lazy_Binary2 && refresh == true))
        {
          if (!(dr[MEMBER_BINARY2] is DBNull))
            m_Binary2 = (byte[])dr[MEMBER_BINARY2];
          else
            m_Binary2 = null;
          m_Lazy_Binary2 = true;
          m_Changed_Binary2 = false;
        }

      }
    }

    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
      // Releases a lazy value only when it is loaded and unchanged; a field with a pending change
      // keeps its value and flags, so the next update still writes it.
      if (m_Lazy_Text1 && !m_Changed_Text1)
      {
        m_Lazy_Text1 = false;
        // With the flag false again, the next getter read loads the column anew, unless
        // LazyLoaded() returns true.
        m_Text1 = null;
      }

      if (m_Lazy_Text2 && !m_Changed_Text2)
      {
        m_Lazy_Text2 = false;
        m_Text2 = null;
      }

      if (m_Lazy_Binary1 && !m_Changed_Binary1)
      {
        m_Lazy_Binary1 = false;
        m_Binary1 = null;
      }

      if (m_Lazy_Binary2 && !m_Changed_Binary2)
      {
        m_Lazy_Binary2 = false;
        m_Binary2 = null;
      }
    }

    /// <summary>
    /// Saves only this object, and only when it is checked out or new. It returns false just when
    /// that save fails, and true otherwise, including for an invalid object.
    /// </summary>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      if (IsValid)
      {
        if ((IsCheckedout || IsNew) && !Update(throwException))
          return false;
      }
      return true;
    }
    #endregion
  }
}
