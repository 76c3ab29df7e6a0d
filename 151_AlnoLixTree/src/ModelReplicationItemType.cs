using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.ServerConnect;
using AlnoLix.Tools;



namespace AlnoLix.Tree
{
	
	/// <summary>
	/// This object represents the properties and methods of a ModelReplicationItemType.
	/// </summary>
	public class ModelReplicationItemType:DataObjectBase
	{
		
		internal const string CLASSNAME = "ModelReplicationItemType";
		internal const string OBJECT_TYPE = "ModelReplicationItemType";
		internal const bool OBJECTGROUP_SSO = false;
		
		
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";
		
		
		private System.Guid m_ID;
		private string m_Name = System.String.Empty;
		private string m_Description;
		private int m_Enum;
		
		public static string Property_ID
		{
			get
			{
				return ModelReplicationItemType.MEMBER_ID;
			}
		}
		
		public static string Property_Name
		{
			get
			{
				return ModelReplicationItemType.MEMBER_NAME;
			}
		}
		
		public static string Property_Description
		{
			get
			{
				return ModelReplicationItemType.MEMBER_DESCRIPTION;
			}
		}
		
		public static string Property_Enum
		{
			get
			{
				return ModelReplicationItemType.MEMBER_ENUM;
			}
		}
		
		
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new StringCollection{
				ModelReplicationItemType.MEMBER_ID,
				ModelReplicationItemType.MEMBER_NAME,
				ModelReplicationItemType.MEMBER_DESCRIPTION,
				ModelReplicationItemType.MEMBER_ENUM,
			};
		}
		
		
		protected internal ModelReplicationItemType(DataCollectionBase Parent, bool ReadOnly): base(Parent, ReadOnly)
		{
		}
		/// <summary>
		/// this identification is object unique, actually the object ID is this
		/// identification, do not use this function, use ID property to get identification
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
			return ModelReplicationItemType.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return ModelReplicationItemType.OBJECTGROUP_SSO;
		}
		
		/// <summary>
		/// Returns true, as ModelStoredProcedureParameter does.
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;
		}


		/// <summary>
		/// return object identification name
		/// </summary>
		public override string IdentificationName()
		{
			
			OnAccess();
			return m_Name;
			
		}
		
		/// <summary>
		/// return object type
		/// </summary>
		public override string ObjectType()
		{
			return ModelReplicationItemType.OBJECT_TYPE;
		}
		
		/// <summary>
		/// return object type
		/// </summary>
		public static string ObjectName()
		{
			return ModelReplicationItemType.OBJECT_TYPE;
		}
		
		/// <summary>
		/// refresh collcctions
		/// </summary>
		protected override void RefreshCollections()
		{
		}
		/// <summary>
		/// make name unique if duplicated
		/// </summary>
		protected override bool MakeNameUnique()
		{
			return false;
		}
		/// <summary>
		/// m_ID is kept, so the object keeps its identity while Name, Description and Enum go back
		/// to their defaults.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			
			m_Name = System.String.Empty;
			m_Description = null;
			m_Enum = 0;
		}
		
		
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		
		/// <summary>
		/// The Name cast and Convert.ToInt32 on Enum throw on DBNull; only Description may be null.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[ModelReplicationItemType.MEMBER_ID].ToString());
			m_Name = ((string)(dr[ModelReplicationItemType.MEMBER_NAME]));
			
			if (!(dr[ModelReplicationItemType.MEMBER_DESCRIPTION] is System.DBNull))
			{
				m_Description = ((string)(dr[ModelReplicationItemType.MEMBER_DESCRIPTION]));
			}
			else
			{
				m_Description = null;
			}
			
			m_Enum = System.Convert.ToInt32(dr[ModelReplicationItemType.MEMBER_ENUM]);
		}
		
		/// <summary>
		/// Values are placed by column name lookup, so every member name must be a column of the
		/// table.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			
			arr[dt.Columns.IndexOf(ModelReplicationItemType.MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(ModelReplicationItemType.MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(ModelReplicationItemType.MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(ModelReplicationItemType.MEMBER_ENUM)] = m_Enum;
		}
		
		protected override void UpdateMemberFinished()
		{
		}
		
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
			}
		}
		
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
		
		
		/// <summary>
		/// update with child if exists
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (! this.Update(throwException))
					{
						return false;
					}
				}
			}
			return true;
		}
		/// <summary>
		/// This member points to the ID of the identification of this object.
		/// The identification of this object is ModelReplicationItemType identification.
		/// </summary>
		public Guid ID
		{
			get
			{
				
				return m_ID;
			}
		}
		
		/// <summary>
		/// This member points to the parent of this object.
		/// The parent of this object is ModelReplicationItemTypes identification.
		/// </summary>
		public ModelReplicationItemTypes Parent
		{
			get
			{
				
				OnAccess();
				return (ModelReplicationItemTypes) m_Parent;
			}
		}
		
		/// <summary>
		/// This member represents the name of this object.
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
			    if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// This member represents the description of this object.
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
			    if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// This member represents the enum this object.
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
			    if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_Enum = value;
					SetChanged();
				}
			}
		}
		
		
		/// <summary>
		/// Returns the identification attached to the given enumerated key
		/// through its EnumMetaIdentificationAttribute.
		/// </summary>
		public static System.Guid GetEnumID(EModelReplicationItemType enumKey)
		{
			System.Guid retval = System.Guid.Empty;
			
			System.Type objtype = enumKey.GetType();
			System.Reflection.FieldInfo fi = objtype.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
			if (fi != null)
			{
				object[] attributes = fi.GetCustomAttributes(false);
				for (int i = 0; i < attributes.Length; i++)
				{
					// The type must match exactly, so subclasses of the attribute are ignored.
					if (attributes[i].GetType() == typeof(AlnoLix.Tree.EnumMetaIdentificationAttribute))
					{
						// new Guid(string) throws FormatException when the attribute's ID is not a
						// valid GUID string.
						retval = new System.Guid(((AlnoLix.Tree.EnumMetaIdentificationAttribute) (attributes[i])).ID);
						break;
					}
				}
			}
			return retval;
		}
	}
}
