/*
 * Maps one data-table row to an object that holds a status bar item's name, a nullable order value
 * and references to a visual framework, an item type and an optional shared string. RefreshMember
 * reads a DataRow into the fields, and UpdateMember writes them back into a row array. Most
 * getters call OnAccess before reading; setters assign only when CanChange(true) passes, then call
 * SetChanged. Referenced objects are looked up in the root cache first, and otherwise loaded
 * through a collection filtered by their upper-cased ID. The child actions collection is built on
 * first access and kept until Clear drops it.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using AlnoLix.Tools;
using AlnoLix.Resource;
using QuateTo.Tools;

namespace AlnoLix.Tree
{
	public class VisualFrameworkStatusBarItem : DataObjectBase
	{
		internal const string CLASSNAME = "VisualFrameworkStatusBarItem";
		internal const string OBJECT_TYPE = "VisualFrameworkStatusBarItem";
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// These names are used as DataRow column keys by RefreshMember and UpdateMember and are
		/// listed by DataMembers, so a renamed column must change here only.
		/// </summary>
		internal const string MEMBER_ID = "ID";

		internal const string MEMBER_IDVISUALFRAMEWORK = "IDVisualFramework";

		internal const string MEMBER_IDSTATUBARITEMTYPE = "IDStatuBarItemType";

		internal const string MEMBER_CHILDORDER = "ChildOrder";

		internal const string MEMBER_IDPROJECTSHAREDSTRING = "IDProjectSharedString";

		internal const string MEMBER_NAME = "Name";

		private Guid m_ID;
		private Guid m_IDVisualFramework;
		private Guid m_IDStatuBarItemType;
		/// <summary>
		/// Clear and RefreshMember put this into its null state with SetNull when there is no
		/// stored value, and UpdateMember then writes DBNull.
		/// </summary>
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
		private Guid m_IDProjectSharedString;
		private String m_Name = string.Empty;

		/// <summary>
		/// Stays null until the VisualFrameworkStatusBarItemActions getter builds it; Clear resets
		/// it so the next access rebuilds it.
		/// </summary>
		private VisualFrameworkStatusBarItemActions m_VisualFrameworkStatusBarItemActions;

		#region Mandatory Methods
		public static string Property_ID
		{
			get
			{
				return VisualFrameworkStatusBarItem.MEMBER_ID;
			}
		}

		public static string Property_IDVisualFramework
		{
			get
			{
				return VisualFrameworkStatusBarItem.MEMBER_IDVISUALFRAMEWORK;
			}
		}

		public static string Property_IDStatuBarItemType
		{
			get
			{
				return VisualFrameworkStatusBarItem.MEMBER_IDSTATUBARITEMTYPE;
			}
		}

		public static string Property_ChildOrder
		{
			get
			{
				return VisualFrameworkStatusBarItem.MEMBER_CHILDORDER;
			}
		}

		public static string Property_IDProjectSharedString
		{
			get
			{
				return VisualFrameworkStatusBarItem.MEMBER_IDPROJECTSHAREDSTRING;
			}
		}

		public static string Property_Name
		{
			get
			{
				return VisualFrameworkStatusBarItem.MEMBER_NAME;
			}
		}

		/// <summary>
		/// Lists the same six columns that RefreshMember reads and UpdateMember writes, so a new
		/// column has to be added in all three places.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection col = new StringCollection();
			col.Add(VisualFrameworkStatusBarItem.MEMBER_ID);
			col.Add(VisualFrameworkStatusBarItem.MEMBER_IDVISUALFRAMEWORK);
			col.Add(VisualFrameworkStatusBarItem.MEMBER_IDSTATUBARITEMTYPE);
			col.Add(VisualFrameworkStatusBarItem.MEMBER_CHILDORDER);
			col.Add(VisualFrameworkStatusBarItem.MEMBER_IDPROJECTSHAREDSTRING);
			col.Add(VisualFrameworkStatusBarItem.MEMBER_NAME);
			return(col);
		}

		protected internal VisualFrameworkStatusBarItem(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		public override Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		internal override String IdentificationColumn()
		{
			return VisualFrameworkStatusBarItem.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return VisualFrameworkStatusBarItem.OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return(true);
		}

		public override String IdentificationName()
		{
			OnAccess();
			return(m_Name);
		}

		public override String ObjectType()
		{
			return("VisualFrameworkStatusBarItem");
		}

		public static String ObjectName()
		{
			return("VisualFrameworkStatusBarItem");
		}

		/// <summary>
		/// Unsaved items with an empty ID have no stored actions to reload, and the collection is
		/// refreshed only if it was already built, so a refresh never triggers a first load.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (this.ID == System.Guid.Empty)
				return;

			if (m_VisualFrameworkStatusBarItemActions != null)
				m_VisualFrameworkStatusBarItemActions.ForceRefresh();
		}

		protected override bool MakeNameUnique()
		{
			return(false);
		}

		/// <summary>
		/// Resets every field except m_ID to its empty state.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();

			m_IDVisualFramework = Guid.Empty;
			m_IDStatuBarItemType = Guid.Empty;
			m_ChildOrder.SetNull();
			m_IDProjectSharedString = Guid.Empty;
			m_Name = string.Empty;
			m_VisualFrameworkStatusBarItemActions = null;
		}

		internal override bool SupportLazyLoading()
		{
			return(false);
		}

		#endregion

		#region MemberProperty Methods
		internal override void RefreshMember(DataRow dr)
		{
			// ID and both required references are parsed from the column's string form, while the
			// two optional columns below check for DBNull first.
			m_ID = DWConvertion.ToGuid(dr[VisualFrameworkStatusBarItem.MEMBER_ID].ToString());

			m_IDVisualFramework = DWConvertion.ToGuid(dr[VisualFrameworkStatusBarItem.MEMBER_IDVISUALFRAMEWORK].ToString());
			m_IDStatuBarItemType = DWConvertion.ToGuid(dr[VisualFrameworkStatusBarItem.MEMBER_IDSTATUBARITEMTYPE].ToString());

			// Can be null
			if (!(dr[VisualFrameworkStatusBarItem.MEMBER_CHILDORDER] is DBNull))
				m_ChildOrder.Value = Convert.ToDouble(dr[VisualFrameworkStatusBarItem.MEMBER_CHILDORDER]);
			else
				m_ChildOrder.SetNull();

			// Guids can be 00000.... so this means also null, so we get default guid
			if (!(dr[VisualFrameworkStatusBarItem.MEMBER_IDPROJECTSHAREDSTRING] is DBNull))
				m_IDProjectSharedString = DWConvertion.ToGuid(dr[VisualFrameworkStatusBarItem.MEMBER_IDPROJECTSHAREDSTRING].ToString());
			else
				m_IDProjectSharedString = Guid.Empty;

			// Not Null
			m_Name = (string)dr[VisualFrameworkStatusBarItem.MEMBER_NAME];
		}

		/// <summary>
		/// Each value goes to the position of its column name in dt, so dt must contain all six
		/// columns or IndexOf returns -1 and the write fails.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref Object[] arr)
		{
			arr[dt.Columns.IndexOf(
				VisualFrameworkStatusBarItem.MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(
				VisualFrameworkStatusBarItem.MEMBER_IDVISUALFRAMEWORK)] = m_IDVisualFramework;
			arr[dt.Columns.IndexOf(
				VisualFrameworkStatusBarItem.MEMBER_IDSTATUBARITEMTYPE)] = m_IDStatuBarItemType;

			if (m_ChildOrder.Null)
				arr[dt.Columns.IndexOf(VisualFrameworkStatusBarItem.MEMBER_CHILDORDER)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(VisualFrameworkStatusBarItem.MEMBER_CHILDORDER)] = m_ChildOrder.Value;

			// Mirrors RefreshMember: DBNull is read as Guid.Empty, and Guid.Empty is written back
			// as DBNull, so "no shared string" round-trips as a database null.
			if (m_IDProjectSharedString == System.Guid.Empty)
				arr[dt.Columns.IndexOf(
					VisualFrameworkStatusBarItem.MEMBER_IDPROJECTSHAREDSTRING)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(
					VisualFrameworkStatusBarItem.MEMBER_IDPROJECTSHAREDSTRING)] = m_IDProjectSharedString;

			arr[dt.Columns.IndexOf(
				VisualFrameworkStatusBarItem.MEMBER_NAME)] = m_Name;
		}

		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>
		/// This class has no lazy members (SupportLazyLoading returns false), so there is nothing
		/// to load.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid == false)
				return;
		}

		/// <summary>
		/// Only a recursive unload reaches the actions collection, and only when it has already
		/// been built.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive == true)
			{
				if (m_VisualFrameworkStatusBarItemActions != null)
					m_VisualFrameworkStatusBarItemActions.UnloadLazyProperties(recursive);
			}
		}

		/// <summary>
		/// Invalid objects report success without writing. The item itself is saved only when it is
		/// checked out or new, and its actions only when recursive is true and they were loaded.
		/// The first failing save returns false and skips the rest; for example, a failed Update
		/// means the actions are not saved.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid == true)
			{
				if ((IsCheckedout == true) || (IsNew == true))
				{
					if (Update(throwException) == false)
						return(false);
				}

				if ((recursive == true) && (m_VisualFrameworkStatusBarItemActions != null))
				{
					if (m_VisualFrameworkStatusBarItemActions.UpdateChilds(recursive, throwException) == false)
						return(false);
				}
			}

			return(true);
		}
		#endregion

		#region Properties

		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		public VisualFrameworkStatusBarItems Parent
		{
			get
			{
				OnAccess();
				return((VisualFrameworkStatusBarItems)m_Parent);
			}
		}

		/// <summary>
		/// Builds a new history collection on every read; nothing is cached.
		/// </summary>
		public VisualFrameworkStatusBarItemHistories History
		{
			get
			{
				VisualFrameworkStatusBarItemHistories col = this.Root().Factory.CreateVisualFrameworkStatusBarItemHistories(this.Root(), this);
				return(col);
			}
		}

		public System.Guid IDVisualFramework
		{
			get
			{
				OnAccess();
				return m_IDVisualFramework;
			}
			set 
			{
				// OnAccess runs only when the root allows setters to refresh. If CanChange(true)
				// is false, the value is dropped without an error.
				if (this.Root().AllowSetterToRefreshMember == true)
					OnAccess();

				if (CanChange(true) == true)
				{
					m_IDVisualFramework = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Unlike the other reference getters, this one skips OnAccess and uses m_IDVisualFramework
		/// as it stands. It returns null for an empty ID; on a cache miss it loads a parentless
		/// collection filtered by the ID and indexes it by the Guid.
		/// </summary>
		public VisualFramework VisualFramework
		{
			get 
			{
				if (m_IDVisualFramework != System.Guid.Empty)
				{
					AlnoLix.Tree.ITreeBase obj = this.Root().Cache.GetObject(m_IDVisualFramework);
					if (obj is VisualFramework)
					{
						return((VisualFramework)obj);
					}
					else
					{
						VisualFrameworks cols = this.Root().Factory.CreateVisualFrameworks(null, IsReadOnly);
						cols.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDVisualFramework.ToString().ToUpper() + "'");
						return cols[m_IDVisualFramework];
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Scans the enum's public static fields for an EnumMetaIdentificationAttribute whose ID
		/// equals the upper-cased stored Guid string. The first match wins, and no match yields
		/// Unknown. The attribute type is compared exactly, so derived attribute types are not
		/// matched.
		/// </summary>
		public AlnoLix.Tree.EVisualFrameworkStatusBarItemType StatuBarItemTypeEnum
		{
			get
			{
				OnAccess();
				Type enumType = typeof(AlnoLix.Tree.EVisualFrameworkStatusBarItemType);
				foreach (System.Reflection.FieldInfo fi in enumType.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
				{
					object[] attrs = fi.GetCustomAttributes(false);
					for(int i=0; i < attrs.Length; i++)
					{
						if (attrs[i].GetType() == typeof(AlnoLix.Tree.EnumMetaIdentificationAttribute)==true)
						{
							if (m_IDStatuBarItemType.ToString().ToUpper() == ((AlnoLix.Tree.EnumMetaIdentificationAttribute)attrs[i]).ID)
							{
								EVisualFrameworkStatusBarItemType value = (EVisualFrameworkStatusBarItemType)fi.GetValue(fi);
								return value;
							}
						}
					}
				}

				return(AlnoLix.Tree.EVisualFrameworkStatusBarItemType.Unknown);
			}
			// The field is found by the value's name. A value that is not a named member, such as
			// a cast integer, makes GetField return null, and nothing changes. The attribute's ID
			// is parsed with new Guid, so an ID that is not a valid Guid string throws
			// FormatException.
			set
			{
				if (this.Root().AllowSetterToRefreshMember == true)
					OnAccess();

				Type enumType = value.GetType();

				// search the property description
				System.Reflection.FieldInfo fi = enumType.GetField(value.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
				if (fi != null && CanChange(true) == true)
				{
					// get attribute from the fieldinfo
					object[] attrs = fi.GetCustomAttributes(false);
					for(int i=0; i < attrs.Length; i++)
					{
						if (attrs[i].GetType() == typeof(AlnoLix.Tree.EnumMetaIdentificationAttribute)==true)
						{
							// Every matching attribute on the field overwrites the type ID, so the
							// last such attribute wins.
							m_IDStatuBarItemType = new System.Guid(((AlnoLix.Tree.EnumMetaIdentificationAttribute)attrs[i]).ID);
							SetChanged();
						}
					}
				}
			}
		}

		/// <summary>
		/// Raw access that skips OnAccess; the internal setter does not call SetChanged, so the
		/// change is not marked.
		/// </summary>
		public System.Guid StatuBarItemTypeID
		{
			get
			{
				return m_IDStatuBarItemType;
			}
			internal set
			{
				m_IDStatuBarItemType = value;
			}
		}
		/// <summary>
		/// Unlike VisualFramework and ProjectSharedString, an empty type ID throws
		/// EmptyMemberPropertyException instead of returning null.
		/// </summary>
		public VisualFrameworkStatusBarItemType StatuBarItemType
		{
			get
			{
				OnAccess();
				if (m_IDStatuBarItemType != System.Guid.Empty)
				{
					AlnoLix.Tree.ITreeBase obj = this.Root().Cache.GetObject(m_IDStatuBarItemType);
					if (obj is VisualFrameworkStatusBarItemType)
					{
						return((VisualFrameworkStatusBarItemType)obj);
					}
					else
					{
						VisualFrameworkStatusBarItemTypes cols = this.Root().Factory.CreateVisualFrameworkStatusBarItemTypes(null, IsReadOnly);
						cols.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDStatuBarItemType.ToString().ToUpper() + "'");
						return cols[m_IDStatuBarItemType];
					}
				}
				throw(new EmptyMemberPropertyException(ObjectType(), Identification(), "StatuBarItemType"));
			}
			// A null value or one from a different root throws, and SetChanged runs only after a
			// successful assignment.
			set
			{
				if (this.Root().AllowSetterToRefreshMember == true)
					OnAccess();

				if (CanChange(true) == true)
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDStatuBarItemType = value.Identification();
						}
						else
						{
							throw(new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
								ObjectType(),
								this.Root().CosID,
								value.Root().CosID));
						}
					}
					else
						throw(new AlnoLix.Tools.DWCoreEmptyArgumentException("StatuBarItemType"));

					SetChanged();
				}
			}
		}

		/// <summary>
		/// The getter hands out the stored DoubleValue; the setter replaces it and marks the item
		/// changed.
		/// </summary>
		public DoubleValue ChildOrder
		{
			get
			{
				OnAccess();
				return m_ChildOrder;
			}
			set 
			{
				if (this.Root().AllowSetterToRefreshMember == true)
					OnAccess();

				if (CanChange(true) == true)
				{
					m_ChildOrder = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Like StatuBarItemTypeID, this reads and writes the raw ID without OnAccess or
		/// SetChanged.
		/// </summary>
		public System.Guid ProjectSharedStringID
		{
			get
			{
				return m_IDProjectSharedString;
			}
			internal set
			{
				m_IDProjectSharedString = value;
			}
		}
		public ProjectSharedString ProjectSharedString
		{
			get
			{
				OnAccess();
				if (m_IDProjectSharedString != System.Guid.Empty)
				{
					AlnoLix.Tree.ITreeBase obj = this.Root().Cache.GetObject(m_IDProjectSharedString);
					if (obj is ProjectSharedString)
					{
						return((ProjectSharedString)obj);
					}
					else
					{
						ProjectSharedStrings cols = this.Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
						cols.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectSharedString.ToString().ToUpper() + "'");
						return cols[m_IDProjectSharedString];
					}
				}
				return null;
			}
			// Unlike StatuBarItemType, a null value or one from another root clears the reference
			// to Guid.Empty instead of throwing, and the item is still marked changed.
			set 
			{
				if (this.Root().AllowSetterToRefreshMember == true)
					OnAccess();

				if (CanChange(true) == true)
				{
					if (value != null)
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
						m_IDProjectSharedString = Guid.Empty;

					SetChanged();
				}
			}
		}

		public String Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set 
			{
				if (this.Root().AllowSetterToRefreshMember == true)
					OnAccess();

				if (CanChange(true) == true)
				{
					m_Name = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns null while the item has an empty ID. Otherwise the collection is built once,
		/// filtered by this item's upper-cased ID on the IDVFStatusBarItem column, and Init
		/// receives false for new items.
		/// </summary>
		public VisualFrameworkStatusBarItemActions VisualFrameworkStatusBarItemActions
		{
			get 
			{
				if ((m_VisualFrameworkStatusBarItemActions == null) && (this.Identification() != System.Guid.Empty))
				{
					m_VisualFrameworkStatusBarItemActions = this.Root().Factory.CreateVisualFrameworkStatusBarItemActions(this, IsReadOnly);
					m_VisualFrameworkStatusBarItemActions.Init(DataObjectBase.WC_PREFIX + "IDVFStatusBarItem='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}
				return m_VisualFrameworkStatusBarItemActions;
			}
		}
		#endregion
	}
}
