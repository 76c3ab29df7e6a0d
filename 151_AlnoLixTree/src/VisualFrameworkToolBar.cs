/*
 * Maps one toolbar record between a DataRow and private fields, and writes it back into a row
 * array in UpdateMember using the same column-name constants. Most getters call OnAccess before
 * reading. Setters pass through CanChange(true) and then call SetChanged. Link properties resolve
 * a stored Guid through the root's cache and fall back to a filtered collection query on a miss.
 * The child item collection is built lazily on first access and is then refreshed, unloaded or
 * saved along with the toolbar by the override methods.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
	/// Objektklasse zur Realisierung einer VisualFrameworkToolBar
	/// </summary>
	public class VisualFrameworkToolBar : DataObjectBase 
	{
		#region Membervariablendeklaration

		/// <summary>
		/// CLASSNAME and OBJECT_TYPE hold the same string. ObjectName returns the first and
		/// ObjectType returns the second.
		/// </summary>
		internal const string		CLASSNAME			= "VisualFrameworkToolBar";
		internal const string		OBJECT_TYPE			= "VisualFrameworkToolBar";

		internal const bool			OBJECTGROUP_SSO		= false;

		/// <summary>
		/// These column names are shared by DataMembers, RefreshMember, UpdateMember and the static
		/// Property_ accessors, so renaming one changes all four.
		/// </summary>
		internal const string		MEMBER_ID                       = "ID";
		internal const string		MEMBER_IDVISUALFRAMEWORK        = "IDVisualFramework";
		internal const string		MEMBER_NAME                     = "Name";
		internal const string		MEMBER_CHILDORDER               = "ChildOrder";
		internal const string		MEMBER_IDPROJECTSHAREDSTRING    = "IDProjectSharedString";
		internal const string		MEMBER_IDSHAREDMEDIAICON        = "IDSharedMediaIcon";
		
		/// <summary>
		/// m_ID is read by Identification and ID without calling OnAccess.
		/// </summary>
		private Guid			 m_ID;
		private Guid			 m_IDVisualFramework;
		private Guid			 m_IDProjectSharedString;
		private Guid			 m_IDSharedMediaIcon;

		//Kollektion der VisualFrameworkToolBarItems
		private VisualFrameworkToolBarItems m_VisualFrameworkToolBarItems;

		#endregion

		#region Property-Zugriff	
		/// <summary>
		/// These static accessors give callers the column names without needing an instance.
		/// </summary>
		public static string Property_ID
		{
			get{return MEMBER_ID;}
		}
		public static string Property_IDVisualFramework
		{
			get{return MEMBER_IDVISUALFRAMEWORK;}
		}
		public static string Property_Name
		{
			get{return MEMBER_NAME;}
		}
		public static string Property_ChildOrder
		{
			get{return MEMBER_CHILDORDER;}
		}
		public static string Property_IDProjectSharedString
		{
			get{return MEMBER_IDPROJECTSHAREDSTRING;}
		}
		public static string Property_IDSharedMediaIcon
		{
			get{return MEMBER_IDSHAREDMEDIAICON;}
		}
		#endregion

		#region generelle Methoden
		/// <summary>
		/// Rückgabe der Property-Namen
		/// </summary>
		/// <returns>Liste der Property-Namen</returns>
		internal override StringCollection DataMembers()
		{
			// Builds a new collection on every call, with the six names in declaration order.
			return new StringCollection(){	MEMBER_ID,
											  MEMBER_IDVISUALFRAMEWORK,
											  MEMBER_NAME,
											  MEMBER_CHILDORDER,
											  MEMBER_IDPROJECTSHAREDSTRING,
											  MEMBER_IDSHAREDMEDIAICON};
		}

		#endregion

		private string			 m_Name = string.Empty;
		/// <summary>
		/// UpdateMember tests the Null state of this field to choose between DBNull and Value, and
		/// Clear and RefreshMember reset it with SetNull.
		/// </summary>
		private DoubleValue	 m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);

		#region Konstruktor
		protected internal VisualFrameworkToolBar(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{

		}
		#endregion

		#region DataObjectBase-Eigenschaften / -Methoden

		/// <summary>
		/// Unlike IdentificationName, this does not call OnAccess.
		/// </summary>
		public override Guid Identification() 
		{
			return m_ID;
		}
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
		/// OnAccess runs first so the name returned is the loaded one.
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
			return CLASSNAME;
		}
		#endregion

		#region interne Methoden
		/// <summary>
		/// Returns without doing anything while ID is Guid.Empty. Otherwise it refreshes the item
		/// collection only if it was already created. A collection still null stays null and is
		/// built on the next access to VisualFrameworkToolBarItems.
		/// </summary>
		protected override void RefreshCollections() 
		{
			if (ID == Guid.Empty) 
			{
				return;
			}

 
			if (m_VisualFrameworkToolBarItems != null) 
			{
				m_VisualFrameworkToolBarItems.ForceRefresh();
			}
		}

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// base.Clear runs first, then this override resets its own fields. m_ID is left as it is
        /// here. Setting the item collection to null makes the next property access create it again
        /// through the factory.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDVisualFramework = Guid.Empty;
            m_Name = string.Empty;
            m_ChildOrder.SetNull();
            m_IDProjectSharedString = Guid.Empty;
            m_IDSharedMediaIcon = Guid.Empty;
            m_VisualFrameworkToolBarItems = null;
        }

		/// <summary>
		/// Returns false, and LoadLazy loads nothing in either branch.
		/// </summary>
		internal override bool SupportLazyLoading() 
		{
			return false;
		}

		/// <summary>
		/// Name is cast directly and throws on DBNull. ChildOrder maps DBNull to SetNull, and both
		/// link IDs map DBNull to Guid.Empty. The two required IDs go through ToString before
		/// DWConvertion.ToGuid.
		/// </summary>
		internal override void RefreshMember(DataRow dr) 
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDVisualFramework = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORK].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_CHILDORDER] is System.DBNull)) 
			{
				m_ChildOrder.Value =	Convert.ToDouble(dr[MEMBER_CHILDORDER]);
			}
			else
			{
				m_ChildOrder.SetNull();
			}
			if (!(dr[MEMBER_IDPROJECTSHAREDSTRING] is System.DBNull)) 
			{
				m_IDProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSHAREDSTRING].ToString());
			}
			else
			{
				m_IDProjectSharedString = Guid.Empty;
			}
			if (!(dr[MEMBER_IDSHAREDMEDIAICON] is System.DBNull)) 
			{
				m_IDSharedMediaIcon = DWConvertion.ToGuid(dr[MEMBER_IDSHAREDMEDIAICON].ToString());
			}
			else
			{
				m_IDSharedMediaIcon = Guid.Empty;
			}
		}

		/// <summary>
		/// Places each value at the position dt.Columns.IndexOf gives for its column name. This
		/// reverses RefreshMember: a null ChildOrder and an empty link Guid are written as DBNull.
		/// A link read from DBNull as Guid.Empty is therefore stored as DBNull again. If the table
		/// lacks a column, IndexOf returns -1 and the indexing throws.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr) 
		{

			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORK)] = m_IDVisualFramework;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			if (m_ChildOrder.Null) 
			{
				arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder.Value;
			}
			if (m_IDProjectSharedString == Guid.Empty) 
			{
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = m_IDProjectSharedString;
			}
			if (m_IDSharedMediaIcon == Guid.Empty) 
			{
				arr[dt.Columns.IndexOf(MEMBER_IDSHAREDMEDIAICON)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDSHAREDMEDIAICON)] = m_IDSharedMediaIcon;
			}
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh) 
		{
			if(!this.IsValid)
				return;
		}

		/// <summary>
		/// The toolbar frees nothing of its own. Only a recursive call reaches the item collection,
		/// and only if that collection was created.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)  
		{
			if (recursive) 
			{
				if ( m_VisualFrameworkToolBarItems != null ) 
				{
					m_VisualFrameworkToolBarItems.UnloadLazyProperties(recursive);
				}
			}
		}
		
		/// <summary>
		/// An invalid object returns true without saving anything. The toolbar's own row is saved
		/// only when it is checked out or new, and a failed Update returns false before any
		/// children are touched. Children are saved only when recursive is true and the item
		/// collection exists. A failure there also returns false.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{			
				if(IsCheckedout || IsNew)
					if (!Update(throwException))
						return false;
				if (recursive) 
				{
					if (m_VisualFrameworkToolBarItems != null) 
					{
						if (!m_VisualFrameworkToolBarItems.UpdateChilds(recursive, throwException)) 
						{
							return false;
						}
					}
				}
			}
			return true;
		}

		#endregion

		#region Öffentliche Methoden

		#region Members

		/// <summary>
		/// Unlike the other member getters, this does not call OnAccess.
		/// </summary>
		public Guid ID
		{
			get 
			{
				return m_ID; 
			}
		}
		public VisualFrameworkToolBars Parent
		{
			// If m_Parent is a different collection type, the cast throws InvalidCastException.
			get {OnAccess(); return (VisualFrameworkToolBars)m_Parent;}
		}
		public VisualFrameworkToolBarHistories History
		{
			// Asks the factory for a new histories collection on every read, so nothing is cached
			// here.
			get 
			{
				VisualFrameworkToolBarHistories ao;
				ao = this.Root().Factory.CreateVisualFrameworkToolBarHistories(this.Root(), this);
				return ao;
			}
		}
		public Guid IDVisualFramework
		{
			get {OnAccess(); return m_IDVisualFramework;}
			// All setters follow this order: OnAccess runs only when the root allows it, and the
			// value is dropped with no error when CanChange(true) fails. SetChanged marks the
			// object so UpdateWithChildCollections will save it.
			set 
			{
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) 
				{
					m_IDVisualFramework = value;
					SetChanged();
				}
			}
		}
		public VisualFramework VisualFramework
		{
			get 
			{
				// Like the other link getters, this one calls OnAccess so that the ID it uses has
				// been loaded.
				OnAccess();
				// A cache hit of the right type is returned directly. On a miss, a new collection
				// is initialised with the filter WC_PREFIX + "ID='" + upper-case Guid + "'" and
				// indexed by the Guid. Guid.Empty returns null without any lookup.
				if (m_IDVisualFramework != Guid.Empty) 
				{
					ITreeBase ao = this.Root().Cache.GetObject(m_IDVisualFramework);
					if (ao is VisualFramework)
					{
						return (VisualFramework) ao;
					}
					else
					{
						VisualFrameworks arr = this.Root().Factory.CreateVisualFrameworks(null, this.IsReadOnly);
						arr.Init(WC_PREFIX + "ID='" + m_IDVisualFramework.ToString().ToUpper() + "'");
						return arr[m_IDVisualFramework];
					}
				}
				return null;
			}
		}
		public string Name
		{
			get {OnAccess(); return m_Name;}
			set 
			{
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) 
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		public DoubleValue ChildOrder
		{
			get {OnAccess(); return m_ChildOrder;}
			set 
			{
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) 
				{
					m_ChildOrder = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// The getter skips OnAccess, and the internal setter skips both CanChange and SetChanged,
		/// unlike ProjectSharedString.
		/// </summary>
		public Guid ProjectSharedStringID
		{
			get {return m_IDProjectSharedString;}
			internal set {m_IDProjectSharedString = value;}
		}
		public ProjectSharedString ProjectSharedString
		{
			get
			{
				OnAccess();
				if (m_IDProjectSharedString != Guid.Empty) 
				{
					ITreeBase ao = this.Root().Cache.GetObject(m_IDProjectSharedString);
					if (ao is ProjectSharedString)
					{
						return (ProjectSharedString) ao;
					}
					else
					{
						ProjectSharedStrings arr = this.Root().Factory.CreateProjectSharedStrings(null, this.IsReadOnly);
						arr.Init(WC_PREFIX + "ID='" + m_IDProjectSharedString.ToString().ToUpper() + "'");
						return arr[m_IDProjectSharedString];
					}
				}
				return null;
			}
			set 
			{
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				// A null value and a value from another root both clear the link to Guid.Empty.
				// All three branches then call SetChanged, so clearing is saved as DBNull through
				// UpdateMember.
				if (CanChange(true)) 
				{
					if (value!= null) 
					{
						if (this.Root() == value.Root())
						{
							m_IDProjectSharedString = value.Identification();
						 
						}
						else
						{
							m_IDProjectSharedString = Guid.Empty;
						}
					}
					else
					{
						m_IDProjectSharedString = Guid.Empty;
					}
					SetChanged();
				}
			}
		}
		/// <summary>
		/// The getter skips OnAccess, and the internal setter skips CanChange and SetChanged, as
		/// with ProjectSharedStringID.
		/// </summary>
		public Guid SharedMediaIconID
		{
			get {return m_IDSharedMediaIcon;}
			internal set {m_IDSharedMediaIcon = value;}
		}
		public ProjectSharedMedia SharedMediaIcon
		{
			get
			{
				OnAccess();
				// Uses the same cache-then-query lookup as ProjectSharedString, but against
				// ProjectSharedMedias.
				if (m_IDSharedMediaIcon != Guid.Empty) 
				{
					ITreeBase ao = this.Root().Cache.GetObject(m_IDSharedMediaIcon);
					if (ao is ProjectSharedMedia)
					{
						return (ProjectSharedMedia) ao;
					}
					else
					{
						ProjectSharedMedias arr = this.Root().Factory.CreateProjectSharedMedias(null, this.IsReadOnly);
						arr.Init(WC_PREFIX + "ID='" + m_IDSharedMediaIcon.ToString().ToUpper() + "'");
						return arr[m_IDSharedMediaIcon];
					}
				}
				return null;
			}
			set 
			{
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) 
				{
					if (value!= null) 
					{
						if (this.Root() == value.Root())
						{
							m_IDSharedMediaIcon = value.Identification();
						 
						}
						else
						{
							m_IDSharedMediaIcon = Guid.Empty;
						}
					}
					else
					{
						m_IDSharedMediaIcon = Guid.Empty;
					}
					SetChanged();
				}
			}
		}

		#endregion
		#region Childs

		public VisualFrameworkToolBarItems VisualFrameworkToolBarItems
		{
			get
			{
				// The collection is created only once the toolbar has a non-empty Identification,
				// so before that the getter returns null. It is filtered on
				// IDVisualFrameworkToolBar, and !IsNew is passed to Init. It is kept until Clear
				// sets it back to null.
				if (m_VisualFrameworkToolBarItems == null && Identification() != Guid.Empty)
				{
					m_VisualFrameworkToolBarItems = this.Root().Factory.CreateVisualFrameworkToolBarItems(this, IsReadOnly);
					m_VisualFrameworkToolBarItems.Init(WC_PREFIX + "IDVisualFrameworkToolBar='" + Identification().ToString().ToUpper() + "'",(! IsNew));
				}
				return m_VisualFrameworkToolBarItems;
			}
		}
		#endregion
		#endregion
	}
}
