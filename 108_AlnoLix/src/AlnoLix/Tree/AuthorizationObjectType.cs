using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.Tree;

using ZalneZa.Common;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Business object describing one kind of authorization object, with an optional reference to
	/// an SSO type.
	/// </summary>
	[Serializable]
	public class AuthorizationObjectType : DataObjectBase
	{
		internal const string CLASSNAME = "AuthorizationObjectType";
		internal const string OBJECT_TYPE = "AuthorizationObjectType";

		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";
		internal const string MEMBER_SSOTYPE = "SsoType";
		internal const string MEMBER_TYPE = "Type";

		private ObjectId _id;
		private Guid m_ID;
		private string m_Name = "";
		private string m_Description;
		private int m_Enum;
		private Guid m_SsoType;
		private int m_Type;


		/// <summary>
		/// Returns the string to the 'ID' member, that should be used in linqs or constructed queries.
		/// </summary>
		public static string Property_ID { get { return AuthorizationObjectType.MEMBER_ID; } }
		/// <summary>
		/// Returns the string to the 'Name' member, that should be used in linqs or constructed queries.
		/// </summary>
		public static string Property_Name { get { return AuthorizationObjectType.MEMBER_NAME; } }
		/// <summary>
		/// Returns the string to the 'Description' member, that should be used in linqs or constructed queries.
		/// </summary>
		public static string Property_Description { get { return AuthorizationObjectType.MEMBER_DESCRIPTION; } }
		/// <summary>
		/// Returns the string to the 'Enum' member, that should be used in linqs or constructed queries.
		/// </summary>
		public static string Property_Enum { get { return AuthorizationObjectType.MEMBER_ENUM; } }
		/// <summary>
		/// Returns the string to the 'SsoType' member, that should be used in linqs or constructed queries.
		/// </summary>
		public static string Property_SsoType { get { return AuthorizationObjectType.MEMBER_SSOTYPE; } }
		/// <summary>
		/// Returns the string to the 'Type' member, that should be used in linqs or constructed queries.
		/// </summary>
		public static string Property_Type { get { return AuthorizationObjectType.MEMBER_TYPE; } }


		internal override StringCollection DataMembers()
		{
			// Must match the columns handled in RefreshMember and UpdateMember.
			return new StringCollection() { MEMBER_ID, 
                                            MEMBER_NAME, 
                                            MEMBER_DESCRIPTION, 
                                            MEMBER_ENUM, 
                                            MEMBER_SSOTYPE, 
                                            MEMBER_TYPE, };
		}

		protected internal AuthorizationObjectType(DataCollectionBase<AuthorizationObjectType> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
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

		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}

		public override string ObjectType()
		{
			return AuthorizationObjectType.OBJECT_TYPE;
		}


		/// <summary>
		/// Returns the name of the object assigned to the members IdentificationColumn.
		/// </summary>
		/// <returns>class AuthorizationObjectType</returns>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty)
				return;       // sso data
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}



		protected internal override void Clear()
		{
			base.Clear();

			m_Name = "";
			m_Description = null;
			m_Enum = 0;
			m_SsoType = Guid.Empty;
			// Enum and Type both go back to 0, and SsoType goes back to empty, which is stored as
			// a null column.
			m_Type = 0;
		}




		internal override bool SupportLazyLoading() { return false; }

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
			{
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}
			// Enum and Type are converted without a null check, so a DBNull in either column
			// throws.
			m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
			// A null SsoType is read as Guid.Empty, so the empty GUID stands for "no SSO type".
			if (!(dr[MEMBER_SSOTYPE] is DBNull))
			{
				m_SsoType = DWConvertion.ToGuid(dr[MEMBER_SSOTYPE].ToString());
			}
			else
			{
				m_SsoType = Guid.Empty;
			}
			m_Type = Convert.ToInt32(dr[MEMBER_TYPE]);
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
			// Guid.Empty is written as DBNull, so the empty-means-null rule holds both ways.
			if (m_SsoType == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_SSOTYPE)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_SSOTYPE)] = m_SsoType;
			}
			arr[dt.Columns.IndexOf(MEMBER_TYPE)] = m_Type;
		}





		protected override void UpdateMemberFinished()
		{

		}


		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
				return;
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			bool ret = true;

			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					ret = Update(throwException);
					if (false == ret)
						return ret;
				}
			}
			return ret;
		}

		public new Guid ID { get { return m_ID; } }
		public ObjectId Oid { get { return _id ?? (_id = new ObjectId(m_ID)); } }
		public string Name { get { OnAccess(); return m_Name; } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_Name = value; SetChanged(); } } }
		public string Description { get { OnAccess(); return m_Description; } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_Description = value; SetChanged(); } } }
		public int Enum { get { OnAccess(); return m_Enum; } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_Enum = value; SetChanged(); } } }
		/// <summary>
		/// alternatively to ssotypeobject, refers its id
		/// </summary>
		public Guid SsoType { get { OnAccess(); return m_SsoType; } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_SsoType = value; SetChanged(); } } }
		public int Type { get { OnAccess(); return m_Type; } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_Type = value; SetChanged(); } } }



		/// <summary>
		/// Reads the GUID from the first EnumMetaIdentificationAttribute on the enum member. It
		/// returns Guid.Empty when the member has no such attribute or the value is not a named
		/// member.
		/// </summary>
		public static Guid GetEnumID(EAuthorizationObjectType enumKey)
		{
			Guid id = Guid.Empty;


			Type t = ((object)enumKey).GetType();
			System.Reflection.FieldInfo fi = t.GetField(((object)enumKey).ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
			if (fi != null)
			{
				object[] attr = fi.GetCustomAttributes(false);
				for (int i = 0; i < attr.Length; i++)
				{
					if (attr[i].GetType() == typeof(EnumMetaIdentificationAttribute))
					{
						id = new Guid(((EnumMetaIdentificationAttribute)attr[i]).ID);
						break;
					}
				}
			}
			return id;
		}

	}
}
