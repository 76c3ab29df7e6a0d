using System;
using System.Data;
using System.Collections.Specialized;
using ZalneZa.Common;
using ZalneZa.Common.Application.Runtime;
using ZalneZa.Common.Data;
using AlnoLix.Security;
using AlnoLix.ServerAPI.Database.Query;
using AlnoLix.Tools;
using ZalneZa.Common.Data.Interfaces;
using AlnoLix.ServerAPI;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
    /// <summary>
    /// The ReportType to which this report definition refers
    /// </summary>

    public class ReportingReportType : DataObjectBase
    {
        #region Constants

        internal const string CLASSNAME = "ReportingReportType";
        internal const string OBJECT_TYPE = "ReportingReportType";
        internal const bool OBJECTGROUP_SSO = false;

        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_ENUM = "Enum";

        #endregion

        #region MemberVariables

        private ObjectId _id = null;
        private System.Guid m_ID;
        /// <summary>
        /// Name starts empty rather than null, and Clear resets it to empty as well.
        /// </summary>
        private System.String m_Name = "";
        private System.String m_Description;
        private System.Int32 m_Enum;

        #endregion

        #region Access.PropertyNames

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

        #endregion

        #region DataObjectBase Members

        internal override StringCollection DataMembers()
        {
            // The member names listed here must match the column names used in RefreshMember and
            // UpdateMember.
            return new StringCollection { MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_ENUM };
        }

        #endregion

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        protected internal ReportingReportType(DataCollectionBase<ReportingReportType> Parent, bool ReadOnly): base(Parent, ReadOnly)
        {
        }

        #endregion

        #region Abstract implementations

        #region Identification

        /// <summary>
        /// Returns the unique identification of this object.
        /// </summary>
        /// <returns>Guid storing the identification of this object.</returns>
        public override Guid Identification()
        {
            return this.m_ID;
        }


        /// <summary>
        /// Set the unique identification of this object.
        /// </summary>
        /// <param name="ID">Guid storing the identification.</param>
        internal override void Identification(Guid ID)
        {
            this.m_ID = ID;
        }


        /// <summary>
        /// Return the name of the identification column of this object.
        /// </summary>
        /// <returns>Name of the Identification-String.</returns>
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }


        #endregion

        /// <summary>
        /// Indicates whether this object is part of the sso subsystem or not.
        /// </summary>
        internal override bool IsSsoMember()
        {
            return false;
        }


        /// <summary>
        /// Indicates if it is necessary to compare the IDs of the parent element when the
        /// deleted items are determined. This is the case when the object can be a member of
        /// more than one collection or if a collection can store different types of objects.
        /// </summary>
        internal override bool MultipleParentType()
        {
            return true;
        }


        /// <summary>
        /// Returns the identification name of this object.
        /// </summary>
        /// <returns>String storing the identification name.</returns>
        public override string IdentificationName()
        {
            OnAccess();
            return this.m_Name;
        }

        /// <summary>
        /// Returns the object type of this object.
        /// </summary>
        public override string ObjectType()
        {
            return CLASSNAME;
        }

        #region Static methods

        /// <summary>
        /// Returns the type of this class. This method is static and is not virtual.
        /// </summary>
        public static String ObjectName()
        {
            return CLASSNAME;
        }


        /// <summary>
        /// With this method the program can ask every object (generically) as to whether
        /// the different collections have already been read and refreshed from the data provider.
        /// This method is only received by objects that inherit from object DataObject.
        /// The method checks if the named collection of the object has already been completely read from the server.
        /// </summary>
        protected override void RefreshCollections()
        {
            // There are no child collections to refresh; an object with an empty ID returns at
            // once.
            if (this.ID == Guid.Empty) return;
        }


        /// <summary>
        /// Indicates whether the object name (ObjectId.Name) should be marked unique
        /// </summary>
        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Clears all internal states and attributes of the object.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            this.m_Name = "";
            this.m_Description = null;
            this.m_Enum = 0;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        #endregion

        #region Refreshing and Updating

        internal override void RefreshMember(DataRow dr)
        {
            // The ID is read through ToString, so a DBNull value would be handed to the converter
            // as an empty string.
            this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            this.m_Name = (String)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is DBNull)) this.m_Description = (String)dr[MEMBER_DESCRIPTION];
            else this.m_Description = null;
            // Convert.ToInt32 throws on DBNull, so the Enum column must never be null.
            this.m_Enum = System.Convert.ToInt32(dr[MEMBER_ENUM]);
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // IndexOf returns -1 for a column the table lacks, and writing at index -1 throws.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
            // A null Description is stored as null, not as DBNull.
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
            arr[dt.Columns.IndexOf(MEMBER_ENUM)] = this.m_Enum;
        }

        /// <summary>
        /// Called when the update of the members is finished; nothing to do for this object.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
        }
        #endregion

        #region Lazy loading

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            // Lazy loading is turned off for this type, so there is nothing to load.
            if (!this.IsValid) return;
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }
        
        #endregion

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                // Only checked-out or new objects are written; anything else counts as success
                // without a server call.
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!this.Update(throwException)) return false;
                }
            }
            return true;
        }

        #endregion


        /// <summary>
        /// Reference to the data.
        /// </summary>
        public System.Guid ID
        {
            get
            {
                return this.m_ID;
            }
        }


        /// <summary>
        /// Reference to the data.
        /// </summary>
        public global::ZalneZa.Common.ObjectId Oid
        {
            get
            {
                // The ObjectId is built once from the current ID and cached, so it does not follow
                // a later change of the ID.
                return _id ?? (_id = new global::ZalneZa.Common.ObjectId(this.m_ID));
            }
        }

        /// <summary>
        /// Reference to the data.
        /// </summary>
        public System.String Name
        {
            get
            {
                OnAccess();
                return this.m_Name;
            }
            set
            {
                // The setter reloads members before writing only when the root allows it.
                if (this.Root().AllowSetterToRefreshMember) this.OnAccess();
                // A value is written and marked changed only when CanChange allows it; otherwise
                // the assignment is ignored without an error.
                if (this.CanChange(true))
                {
                    this.m_Name = value;
                    this.SetChanged();
                }
            }
        }
        /// <summary>
        /// Reference to the data.
        /// </summary>
        public System.String Description
        {
            get
            {
                OnAccess();
                return this.m_Description;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) this.OnAccess();
                if (this.CanChange(true))
                {
                    this.m_Description = value;
                    this.SetChanged();
                }
            }
        }
        /// <summary>
        /// Reference to the data.
        /// </summary>
        public System.Int32 Enum
        {
            get
            {
                OnAccess();
                return this.m_Enum;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) this.OnAccess();
                if (this.CanChange(true))
                {
                    this.m_Enum = value;
                    this.SetChanged();
                }
            }
        }


       
        /// <summary>
        /// Return the ID of an enumeration.
        /// </summary>
        public static System.Guid GetEnumID(EReportingReportType enumKey)
        {
            Guid returnValue = Guid.Empty;
            Type type = enumKey.GetType();
            // The enum's public static field is looked up by its name.
            System.Reflection.FieldInfo fieldInfo = type.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            if (fieldInfo != null)
            {
                object[] attributes = fieldInfo.GetCustomAttributes(false);
                for (int i = 0; i < attributes.Length; i++)
                {
                    // The attribute type must match exactly, so subclasses of the attribute are
                    // ignored.
                    if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                    {
                        returnValue = new Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
                        break;
                    }
                }
            }

            // Guid.Empty is returned when the field or the attribute is missing.
            return returnValue;
        }
    }
}
