/*
 * Maps one row of model dimension types: a GUID, a name, an optional description and an integer
 * enum value. It follows the same DataObjectBase cycle: RefreshMember loads the fields from a
 * DataRow, UpdateMember puts them back by column index, and DataMembers lists those columns.
 * Getters call OnAccess, and setters are gated by CanChange and marked with SetChanged. GetEnumID
 * turns an EModelDimensionType value into the GUID held in its EnumMetaIdentificationAttribute.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Reflection;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ModelDimensionType : DataObjectBase
	{
		#region constants, statics, enums

		#region internal constants

		internal const string CLASSNAME = "ModelDimensionType";
		internal const string OBJECT_TYPE = "ModelDimensionType";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";

		#endregion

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

		#endregion // statics

		#region internal Methods

		internal override StringCollection DataMembers()
		{
			StringCollection sc = new StringCollection();
			
			sc.Add(MEMBER_ID);
			sc.Add(MEMBER_NAME);
			sc.Add(MEMBER_DESCRIPTION);
			sc.Add(MEMBER_ENUM);

			return sc;
		}

		#endregion

		#region variables

		#region private variables

		private Guid m_ID;
		/// <summary>
		/// The name starts as an empty string and Clear resets it to one, while the description
		/// resets to null.
		/// </summary>
		private string m_Name = string.Empty;
		private string m_Description;
		private int m_Enum;

		#endregion

		#endregion

		#region constructors

		protected internal ModelDimensionType(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{}

		#endregion

		#region override & inheritance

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
		/// The type's name serves as its identifying name, read after OnAccess.
		/// </summary>
		public override string IdentificationName()
		{
			OnAccess();

			return m_Name;
		}
		
		public override string ObjectType()
		{
			return "ModelDimensionType";
		}

		public static string ObjectName()
		{
			return "ModelDimensionType";
		}

		protected override void RefreshCollections()
		{
			if (ID != Guid.Empty)
			{}
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear()
		{
			base.Clear();
			
			m_Name = string.Empty;
			m_Description = null;
			m_Enum = 0;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Name and Enum are read without a DBNull check, so the cast or conversion fails on a null
		/// in those columns. Only Description maps DBNull to null.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Name = (String)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (String)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;

			m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
		}

		/// <summary>
		/// The four columns must exist in dt, since a missing one gives index -1. A null
		/// description is passed on as null.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
		}

		protected override void UpdateMemberFinished()
		{
			
		}
		
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
			{
				//according to property collectionmethod
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			//according to property collectionmethod
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Update this Instance itself
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}
			}

			return true;
		}

		#endregion
		
		#region public methods
		
		#region properties

		public Guid ID
		{
    		get { return m_ID; }
		}

		public ModelDimensionTypes Parent
		{
    		get 
			{ 
				OnAccess();
				return (ModelDimensionTypes)m_Parent; 
			}
		}

		public string Name
		{
			get 
			{
				OnAccess();

				return m_Name; 
			}

			set 
			{ 
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange( true ))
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
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange( true ))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		public int Enum
		{
			get 
			{
				OnAccess();

				return m_Enum; 
			}

			set 
			{ 
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange( true ))
				{
					m_Enum = value;
					SetChanged();
				}
			}
		}

    	#endregion

    	#region methods

		/// <summary>
		/// Reflection looks up the public static field named after the enum value and scans that
		/// field's attributes. Only an attribute whose exact type is
		/// EnumMetaIdentificationAttribute counts, and its ID string is parsed with new Guid, which
		/// throws on a malformed string. If there is no such field, for example a value whose
		/// ToString is not a single member name, or no such attribute, the result is Guid.Empty.
		/// </summary>
		public static Guid GetEnumID(EModelDimensionType enumKey)
		{
			Guid ret = Guid.Empty;
			Type type = enumKey.GetType();

			FieldInfo field = type.GetField(enumKey.ToString(), BindingFlags.Static | BindingFlags.Public);
			if (field != null)
			{
				object[ ] attributes = field.GetCustomAttributes(false);

				for (int i = 0; i < attributes.Length; ++i)
				{

					if (attributes[i].GetType() == typeof(AlnoLix.Tree.EnumMetaIdentificationAttribute))
					{
						ret = new Guid(((AlnoLix.Tree.EnumMetaIdentificationAttribute)attributes[i]).ID);
						break;
					}
				}
			}
			return ret;
		}

		#endregion

		#endregion // methods    
	}
}
