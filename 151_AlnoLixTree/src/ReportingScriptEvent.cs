/*
 * Holds one reporting script event record, with an ID, a name, a description and an integer enum
 * value, and mirrors it to a data row. RefreshMember fills the fields from a DataRow whose columns
 * are named by the MEMBER_ constants. UpdateMember writes the fields back into an object array
 * laid out by a DataTable's columns. The public setters change a field only when CanChange(true)
 * allows it, and then call SetChanged. UpdateWithChildCollections calls Update only for objects
 * that are new or checked out, and GetEnumID maps an EReportingScriptEvent value to a Guid stored
 * in an attribute.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.ServerAPI;
using AlnoLix.LogAPI;
using AlnoLix.Resource;
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
	public class  ReportingScriptEvent : DataObjectBase
	{
		#region Constant variables...
		internal const string CLASSNAME = "ReportingScriptEvent";
        internal const string OBJECT_TYPE = "ReportingScriptEvent";
        internal const bool OBJECTGROUP_SSO=false;
        /// <summary>
        /// Column names used by DataMembers, RefreshMember, UpdateMember and the static Property_
        /// accessors.
        /// </summary>
        internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";
		#endregion
		
		#region Member variables...
		
		private System.Guid          m_ID;
        private string m_Description;
        private int m_Enum;
        #endregion
		
		#region Public properties...
		public static string Property_ID
		{
			get{ return MEMBER_ID;}
		}
		
		public static string Property_Name
		{
			get{ return MEMBER_NAME;}
		}
		
		public static string Property_Description
		{
			get{ return MEMBER_DESCRIPTION;}
		}
		
		public static string Property_Enum
		{
			get{ return MEMBER_ENUM;}
		}
		#endregion
        
		#region Construction...
		
		internal override StringCollection DataMembers()
		{
			// Lists the four column names in the order ID, Name, Description, Enum.
			return new StringCollection{MEMBER_ID,MEMBER_NAME,MEMBER_DESCRIPTION,MEMBER_ENUM};
		}
        #region constructor
		
		/// <summary>
		/// Starts as an empty string, while m_Description starts as null and m_Enum as 0; Clear
		/// restores these same values.
		/// </summary>
		private string m_Name = string.Empty;
        protected internal ReportingScriptEvent(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }
        #endregion
        #endregion

		#region Identification interface...
		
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
            // Runs the same access step as the Name getter before returning the name.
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
		#endregion
		
		#region Collection administration methods...
		
		protected override void RefreshCollections()
		{
			if (ID != Guid.Empty)
			{
			}
		}
		
		protected override bool MakeNameUnique()
		{
			// Returns false in every case.
			return false;
		}
		
		protected internal override void Clear()
		{
			// This override leaves m_ID as it is and resets only the name, description and enum.
			base.Clear();
			m_Name = string.Empty;
			m_Description = null;
			m_Enum = 0;
			
		}

		#endregion

		#region Lazy load and update...
		
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		
		internal override void RefreshMember(DataRow dr)
		{
            // ID is converted to a Guid from its string form. Name is cast straight to string with
            // no DBNull check, so that column must hold text; only Description maps DBNull to
            // null.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Name = (string) dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull)) {
				m_Description = (string) dr[MEMBER_DESCRIPTION];
			} else {
				m_Description = null;
			}
			// Convert.ToInt32 accepts any numeric column type, so a decimal 3.5 becomes 4 and 2.5
			// becomes 2; a DBNull here throws InvalidCastException.
			m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);

		}
		
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each value goes to the index of its column in dt, so the array order follows the
			// table, not DataMembers. A null description is stored as null, not DBNull.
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
			if(IsValid == false) { return; }
			
		}
		
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
		
		internal override bool UpdateWithChildCollections(bool recursive,bool throwException)
		{
			// Returns true without writing when the object is invalid, or when it is neither new
			// nor checked out; false comes only from a failed Update.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (Update(throwException) == false)
						return false;
				}
			}
			return true;
		}

		#endregion
		
		#region Public properties...
		
		public Guid ID
		{
			// Unlike the other getters, this one does not call OnAccess before returning.
			get
			{
				return m_ID;
			}
		}
		
		public ReportingScriptEvents Parent
		{
			get
			{
				OnAccess();
				// Direct cast, so m_Parent must be a ReportingScriptEvents or null.
				return (ReportingScriptEvents)this.m_Parent;
			}
		}
		#endregion
		
		#region Public read / write properties...
		
		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				// OnAccess runs first only when the root allows it. If CanChange(true) returns
				// false, the value is dropped without an error and SetChanged is not called.
				if(this.Root().AllowSetterToRefreshMember) { OnAccess(); }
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
				// Same guard and change marking as the Name setter.
				if(this.Root().AllowSetterToRefreshMember) { OnAccess(); }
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
				// Same guard and change marking as the Name setter.
				if(this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true)) {
					m_Enum = value;
					SetChanged();
				}
			}
		}
		#endregion
        
		#region Enumerations ...
  /// <summary>
  /// Looks up the public static enum field named by enumKey.ToString() and returns the Guid from
  /// the first attribute whose type is exactly EnumMetaIdentificationAttribute, so derived
  /// attribute types are skipped. The method returns Guid.Empty when no attribute matches, or when
  /// no field has that name, for example an undefined numeric value whose ToString gives digits.
  /// </summary>
  public static Guid GetEnumID(EReportingScriptEvent enumKey)
		{
			Guid tmpResult = Guid.Empty;
			System.Type tmeType = enumKey.GetType();
			System.Reflection.FieldInfo enumFieldInfo = tmeType.GetField(
				enumKey.ToString(), 
				System.Reflection.BindingFlags.Public | 
				System.Reflection.BindingFlags.Static);
			if (enumFieldInfo != null)
			{
				System.Object[] attributes = enumFieldInfo.GetCustomAttributes(false);
				for (int iAtt=0; iAtt < attributes.Length; iAtt++)
				{
					if (attributes[iAtt].GetType() == typeof(EnumMetaIdentificationAttribute))
					{
                        tmpResult = new Guid(((EnumMetaIdentificationAttribute)attributes[iAtt]).ID);
						break;
					}
				}
			}
			return tmpResult;
		}
		#endregion

    }
}
