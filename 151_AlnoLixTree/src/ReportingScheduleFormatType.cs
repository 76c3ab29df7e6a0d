/*
 * Holds one stored record with ID, Name, Description and Enum and maps it to and from a data row.
 * RefreshMember reads a DataRow into the fields, and UpdateMember writes them back into an object
 * array by column position. Setters store a value only when CanChange allows it and then mark the
 * object changed. GetEnumID turns an enum value into a Guid through an attribute on the matching
 * enum field.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.Tree;

#pragma warning disable 0162

namespace AlnoLix.Tree
{
	/// <summary>
	///	ReportingScheduleFormatType (The format your report has to look like). 
	///		Inherits from DataObjectBase
	///		Objects are unique and can be searched thanks to their ID
	///	MEMBERS
	///		ID (read only)
	///		Name
	///		Description
	///		Enum
	/// </summary>
	public class ReportingScheduleFormatType : DataObjectBase
	{
		#region members to manage names and types as string
		/// <summary>
		/// CLASSNAME and OBJECT_TYPE hold the same string; ObjectType and ObjectName both return
		/// OBJECT_TYPE.
		/// </summary>
		internal const String CLASSNAME = "ReportingScheduleFormatType";
		internal const String OBJECT_TYPE = "ReportingScheduleFormatType";
		internal const bool OBJECTGROUP_SSO = false;
		#endregion
		#region members to manage names of properties & collections
		/// <summary>
		/// These names are both the public property names and the DataRow and DataTable column
		/// names used in RefreshMember and UpdateMember, so renaming one changes which column is
		/// read and written.
		/// </summary>
		internal const String MEMBER_ID = "ID";
		internal const String MEMBER_NAME = "Name";
		internal const String MEMBER_DESCRIPTION = "Description";
		internal const String MEMBER_ENUM = "Enum";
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
		
		#region data members
        private System.Guid m_ID;
		/// <summary>
		///		Name (type string)
		/// </summary>
		private String m_Name = string.Empty;
		/// <summary>
		///		Description (type string)
		/// </summary>
		private String m_Description;
		/// <summary>
		///		Enum (type int)
		/// </summary>
		private Int32 m_Enum;
		#endregion
		/// <summary>
		/// Lists the four persisted columns in the order ID, Name, Description, Enum.
		/// </summary>
		internal override StringCollection DataMembers() 
		{ 
			StringCollection members = new StringCollection();
			members.Add(MEMBER_ID);
			members.Add(MEMBER_NAME);
			members.Add(MEMBER_DESCRIPTION);
			members.Add(MEMBER_ENUM);
			return members;
		}

		protected internal ReportingScheduleFormatType(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly) {  }

        public override System.Guid Identification()
        {
            return m_ID;
        }

		/// <summary>
		/// Setter overload of Identification; it only replaces m_ID.
		/// </summary>
		internal override void Identification(System.Guid ID) { m_ID = ID; }

		internal override string IdentificationColumn() { return MEMBER_ID; }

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
			return ReportingScheduleFormatType.OBJECT_TYPE; 
		}

		public static string ObjectName() { return ReportingScheduleFormatType.OBJECT_TYPE; }

        protected override void RefreshCollections()
        {

        }
		protected override bool MakeNameUnique()
		{
			return false;
		}
        /// <summary>
        /// Resets Name to empty, Description to null and Enum to 0; m_ID is not reset here.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
			m_Name = string.Empty;
			m_Description = null;
			m_Enum = 0;
        }

		internal override bool SupportLazyLoading()
		{
			return false;
		}
		/// <summary>
		/// Name is cast directly, so a DBNull name throws InvalidCastException, whereas a DBNull
		/// Description becomes null. Enum goes through Convert.ToInt32, so any convertible numeric
		/// column type is accepted.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Name = (string) dr[MEMBER_NAME];
			if(dr[MEMBER_DESCRIPTION] is DBNull == false) {
				m_Description = (string) dr[MEMBER_DESCRIPTION];
			} else {
				m_Description = null;
			}
			m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
		 }
        /// <summary>
        /// Each value goes to the slot found by IndexOf on the column name; a missing column gives
        /// -1 and the assignment throws IndexOutOfRangeException.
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
        /// <summary>
        /// With SupportLazyLoading returning false, this method does no loading.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
			if(IsValid == false) {
				;
			}
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

                
		/// <summary>
		/// Writes only when the object is valid and is checked out or new; otherwise it returns
		/// true without writing. recursive has no effect, since this type has no child collections.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid == true)
			{
				if(IsCheckedout == true || IsNew == true) {			// false only for collections
					if(Update(throwException) == false) {
						return false;
					}
				}
			}
			return true;
		}

		#region code for genericity
		/// <summary>
		///		Retrieves the id of the current object
		/// </summary>
        public System.Guid ID
        {
			get
			{
				return m_ID; 
			}
		}
		/// <summary>
		///		Retrieves a reference to its typed collection
		/// </summary>
		public ReportingScheduleFormatTypes Parent
		{
			get 
            { 
                OnAccess(); 
                return (ReportingScheduleFormatTypes)m_Parent;
            }
		}
		/// <summary>
		///		Name (type string)
		///		(read for object)
		///		(write for collection if check ok)
		/// </summary>
		public String Name
		{
			get
			{
				OnAccess(); 
				return m_Name; 
			}
			set
			{
				// The setter refreshes through OnAccess only when the root allows it; the value is
				// stored and marked changed only if CanChange(true) succeeds, and otherwise it is
				// dropped silently.
				if(this.Root().AllowSetterToRefreshMember == true) {
					OnAccess();
				}
				
				if (CanChange(true) == true)
				{
					m_Name = value; 
					SetChanged();
				}
			}
		}
		/// <summary>
		///		Description (type string)
		///		(read for object)
		///		(write for collection if check ok)
		/// </summary>
		public String Description
		{
			get
			{
				OnAccess(); 
				return m_Description; 
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember == true) {
					OnAccess();
				}
				
				if (CanChange(true) == true)
				{
					m_Description = value; 
					SetChanged();
				}
			}
		}
		/// <summary>
		///		Enum (type int)
		///		(read for object)
		///		(write for collection if check ok)
		/// </summary>
		public Int32 Enum
		{
			get
			{
				OnAccess(); 
				return m_Enum; 
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember == true) {
					OnAccess();
				}
				
				if (CanChange(true) == true)
				{
					m_Enum = value; 
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Looks up the public static field named after the enum value and takes the first
		/// attribute whose exact type is EnumMetaIdentificationAttribute; subclasses do not match.
		/// It returns Guid.Empty when no field or no attribute is found. Example: an undefined
		/// value 99 prints as "99", no field has that name, and the result is Guid.Empty.
		/// </summary>
		public static Guid GetEnumID(EReportingScheduleFormatType enumKey)
		{
			Guid ret = Guid.Empty;

			Type type = enumKey.GetType();
			// Can't use type.InvokeMember because signature (string, BindingFlags, object) 
			// conflicts with existing member GetField(string, BindingFlags)
			System.Reflection.FieldInfo fieldInfo = type.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);

		    if (fieldInfo != null)
		    {
		        var attribs = fieldInfo.GetCustomAttributes(false);
		        for (int i = 0; i < attribs.Length; i++)
		        {
		            if (attribs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
		            {
		                ret = new Guid(((EnumMetaIdentificationAttribute)attribs[i]).ID);
		                break;
		            }
		        }
		    }
			return ret;
		}
		#endregion
	}
}
