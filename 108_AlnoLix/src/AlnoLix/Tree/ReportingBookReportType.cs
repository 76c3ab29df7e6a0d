/*
 * Holds one report-type row on top of DataObjectBase: ID, Name, a nullable Description and an
 * Int32 Enum. RefreshMember reads the row from a DataRow and UpdateMember writes it back under the
 * shared MEMBER_ column names. The Name, Description and Enum getters call OnAccess before
 * returning a field. Each setter may call OnAccess first, then writes the field and calls
 * SetChanged only when CanChange(true) allows. UpdateWithChildCollections saves just this object,
 * and the static GetEnumID maps an EReportingBookReportType value to the GUID in its
 * EnumMetaIdentificationAttribute, without any loaded instance.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using ZalneZa.Common;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Business Object: OBJECTS
    /// </summary>
    public class ReportingBookReportType:DataObjectBase
    {
        #region Internal members
        internal const string CLASSNAME = "ReportingBookReportType";
        /// <summary>
        /// Here the object type equals the class name; ObjectType() and ObjectName() both return
        /// it.
        /// </summary>
        internal const string OBJECT_TYPE = "ReportingBookReportType";
        internal const bool OBJECTGROUP_SSO = false;
        #endregion


        #region Public constants
        /// <summary>
        /// Public read-only views of the internal column names.
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_Name { get { return MEMBER_NAME; } }
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
        public static string Property_Enum { get { return MEMBER_ENUM; } }
        #endregion






        #region Interface for DataCollectionBase<DataObjectBase> members implementation
        /// <summary>
        /// Must match the DataTable columns, since RefreshMember indexes the row by them and
        /// UpdateMember finds positions with Columns.IndexOf.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_ENUM = "Enum";
        /// <summary>
        /// A fresh list on each call, ordered ID, Name, Description, Enum.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection retValue = new StringCollection();
            retValue.Add(MEMBER_ID);
            retValue.Add(MEMBER_NAME);
            retValue.Add(MEMBER_DESCRIPTION);
            retValue.Add(MEMBER_ENUM);
            return retValue;
        }
        #endregion
        #region Interface for DataObjectBase<DataObjectBase> implementation
        /// <summary>
        /// Built once by Oid from m_ID.
        /// </summary>
        private ObjectId _id;

        private Guid m_ID;
        /// <summary>
        /// Name starts as the empty string and Clear restores that, whereas Description uses null
        /// for "no value".
        /// </summary>
        private string m_Name = "";
        private string m_Description;
        /// <summary>
        /// Zero until a row is loaded or the setter runs; Clear also returns it to zero.
        /// </summary>
        private Int32 m_Enum;

        #region Constructor
        /// <summary>
        /// This constructor is required for support of a simple factory pattern 
        /// and to allow a business logic to instatiate this class
        /// </summary>
        protected internal ReportingBookReportType(DataCollectionBase<ReportingBookReportType> Parent, Boolean ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
        #endregion

        #region Properties rewritten from base class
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
            // Unlike Identification(), this calls OnAccess first, so the name is read through the
            // same path as the Name getter.
            OnAccess();
            return this.m_Name;
        }
        public override string ObjectType()
        {
            return OBJECT_TYPE;   // constant masks a virtual function                       
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        #endregion

        #region Methods that must be implemented in DataObjectBase class
        protected override void RefreshCollections()
        {
            Boolean IsNew = ((ID == Guid.Empty) ? true : false);
        }
        // this functions assures a unique name for this object, if makeUniqueName = true
        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// ID survives the clear; Name becomes "", Description null and Enum 0.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear(); // sets child collections to IsValid = false;
            // ID - no clear
            this.m_Name = "";
            this.m_Description = null;
            this.m_Enum = 0;
        }
        internal override bool SupportLazyLoading()
        {
            return false;
        }
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWCore.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            // A direct cast, so a DBNull in Name throws InvalidCastException, while Description
            // below maps DBNull to null.
            this.m_Name = (string)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is DBNull))
            {
                this.m_Description = (string)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                this.m_Description = null;
            }
            // Convert.ToInt32 accepts any numeric column type, e.g. a decimal 3 becomes 3, but
            // throws InvalidCastException on DBNull.
            this.m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
        }

        /// <summary>
        /// Method updates object into datatable after insert or update objects.
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="arr"></param>
        protected override void UpdateMember(DataTable dt, ref Object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
            // A null Description is placed in the array as null.
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
            arr[dt.Columns.IndexOf(MEMBER_ENUM)] = this.m_Enum;
        }

        /// <summary>
        /// This function is called after successfuly updating database.
        /// </summary>
        protected override void UpdateMemberFinished()
        {

        }
        protected override void LoadLazy(DataRow dr, Boolean refresh)
        {
            Boolean isValid = IsValid;
        }
        protected override void FreeUnchangedLazyProperties(Boolean recursive)
        {
        }

        #endregion

        #region External Interface needed by all business objects to support PersistenceBO
        /// <summary>
        /// Update object and call update on collections, if they have been changed - recursive  update
        /// </summary>
        /// <returns>true if success</returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // A write happens only when the object is valid and either checked out or new; all
            // other cases return true without touching the database.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }

            }
            return true;
        }
        #endregion
        #endregion
        #region BO Members


        public Guid ID
        {
            get { return this.m_ID; }
        }
        public ObjectId Oid
        {
            // Lazily created from m_ID and cached in _id.
            get { return _id ?? (_id = new ObjectId(this.m_ID)); }
        }

        public string Name
        {
            get
            {
                OnAccess(); //refresh member variable if is invalid
                return this.m_Name;
            }
            set
            {
                // Whether the setter calls OnAccess first depends on the root's
                // AllowSetterToRefreshMember flag.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();  //refresh member variable if is invalid
                }
                // If CanChange returns false, the new name is ignored without any exception.
                if (CanChange(true))  //  true automatic valid  execution of SetChanged() function
                {
                    this.m_Name = value;
                    SetChanged();
                }
            }
        }
        public string Description
        {
            get
            {
                OnAccess(); //refresh member variable if is invalid
                return this.m_Description;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();  //refresh member variable if is invalid
                }
                // If CanChange returns false, the new description is ignored without any
                // exception.
                if (CanChange(true))  //  true automatic valid  execution of SetChanged() function
                {
                    this.m_Description = value;
                    SetChanged();
                }
            }
        }

        public Int32 Enum
        {
            get
            {
                OnAccess(); //refresh member variable if is invalid
                return this.m_Enum;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();  //refresh member variable if is invalid
                }
                // If CanChange returns false, the new value is ignored without any exception.
                if (CanChange(true))  //  true automatic valid  execution of SetChanged() function
                {
                    this.m_Enum = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Result is Guid.Empty when no matching attribute is found.
        /// </summary>
        public static Guid GetEnumID(EReportingBookReportType enumKey)
        {
            Guid rValue = Guid.Empty;

            Type type = enumKey.GetType();
            // The field is looked up by the value's name. A value with no single named member (an
            // undefined number or a combination of flags) yields a string that matches no field,
            // so fi is null.
            System.Reflection.FieldInfo fi = type.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);

            if (fi != null)
            {
                Object[] attrs = fi.GetCustomAttributes(false);

                for (int i = 0; i < attrs.Length; i++)
                {
                    // Only an exact type match counts, so attributes derived from
                    // EnumMetaIdentificationAttribute are skipped; the first match wins.
                    if (attrs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                    {
                        rValue = new Guid(((EnumMetaIdentificationAttribute)attrs[i]).ID);
                        break;
                    }
                }
            }
            return rValue;
        }


        #endregion
    }

} //namespace AlnoLix.Tree 
