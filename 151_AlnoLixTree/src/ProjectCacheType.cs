using System;
using System.Collections.Specialized;
namespace AlnoLix.Tree
{
    /// <summary>
    /// Data object for one project cache type row: an ID, a name, an optional description and an
    /// integer Enum value, loaded from and written back to a table row.
    /// </summary>
    public class ProjectCacheType : DataObjectBase
    { 
        internal const string CLASSNAME = "ProjectCacheType";
        internal const string OBJECT_TYPE = "ProjectCacheType";
        internal const bool OBJECTGROUP_SSO = false;
        
        internal const string MEMBER_ID = "ID";        
        internal const string MEMBER_NAME = "Name";        
        internal const string MEMBER_DESCRIPTION = "Description";        
        internal const string MEMBER_ENUM = "Enum";        

        private System.Guid m_ID;
        private string m_Description;
        private int m_Enum;
        /// <summary>
        /// String constant. Use to define column name for property ID.
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }

        /// <summary>
        /// String constant. Use to define column name for property Name.
        /// </summary>
        public static string Property_Name
        {
            get
            {
                return MEMBER_NAME;
            }
        }

        /// <summary>
        /// String constant. Use to define column name for property Description.
        /// </summary>
        public static string Property_Description
        {
            get
            {
                return MEMBER_DESCRIPTION;
            }
        }

        /// <summary>
        /// String constant. Use to define column name for property Enum.
        /// </summary>
        public static string Property_Enum
        {
            get
            {
                return MEMBER_ENUM;
            }
        }

        /// <summary>
        /// Column names this object reads and writes; RefreshMember and UpdateMember use exactly
        /// these four.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection {MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_ENUM};
        }
        
        /// <summary>
        /// Starts as an empty string, not null, so IdentificationName and Name return a string
        /// before any row is loaded; Clear resets it the same way.
        /// </summary>
        private string m_Name = String.Empty;        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Parent">Parent collection </param>
        /// <param name="ReadOnly">Read only flag</param>
        protected internal ProjectCacheType(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }                
        /// <summary>
        /// Returns the ID of the object.
        /// </summary>
        /// <returns>ID</returns>
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Sets the ID of the object.
        /// </summary>
        /// <param name="ID">ID</param>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        /// <summary>
        /// Return table column name of identification column.
        /// </summary>
        /// <returns>Table column name of identification column</returns>
        internal override String IdentificationColumn()
        {
            return MEMBER_ID;
        }

        /// <summary>
        /// Returns flag indicating whether object belongs to a SSO object group.
        /// </summary>
        /// <returns>True if object belongs to a SSO object group, otherwise false.</returns>
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Returns true if more than one CollectionBase object can own this object.
        /// </summary>
        /// <returns>True if object is owned by more than one CollectionBase object, otherwise false.</returns>
        internal override bool MultipleParentType()
        {
            // Returning true tells the base class that more than one collection may own the same
            // instance.
            return true;
        }

        /// <summary>
        /// Returns the name of the object for identification purposes.
        /// </summary>
        /// <returns>Name</returns>
        public override String IdentificationName()
        {
            // OnAccess runs before the field is read so that any pending load of the object
            // happens first.
            OnAccess();
            return m_Name;
        }

        /// <summary>
        /// Return the Object type of the instance.
        /// </summary>
        /// <returns>Object type</returns>
        public override String ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Return the Object type of the class.
        /// </summary>
        /// <returns>Object type</returns>
        public static String ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Refreshes child collections of a newly created object.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == System.Guid.Empty)
            {
            }
        }
        
        /// <summary>
        /// If a collection is marked to make its child objects unique, this method makes the object unique.
        /// </summary>
        /// <returns>True if object name is changed, otherwise false.</returns>
        protected override bool MakeNameUnique()
        {
            return false;
        }
                                    
        /// <summary>
        /// Resets every member to its empty state after the base class clears shared state;
        /// Description goes back to null and Enum to 0.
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
            // Lazy loading is off, so RefreshMember fills every member in one step and LoadLazy
            // has nothing to load.
            return false;
        }

        /// <summary>
        /// Refresh values instance object variables. 
        /// </summary>
        /// <param name="dr">DataRow with data</param>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // The ID goes through its string form, so the column may hold a Guid or a text value.
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            // A direct cast, so a DBNull Name column throws here; only Description is allowed to
            // be null.
            m_Name = (String)(dr[MEMBER_NAME]);
            // A DBNull Description maps to null, and UpdateMember writes that null back unchanged.
            if (!(dr[MEMBER_DESCRIPTION] is DBNull))
            {
                m_Description = (String)(dr[MEMBER_DESCRIPTION]);
            }
            else
            {
                m_Description = null;
            }
            // Convert.ToInt32 accepts any numeric column type, for example a byte or long value of
            // 3 becomes 3.
            m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
        }
                
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {            
            // Each value is placed by column index, so the order of the table columns does not
            // have to match DataMembers.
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
            if (IsValid)
            {
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// Writes only objects that are valid and either checked out or new; there are no child
        /// collections to save. Returns false only when Update fails.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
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
        /// <summary>
        /// ID
        /// </summary>
        public Guid ID
        {
            get
            {                
                return m_ID;
            }            
        }
        
        /// <summary>
        /// Get the parent object.
        /// </summary>
        public ProjectCacheTypes Parent
        {
            get
            {
                OnAccess();
                return (ProjectCacheTypes)(object)m_Parent;
            }
        }
        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }
            set
            {
                // When the root allows it, the member is refreshed before the write so the new
                // value is not overwritten by a later load.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                // A change only applies when CanChange allows it; otherwise the assignment is
                // dropped silently and the object is not marked changed.
                if (CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Description
        /// </summary>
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
        /// <summary>
        /// Enum
        /// </summary>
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
        /// Returns the GUID based on the enum (index).
        /// </summary>
        /// <param name="enumKey">Can be EProjectCacheType</param>
        /// <returns>ID as a GUID for the Enum</returns>
        public static System.Guid GetEnumID(EProjectCacheType enumKey)
        {
            // Guid.Empty comes back when the enum value has no named field or no
            // EnumMetaIdentificationAttribute.
            System.Guid retGUID = System.Guid.Empty;
            Type enumType = enumKey.GetType();
            // The lookup goes by name through reflection, so a combined or undefined value such as
            // (EProjectCacheType)99 finds no field.
            System.Reflection.FieldInfo fi = enumType.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);

            if (fi != null)
            {
                object[] attrs = fi.GetCustomAttributes(false);

                foreach (object attr in attrs)
                {
                    // Requires the exact attribute type; subclasses of the attribute are not
                    // matched, and only the first match is used.
                    if (attr.GetType() == typeof(EnumMetaIdentificationAttribute))
                    {
                        // The attribute ID must be in a format the Guid constructor accepts, or
                        // this throws.
                        retGUID = new Guid(((EnumMetaIdentificationAttribute)attr).ID);
                        break;
                    }
                }
            }

            return retGUID;
        }
    }
}
