/*
 * A data object holding one meta table type row with an ID, Name, Description and integer Enum.
 * RefreshMember copies a DataRow into the fields, and UpdateMember writes them back into a row
 * array by column position. Both use the MEMBER_* column names. Public getters call OnAccess
 * before returning a field. Setters store a value only when CanChange(true) allows it and then
 * call SetChanged. GetEnumID separately maps an EMetaTableType value to a Guid read from its
 * EnumMetaIdentificationAttribute.
 */
#pragma warning disable 1591
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
    public class MetaTableType : DataObjectBase
    {
		internal const string CLASSNAME = "MetaTableType";
		internal const string OBJECT_TYPE = "MetaTableType";
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// These names are used both to read and to write row columns, so each must match a column
		/// in the backing table.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";
        /// <summary>
        /// Cache for Oid, built on first read from whatever m_ID holds at that moment.
        /// </summary>
        private global::ZalneZa.Common.ObjectId _id;
		private Guid m_ID;
		private string m_Description;
		private int m_Enum;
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
		
		/// <summary>
		/// A new StringCollection is built on each call, listing the same four column names as the
		/// MEMBER_* constants.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection(){
				MEMBER_ID,
				MEMBER_NAME,
				MEMBER_DESCRIPTION,
				MEMBER_ENUM
			};
		}
		
        /// <summary>
        /// Starts as an empty string, and Clear resets it to an empty string, not null.
        /// </summary>
        private string m_Name = "";
        protected internal MetaTableType(DataCollectionBase<MetaTableType> Parent, bool ReadOnly) :
            base(Parent, ReadOnly)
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

        public override string ObjectType()
        {
            return "MetaTableType";
        }

        public static string ObjectName()
        {
            return "MetaTableType";
        }

        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty) { }
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Resets Name, Description and Enum after the base reset. m_ID is not touched here.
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
        /// Name is cast directly, so a DBNull name throws InvalidCastException. A DBNull
        /// description becomes null. Enum goes through Convert.ToInt32, which also accepts other
        /// numeric column types.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_Name = (string)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is DBNull)) {
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            }
            else {
                m_Description = null;
            }

            m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
        }

        /// <summary>
        /// Each value is placed at its column's index in arr. If a column is missing, IndexOf
        /// returns -1 and the assignment throws. A null description is written as null, not as
        /// DBNull.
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
            if (!IsValid) { }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// Writes only when the object is valid and also checked out or new. In every other case it
        /// returns true without writing. A false from Update is passed on, and this type has no
        /// child collections to process.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid) {
                if ((IsCheckedout || IsNew)) {
                    if (!Update(throwException)) {
                        return false;
                    }

                }

            }

            return true;
        }

        public Guid ID
        {
            get { return m_ID; }
        }
        public global::ZalneZa.Common.ObjectId Oid
        {
            get
            {
                return _id ?? (_id = new global::ZalneZa.Common.ObjectId(m_ID));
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
                // OnAccess runs only when the root allows setters to refresh. If CanChange(true)
                // refuses, the value is dropped without SetChanged, and the same pattern holds for
                // Description and Enum.
                if (this.Root().AllowSetterToRefreshMember) {
                    OnAccess();
                }

                if (CanChange(true)) {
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
                if (this.Root().AllowSetterToRefreshMember) {
                    OnAccess();
                }

                if (CanChange(true)) {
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
                if (this.Root().AllowSetterToRefreshMember) {
                    OnAccess();
                }

                if (CanChange(true)) {
                    m_Enum = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Looks up the public static field named after the enum value and takes the first
        /// attribute whose exact type is EnumMetaIdentificationAttribute, so subclasses are not
        /// matched. A value with no named field, such as an undefined cast integer, or a field
        /// without the attribute, yields Guid.Empty. An ID string that is not a valid Guid throws.
        /// </summary>
        public static Guid GetEnumID(EMetaTableType enumKey)
        {
            Guid retValue = Guid.Empty;
            Type type = enumKey.GetType();
            System.Reflection.FieldInfo field = type.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
            if ((field != null)) {
                object[] attributes = field.GetCustomAttributes(false);
                for (int i = 0; (i < attributes.Length); i++) {
                    if ((attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))) {
                        retValue = new Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
                        break;
                    }

                }

            }

            return retValue;
        }
    }
}
#pragma warning restore 1591
