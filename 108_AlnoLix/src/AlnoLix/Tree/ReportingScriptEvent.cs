/*
 * Represents one reporting script event row with ID, name, description and an integer Enum column;
 * RefreshMember maps them to fields and UpdateMember maps them back. Getters call OnAccess before
 * reading, and setters change a field only after CanChange(true) and then mark the object changed.
 * The event has no child collections, so its refresh, lazy-unload and save steps deal only with
 * the row itself. GetEnumID links an EReportingScriptEvent value to a GUID through an attribute on
 * the enum field.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.XmlStructures;
using ZalneZa.Common.Localization;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    public class ReportingScriptEvent : DataObjectBase
    {
        #region Member Decleration

        internal const string CLASSNAME = "ReportingScriptEvent";

        internal const string OBJECT_TYPE = "ReportingScriptEvent";

        internal const bool OBJECTGROUP_SSO = false;

        internal const string MEMBER_ID = "ID";

        internal const string MEMBER_NAME = "Name";

        internal const string MEMBER_DESCRIPTION = "Description";

        /// <summary>
        /// Column holding an integer, read with Convert.ToInt32 and exposed as the Int32 Enum
        /// property.
        /// </summary>
        internal const string MEMBER_ENUM = "Enum";

        #endregion //Member Decleration

        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_Name { get { return MEMBER_NAME; } }
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
        public static string Property_Enum { get { return MEMBER_ENUM; } }

        /// <summary>
        /// Returns a new collection on every call, holding the four mapped columns.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection strColl = new StringCollection();
            strColl.Add(MEMBER_ID);
            strColl.Add(MEMBER_NAME);
            strColl.Add(MEMBER_DESCRIPTION);
            strColl.Add(MEMBER_ENUM);
            return strColl;
        }

        #region Constructor

        protected internal ReportingScriptEvent(DataCollectionBase<ReportingScriptEvent> Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

        #endregion //Constructor

        #region Implementation of "Distributed objects"

        private ZalneZa.Common.ObjectId _id = null;
        /// <summary>
        /// Built from m_ID on first read and then kept, so it does not follow later changes to
        /// m_ID.
        /// </summary>
        public ZalneZa.Common.ObjectId Oid { get { return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID)); } }

        private System.Guid m_ID;

        public override Guid Identification()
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
            return OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType() { return true; }

        private System.String m_Name = "";

        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// There are no child collections, so this returns without work whether or not the ID is
        /// set.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty)
                return;
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        #endregion

        /// <summary>
        /// Resets name, description and Enum but keeps m_ID, so the object keeps its identity.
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
        /// Name and Enum must be non-null in the row, because the cast and Convert.ToInt32 both
        /// throw on DBNull. Only Description maps DBNull to null.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
                m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
                m_Name = (string)dr[MEMBER_NAME];
                if (!(dr[MEMBER_DESCRIPTION] is DBNull))
                {
                    m_Description = (string)dr[MEMBER_DESCRIPTION];
                }
                else
                {
                    m_Description = null;
                }
                m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);

        }

        /// <summary>
        /// Every mapped column must exist in dt, since IndexOf gives -1 for a missing name and the
        /// write then throws.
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
            if (IsValid)
            {

            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        #region Properties

        public System.Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        public System.String Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }

        public System.String Description
        {
            get
            {
                OnAccess();
                return m_Description;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }
        private System.String m_Description;

        public System.Int32 Enum
        {
            get
            {
                OnAccess();
                return m_Enum;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Enum = value;
                    SetChanged();
                }
            }
        }
        private System.Int32 m_Enum;

        #endregion

        /// <summary>
        /// With no child collections, only the event itself is saved, and only when it is valid and
        /// either checked out or new; any other case returns true.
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

        /// <summary>
        /// Looks up the public static field named by the enum value, scans its attributes for one
        /// whose type is exactly EnumMetaIdentificationAttribute, and builds a Guid from its ID.
        /// Returns Guid.Empty when the field or the attribute is missing, for example for a value
        /// that has no named field.
        /// </summary>
        public static Guid GetEnumID(EReportingScriptEvent enumKey)
        {
            Guid gID = Guid.Empty;
            Type type = enumKey.GetType();
            System.Reflection.FieldInfo fi = type.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            if (fi != null)
            {
                object[] attrs = fi.GetCustomAttributes(false);
                for (int i = 0; i < attrs.Length; i++)
                {
                    // The type comparison is exact, so a subclass of the attribute is not matched;
                    // the first match ends the scan.
                    if (attrs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                    {
                        // The Guid constructor throws if the attribute's ID is not in a form it
                        // accepts.
                        gID = new Guid(((EnumMetaIdentificationAttribute)attrs[i]).ID);
                        break;
                    }
                }
            }
            return gID;
        }
    }
}
