/*
 * Represents one status bar item type row with ID, Name, Description and an integer Enum.
 * RefreshMember fills the fields from a DataRow, and UpdateMember writes them back by column
 * index. Property getters call OnAccess before returning a field. Setters may refresh first, then
 * assign only when CanChange(true) allows and mark the object changed. GetEnumID maps a member of
 * EVisualFrameworkStatusBarItemType to the Guid stored in its EnumMetaIdentificationAttribute.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Reflection;


#region Using from FWAdapter

using ZalneZa.Common;
using ZalneZa.Common.Instrumentation;
using ZalneZa.Common.Application;

using AlnoLix;
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.VisualObjects;
using AlnoLix.ServerAPI.Database;

#endregion

namespace AlnoLix.Tree
{
	public class VisualFrameworkStatusBarItemType : DataObjectBase
	{
		#region Variables/Identifiers
		
		internal const string CLASSNAME = "VisualFrameworkStatusBarItemType";
		internal const string OBJECT_TYPE = "VisualFrameworkStatusBarItemType";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";

		#endregion


		#region Properties

		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_Name { get { return MEMBER_NAME; } }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
		public static string Property_Enum { get { return MEMBER_ENUM; } }

		#endregion

		internal override StringCollection DataMembers(){return new StringCollection {MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_ENUM};}
		
		

		#region member variables
		
		private ObjectId _id;
		private Guid m_ID;
		
		/// <summary>
		/// Name starts as an empty string rather than null, and Clear resets it to that value.
		/// </summary>
		private string m_Name = "";
		private string m_Description;
		private int m_Enum;
		
		#endregion

		#region constructors and related methods
		
		protected internal VisualFrameworkStatusBarItemType(DataCollectionBase<VisualFrameworkStatusBarItemType> Parent, bool ReadOnly)
			:base(Parent, ReadOnly)
		{
		}
		
		#endregion

		#region data object common methods
		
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
			return false;
		}
		
		internal override bool MultipleParentType()
		{
			return true;
		}
		
		/// <summary>
		/// Calls OnAccess before returning the name, so the name reflects any pending refresh.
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

		protected override void RefreshCollections()
		{
			if (ID != Guid.Empty)
			{
				
			}
		}
		protected override bool MakeNameUnique()
		{

			return false;
		}
		
		#endregion
		
		#region member level business methods
		
		/// <summary>
		/// Leaves m_ID untouched; it resets Name to "", Description to null and Enum to 0.
		/// </summary>
		protected internal override void Clear()
		{
			
			base.Clear();
            
			m_Name = "";
			m_Description=null;
			m_Enum=0;
		}
		internal override bool SupportLazyLoading() { return false; }

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
				// Name is cast directly, so a DBNull value in this column throws
				// InvalidCastException.
				m_Name=(string)dr[MEMBER_NAME];
			// A DBNull Description becomes null, which is also the state Clear leaves.
			if(! ( dr[MEMBER_DESCRIPTION] is DBNull ) )
				{
					m_Description=(string)dr[MEMBER_DESCRIPTION];
				}
			else{m_Description=null;};
			// Convert.ToInt32 accepts any convertible numeric or string column value.
			m_Enum=System.Convert.ToInt32(dr[MEMBER_ENUM]);
			
		}
		
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
		}
		
		protected override void UpdateMemberFinished(){}
	
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			
			if (IsValid)
			{
				
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException)) return false;
				}
				
			}
			return true;
		}

		#endregion

		#region searching methods
		
		#endregion
		#region business properties. if the property cannot be read, empty value is returned
		
		#region ID
		public Guid ID
		{
			get { return m_ID; }
		}
		#endregion
		public ObjectId  Oid
		{
			get { return _id ?? (_id = new ObjectId(m_ID)); }
		}
		#region Name
		/// <summary>
		/// Description and Enum use the same accessor pattern as Name. A refused change is ignored
		/// silently, and SetChanged runs only after a value is stored.
		/// </summary>
		public string Name
		{
			get
			{ OnAccess();
			return m_Name;}
			set{if(Root().AllowSetterToRefreshMember)OnAccess();
			if(CanChange(true))
			{m_Name=value;
		SetChanged();}}
		}
		
		#endregion

		#region Description
		public string Description
		{
			get
			{ OnAccess();
			return m_Description;}
			set{if(Root().AllowSetterToRefreshMember)OnAccess();
			if(CanChange(true))
			{m_Description=value;
		SetChanged();}}
		}
		
		#endregion

		#region Enum
		public int Enum
		{
			get
			{ OnAccess();
			return m_Enum;}
			set{if(Root().AllowSetterToRefreshMember)OnAccess();
			if(CanChange(true))
			{m_Enum=value;
		SetChanged();}}
		}
		
		#endregion


		#endregion

		#region static methods
		
		/// <summary>
		/// Returns Guid.Empty when no attribute is found. For example,
		/// (EVisualFrameworkStatusBarItemType)99 has the ToString text "99", GetField finds no
		/// field, and the result is Guid.Empty.
		/// </summary>
		public static Guid GetEnumID(EVisualFrameworkStatusBarItemType enumKey)
		{
			Guid guidEnumID = Guid.Empty;
			Type enumType = enumKey.GetType();
			FieldInfo enumFieldType = enumType.GetField(enumKey.ToString(), BindingFlags.Public | BindingFlags.Static);
			if (enumFieldType != null)
			{
				object[] enumIdentifications = enumFieldType.GetCustomAttributes(false);
				// Only the exact attribute type matches, because the check compares GetType with
				// typeof. The first match wins, and its ID is parsed into a Guid.
				for (int i = 0; i < enumIdentifications.Length; i++)
					if (enumIdentifications[i].GetType() == typeof(EnumMetaIdentificationAttribute))
					{
						guidEnumID = new Guid(((EnumMetaIdentificationAttribute)enumIdentifications[i]).ID);
						break;
					};
			}
			return guidEnumID;
		}
		#endregion
	}
}
