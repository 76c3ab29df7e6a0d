/*
 * Holds one persistent setting-authentication-level record with an ID, a name, an optional
 * description and an integer Enum value. RefreshMember fills the fields from a DataRow, and
 * UpdateMember writes them back into a row array, with the MEMBER_ constants naming the columns.
 * Getters call OnAccess before returning a field. Setters assign only when CanChange(true) allows
 * it, and then call SetChanged. GetEnumID maps an ESettingAuthenticationLevel value to a Guid read
 * from an attribute on the matching enum field.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>Represent and implementation of a persistent object of Type 'SettingAuthenticationLevel'.</summary>
	/// <remarks>This object is an intrinsic child of <see cref="SettingAuthenticationLevels" /></remarks>
	public class SettingAuthenticationLevel:DataObjectBase
	{
		internal const string CLASSNAME						= "SettingAuthenticationLevel";
		internal const string OBJECT_TYPE					= "SettingAuthenticationLevel";
		internal const bool   OBJECTGROUP_SSO				= false;
	
		/// <summary>
		/// These column names feed DataMembers, RefreshMember and UpdateMember, so renaming one
		/// changes which DataRow or DataTable column is read and written.
		/// </summary>
		internal const string MEMBER_ID						= "ID";
		internal const string MEMBER_NAME					= "Name";
		internal const string MEMBER_DESCRIPTION			= "Description";
		internal const string MEMBER_ENUM					= "Enum";

		

		private System.Guid  m_ID;
		/// <summary>
		/// Name starts empty, and Clear resets it to an empty string, while Description uses null
		/// to stand for a DBNull column.
		/// </summary>
		private string m_Name=String.Empty;
		private string m_Description;
		private int m_Enum;

		#region Properties Name
		public static string Property_ID{ get{return SettingAuthenticationLevel.MEMBER_ID;} }
		public static string Property_Name{ get{return SettingAuthenticationLevel.MEMBER_NAME;} }
		public static string Property_Description{ get{return SettingAuthenticationLevel.MEMBER_DESCRIPTION;} }
		public static string Property_Enum{ get{return SettingAuthenticationLevel.MEMBER_ENUM;} }
		#endregion

		/// <summary>Make it impossible for users to create an instance of class.</summary>
		protected internal SettingAuthenticationLevel(DataCollectionBase  Parent,bool ReadOnly):base(Parent,ReadOnly)
		{
			
		}

		#region Required Overrides
			public override System.Guid Identification(){return m_ID;}
			internal override void Identification(System.Guid ID){m_ID=ID;}
			internal override string IdentificationColumn(){return SettingAuthenticationLevel.MEMBER_ID;}	
			internal override System.Collections.Specialized.StringCollection DataMembers()
			{
				// A new collection is built on each call, in the order ID, Name, Description,
				// Enum.
				return new StringCollection(){SettingAuthenticationLevel.MEMBER_ID ,SettingAuthenticationLevel.MEMBER_NAME ,SettingAuthenticationLevel.MEMBER_DESCRIPTION ,SettingAuthenticationLevel.MEMBER_ENUM };
			}
			internal override bool IsSsoMember(){return	OBJECTGROUP_SSO;	}
		    internal override bool MultipleParentType(){return true;}			
			/// <summary>
			/// Unlike Identification, this calls OnAccess before returning the name.
			/// </summary>
			public override string IdentificationName(){OnAccess();return m_Name;}
			public override string ObjectType(){return SettingAuthenticationLevel.OBJECT_TYPE;}
			public static  string ObjectName(){return SettingAuthenticationLevel.OBJECT_TYPE;}
			protected override void RefreshCollections()
			{
			}
			protected override bool MakeNameUnique(){return false;}
		#endregion
		protected internal override void Clear()
		{
			base.Clear();
			m_Name="";
			m_Description=null;
			m_Enum=0;
		}
		internal override bool SupportLazyLoading(){return false;} 

		internal override void RefreshMember(DataRow dr)
		{
			// ID goes through its string form into DWConvertion.ToGuid. Name is cast and Enum is
			// converted with no DBNull check, so the row must hold values for both.
			m_ID=DWConvertion.ToGuid((dr[SettingAuthenticationLevel.MEMBER_ID ].ToString()));
			m_Name=(string)dr[SettingAuthenticationLevel.MEMBER_NAME ];
			// Only Description maps DBNull to null. For example, a row with a NULL description
			// leaves m_Description null instead of throwing on the cast.
			if(!(dr[SettingAuthenticationLevel.MEMBER_DESCRIPTION ] is DBNull))
			{
				m_Description=(string)dr[SettingAuthenticationLevel.MEMBER_DESCRIPTION ];
			}
			else
			{
				m_Description=null;
			}
			m_Enum=System.Convert.ToInt32(dr[SettingAuthenticationLevel.MEMBER_ENUM ]);
		}
		
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each slot is found by column name. A table lacking one of these columns gives
			// IndexOf -1, and the assignment then throws.
			arr[dt.Columns.IndexOf(SettingAuthenticationLevel.MEMBER_ID )]=m_ID;
			arr[dt.Columns.IndexOf(SettingAuthenticationLevel.MEMBER_NAME )]=m_Name;
			arr[dt.Columns.IndexOf(SettingAuthenticationLevel.MEMBER_DESCRIPTION )]=m_Description; 
			arr[dt.Columns.IndexOf(SettingAuthenticationLevel.MEMBER_ENUM )]=m_Enum;
		}
		protected override void UpdateMemberFinished(){}

		protected override void LoadLazy(DataRow dr,bool refresh)
		{
			if(IsValid){}
		}
		protected override void FreeUnchangedLazyProperties(bool recursive){}
		
		/// <summary>
		/// Writes only a valid object that is checked out or new. In every other case it returns
		/// true without updating, and it returns false only when Update reports failure.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive,bool throwException)
		{
			if(IsValid)
			{
				if(IsCheckedout || IsNew)
				{
					if(!Update(throwException)){return false;}
				}
			}
			return true;
		}
		
		#region Structure Interface Code
			public System.Guid ID{get{return m_ID;}}
			public SettingAuthenticationLevels Parent{get{OnAccess();return (SettingAuthenticationLevels)m_Parent;}}
		#endregion		
		
		#region Getter/Setter on member related properties
			public string Name
			{
				get{OnAccess();return m_Name ;}
				set
				{
					// The root's AllowSetterToRefreshMember flag decides whether OnAccess runs
					// before the change. When CanChange(true) is false, the value is dropped and
					// nothing is marked changed.
					if(this.Root().AllowSetterToRefreshMember){OnAccess();}
					if(CanChange(true)){m_Name=value; SetChanged();}
				}
			}
			public string Description
			{
				get{OnAccess();return m_Description;}
				set
				{
					if(this.Root().AllowSetterToRefreshMember){OnAccess();}
					if(CanChange(true)){m_Description=value; SetChanged();}
				}
			}
			public Int32 Enum
			{
				get{OnAccess();return m_Enum ;}
				set
				{
					if(this.Root().AllowSetterToRefreshMember){OnAccess();}
					if(CanChange(true)){m_Enum=value; SetChanged();}
				}
			}
		#endregion

        /// <summary>
        /// Finds the public static enum field named by enumKey.ToString(). A value with no named
        /// member, such as an undefined number, yields no field and so returns Guid.Empty.
        /// Guid.Empty is also returned when the field lacks the attribute.
        /// </summary>
        public static System.Guid GetEnumID(ESettingAuthenticationLevel enumKey)
        {
            System.Guid enumID = System.Guid.Empty;
            System.Type enumType = enumKey.GetType();
            System.Reflection.FieldInfo fi = enumType.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            if (fi != null)
            {
                object[] attrs = fi.GetCustomAttributes(false);
                for (int attrCount = 0; attrCount < attrs.Length; attrCount++)
                {
                    // The exact type comparison means a subclass of
                    // EnumMetaIdentificationAttribute is not matched. The first matching
                    // attribute's ID string is parsed by the Guid constructor.
                    if (attrs[attrCount].GetType() == typeof(AlnoLix.Tree.EnumMetaIdentificationAttribute))
                    {
                        enumID = new System.Guid(((AlnoLix.Tree.EnumMetaIdentificationAttribute)(attrs[attrCount])).ID);
                        break;
                    }
                }
            }
            return enumID;
        }
	}//End Class
}//End Namespace
