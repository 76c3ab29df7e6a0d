// auto generated file f7b56396-a3b5-4fb7-b0e8-72496ab129f5
namespace AlnoLix.Tree
{
	using System;
	using System.ComponentModel;
	using System.Collections.Specialized;
	using System.Data;
	using ZalneZa.Common.Application;
	using ZalneZa.Common.Database;
	using AlnoLix.Tools;
	using AlnoLix.ServerAPI.Database;
	using ZalneZa.Common;
	
	/// <summary>
	/// Reporting Book Type enumerator
	/// </summary>
	public class ReportingBookType : DataObjectBase
	{
		/// <summary>
		/// ID
		/// </summary>
		internal const string MEMBER_ID = "ID";
		/// <summary>
		/// Name
		/// </summary>
		internal const string MEMBER_NAME = "Name";
		/// <summary>
		/// Description
		/// </summary>
		internal const string MEMBER_DESCRIPTION = "Description";
		/// <summary>
		/// Enumeration
		/// </summary>
		internal const string MEMBER_ENUM = "Enum";

		internal const string CLASSNAME = "ReportingBookType";
		internal const string OBJECT_TYPE = "ReportingBookType";
		internal const bool OBJECTGROUP_SSO = false;

		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}
		public static string Property_Name
		{
			get
			{
				return MEMBER_NAME;
			}
		}
		public static string Property_Description
		{
			get
			{
				return MEMBER_DESCRIPTION;
			}
		}
		public static string Property_Enum
		{
			get
			{
				return MEMBER_ENUM;
			}
		}

		/// <summary>
		/// Returns a new collection on each call, naming the four persisted members. ObjectDatas
		/// reads and writes the field named "m_" plus each name, so every name added here needs a
		/// matching private field in this class.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection (){MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_ENUM};
		}

        /// <summary>
        /// Built on the first read of Oid from the m_ID value at that moment, then kept. Clear,
        /// Identification(Guid) and RefreshMember do not reset it.
        /// </summary>
        private ZalneZa.Common.ObjectId _id;

        private Guid m_ID;
		/// <summary>
		/// Starts as an empty string, and Clear restores the same default.
		/// </summary>
		private string m_Name = "";
		private string m_Description;
		private int m_Enum;

		protected internal ReportingBookType(DataCollectionBase<ReportingBookType> Parent, bool ReadOnly)
		: base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Reads m_ID directly without OnAccess, as the ID property does, so this call does not
		/// trigger a load.
		/// </summary>
		public override Guid Identification()
		{
			return m_ID;
		}
		internal override void Identification(Guid ID)
		{
			this.m_ID = ID;
		}
		internal override string IdentificationColumn()
		{
			return ReportingBookType.MEMBER_ID;
		}
		internal override bool IsSsoMember()
		{
			return ReportingBookType.OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Returns the name of the ReportingBookType.
		/// </summary>
		/// <returns>The name of the ReportingBookType.</returns>
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}

		/// <summary>
		/// Returns the object type.
		/// </summary>
		/// <returns>The object type.</returns>
		public override string ObjectType()
		{
			return ReportingBookType.CLASSNAME;
		}
		/// <summary>
		/// Returns the object type of ReportingBookType.
		/// </summary>
		/// <returns>The object type.</returns>
		public static string ObjectName()
		{
			return ReportingBookType.CLASSNAME;
		}

		protected override void RefreshCollections()
		{
			// An object with an empty ID returns at once. This type has no child collections, so
			// any other object has nothing to refresh either.
			if (ID == System.Guid.Empty)
			{
				return;
			}
		}

		/// <summary>
		/// Not implemented.
		/// </summary>
		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Clear object
		/// </summary>
		protected internal override void Clear()
		{
			// Runs base.Clear first. m_ID and the cached Oid keep their values.
			base.Clear();
			m_Name = "";
			m_Description = null;
			m_Enum = 0;
		}

		internal override bool SupportLazyLoading()
		{
			// Lazy loading is off, and LoadLazy and FreeUnchangedLazyProperties accordingly do
			// nothing.
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// The ID column is passed to DWConvertion.ToGuid as text. Name is cast directly and
			// must not be DBNull, while a DBNull Description becomes null.
			this.m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_Name = (string) dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
			{
				this.m_Description = (string) dr[MEMBER_DESCRIPTION];
			}
			else
			{
				this.m_Description = null;
			}
			this.m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
		}

		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			// Writes each field into arr at the index of its column name.
			// DataColumnCollection.IndexOf returns -1 for a missing column, so the table must
			// contain all four columns or the write throws IndexOutOfRangeException.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
		}
		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			if (this.IsValid)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Returns false only when Update fails for a valid object that is checked out or new. An
		/// invalid or unchanged object returns true without updating. The recursive flag has no
		/// effect, since this type has no child collections.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
				{
					if (!this.Update(throwException))
					{
						return false;
					}
				}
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
        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID));
            }
        }
		public string Name
		{
			get
			{
				this.OnAccess();
				return m_Name;
			}
			set
			{
				// When the root allows it, OnAccess runs before the write, so stored values are
				// loaded before the new value replaces one of them. When CanChange(true) returns
				// false, the assignment is skipped and nothing is marked changed.
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (CanChange(true))
				{      
					m_Name = value;
					this.SetChanged();
				}
			}
		}
		public string Description
		{
			get
			{
				this.OnAccess();
				return m_Description;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (CanChange(true))
				{      
					m_Description = value;
					this.SetChanged();
				}
			}
		}
		public int Enum
		{
			get
			{
				this.OnAccess();
				return m_Enum;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (CanChange(true))
				{      
					m_Enum = value;
					this.SetChanged();
				}
			}
		}

		/// <summary>
		/// Maps an enum value to the Guid in its EnumMetaIdentificationAttribute. The field is
		/// looked up by the value's name, so a value with no matching named member, such as a
		/// combination or an undefined number, yields Guid.Empty; so does a member without that
		/// attribute. Only the first attribute of that exact type is used.
		/// </summary>
		public static Guid GetEnumID(EReportingBookType enumKey)
 		{
			Guid id = Guid.Empty; 
			Type enumType = enumKey.GetType();
			System.Reflection.FieldInfo info = enumType.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
			if (info != null)
			{
				object[] metaArray = info.GetCustomAttributes(false);
				for (int i = 0; i < metaArray.Length; i++)
				{
					if (metaArray[i].GetType() == typeof(EnumMetaIdentificationAttribute))
					{
						// The attribute's ID is passed to the Guid constructor, which throws when
						// the ID is not a well-formed GUID.
						id = new Guid(((EnumMetaIdentificationAttribute) metaArray[i]).ID);
						break;
					}
				}
			}
			return id;
		}
 	}
}
