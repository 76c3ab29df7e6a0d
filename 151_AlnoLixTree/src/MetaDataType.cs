/*
 * Maps one meta data type record (ID, Name, nullable Description, integer Enum) between a DataRow
 * and private fields. It has no child collections, so refreshing collections and freeing lazy
 * properties do nothing, and UpdateWithChildCollections saves only the object itself. Getters call
 * OnAccess first; setters go through CanChange and SetChanged. The static GetEnumID maps an
 * EMetaDataType value to a GUID read from an EnumMetaIdentificationAttribute on its enum field.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using AlnoLix.Tools;
using System.Data;
namespace AlnoLix.Tree 
{
	/// <summary>
	///		Encapsulate a MetaDataType
	/// </summary>
	public class MetaDataType : DataObjectBase
	{
		#region Constant & Enumerations
		internal const string CLASSNAME ="MetaDataType";
		internal const string OBJECT_TYPE = "MetaDataType";
		internal const bool OBJECTGROUP_SSO = false;//true if Access Rights can be defined
		#endregion
  		#region Initialization

		internal const string MEMBER_ID = "ID";
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			} 
		}
		internal const string MEMBER_NAME = "Name";
		public static string Property_Name
		{
			get
			{
				return MEMBER_NAME;
			} 
		}
		internal const string MEMBER_DESCRIPTION = "Description";
		public static string Property_Description
		{
			get
			{
				return MEMBER_DESCRIPTION;
			} 
		}
		internal const string MEMBER_ENUM = "Enum";
		public static string Property_Enum
		{
			get
			{
				return MEMBER_ENUM;
			} 
		}

		/// <summary>
		/// Lists the four column names used by RefreshMember and UpdateMember; a new persisted
		/// member must appear in all three.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection members = new StringCollection();
			members.Add(MEMBER_ID);
			members.Add(MEMBER_NAME);
			members.Add(MEMBER_DESCRIPTION);
			members.Add(MEMBER_ENUM);
			return members;
		}
		private Guid m_ID;
		private string m_Name = System.String.Empty;
		private string m_Description;
		/// <summary>
		/// Filled from the Enum column by RefreshMember and reset to 0 by Clear.
		/// </summary>
		private int m_Enum;
		#endregion
  		#region Constructors
		// only used with static Create factory function !
		protected internal MetaDataType (DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}
		#endregion
  		#region Properties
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

		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}
		#endregion
  		#region Methods
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		// the other disconnected objects like subset or hierarchies in a dimension should be refreshed
		protected override void RefreshCollections()
		{
			// There are no child collections to refresh, so this only returns, whether or not an
			// ID is set.
			if (m_ID == System.Guid.Empty) return;			
		}

		// set true if the name has to be unique during update
		protected override bool MakeNameUnique()
		{
			return false;
		}
		
		protected internal override void Clear()
		{
			// Base state is reset first. m_ID is kept, while Name, Description and Enum go back to
			// empty, null and 0.
			base.Clear();
			m_Name = System.String.Empty;
			m_Description = null;
			m_Enum = 0;
		}
		
		internal override bool SupportLazyLoading()
		{
			return false;
		}		
		internal override void RefreshMember(System.Data.DataRow dr)
		{						
			m_ID = Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			// Name is cast directly, so the Name column must not hold DBNull.
			m_Name = (string)dr[MEMBER_NAME];
			
			//nullable
			if(!(dr[MEMBER_DESCRIPTION] is System.DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			
			// Convert.ToInt32 on a DBNull throws InvalidCastException, so unlike Description this
			// column has to hold a value; a value such as 3L converts to 3.
			m_Enum = System.Convert.ToInt32(dr[MEMBER_ENUM]);
			
		}

		// called after the data row was added or modified
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			// Each value is placed at its column's index found by name, so table column order does
			// not matter.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID ;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name ;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description ;
			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum ;
		}

		protected override void UpdateMemberFinished()
		{
		}		

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if(!IsValid) return;
			
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
		
		/// <summary>
		/// An invalid object returns true without saving. Otherwise Update runs only for
		/// checked-out or new objects, and its result is returned.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException) 
		{
			
			if (IsValid) 
			{ 
				if (IsCheckedout  || IsNew)	
				{
					if (!Update(throwException)) return false;		
				}
			}
			return true;

		}
		#endregion
  		#region Accessors

		public Guid ID 
		{
			get 
			{
				return m_ID;
			}
		}

		public MetaDataTypes Parent 
		{
			get 
			{
				OnAccess();
				return ((MetaDataTypes)m_Parent);
			}
		}
  		/// <summary>
  		/// The setter stores any string, with no null or uniqueness check; MakeNameUnique returns
  		/// false.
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
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
                			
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
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
                
				if (CanChange(true))
				{
				
					m_Description = value;
					SetChanged();
				}
			}
		}
  		/// <summary>
  		/// The setter accepts any int; no check ties it to a defined EMetaDataType value.
  		/// </summary>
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
				
					m_Enum = value;
					SetChanged();
				}
			}
		}
		#endregion
  		#region Static Methodes

		/// <summary>
		/// Returns Guid.Empty when no matching field or attribute is found. That covers undefined
		/// numeric values and combined flag values, whose ToString has no matching public static
		/// field.
		/// </summary>
		public static System.Guid GetEnumID( EMetaDataType enumKey ) 
		{
			Guid MyID = Guid.Empty;
			Type MyType = enumKey.GetType();
			FieldInfo EnumValue;
			// Get the MemberInfo structure for the nested enumeration-type.
			EnumValue = MyType.GetField (enumKey.ToString (), BindingFlags.Public | BindingFlags.Static);
			if (EnumValue != null)
			{
				// Passing false skips inherited attributes. The check below compares exact types,
				// so a subclass of EnumMetaIdentificationAttribute is not matched.
				Object[] Attribut = EnumValue.GetCustomAttributes(false);
				for (int i=0;i<Attribut.Length;i++)
				{
					if (Attribut[i].GetType() == typeof(EnumMetaIdentificationAttribute))
					{
				 
						// The first matching attribute wins; its ID is passed to the Guid
						// constructor and the loop stops.
						MyID = new Guid(((EnumMetaIdentificationAttribute) Attribut[i]).ID);
						break;
					}
				}
			}
			return MyID;
		}
		#endregion
	}
}
