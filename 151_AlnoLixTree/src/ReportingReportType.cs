/*
 * Represents one report type record with the columns ID, Name, Description and Enum. RefreshMember
 * copies a DataRow into the private fields, and UpdateMember writes them back into a row array
 * indexed by column. Getters call OnAccess before reading. Setters assign only when
 * CanChange(true) allows it, then call SetChanged. Saving goes through UpdateWithChildCollections,
 * since lazy loading is off and there are no child collections to refresh.
 */
using System;
using System.Collections.Specialized;
using System.Data;

namespace AlnoLix.Tree
{
    public class ReportingReportType : DataObjectBase
    {
        #region class properties
        internal const string CLASSNAME = "ReportingReportType";
        internal const string OBJECT_TYPE = "ReportingReportType";
        public static string ObjectName()
        {
            return "ReportingReportType";
        }
        internal const bool OBJECTGROUP_SSO = false;

        internal const string MEMBER_ID = "ID";
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }
        internal const string MEMBER_NAME = "Name";
        public static string Property_Name
        {
            get { return MEMBER_NAME; }
        }
        internal const string MEMBER_DESCRIPTION = "Description";
        public static string Property_Description
        {
            get { return MEMBER_DESCRIPTION; }
        }
        internal const string MEMBER_ENUM = "Enum";
        public static string Property_Enum
        {
            get { return MEMBER_ENUM; }
        }

        /// <summary>
        /// A new list is built on each call, in the order ID, Name, Description, Enum; these are
        /// the same MEMBER_ names that RefreshMember and UpdateMember use as column keys.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            System.Collections.Specialized.StringCollection oList = new System.Collections.Specialized.StringCollection();
            oList.Add(MEMBER_ID);
            oList.Add(MEMBER_NAME);
            oList.Add(MEMBER_DESCRIPTION);
            oList.Add(MEMBER_ENUM);
            return oList;
        }
        #endregion

        #region Private and Public Members

        // member fields - primitive types
        private System.Guid m_ID;
        /// <summary>
        /// Name starts as an empty string and Clear resets it to one, while Description starts and
        /// resets as null.
        /// </summary>
        private string m_Name = String.Empty;

        private string m_Description;
        private int m_Enum;

        #endregion

        #region initialize and destroy the object

        protected internal ReportingReportType(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
        #endregion

        #region overridables

        public override System.Guid Identification()
        {
            return m_ID;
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

        /// <summary>
        /// OnAccess runs before the read, so the returned name reflects the object's loaded state.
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


        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// The base state is cleared first, then the three value fields; m_ID is left as it is, so
        /// Identification() still returns the same Guid after Clear.
        /// </summary>
        protected internal override void Clear()
        {

            base.Clear();
            m_Name = String.Empty;
            m_Description = null;
            m_Enum = 0;
        }
        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// ID goes through ToString before conversion, and Enum through Convert.ToInt32, so any
        /// numeric column type works. Name is cast directly, so a DBNull there throws
        /// InvalidCastException; only Description tolerates DBNull.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_Name = (string)dr[MEMBER_NAME];

            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
            {
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                m_Description = null;
            }
            m_Enum = System.Convert.ToInt32(dr[MEMBER_ENUM]);
        }

        /// <summary>
        /// Each slot is found with IndexOf on the column name, so the array follows dt's own column
        /// order rather than the order of DataMembers.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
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
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// Update runs only for a valid object that is checked out or new; in every other case the
        /// method returns true without writing, and it returns false only when Update reports
        /// failure.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                        return false;
                }
            return true;
        }
        #endregion

        #region public members
        /// <summary>
        /// Unlike the other getters, ID does not call OnAccess and returns the field as it stands.
        /// </summary>
        public System.Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        public ReportingReportTypes Parent
        {
            get
            {
                OnAccess();
                return (ReportingReportTypes)m_Parent;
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
                // When the root allows it, OnAccess runs first so the change lands on loaded data;
                // if CanChange(true) refuses, the value is dropped without a change flag.
                if (Root().AllowSetterToRefreshMember)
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
        /// Looks up the public static enum field named by enumKey.ToString(). The first attribute
        /// whose exact type is EnumMetaIdentificationAttribute supplies its ID string, which is
        /// parsed with new Guid. If the field or attribute is missing, the method returns
        /// Guid.Empty. For example, a combined value whose name is "A, B" matches no field and
        /// yields Guid.Empty.
        /// </summary>
        public static System.Guid GetEnumID(EReportingReportType enumKey)
        {
            System.Guid KeyFound = System.Guid.Empty;
            System.Type type = enumKey.GetType();
            System.Reflection.FieldInfo fInfo = type.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            if (fInfo != null)
            {
                object[] attributes = fInfo.GetCustomAttributes(false);
                for (int j = 0; j < attributes.Length; j++)
                {
                    if (attributes[j].GetType() == typeof(EnumMetaIdentificationAttribute))
                    {
                        KeyFound = new System.Guid(((EnumMetaIdentificationAttribute)attributes[j]).ID);
                        break;
                    }
                }
            }
            return KeyFound;
        }
        #endregion
    }
}
