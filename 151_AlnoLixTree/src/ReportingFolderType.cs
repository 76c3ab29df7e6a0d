/*
 * Maps one reporting folder type between a data row and four fields: a Guid ID, a name, an
 * optional description and an integer code. RefreshMember reads the row in, and UpdateMember
 * writes the fields back by column position. DataMembers lists the same column names. Property
 * getters call OnAccess before reading. Setters store a value only when CanChange allows it, and
 * then flag the object as changed. A static helper reads the Guid attached by attribute to a
 * member of EReportingFolderType.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerLibrary;
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using System.Reflection;

    public class ReportingFolderType : DataObjectBase
    {
        internal const string CLASSNAME = "ReportingFolderType";
        internal const string OBJECT_TYPE = "ReportingFolderType";
        internal const bool OBJECTGROUP_SSO = false;

        internal const string MEMBER_ID = "ID";
        public static string Property_ID { get { return MEMBER_ID; } }

        internal const string MEMBER_NAME = "Name";
        public static string Property_Name { get { return MEMBER_NAME; } }

        internal const string MEMBER_DESCRIPTION = "Description";
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }

        internal const string MEMBER_ENUM = "Enum";
        public static string Property_Enum { get { return MEMBER_ENUM; } }

        
		/// <summary>
		/// Must name the same columns that RefreshMember reads and UpdateMember writes.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new StringCollection() { 
				MEMBER_ID, 
				MEMBER_NAME, 
				MEMBER_DESCRIPTION, 
				MEMBER_ENUM };
		}

        private System.Guid m_ID = System.Guid.Empty;

        private string m_Name = string.Empty;

		/// <summary>
		/// Null stands for a database null in the description column.
		/// </summary>
		private string m_Description = null;

		private int m_Enum = 0;


		protected internal ReportingFolderType(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

        public override System.Guid Identification()
        {
            return this.m_ID;
        }

        internal override void Identification(System.Guid ID)
        {
            this.m_ID = ID;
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
            this.OnAccess();
            return this.m_Name;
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
        }
        protected override bool MakeNameUnique()
        {
            return false;
        }
        /// <summary>
        /// The identifier is not reset here, so a cleared object keeps its ID.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            this.m_Name = string.Empty;
			this.m_Description = null;
			this.m_Enum = 0;
        }


        internal override bool SupportLazyLoading()
        {
            return false;
        }


        internal override void RefreshMember(DataRow dr)
        {

			// The ID goes through its string form before conversion to a Guid.
			this.m_ID = AlnoLix.Tools.DWConvertion.ToGuid( dr[MEMBER_ID].ToString());
			// A direct cast, so a null name in the row throws InvalidCastException.
			this.m_Name = ((string)dr[MEMBER_NAME]);
			if (dr[MEMBER_DESCRIPTION] is System.DBNull) {
				this.m_Description = null;
			} else {
				this.m_Description = ((string)dr[MEMBER_DESCRIPTION]);
			}


			// Convert.ToInt32 accepts any numeric column type, but a DBNull value throws
			// InvalidCastException.
			this.m_Enum =  Convert.ToInt32( dr[MEMBER_ENUM] );


		}


        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {

			// IndexOf returns -1 for a missing column, which would make this assignment throw
			// IndexOutOfRangeException.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;


			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = this.m_Enum;

		}
        protected override void UpdateMemberFinished()
        {
        }
        protected override void LoadLazy(DataRow dr, bool refresh)
        {

			if (IsValid)
			{
				return;
			}
		}


		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}


		/// <summary>
		/// Saves only a valid object that is checked out or new; otherwise it returns true without
		/// writing. This type has no child collections.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			bool bContinue = true;
			if (this.IsValid) {
				if ((this.IsCheckedout || this.IsNew)) {
					bContinue = this.Update(throwException);
				}


			}
			return bContinue;
		}


		#region "Property members"
		public System.Guid ID
		{
			// Unlike the other getters, this one does not call OnAccess.
			get { return this.m_ID;}
		}

		public ReportingFolderTypes Parent
		{
			get
			{
				this.OnAccess();
				// The cast throws InvalidCastException if the parent is another kind of
				// collection.
				return ((ReportingFolderTypes)(m_Parent));
			}
		}


		public string Name
		{
			get
			{
				this.OnAccess();
				return this.m_Name;
			}
			set
			{
				// A refresh before the write happens only when the root enables it; if CanChange
				// refuses, the value is dropped and nothing is flagged.
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (this.CanChange(true))
				{
					this.m_Name = value;
					this.SetChanged();
				}
			}
		}


		public string Description
		{
			get
			{
				this.OnAccess();
				return this.m_Description;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (this.CanChange(true))
				{
					this.m_Description = value;
					this.SetChanged();
				}
			}
		}


		public int Enum
		{
			get
			{
				this.OnAccess();
				return this.m_Enum;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (this.CanChange(true))
				{
					this.m_Enum = value;
					this.SetChanged();
				}
			}
		}


		#endregion //Property members

		#region Свойства
		/// <summary>
		/// типы папок
		/// </summary>
		public static Guid GetEnumID(EReportingFolderType enumKey)
		{
			Guid result = Guid.Empty;
			Type type = enumKey.GetType();
			// An undefined enum value turns into its number as text, so no field is found and
			// Guid.Empty is returned.
			FieldInfo fi = type.GetField(enumKey.ToString(), BindingFlags.Static | BindingFlags.Public);
			if (fi != null)
			{
				object[] attributes = fi.GetCustomAttributes(false);
				for (int i = 0; i < attributes.Length; i++)
				{
					// Requires the exact attribute type, so a derived attribute is not matched;
					// the first match supplies the Guid.
					if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
					{
						result = new Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
						break;
					}
				}
			}
			return result;
		}
		#endregion

	}
}
