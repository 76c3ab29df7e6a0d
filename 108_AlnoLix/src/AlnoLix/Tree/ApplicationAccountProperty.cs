/*
 * Maps one row holding a name, an optional description and an integer enum value to an object
 * keyed by ID. RefreshMember fills the fields from a DataRow, and UpdateMember copies them back
 * into an object array ordered by column index. The Name, Description and Enum getters call
 * OnAccess before reading a field, and the setters run the root-dependent refresh, CanChange and
 * SetChanged around each write. The static GetEnumID maps an EApplicationAccountProperty value to
 * a Guid by reading an attribute on that enum member through reflection.
 */
using System;
using System.Collections.Specialized;
using System.CodeDom;
using System.Data;
using System.Reflection;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <remarks >
	/// Table Name: DW_APPACCPROP<br />
	/// Primary Keys: ID<br />
	/// </remarks>
	public class ApplicationAccountProperty : DataObjectBase
	{
		#region Class Properties
		internal const string CLASSNAME = "ApplicationAccountProperty";
		internal const string OBJECT_TYPE = "ApplicationAccountProperty";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";
		
		private ZalneZa.Common.ObjectId _id;
		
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
		public static string Property_Enum
		{
			get { return MEMBER_ENUM; }
		}
		
		internal override StringCollection DataMembers()
		{
			return new StringCollection { MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_ENUM };
		}
		#endregion // Class Properties

		#region Class Member Variables
		/// <summary>
		/// ID
		/// </summary>
		private System.Guid m_ID;

		/// <summary>
		/// Name (Displayable identification) Required on insert or update
		/// </summary>
		private string m_Name = "";
		/// <summary>
		/// Description
		/// </summary>
		private string m_Description;
		/// <summary>
		/// Enum
		/// </summary>
		private int m_Enum;
		#endregion // Class Private Members Variables

		#region DataObjectBase overrides
		protected internal ApplicationAccountProperty(DataCollectionBase<ApplicationAccountProperty> Parent,
			bool ReadOnly) : base(Parent, ReadOnly)
		{	}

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
		/// OnAccess runs first so the name reflects loaded data; the name serves as this object's
		/// display identification.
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

		/// <summary>
		/// Returns CLASSNAME, which here has the same text as OBJECT_TYPE.
		/// </summary>
		public static string ObjectName()
		{
			return CLASSNAME;
		}
		
		protected override void RefreshCollections()
		{
			bool isnew = ID == System.Guid.Empty;
			
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}
		
		/// <summary>
		/// Name goes back to an empty string and Description to null, matching the field
		/// initializers. m_ID is kept.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_Name = "";
			m_Description = null;
			m_Enum = 0;
		}

		internal override bool SupportLazyLoading()
		{ 
			return false; 
		}

		/// <summary>
		/// Name is cast directly, so a DBNull name throws InvalidCastException, while a DBNull
		/// Description becomes null. Enum goes through Convert.ToInt32, so any numeric column type
		/// is accepted.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Name = (string)dr[MEMBER_NAME];;
			if(!(dr[MEMBER_DESCRIPTION] is System.DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);;
		}
		/// <summary>
		/// The reverse of RefreshMember, placing each field at its column's index; a null
		/// Description is written as null.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
		}
		protected override void UpdateMemberFinished() { }

		
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			bool isValid = IsValid;
			
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{	
		}
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid == true)
			{
				if(IsCheckedout == true || IsNew == true)
				{
					if(!Update(throwException))
						return false;
				}
			}
			return true;
		}
		#endregion // DataObjectBase overrides

		#region Public Members
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		public ZalneZa.Common.ObjectId Oid
		{
			get { return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID)); }
		}
		
		/// <summary>
		/// Name (Displayable identification) Required on insert or update
		/// </summary>
		public string Name
		{
			get
			{
				
				OnAccess();
				return m_Name;
				
			}
			// The refresh is optional and depends on the root, while CanChange(true) gates the
			// write. SetChanged then flags the object as modified.
			set
			{
				if(Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if(CanChange(true))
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
				if(Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if(CanChange(true))
				{
					m_Description = value;
					SetChanged();
					
				}
			}
		}
		
		/// <summary>
		/// Enum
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
				if(Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if(CanChange(true))
				{
					m_Enum = value;
					SetChanged();
					
				}
			}
		}
		#endregion // Public Members

		#region Public Operations
		/// <summary>
		/// Get the internal AlnoLix.Tree badge registered to an enum based key.
		/// </summary>
		/// <returns>Returns the key for the key pair (value, ApplicationAccountProperty.EApplicationAccountProperty). Returns System.Guid.Empty, if the key does not exist.</returns>
		public static System.Guid GetEnumID(EApplicationAccountProperty enumKey)
		{
			// Starts at Guid.Empty, which is returned when no public static field matches or the
			// field carries no EnumMetaIdentificationAttribute.
			System.Guid guid = System.Guid.Empty;
			System.Type type = enumKey.GetType();
			// Enum members are public static fields named by ToString. An undefined or combined
			// value yields a name with no such field, so fieldInfo is null.
			System.Reflection.FieldInfo fieldInfo = type.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
			if(fieldInfo != null)
			{
				object[] obj = fieldInfo.GetCustomAttributes(false);
				for(int i=0; i < obj.Length; i++)
				{
					// Uses an exact type comparison, so a subclass of the attribute is not
					// matched, and the first match ends the loop.
					if(obj[i].GetType() == typeof(EnumMetaIdentificationAttribute))
					{
						// The result is built from the attribute's ID, and the Guid constructor
						// throws if that value is malformed.
						guid = new System.Guid( ((EnumMetaIdentificationAttribute)obj[i]).ID);
						break;
					}
				}
			}

			return guid;
		}
		#endregion // Public Operations
	}
}
