/*
 * A data object with four persisted members, ID, Name, Description and Enum, each tied to a
 * DataRow column through its MEMBER_ constant. Getters call OnAccess before returning the field.
 * Setters call it only when Root().AllowSetterToRefreshMember is set, then assign and call
 * SetChanged only if CanChange(true) allows. RefreshMember copies a row into the fields,
 * UpdateMember writes them back into a row array placed by column index, and DataMembers lists the
 * same four columns. GetEnumID maps an EReportingBookType value to the Guid held in its
 * EnumMetaIdentificationAttribute.
 */
using System;
using System.Data;

namespace AlnoLix.Tree{
	public class ReportingBookType : DataObjectBase{

		#region Business Methods

		#region Constants
		internal const string CLASSNAME = "ReportingBookType";
		internal const string OBJECT_TYPE = "ReportingBookType";
		internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_ENUM = "Enum";            
		#endregion Constants

		#region ID



		private System.Guid m_ID;
		public System.Guid ID 
		{
			get 
			{
				return m_ID;
			}
		}
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID; 
			}
		}
        #endregion ID

        #region Name



        /// <summary>
        /// Starts empty so Name reads as an empty string before any row is loaded; Clear restores
        /// this value.
        /// </summary>
        private string m_Name = string.Empty;
		public string Name 
		{
			get 
			{
				OnAccess ();
				return m_Name;
			}
		    set
		    {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
		        if (CanChange(true))
		        {
		            m_Name = value;
		            SetChanged();
		        }
		    }
		}
		public static string Property_Name
		{
			get
			{
				return MEMBER_NAME; 
			}
		}
        #endregion Name

        #region Description



        private string m_Description;
		public string Description 
		{
			get 
			{
				OnAccess ();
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
		public static string Property_Description
		{
			get
			{
				return MEMBER_DESCRIPTION; 
			}
		}
        #endregion Description

        #region Enum



        private int m_Enum;
		public int Enum 
		{
			get 
			{
				OnAccess ();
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
		public static string Property_Enum
		{
			get
			{
				return MEMBER_ENUM; 
			}
		}

		/// <summary>
		/// Looks up the public static field named by the value's ToString. A numeric value with no
		/// named member gives a numeric string, GetField returns null and Guid.Empty comes back.
		/// Only an attribute of exactly EnumMetaIdentificationAttribute's type counts, and the
		/// first one found is used.
		/// </summary>
		public static System.Guid GetEnumID(EReportingBookType enumKey)
		{
			System.Guid enumID = System.Guid.Empty;
			System.Type enumType = enumKey.GetType();
			System.Reflection.FieldInfo field = enumType.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
			if (field != null)
			{
				foreach (object attribute in field.GetCustomAttributes(false))
				{
					if (attribute.GetType() == typeof(EnumMetaIdentificationAttribute))
					{
						enumID = new System.Guid(((EnumMetaIdentificationAttribute)attribute).ID);
						break;
					}
				}
			}
			return enumID;
		}
        #endregion Enum

        /// <summary>
        /// Builds a new list on each call, in the order ID, Name, Description, Enum, the same
        /// columns RefreshMember reads and UpdateMember writes.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			System.Collections.Specialized.StringCollection StringList = new System.Collections.Specialized.StringCollection ();
			StringList.Add(MEMBER_ID);
			StringList.Add(MEMBER_NAME);
			StringList.Add(MEMBER_DESCRIPTION);
			StringList.Add(MEMBER_ENUM);
			return StringList;
		}
		#endregion Business Methods

		#region Parent

        public ReportingBookTypes Parent
		{
			get
			{
				OnAccess ();
                // The explicit cast throws InvalidCastException if the stored parent is some other
                // collection type.
                return (ReportingBookTypes)m_Parent;
			}
		}

		#endregion Parent

		#region Constructors

        protected internal ReportingBookType(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}		
		#endregion Constructors

		#region Public Methods

		/// <summary>
		/// Returns the field directly without OnAccess, unlike IdentificationName, which triggers
		/// it before reading the name.
		/// </summary>
		public override System.Guid Identification()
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
		internal override bool MultipleParentType()
		{
			return true;
		}

		public override string IdentificationName ()
		{
			OnAccess ();
			return m_Name;
		}	
		
		public  override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		protected override void RefreshCollections()
		{
			if (ID != System.Guid.Empty)
			{
			}
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Base state is cleared first; m_ID is not reset, so the object keeps its identification
		/// after its other values return to their defaults.
		/// </summary>
		protected internal override void Clear ()
		{
			base.Clear ();
			m_Name = string.Empty;
			m_Description = null;
			m_Enum = 0;
		}

		internal override bool SupportLazyLoading()
		{
			bool temp = false;
			return temp;
		}

		internal override void RefreshMember (System.Data.DataRow dr)
		{
			// Name and Enum are read without a DBNull check, so those columns must hold values;
			// only Description maps DBNull to null.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)) 
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else 
				m_Description = null;

			m_Enum = Convert.ToInt32 (dr[MEMBER_ENUM]);

		}

		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			// Each column is found by name, so the table must contain all four columns and arr
			// must be sized to dt.Columns, since IndexOf returns -1 for a missing column.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
		}

		protected override void UpdateMemberFinished()
		{
		}
		#endregion Public Methods

		#region Load Lazy
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			if(!(IsValid))
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
		#endregion Load Lazy

		#region Checkout Checkin Undo
		internal override bool UpdateWithChildCollections (bool recursive, bool throwException)
		{
			// Writes only valid objects that are checked out or new, and treats anything else as
			// success; false comes back only when Update itself reports failure.
			if (IsValid)
			{
				if(IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}
			}
			return true;		
		}

		#endregion Checkout Checkin Undo
	}
}
