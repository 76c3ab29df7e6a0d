using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Specialized;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Configuration;
using ZalneZa.Common;
using ZalneZa.Common.Application;
namespace AlnoLix.Tree // GENERATED - DO NOT EDIT!!
{
	#region VisualFrameworkToolBarItem
	/// <summary>
	/// This is an auto-generated partial class to the VisualFrameworkToolBarItem class.
	/// </summary>
	public partial class VisualFrameworkToolBarItem : DataObjectBase
	{
		/// <summary>
		/// Class name
		/// </summary>
		internal const string CLASSNAME = "VisualFrameworkToolBarItem";
		/// <summary>
		/// Object type
		/// </summary>
		internal const string OBJECT_TYPE = "VisualFrameworkToolBarItem";
		/// <summary>
		/// Is object type under Single Sign On
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// MEMBER_ID
		/// </summary>
		internal const string MEMBER_ID = "ID";
		/// <summary>
		/// MEMBER_IDVISUALFRAMEWORKTOOLBAR
		/// </summary>
		internal const string MEMBER_IDVISUALFRAMEWORKTOOLBAR = "IDVisualFrameworkToolBar";
		/// <summary>
		/// MEMBER_IDTOOLBARITEMTYPE
		/// </summary>
		internal const string MEMBER_IDTOOLBARITEMTYPE = "IDToolBarItemType";
		/// <summary>
		/// MEMBER_ISSEPARATOR
		/// </summary>
		internal const string MEMBER_ISSEPARATOR = "IsSeparator";
		/// <summary>
		/// MEMBER_CHILDORDER
		/// </summary>
		internal const string MEMBER_CHILDORDER = "ChildOrder";
		/// <summary>
		/// MEMBER_IDVISUALFRAMEWORKMENUITEM
		/// </summary>
		internal const string MEMBER_IDVISUALFRAMEWORKMENUITEM = "IDVisualFrameworkMenuItem";
		/// <summary>
		/// MEMBER_IDSHAREDMEDIAICON
		/// </summary>
		internal const string MEMBER_IDSHAREDMEDIAICON = "IDSharedMediaIcon";
		/// <summary>
		/// ObjectId based on the main identification
		/// </summary>
		private ObjectId _id;
		private Guid m_ID;
		private Guid m_IDVisualFrameworkToolBar;
		private Guid m_IDToolBarItemType;
		private bool m_IsSeparator;
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
		private Guid m_IDVisualFrameworkMenuItem;
		private Guid m_IDSharedMediaIcon;
		/// <summary>
		/// Gets the string value used as column name to the property - ID
		/// </summary>
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		/// <summary>
		/// Gets the string value used as column name to the property - IDVisualFrameworkToolBar
		/// </summary>
		public static string Property_IDVisualFrameworkToolBar
		{
			get { return MEMBER_IDVISUALFRAMEWORKTOOLBAR; }
		}
		/// <summary>
		/// Gets the string value used as column name to the property - IDToolBarItemType
		/// </summary>
		public static string Property_IDToolBarItemType
		{
			get { return MEMBER_IDTOOLBARITEMTYPE; }
		}
		/// <summary>
		/// Gets the string value used as column name to the property - IsSeparator
		/// </summary>
		public static string Property_IsSeparator
		{
			get { return MEMBER_ISSEPARATOR; }
		}
		/// <summary>
		/// Gets the string value used as column name to the property - ChildOrder
		/// </summary>
		public static string Property_ChildOrder
		{
			get { return MEMBER_CHILDORDER; }
		}
		/// <summary>
		/// Gets the string value used as column name to the property - IDVisualFrameworkMenuItem
		/// </summary>
		public static string Property_IDVisualFrameworkMenuItem
		{
			get { return MEMBER_IDVISUALFRAMEWORKMENUITEM; }
		}
		/// <summary>
		/// Gets the string value used as column name to the property - IDSharedMediaIcon
		/// </summary>
		public static string Property_IDSharedMediaIcon
		{
			get { return MEMBER_IDSHAREDMEDIAICON; }
		}
		/// <summary>
		/// This method is used when the object is created
		/// </summary>
		/// <returns></returns>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() { MEMBER_ID, MEMBER_IDVISUALFRAMEWORKTOOLBAR, MEMBER_IDTOOLBARITEMTYPE, MEMBER_ISSEPARATOR, 
				MEMBER_CHILDORDER, MEMBER_IDVISUALFRAMEWORKMENUITEM, MEMBER_IDSHAREDMEDIAICON};
		}


		protected internal VisualFrameworkToolBarItem(DataCollectionBase<VisualFrameworkToolBarItem> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		/// <summary>
		/// Returns the id of this object
		/// </summary>
		/// <returns></returns>
		public override Guid Identification()
		{
			return m_ID;
		}
		/// <summary>
		/// Sets the internal id, only used when we create this object
		/// </summary>
		/// <param name="ID"></param>
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}
		/// <summary>
		/// Gets the id column name ID
		/// </summary>
		/// <returns></returns>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}
		/// <summary>
		/// This method returns true if the object belongs to the security set
		/// </summary>
		/// <returns></returns>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}
		/// <summary>
		/// True if the object can have multiple parents, false otherwise.
		/// </summary>
		/// <returns></returns>
		internal override bool MultipleParentType()
		{
			return true;
		}
		/// <summary>
		/// Returns the name of this object
		/// </summary>
		/// <returns></returns>
		public override string IdentificationName()
		{
			return "";
		}
		/// <summary>
		/// Returns the type of this object
		/// </summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		/// <summary>
		/// Returns the class name of this type
		/// </summary>
		/// <returns></returns>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		/// <summary>
		/// This method is called internally when the object have been moved/created/loaded and the collection of parents needs to be refreshed.
		/// </summary>
		protected override void RefreshCollections()
		{
			bool isNew = ID == Guid.Empty;
			
		}
		/// <summary>
		/// This method is executed when we create, update or save the object. For certain objects we need to check that the object does not already exist. To ensure this we can set a default name from the Setup.
		/// </summary>
		/// <returns></returns>
		protected override bool MakeNameUnique()
		{
			return false;
		}
		/// <summary>
		/// Clear the object, removes all members values and resets children
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDVisualFrameworkToolBar = Guid.Empty;
			m_IDToolBarItemType = Guid.Empty;
			m_IsSeparator = false;
			m_ChildOrder.SetNull();
			m_IDVisualFrameworkMenuItem = Guid.Empty;
			m_IDSharedMediaIcon = Guid.Empty;
		}
		/// <summary>
		/// Returns true if the object supports lazy loading
		/// </summary>
		/// <returns></returns>
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		/// <summary>
		/// This method is used when this object is refreshed from the datbase
		/// </summary>
		/// <param name="dr"></param>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDVisualFrameworkToolBar = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKTOOLBAR].ToString());
			m_IDToolBarItemType = DWConvertion.ToGuid(dr[MEMBER_IDTOOLBARITEMTYPE].ToString());
			m_IsSeparator = DWConvertion.ToBoolean(dr[MEMBER_ISSEPARATOR]);
			if (!(dr[MEMBER_CHILDORDER] is DBNull))
				m_ChildOrder.Value = Convert.ToDouble(dr[MEMBER_CHILDORDER]);
			else
				m_ChildOrder.SetNull();

			if (!(dr[MEMBER_IDVISUALFRAMEWORKMENUITEM] is DBNull))
				m_IDVisualFrameworkMenuItem = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKMENUITEM].ToString());
			else
				m_IDVisualFrameworkMenuItem = Guid.Empty;

			if (!(dr[MEMBER_IDSHAREDMEDIAICON] is DBNull))
				m_IDSharedMediaIcon = DWConvertion.ToGuid(dr[MEMBER_IDSHAREDMEDIAICON].ToString());
			else
				m_IDSharedMediaIcon = Guid.Empty;

		}
		/// <summary>
		/// This method updates the datarow with the values of this objects members before the object is saved
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="arr"></param>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKTOOLBAR)] = m_IDVisualFrameworkToolBar;
			arr[dt.Columns.IndexOf(MEMBER_IDTOOLBARITEMTYPE)] = m_IDToolBarItemType;
			arr[dt.Columns.IndexOf(MEMBER_ISSEPARATOR)] = m_IsSeparator;
			if (m_ChildOrder.Null)
				arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder.Value;
			if (m_IDVisualFrameworkMenuItem == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKMENUITEM)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKMENUITEM)] = m_IDVisualFrameworkMenuItem;
			if (m_IDSharedMediaIcon == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDSHAREDMEDIAICON)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDSHAREDMEDIAICON)] = m_IDSharedMediaIcon;
		}
		/// <summary>
		/// This method is called when the object have been saved
		/// </summary>
		protected override void UpdateMemberFinished()
		{
}

	/// <summary>
	/// This method is used when the object is refreshed
	/// </summary>
	/// <param name="dr"></param>
	protected override void LoadLazy(DataRow dr, bool refresh)
	{
		bool isvalid = IsValid;
		// this class does not have any lazy loaded properties
	}

	/// <summary>
	/// This method is an part of the lazy caching, frees unchanged properties and tells them to automatically refresh the next time it is accessed
	/// </summary>
	protected override void FreeUnchangedLazyProperties(bool recursive)
	{
		// this class does not have any lazy loaded properties
	}


		/// <summary>
		/// This method saves the object if it is checked out or new, and returns false if the update failed
		/// </summary>
		/// <returns></returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if ( IsValid )
			{
				if ( IsCheckedout == false && IsNew == false )
					return true;
				if ( Update(throwException) == false )
					return false;
			}
			return true;
		}
		public Guid ID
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
				return _id ?? (_id = new ObjectId(m_ID));
			}
		}
		
		/// <summary>
		/// This property gives us the object history. This object holds the latest updated values for this object. This property does not exists on History objects, just on the current object.
		/// </summary>
		public VisualFrameworkToolBarItemHistories History
		{
			get
			{
				VisualFrameworkToolBarItemHistories collection = Root().Factory.CreateVisualFrameworkToolBarItemHistories(Root(), this);
				return collection;
			}
		}
		public Guid IDVisualFrameworkToolBar
		{
			get
			{
				OnAccess();
				return m_IDVisualFrameworkToolBar;
			}
			set
			{
				if ( Root().AllowSetterToRefreshMember ) {
					OnAccess();
				}
				if ( CanChange(true) )
				{
				m_IDVisualFrameworkToolBar = value;
				if ( VisualFrameworkToolBar != null && !Parent.Equals(VisualFrameworkToolBar.VisualFrameworkToolBarItems) ) {
					ApplicationContext.Log.Debug(GetType(), 101, "VisualFrameworkToolBarItem {0} is changing Parent to {1}", Identification(), VisualFrameworkToolBar.Identification());
					Parent = VisualFrameworkToolBar.VisualFrameworkToolBarItems;
				}

					SetChanged();
				}
			}
		}
		/// <summary>
		/// Gets the object VisualFrameworkToolBar. This property is cached.
		/// </summary>
		public VisualFrameworkToolBar VisualFrameworkToolBar
		{
			get
			{
				if ( m_IDVisualFrameworkToolBar != Guid.Empty )
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDVisualFrameworkToolBar);
					if ( obj is VisualFrameworkToolBar)
						return (VisualFrameworkToolBar)obj;
					
					VisualFrameworkToolBars tmp = Root().Factory.CreateVisualFrameworkToolBars(null, IsReadOnly);
					tmp.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDVisualFrameworkToolBar.ToString().ToUpper()+ "'" );
					return tmp[m_IDVisualFrameworkToolBar];
				}
				return null;
			}
		}
		public EVisualFrameworkToolBarItemType ToolBarItemTypeEnum
		{
			get
			{
				OnAccess();
				Type enumType = typeof(EVisualFrameworkToolBarItemType);
				System.Reflection.FieldInfo[] fields = enumType.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
				foreach(System.Reflection.FieldInfo fi in fields)
				{
					object[] objs = fi.GetCustomAttributes(false);
					for (int i = 0; i < objs.Length; i++)
					{
						if ( objs[i].GetType() == typeof(EnumMetaIdentificationAttribute) && m_IDToolBarItemType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)objs[i]).ID )
							return (EVisualFrameworkToolBarItemType)fi.GetValue(fi);
					}
				}
				return EVisualFrameworkToolBarItemType.Unknown;
			}
			set
			{
				if ( Root().AllowSetterToRefreshMember ) {
					OnAccess();
				}
				Type enumType = value.GetType();
				System.Reflection.FieldInfo fi = enumType.GetField(value.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
				if ( fi != null )
				{
					object[] objs = fi.GetCustomAttributes(false);
					for (int i = 0; i < objs.Length; i++)
					{
						if ( objs[i].GetType() == typeof(EnumMetaIdentificationAttribute) )
						{
							m_IDToolBarItemType = new Guid(((EnumMetaIdentificationAttribute)objs[i]).ID);
							SetChanged();
						}
					}
				}
			}
		}
		public Guid ToolBarItemTypeID
		{
			get
			{
				return m_IDToolBarItemType;
			}
			internal set
			{
				m_IDToolBarItemType = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the object ToolBarItemType. This property is cached.
		/// </summary>
		public VisualFrameworkToolBarItemType ToolBarItemType
		{
			get
			{
				OnAccess();
				if ( m_IDToolBarItemType != Guid.Empty )
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDToolBarItemType);
					if ( obj is VisualFrameworkToolBarItemType)
						return (VisualFrameworkToolBarItemType)obj;
					
					VisualFrameworkToolBarItemTypes tmp = Root().Factory.CreateVisualFrameworkToolBarItemTypes(null, IsReadOnly);
					tmp.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDToolBarItemType.ToString().ToUpper()+ "'" );
					return tmp[m_IDToolBarItemType];
				}
				
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ToolBarItemType");
				
			}
			set
			{
				if ( Root().AllowSetterToRefreshMember ) {
					OnAccess();
				}
				if ( CanChange(true) )
				{
				if ( value != null ) {
						if ( Root() == value.Root() )
							m_IDToolBarItemType = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
				}
				else
					throw new DWCoreEmptyArgumentException("ToolBarItemType");
					SetChanged();
				}
			}
		}
		public bool IsSeparator
		{
			get
			{
				OnAccess();
				return m_IsSeparator;
			}
			set
			{
				if ( Root().AllowSetterToRefreshMember ) {
					OnAccess();
				}
				if ( CanChange(true) )
				{
				m_IsSeparator = value;
					SetChanged();
				}
			}
		}
		public DoubleValue ChildOrder
		{
			get
			{
				OnAccess();
				return m_ChildOrder;
			}
			set
			{
				if ( Root().AllowSetterToRefreshMember ) {
					OnAccess();
				}
				if ( CanChange(true) )
				{
				m_ChildOrder = value;
					SetChanged();
				}
			}
		}
		public Guid VisualFrameworkMenuItemID
		{
			get
			{
				return m_IDVisualFrameworkMenuItem;
			}
			internal set
			{
				m_IDVisualFrameworkMenuItem = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the object VisualFrameworkMenuItem. This property is cached.
		/// </summary>
		public VisualFrameworkMenuItem VisualFrameworkMenuItem
		{
			get
			{
				OnAccess();
				if ( m_IDVisualFrameworkMenuItem != Guid.Empty )
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDVisualFrameworkMenuItem);
					if ( obj is VisualFrameworkMenuItem)
						return (VisualFrameworkMenuItem)obj;
					
					VisualFrameworkMenuItems tmp = Root().Factory.CreateVisualFrameworkMenuItems(null, IsReadOnly);
					tmp.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDVisualFrameworkMenuItem.ToString().ToUpper()+ "'" );
					return tmp[m_IDVisualFrameworkMenuItem];
				}
				
				return null;
				
			}
			set
			{
				if ( Root().AllowSetterToRefreshMember ) {
					OnAccess();
				}
				if ( CanChange(true) )
				{
				if ( value != null ) {
						if ( Root() == value.Root() )
							m_IDVisualFrameworkMenuItem = value.Identification();
						else
							m_IDVisualFrameworkMenuItem = Guid.Empty;
				}
				else
					m_IDVisualFrameworkMenuItem = Guid.Empty;
					SetChanged();
				}
			}
		}
		public Guid SharedMediaIconID
		{
			get
			{
				return m_IDSharedMediaIcon;
			}
			internal set
			{
				m_IDSharedMediaIcon = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the object SharedMediaIcon. This property is cached.
		/// </summary>
		public ProjectSharedMedia SharedMediaIcon
		{
			get
			{
				OnAccess();
				if ( m_IDSharedMediaIcon != Guid.Empty )
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDSharedMediaIcon);
					if ( obj is ProjectSharedMedia)
						return (ProjectSharedMedia)obj;
					
					ProjectSharedMedias tmp = Root().Factory.CreateProjectSharedMedias(null, IsReadOnly);
					tmp.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDSharedMediaIcon.ToString().ToUpper()+ "'" );
					return tmp[m_IDSharedMediaIcon];
				}
				
				return null;
				
			}
			set
			{
				if ( Root().AllowSetterToRefreshMember ) {
					OnAccess();
				}
				if ( CanChange(true) )
				{
				if ( value != null ) {
						if ( Root() == value.Root() )
							m_IDSharedMediaIcon = value.Identification();
						else
							m_IDSharedMediaIcon = Guid.Empty;
				}
				else
					m_IDSharedMediaIcon = Guid.Empty;
					SetChanged();
				}
			}
		}
		
	}
	#endregion

	#region VisualFrameworkToolBarHistory
	/// <summary>
	/// This object gives us the history of the VisualFrameworkToolBarHistory class with the VisualFrameworkToolBarHistories collection
	/// </summary>
	public class VisualFrameworkToolBarHistory : HistoryBase	{
		private Guid m_ID;
		private Guid m_IDVisualFramework;
		private string m_Name;
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
		private Guid m_IDProjectSharedString;
		private Guid m_IDSharedMediaIcon;
		internal VisualFrameworkToolBarHistory(DataObjectBase Parent) : base(Parent)
		{
		}
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDVisualFramework = DWConvertion.ToGuid(dr["IDVisualFramework"]);
			m_Name = (string)dr["Name"];
			if (!(dr["ChildOrder"] is DBNull))
				m_ChildOrder.Value = Convert.ToDouble(dr["ChildOrder"]);
			else
				m_ChildOrder.SetNull();

			if (!(dr["IDProjectSharedString"] is DBNull))
				m_IDProjectSharedString = DWConvertion.ToGuid(dr["IDProjectSharedString"]);
			else
				m_IDProjectSharedString = Guid.Empty;

			if (!(dr["IDSharedMediaIcon"] is DBNull))
				m_IDSharedMediaIcon = DWConvertion.ToGuid(dr["IDSharedMediaIcon"]);
			else
				m_IDSharedMediaIcon = Guid.Empty;

		}
		public Guid ID
		{
			get
			{
				if ( Loaded == false )
					GetMembers();
				return m_ID;
			}
		}
		public Guid IDVisualFramework
		{
			get
			{
				if ( Loaded == false )
					GetMembers();
				return m_IDVisualFramework;
			}
		}
		public string Name
		{
			get
			{
				if ( Loaded == false )
					GetMembers();
				return m_Name;
			}
		}
		public DoubleValue ChildOrder
		{
			get
			{
				if ( Loaded == false )
					GetMembers();
				return m_ChildOrder;
			}
		}
		public Guid IDProjectSharedString
		{
			get
			{
				if ( Loaded == false )
					GetMembers();
				return m_IDProjectSharedString;
			}
		}
		public Guid IDSharedMediaIcon
		{
			get
			{
				if ( Loaded == false )
					GetMembers();
				return m_IDSharedMediaIcon;
			}
		}
	}
	#endregion
	#region VisualFrameworkSubSystemHistory
	/// <summary>
	/// This object gives us the history of the VisualFrameworkSubSystemHistory class with the VisualFrameworkSubSystemHistories collection
	/// </summary>
	public class VisualFrameworkSubSystemHistory : HistoryBase	{
		private Guid m_ID;
		private Guid m_IDVisualFramework;
		private Guid m_IDParentSubSystem;
		private string m_AssemblyName;
		private string m_Description;
		private int m_Identifier;
		private string m_Name;
		internal VisualFrameworkSubSystemHistory(DataObjectBase Parent) : base(Parent)
		{
		}
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDVisualFramework = DWConvertion.ToGuid(dr["IDVisualFramework"]);
			if (!(dr["IDParentSubSystem"] is DBNull))
				m_IDParentSubSystem = DWConvertion.ToGuid(dr["IDParentSubSystem"]);
			else
				m_IDParentSubSystem = Guid.Empty;

			m_AssemblyName = (string)dr["AssemblyName"];
			if (!(dr["Description"] is DBNull))
				m_Description = (string)dr["Description"];
			else
				m_Description = null;

			m_Identifier = Convert.ToInt32(dr["Identifier"]);
			m_Name = (string)dr["Name"];
		}
		public Guid ID
		{
			get
			{
				if ( Loaded == false )
					GetMembers();
				return m_ID;
			}
		}
		public Guid IDVisualFramework
		{
			get
			{
				if ( Loaded == false )
					GetMembers();
				return m_IDVisualFramework;
			}
		}
		public Guid IDParentSubSystem
		{
			get
			{
				if ( Loaded == false )
					GetMembers();
				return m_IDParentSubSystem;
			}
		}
		public string AssemblyName
		{
			get
			{
				if ( Loaded == false )
					GetMembers();
				return m_AssemblyName;
			}
		}
		public string Description
		{
			get
			{
				if ( Loaded == false )
					GetMembers();
				return m_Description;
			}
		}
		public int Identifier
		{
			get
			{
				if ( Loaded == false )
					GetMembers();
				return m_Identifier;
			}
		}
		public string Name
		{
			get
			{
				if ( Loaded == false )
					GetMembers();
				return m_Name;
			}
		}
	}
	#endregion
}
