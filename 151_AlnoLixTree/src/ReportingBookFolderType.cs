/*
 * Represents one reporting-book folder type record (ID, name, description and integer enum value)
 * as a data object stored in a data table under the member-name constants. RefreshMember copies a
 * row into the fields, and UpdateMember writes them back into a row array by column index. Getters
 * call OnAccess first. Setters store a value only when CanChange allows it and then call
 * SetChanged. Lazy loading is off and there are no child collections, so those hooks are empty.
 * GetEnumID maps an EReportingBookFolderType value to a Guid through an attribute on its enum
 * field.
 */
using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using System;
using System.Collections.Specialized;
using System.Data;

namespace AlnoLix.Tree
{
    public class ReportingBookFolderType: DataObjectBase
    {
        internal const string CLASSNAME = "ReportingBookFolderType";
        internal const string OBJECT_TYPE = "ReportingBookFolderType";
        internal const bool OBJECTGROUP_SSO = false;

        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_ENUM = "Enum";        
        private Guid m_ID;
        private string m_Name = String.Empty;
        private string m_Description;
        private int m_Enum;


        #region StaticProperties

        public static string Property_ID
        { get { return MEMBER_ID; } }

        public static string Property_Name
        { get { return MEMBER_NAME; } }

        public static string Property_Description
        { get { return MEMBER_DESCRIPTION; } }

        public static string Property_Enum
        { get { return MEMBER_ENUM; } }

        #endregion

        /// <summary>
        /// Gets the data member names of the object as a StringCollection object
        /// </summary>
        /// <returns>A StringCollection, with all the data member names of the object</returns>
        internal override StringCollection DataMembers()
        {
            // Lists the same four names that RefreshMember and UpdateMember index by, so a new
            // member must be added in all three places.
            return new StringCollection { MEMBER_ID, 
                MEMBER_NAME, 
                MEMBER_DESCRIPTION,
                MEMBER_ENUM
             };
        }

        protected internal ReportingBookFolderType(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        public override Guid Identification()
        { return m_ID; }

        internal override void Identification(Guid ID)
        { m_ID = ID; }

        internal override string IdentificationColumn()
        { return MEMBER_ID; }

        internal override bool IsSsoMember()
        { return OBJECTGROUP_SSO; }

        internal override bool MultipleParentType()
        { return true; }

        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;
        }

        public override string ObjectType()
        { return OBJECT_TYPE; }

        public static string ObjectName()
        { return OBJECT_TYPE; }

        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique()
        { return false; }

        protected internal override void Clear()
        {
            // After the base reset, Name returns to an empty string rather than null. Description
            // returns to null, matching what RefreshMember gives for a database null.
            base.Clear();
            m_Name = String.Empty;
            m_Description = null;
            m_Enum = 0;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        internal override void RefreshMember(DataRow dr)
        {
            // Name must not be a database null, because the direct string cast throws
            // InvalidCastException. Only Description is mapped to null.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_Name = (String)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is DBNull))
            {
                m_Description = (String)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                m_Description = null;
            }
            m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
        }

        protected override void UpdateMember(DataTable dt, ref Object[] arr)
        {
            // Each value goes to the index of its named column, so the array follows the table's
            // column order, not this order. A column missing from dt gives index -1, and the
            // assignment throws.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
        }

        protected override void UpdateMemberFinished()
        {
            /*
             * Empty function
             */
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Saves only an object that is valid and either checked out or new. Anything else
            // counts as success without saving. False comes back only when Update returns false.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                    if (!Update(throwException))
                        return false;
            }
            return true;
        }

        public Guid ID
        {
            get
            {
                // Unlike the other getters, ID does not call OnAccess, so it returns the field as
                // it currently is, even before the object is loaded.
                return m_ID;
            }
        }

        public ReportingBookFolderTypes Parent
        {
            get
            {
                OnAccess();
                return (ReportingBookFolderTypes)m_Parent;
            }
        }

        public String Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }

            set
            {
                // When the root allows it, the setter first triggers OnAccess. CanChange(true)
                // then decides whether the value is stored, and a refused change neither alters
                // the field nor calls SetChanged. Description and Enum follow the same steps.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_Name = value;

                    SetChanged();
                }
            }
        }

        public String Description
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
                if (CanChange(true))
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
                if (CanChange(true))
                {
                    m_Enum = value;

                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Finds the public static field named by the enum value and returns the Guid built from
        /// the ID of its first EnumMetaIdentificationAttribute. Guid.Empty comes back when ToString
        /// does not name a field, for example an undefined value, or when the field has no such
        /// attribute. The type is compared exactly, so subclasses of the attribute are skipped.
        /// </summary>
        public static Guid GetEnumID(EReportingBookFolderType enumKey)
        {
            Guid objResult = Guid.Empty;
            Type type = enumKey.GetType();
            System.Reflection.FieldInfo fieldInfo = type.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            if (fieldInfo != null)
            {
                object[] attribArray = fieldInfo.GetCustomAttributes(false);
                for (int i = 0; i < attribArray.Length; ++i)
                {
                    if (attribArray[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                    {
                        objResult = new Guid(((EnumMetaIdentificationAttribute)attribArray[i]).ID);
                        break;
                    }
                }
            }
            return objResult;
        }
    }
}
