/*
 * Maps one data row with the columns ID, Name, Description and Enum onto private fields, and
 * writes those fields back into a row array. RefreshMember reads a DataRow into the fields, and
 * UpdateMember writes them into an object array at the positions of the table's columns. Each
 * public getter calls OnAccess before it returns a field. Each setter calls OnAccess only when the
 * root's AllowSetterToRefreshMember is set, and it assigns and calls SetChanged only when
 * CanChange(true) is true. The static GetEnumID maps an EProjectSharedStringType value to the Guid
 * in its EnumMetaIdentificationAttribute.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ProjectSharedStringType: DataObjectBase
    {
	    internal const string CLASSNAME = "ProjectSharedStringType";
	
	    /// <summary>
	    /// ObjectType on an instance and the static ObjectName both return this value, so the type
	    /// name is available without an instance.
	    /// </summary>
	    internal const string OBJECT_TYPE = "ProjectSharedStringType";
	
	    /// <summary>
	    /// IsSsoMember returns this value, so objects of this type report false.
	    /// </summary>
	    internal const bool OBJECTGROUP_SSO = false;

        #region Member names

        /// <summary>
        /// These member names are also the DataRow column names read in RefreshMember and written
        /// in UpdateMember, and the entries returned by DataMembers.
        /// </summary>
        internal const string MEMBER_ID = "ID";

        internal const string MEMBER_NAME = "Name";

        internal const string MEMBER_DESCRIPTION = "Description";

        internal const string MEMBER_ENUM = "Enum";

        #endregion
	
	    #region Property Names	
	
        /// <summary>
        /// The constants are internal, so these static getters are how code outside the assembly
        /// gets the same column names.
        /// </summary>
        public static string Property_ID
	    {
		    get { return ProjectSharedStringType.MEMBER_ID; } 
	    }
	
        public static string Property_Name
	    {
		    get { return ProjectSharedStringType.MEMBER_NAME; } 
	    }
	
        public static string Property_Description
	    {
		    get { return ProjectSharedStringType.MEMBER_DESCRIPTION; } 
	    }
	
        public static string Property_Enum
	    {
		    get { return ProjectSharedStringType.MEMBER_ENUM; } 
	    }
	
	    #endregion // Property Names
	
	    #region Member Variables
	
	    /// <summary>
	    /// Holds Guid.Empty until RefreshMember or Identification(Guid) sets it; Clear does not
	    /// reset it.
	    /// </summary>
	    private System.Guid m_ID;
	
        /// <summary>
        /// Name starts as an empty string and Description as null; Clear restores these same
        /// starting values.
        /// </summary>
        private string m_Name = string.Empty;
	
	    private string m_Description;
	
	    private int m_Enum;

	    #endregion // Member Variables
	
	    #region Basic Framework implementation
	
        /// <summary>
        /// A new collection is built on each call, so a caller that changes the result does not
        /// affect later calls.
        /// </summary>
        internal override StringCollection DataMembers()
        {
	        return new StringCollection() {                              
		                        MEMBER_ID,
		                        MEMBER_NAME,
		                        MEMBER_DESCRIPTION,
		                        MEMBER_ENUM};
        } 
	
        protected internal ProjectSharedStringType(DataCollectionBase Parent, bool ReadOnly)
                    : base(Parent, ReadOnly)
	    {
	    }

        public override System.Guid Identification()
	    {
		    return m_ID;
	    }
	
        /// <summary>
        /// Writes the identity directly, without the CanChange check or SetChanged call that the
        /// property setters make.
        /// </summary>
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
		    return ProjectSharedStringType.OBJECT_TYPE;
	    }
	
	    public static string ObjectName()
	    {
		    return ProjectSharedStringType.OBJECT_TYPE;
	    }

	
        protected override void RefreshCollections()
	    {
	    }
	
        protected override bool MakeNameUnique()
	    {
		    return false;
	    }

        /// <summary>
        /// Runs base.Clear first, then puts Name, Description and Enum back to their starting
        /// values while keeping m_ID.
        /// </summary>
        protected internal override void Clear()
	    {
		    base.Clear();
		    {
				    m_Name = string.Empty;
				    m_Description = null;
				    m_Enum = default(int);
				}
	    }
	
        internal override bool SupportLazyLoading()
	    {
		    return false;
	    }
	
	    // REFRESH MEMBERS ==============================================
        internal override void RefreshMember(DataRow dr)
        {
	        // The ID cell is turned into text before conversion, so any cell type with a usable
	        // ToString works.
	        m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
	        // Name is cast with no DBNull check, so the row must hold a string in the Name column.
	        m_Name = (string)dr[MEMBER_NAME];
	        if (!(dr[MEMBER_DESCRIPTION] is DBNull)) 
	        {
		        m_Description = ((string)dr[MEMBER_DESCRIPTION]);
	        }
	        else 
	        {
		        m_Description = null;
	        }
	        // Convert.ToInt32 accepts any numeric cell type, for example a 16-bit or 64-bit value
	        // whose number fits in an int.
	        m_Enum = System.Convert.ToInt32(dr[MEMBER_ENUM]);
        }
	
	
	    // UPDATE MEMBERS ===============================================
        protected override void UpdateMember(DataTable dt, ref object[] arr)
	    {
		    // Each value lands at its column's index in the table, so the array must follow the
		    // layout of dt and dt must have all four columns; IndexOf returns -1 for a missing
		    // one. A null Description is written as a null reference.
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
		    if (!IsValid)
		    {
		    }
	    }
	
        protected override void FreeUnchangedLazyProperties(bool recursive)
	    {
	    }

        /// <summary>
        /// When the object is valid and is either checked out or new, it calls Update and returns
        /// false only if Update fails. In every other case it returns true without saving. The
        /// recursive flag is not used here.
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
	
	
	    #endregion // Basic Framework implementation
	
	    #region Public Properties
	
        public System.Guid ID
	    {
		    get { return m_ID; }
	    }
	

        /// <summary>
        /// Hides the base Parent with the typed collection; the cast throws if m_Parent holds a
        /// different type.
        /// </summary>
        public new ProjectSharedStringTypes Parent
	    {
		    get 
		    {
                OnAccess();
			    return ((ProjectSharedStringTypes)m_Parent);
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
                // OnAccess runs before CanChange, so when the root allows it, the object is
                // refreshed before the change is checked and applied.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (this.CanChange(true))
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
                OnAccess();
			    return m_Description;
		    }
		    set 
		    {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (this.CanChange(true))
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
                OnAccess();
			    return m_Enum;
		    }
		    set 
		    {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (this.CanChange(true))
			    {
				    m_Enum = value;
				    this.SetChanged();	
				
			    }
		    }
	    }
	
	    #endregion //Public Properties
	
	    #region Static methods for Enums
	
        /// <summary>
        /// For example, a value outside the enum's named members gives a number as its ToString, no
        /// field matches, and the method returns Guid.Empty. Otherwise it takes the first attribute
        /// whose exact type is EnumMetaIdentificationAttribute, so subclasses are not matched. It
        /// builds the Guid from that attribute's ID. If the field has no such attribute, it also
        /// returns Guid.Empty.
        /// </summary>
        public static System.Guid GetEnumID(EProjectSharedStringType enumKey)
	    {
		    System.Guid retVal = System.Guid.Empty;
		
		    Type type = enumKey.GetType();
		
		    System.Reflection.FieldInfo fi = type.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
		
		    if (fi != null) 
		    {
			    object[] attrArray = fi.GetCustomAttributes(false);
			
			    for (int i = 0; i < attrArray.Length; i++) 
			    {
				    if (attrArray[i].GetType() == typeof(EnumMetaIdentificationAttribute))
				    {
					    retVal = new Guid(((EnumMetaIdentificationAttribute)attrArray[i]).ID);
					    break;
				    }
			    }
		    }
		
		
		    return retVal;
	    }
	
	    #endregion // Static methods for Enums
	
    } // Class ProjectSharedStringType
} //Namespace AlnoLix.Tree
