/*
 * Keeps one record of the Test table as typed fields and moves it between ADO.NET rows and the
 * object. RefreshMember copies the eagerly read columns from a DataRow. LoadLazy fills Text1,
 * Text2, Binary1 and Binary2 only when a getter or a save needs them. UpdateMember writes every
 * column back into a row value array. Each public setter goes through CanChange and SetChanged.
 * The four lazy members each carry a loaded flag and a changed flag, so
 * FreeUnchangedLazyProperties can drop values that were never edited and UpdateMemberFinished can
 * reset the edit marks after a save.
 */
using System;
using System.Collections.Specialized;

using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.Collection;
using AlnoLix.Data;
using ZalneZa.Common;
using System.Data;
using System.Data.Common;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	public class Test : DataObjectBase
    {
		
		internal const string CLASSNAME = "Test";
		
		internal const string OBJECT_TYPE = "Test";
		
		internal const bool OBJECTGROUP_SSO = false;
		
		/// <summary>
		/// Column names of the Test table. DataMembers, RefreshMember, UpdateMember, LoadLazy and
		/// the static Property_ accessors all index rows by these strings, so renaming one changes
		/// the column that every one of them reads or writes.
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
		
		/// <summary>
		/// Cache for Oid, built from m_ID on first read and reused afterwards.
		/// </summary>
		private ObjectId _id;
		
		/// <summary>
		/// Stays null until the Properties getter first runs, which is why UpdateProperties checks
		/// it before use.
		/// </summary>
		private Properties m_Properties;
		
		private System.Guid m_ID;
		
		private string m_Description;
		
		private int m_Int1;
		
		private double m_Float1;
		
		private bool m_Bit1;
		
		/// <summary>
		/// The Lazy flag is true once m_Text1 holds a loaded or assigned value. The matching
		/// Changed flag is set only by the setter, and UpdateMemberFinished or a read in LoadLazy
		/// clears it again. Text2, Binary1 and Binary2 use the same pair of flags.
		/// </summary>
		private bool m_Lazy_Text1;
		
		private bool m_Changed_Text1;
		
		private string m_Text2;
		
		private bool m_Lazy_Text2;
		
		private bool m_Changed_Text2;
		
		private byte[] m_Binary1;
		
		private bool m_Lazy_Binary1;
		
		private bool m_Changed_Binary1;
		
		private byte[] m_Binary2;
		
		private bool m_Lazy_Binary2;
		
		private bool m_Changed_Binary2;
		
		private System.Guid m_Guid1;
		
		private System.Guid m_Guid2;
		
		private string m_String2;
		
		private string m_Name = "";
		
		/// <summary>
		/// Nullable wrappers. RefreshMember calls SetNull on them when the column is DBNull, and
		/// UpdateMember writes DBNull back when their Null flag is set, so a database null survives
		/// a load and save round trip.
		/// </summary>
		private IntValue m_Int2 = new IntValue(IntValue.DefaultValue, false);
		
		private DoubleValue m_Float2 = new DoubleValue(DoubleValue.DefaultValue, false);
		
		private BoolValue m_Bit2 = new BoolValue(BoolValue.DefaultValue, false);
		
		/// <summary>
		/// Starts as an empty string, but LoadLazy stores null for a DBNull column and
		/// FreeUnchangedLazyProperties resets it to null, so callers can see either value.
		/// </summary>
		private string m_Text1 = "";
		
		/// <summary>
		/// Holds the clock time at construction until RefreshMember overwrites it from the row.
		/// </summary>
		private DateTime m_Date1 = DateTime.Now;
		
		private DateTimeValue m_Date2 = new DateTimeValue(DateTimeValue.DefaultValue, false);
		
		private string m_String1 = "";
		
		
		
		/// <summary>
		/// Static accessors expose the column names, so callers can name a member without a Test
		/// instance.
		/// </summary>
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}
		
		public static string Property_Name
		{
			get
			{
				return MEMBER_NAME;
			}
		}
		
		public static string Property_Description
		{
			get
			{
				return MEMBER_DESCRIPTION;
			}
		}
		
		public static string Property_Int1
		{
			get
			{
				return MEMBER_INT1;
			}
		}
		
		public static string Property_Int2
		{
			get
			{
				return MEMBER_INT2;
			}
		}
		
		public static string Property_Float1
		{
			get
			{
				return MEMBER_FLOAT1;
			}
		}
		
		public static string Property_Float2
		{
			get
			{
				return MEMBER_FLOAT2;
			}
		}
		
		public static string Property_Bit1
		{
			get
			{
				return MEMBER_BIT1;
			}
		}
		
		public static string Property_Bit2
		{
			get
			{
				return MEMBER_BIT2;
			}
		}
		
		public static string Property_Text1
		{
			get
			{
				return MEMBER_TEXT1;
			}
		}
		
		public static string Property_Text2
		{
			get
			{
				return MEMBER_TEXT2;
			}
		}
		
		public static string Property_Binary1
		{
			get
			{
				return MEMBER_BINARY1;
			}
		}
		
		public static string Property_Binary2
		{
			get
			{
				return MEMBER_BINARY2;
			}
		}
		
		public static string Property_Date1
		{
			get
			{
				return MEMBER_DATE1;
			}
		}
		
		public static string Property_Date2
		{
			get
			{
				return MEMBER_DATE2;
			}
		}
		
		public static string Property_Guid1
		{
			get
			{
				return MEMBER_GUID1;
			}
		}
		
		public static string Property_Guid2
		{
			get
			{
				return MEMBER_GUID2;
			}
		}
		
		public static string Property_String1
		{
			get
			{
				return MEMBER_STRING1;
			}
		}
		
		public static string Property_String2
		{
			get
			{
				return MEMBER_STRING2;
			}
		}
		
		
		/// <summary>
		/// Builds a fresh collection of all 19 column names on each call, so a caller may modify
		/// the result without affecting later calls.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() { MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_INT1, MEMBER_INT2, MEMBER_FLOAT1, MEMBER_FLOAT2, MEMBER_BIT1, MEMBER_BIT2, MEMBER_TEXT1, MEMBER_TEXT2, MEMBER_BINARY1, MEMBER_BINARY2, MEMBER_DATE1, MEMBER_DATE2, MEMBER_GUID1, MEMBER_GUID2, MEMBER_STRING1, MEMBER_STRING2 };
		}
		
		
		#region "Constructor"
		
		protected internal Test(DataCollectionBase<Test> Parent, bool ReadOnly):base(Parent, ReadOnly)
        {
		}
		#endregion
		
		public override System.Guid Identification()
		{
			return m_ID;
		}
		
		/// <summary>
		/// Assigns the key directly, bypassing CanChange and SetChanged, so it is not recorded as
		/// an edit.
		/// </summary>
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}
		
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}
		
		internal override bool IsSsoMember()
		{
			return false;
		}
		
		internal override bool MultipleParentType()
		{
			return true;
		}
		
		/// <summary>
		/// Runs OnAccess before reading m_Name, the same way the Name getter does.
		/// </summary>
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}
		
		public override string ObjectType()
		{
			return "Test";
		}
		
		public static string ObjectName()
		{
			return "Test";
		}
		
		/// <summary>
		/// Forwards only to a Properties object that was already created through the Properties
		/// getter; an object whose Properties were never read has nothing to update.
		/// </summary>
		protected override void UpdateProperties()
		{
			if ((m_Properties != null))
			{
				m_Properties.Update();
			}
		}
		
		protected override void RefreshCollections()
		{
			if ((ID == System.Guid.Empty))
			{
				return;
			}
		}
		
		protected override bool MakeNameUnique()
		{
			return false;
		}
		
		/// <summary>
		/// After the base clear, string members with a non-null default return to "", the nullable
		/// wrappers return to null, and Guid1 and Guid2 return to Guid.Empty.
		/// </summary>
		protected internal override void Clear()
		{

            base.Clear();

			m_Name = "";
			m_Description = null;
			m_Int1 = 0;
			m_Int2.SetNull();
			m_Float2.SetNull();
			m_Bit1 = false;
			m_Bit2.SetNull();
			m_Text1 = "";
			m_Text2 = null;
			m_Binary1 = null;
			m_Binary2 = null;
			m_Date2.SetNull();
			m_Guid1 = System.Guid.Empty;
			m_Guid2 = System.Guid.Empty;
			m_String1 = "";
			m_String2 = null;
		}
		
		#region "Lazy Loading"
		#endregion
		
		internal override bool SupportLazyLoading()
		{
			return true;
		}
		
		/// <summary>
		/// Fills only the eagerly loaded members and leaves Text1, Text2, Binary1 and Binary2 to
		/// LoadLazy. Name, Int1, Float1, Bit1, Date1, Guid1 and String1 are converted without a
		/// DBNull check, so those columns must hold values. Each other column maps DBNull to null,
		/// to a SetNull wrapper, or to Guid.Empty.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Name = (string)(dr[MEMBER_NAME]);
			if ((dr[MEMBER_DESCRIPTION] is System.DBNull) == false)
			{
				m_Description = (string)(dr[MEMBER_DESCRIPTION]);
			}
			else
			{
				m_Description = null;
			}
			
			m_Int1 = Convert.ToInt32(dr[MEMBER_INT1]);
			if ((dr[MEMBER_INT2] is System.DBNull) == false)
			{
				m_Int2.Value = Convert.ToInt32(dr[MEMBER_INT2]);
			}
			else
			{
				m_Int2.SetNull();
			}
			
			m_Float1 = Convert.ToDouble(dr[MEMBER_FLOAT1]);
			if ((dr[MEMBER_FLOAT2] is System.DBNull) == false)
			{
				m_Float2.Value = Convert.ToDouble(dr[MEMBER_FLOAT2]);
			}
			else
			{
				m_Float2.SetNull();
			}
			
			m_Bit1 = DWConvertion.ToBoolean(dr[MEMBER_BIT1]);
			if ((dr[MEMBER_BIT2] is System.DBNull) == false)
			{
				m_Bit2.Value = DWConvertion.ToBoolean(dr[MEMBER_BIT2]);
			}
			else
			{
				m_Bit2.SetNull();
			}
			
			m_Date1 = (DateTime)(dr[MEMBER_DATE1]);
			if ((dr[MEMBER_DATE2] is System.DBNull) == false)
			{
				m_Date2.Value = (DateTime)(dr[MEMBER_DATE2]);
			}
			else
			{
				m_Date2.SetNull();
			}
			
			m_Guid1 = DWConvertion.ToGuid(dr[MEMBER_GUID1].ToString());
			// Example: a DBNull Guid2 column becomes Guid.Empty here, and UpdateMember turns
			// Guid.Empty back into DBNull. An empty Guid and a database null therefore cannot be
			// told apart after a round trip.
			if ((dr[MEMBER_GUID2] is System.DBNull) == false)
			{
				m_Guid2 = DWConvertion.ToGuid(dr[MEMBER_GUID2].ToString());
			}
			else
			{
				m_Guid2 = System.Guid.Empty;
			}
			
			m_String1 = (string)(dr[MEMBER_STRING1]);
			if ((dr[MEMBER_STRING2] is System.DBNull) == false)
			{
				m_String2 = (string)(dr[MEMBER_STRING2]);
			}
			else
			{
				m_String2 = null;
			}
		}
		
		/// <summary>
		/// First forces the lazy columns into memory when LazyLoaded() is false, because the array
		/// receives m_Text1, m_Text2, m_Binary1 and m_Binary2 as they stand. Without that load, an
		/// unread column would be written from its in-memory default instead of its stored value.
		/// Each slot is found by column name, so dt's column order does not matter. Every named
		/// column must exist, though: IndexOf returns -1 for a missing column, and indexing arr
		/// with -1 throws.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			if ((LazyLoaded() == false))
			{
				LoadLazyProperties(true);
			}
			
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_INT1)] = m_Int1;
			// A wrapper whose Null flag is set becomes DBNull.Value; Float2, Bit2 and Date2 below
			// follow the same rule.
			if ((m_Int2.Null == true))
			{
				arr[dt.Columns.IndexOf(MEMBER_INT2)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_INT2)] = m_Int2.Value;
			}
			
			arr[dt.Columns.IndexOf(MEMBER_FLOAT1)] = m_Float1;
			if ((m_Float2.Null == true))
			{
				arr[dt.Columns.IndexOf(MEMBER_FLOAT2)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_FLOAT2)] = m_Float2.Value;
			}
			
			arr[dt.Columns.IndexOf(MEMBER_BIT1)] = m_Bit1;
			if ((m_Bit2.Null == true))
			{
				arr[dt.Columns.IndexOf(MEMBER_BIT2)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_BIT2)] = m_Bit2.Value;
			}
			
			arr[dt.Columns.IndexOf(MEMBER_TEXT1)] = m_Text1;
			arr[dt.Columns.IndexOf(MEMBER_TEXT2)] = m_Text2;
			arr[dt.Columns.IndexOf(MEMBER_BINARY1)] = m_Binary1;
			arr[dt.Columns.IndexOf(MEMBER_BINARY2)] = m_Binary2;
			arr[dt.Columns.IndexOf(MEMBER_DATE1)] = m_Date1;
			if ((m_Date2.Null == true))
			{
				arr[dt.Columns.IndexOf(MEMBER_DATE2)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_DATE2)] = m_Date2.Value;
			}
			
			arr[dt.Columns.IndexOf(MEMBER_GUID1)] = m_Guid1;
			// Writes Guid.Empty as DBNull, mirroring how RefreshMember reads Guid2.
			if ((m_Guid2 == System.Guid.Empty))
			{
				arr[dt.Columns.IndexOf(MEMBER_GUID2)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_GUID2)] = m_Guid2;
			}
			
			arr[dt.Columns.IndexOf(MEMBER_STRING1)] = m_String1;
			arr[dt.Columns.IndexOf(MEMBER_STRING2)] = m_String2;
		}
		
		/// <summary>
		/// Runs after a save. Clearing the Changed flags lets FreeUnchangedLazyProperties release
		/// the just-saved values later.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			m_Changed_Text1 = false;
			m_Changed_Text2 = false;
			m_Changed_Binary1 = false;
			m_Changed_Binary2 = false;
		}
		
		/// <summary>
		/// Does nothing unless IsValid. Each lazy member is read from the row when it is not loaded
		/// yet, or when refresh is true. With refresh false, a member that is already loaded or was
		/// assigned through its setter keeps its current value. A member read here is marked loaded
		/// and unchanged, so a refresh discards a pending local edit.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
				// The condition reduces to m_Lazy_Text1 == false || refresh. For example, loaded =
				// true with refresh = false skips the read, while loaded = true with refresh =
				// true rereads the column.
				if (m_Lazy_Text1 == false || (m_Lazy_Text1 && refresh != false))
				{
					if ((dr[MEMBER_TEXT1] is System.DBNull) == false)
					{
						m_Text1 = (string)(dr[MEMBER_TEXT1]);
					}
					else
					{
						m_Text1 = null;
					}
					
					m_Lazy_Text1 = true;
					m_Changed_Text1 = false;
				}
				
				if (m_Lazy_Text2 == false || (m_Lazy_Text2 && refresh != false))
				{
					if ((dr[MEMBER_TEXT2] is System.DBNull) == false)
					{
						m_Text2 = (string)(dr[MEMBER_TEXT2]);
					}
					else
					{
						m_Text2 = null;
					}
					
					m_Lazy_Text2 = true;
					m_Changed_Text2 = false;
				}
				
				if (m_Lazy_Binary1 == false || (m_Lazy_Binary1 && refresh != false))
				{
					if ((dr[MEMBER_BINARY1] is System.DBNull) == false)
					{
						m_Binary1 = (byte[])(dr[MEMBER_BINARY1]);
					}
					else
					{
						m_Binary1 = null;
					}
					
					m_Lazy_Binary1 = true;
					m_Changed_Binary1 = false;
				}
				
				if (m_Lazy_Binary2 == false || (m_Lazy_Binary2 && refresh != false))
				{
					if ((dr[MEMBER_BINARY2] is System.DBNull) == false)
					{
						m_Binary2 = (byte[])(dr[MEMBER_BINARY2]);
					}
					else
					{
						m_Binary2 = null;
					}
					
					m_Lazy_Binary2 = true;
					m_Changed_Binary2 = false;
				}
			}
		}
		
		/// <summary>
		/// For each lazy value that was loaded but not edited, sets the value to null and marks it
		/// unloaded, so the next getter reloads it. Edited values are kept because they were
		/// assigned after the last load or save.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if ((m_Lazy_Text1 == true && m_Changed_Text1 == false))
			{
				m_Lazy_Text1 = false;
				m_Text1 = null;
			}
			
			if ((m_Lazy_Text2 == true && m_Changed_Text2 == false))
			{
				m_Lazy_Text2 = false;
				m_Text2 = null;
			}
			
			if ((m_Lazy_Binary1 == true && m_Changed_Binary1 == false))
			{
				m_Lazy_Binary1 = false;
				m_Binary1 = null;
			}
			
			if ((m_Lazy_Binary2 == true && m_Changed_Binary2 == false))
			{
				m_Lazy_Binary2 = false;
				m_Binary2 = null;
			}
		}
		
		/// <summary>
		/// Saves only a valid object that is checked out or new. It returns false only when that
		/// Update call fails, and true in every other case, including when nothing was saved.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if ((IsValid == true))
			{
				if ((IsCheckedout == true || IsNew == true))
				{
					if ((Update(throwException) == false))
					{
						return false;
					}
				}
			}
			return true;
		}
		

		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		
		public ObjectId Oid
		{
			get
			{
				if ((_id == null))
				{
					_id = new ObjectId(m_ID);
				}
				return _id;
			}
		}
		
		
		/// <summary>
		/// Calls the root's factory on every read instead of caching the result.
		/// </summary>
		public TestHistories History
		{
			get
			{
				TestHistories c = this.Root().Factory.CreateTestHistories(this.Root(), this);
				return c;
			}
		}
		
		
		
		#region "Loaded-Properties"
		
		/// <summary>
		/// Created and initialized with this object on first read, then reused.
		/// </summary>
		public Properties Properties
		{
			get
			{
				if ((m_Properties == null))
				{
					m_Properties = new Properties(this.Root());
					m_Properties.Init(this);
				}
				return m_Properties;
			}
		}
		
		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			// Every setter below follows this pattern: OnAccess runs first only when the root's
			// AllowSetterToRefreshMember is set, and the value is stored and SetChanged called
			// only when CanChange(true) allows it.
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		
		public string Description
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
		
		public int Int1
		{
			get
			{
				OnAccess();
				return m_Int1;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					m_Int1 = value;
					SetChanged();
				}
			}
		}
		
		public IntValue Int2
		{
			get
			{
				OnAccess();
				return m_Int2;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					m_Int2 = value;
					SetChanged();
				}
			}
		}
		
		public double Float1
		{
			get
			{
				OnAccess();
				return m_Float1;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					m_Float1 = value;
					SetChanged();
				}
			}
		}
		
		public DoubleValue Float2
		{
			get
			{
				OnAccess();
				return m_Float2;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					m_Float2 = value;
					SetChanged();
				}
			}
		}
		
		public bool Bit1
		{
			get
			{
				OnAccess();
				return m_Bit1;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					m_Bit1 = value;
					SetChanged();
				}
			}
		}
		
		public BoolValue Bit2
		{
			get
			{
				OnAccess();
				return m_Bit2;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					m_Bit2 = value;
					SetChanged();
				}
			}
		}
		
		public string Text1
		{
			get
			{
				OnAccess();
				// Calls LoadLazyProperties only when this member is not loaded and LazyLoaded()
				// returns false. Otherwise it returns the held value, which may be null after
				// FreeUnchangedLazyProperties.
				if (m_Lazy_Text1 == false && LazyLoaded() == false)
				{
					LoadLazyProperties(true);
				}
				return m_Text1;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					// Setting the loaded and changed flags together has two effects. A later
					// getter, or LoadLazy without refresh, does not replace the new value, and
					// FreeUnchangedLazyProperties does not discard it before it is saved.
					m_Text1 = value;
					m_Lazy_Text1 = true;
					m_Changed_Text1 = true;
					SetChanged();
				}
			}
		}
		
		public string Text2
		{
			get
			{
				OnAccess();
				if (m_Lazy_Text2 == false && LazyLoaded() == false)
				{
					LoadLazyProperties(true);
				}
				return m_Text2;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					m_Text2 = value;
					m_Lazy_Text2 = true;
					m_Changed_Text2 = true;
					SetChanged();
				}
			}
		}
		
		public byte[] Binary1
		{
			get
			{
				OnAccess();
				if (m_Lazy_Binary1 == false && LazyLoaded() == false)
				{
					LoadLazyProperties(true);
				}
				return m_Binary1;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					m_Binary1 = value;
					m_Lazy_Binary1 = true;
					m_Changed_Binary1 = true;
					SetChanged();
				}
			}
		}
		
		public byte[] Binary2
		{
			get
			{
				OnAccess();
				if (m_Lazy_Binary2 == false && LazyLoaded() == false)
				{
					LoadLazyProperties(true);
				}
				return m_Binary2;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					m_Binary2 = value;
					m_Lazy_Binary2 = true;
					m_Changed_Binary2 = true;
					SetChanged();
				}
			}
		}
		
		public DateTime Date1
		{
			get
			{
				OnAccess();
				return m_Date1;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					m_Date1 = value;
					SetChanged();
				}
			}
		}
		
		public DateTimeValue Date2
		{
			get
			{
				OnAccess();
				return m_Date2;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					m_Date2 = value;
					SetChanged();
				}
			}
		}
		
		public System.Guid Guid1
		{
			get
			{
				OnAccess();
				return m_Guid1;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					m_Guid1 = value;
					SetChanged();
				}
			}
		}
		
		public System.Guid Guid2
		{
			get
			{
				OnAccess();
				return m_Guid2;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					m_Guid2 = value;
					SetChanged();
				}
			}
		}
		
		public string String1
		{
			get
			{
				OnAccess();
				return m_String1;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					m_String1 = value;
					SetChanged();
				}
			}
		}
		
		public string String2
		{
			get
			{
				OnAccess();
				return m_String2;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					m_String2 = value;
					SetChanged();
				}
			}
		}
		#endregion
    }
}
