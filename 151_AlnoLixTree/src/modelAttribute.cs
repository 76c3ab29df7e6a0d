/*
 * Holds one model attribute record and moves it between a DataRow and typed fields. RefreshMember
 * fills the fields from a row, and UpdateMember writes them into a value array laid out by a
 * DataTable's columns; both use the MEMBER_* column names that DataMembers also lists. Public
 * getters call OnAccess before reading a field. Setters store a value only when CanChange(true)
 * allows it, then call SetChanged. The owning model is found through IDModel, first in the root
 * cache and otherwise by loading a Models collection filtered on that ID.
 */
using AlnoLix.Tools;
using System;
using System.Collections.Specialized;
using System.Data;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Data object for a model attribute; it is created only by code that can reach the protected
    /// internal constructor, such as a factory, and is always attached to a parent collection.
    /// </summary>
    public class ModelAttribute : DataObjectBase
    {
        #region constant
        /// <summary>
        /// The MEMBER_* constants double as DB column names and DataRow keys, so renaming one
        /// changes which column is read and written.
        /// </summary>
        internal const string CLASSNAME = "ModelAttribute";
        internal const string OBJECT_TYPE = "ModelAttribute";
        /// <summary>
        /// Returned by IsSsoMember, so this object type reports false there.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDMODEL = "IDModel";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_DEFAULTVALUE = "DefaultValue";
        internal const string MEMBER_ONLYOFFLINE = "OnlyOffline";
        internal const string MEMBER_ISNUMERIC = "IsNumeric";
        internal const string MEMBER_LENGTH = "Length";
        #endregion
        #region constructor
        protected internal ModelAttribute(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }
        #endregion

        #region override base functions

        #region base class functions

        /// <summary>
        /// returns the object's GUID
        /// </summary>
        /// <returns>GUID</returns>
        public override Guid Identification()
        {
            // Returns the stored key directly, without OnAccess, unlike IdentificationName and the
            // other getters.
            return m_ID;
        }

        /// <summary>
        /// sets the Identification value
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        /// <summary>
        /// returns the name of the primary key memeber (DB column)
        /// </summary>
        /// <returns>string</returns>
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }
        /// <summary>
        /// Reports true, so the base class treats this type as one that can be reached through more
        /// than one kind of parent.
        /// </summary>
        internal override bool MultipleParentType()
        {
            return true;
        }

		/// <summary>
		/// Calls OnAccess before returning the name, so the value seen is the one the base access
		/// hook leaves in m_Name.
		/// </summary>
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}

		/// <summary>
		/// returns the name of object type
		/// </summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
        /// <summary>
        /// Static form of ObjectType, usable without an instance; both return the same OBJECT_TYPE
        /// string.
        /// </summary>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
        }

        /// <summary>
        /// Returns false, so the base class is told not to enforce unique names for attributes.
        /// </summary>
        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// clears this object (reset all members to default (null...))
        /// </summary>
        protected internal override void Clear()
		{
			// The base state is reset first, then the member fields. m_ID is private to this class
			// and is not reset by this override, so the object keeps its identity.
			base.Clear();
			m_IDModel = System.Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
			m_DefaultValue = null;
			m_OnlyOffline = false;
			m_IsNumeric = false;
			// The Length holder is marked null in place rather than replaced.
			m_Length.SetNull();
		}

		/// <summary>
		/// Lazy loading is off, so LoadLazy and FreeUnchangedLazyProperties have no work to do.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// copys the values of the database record to the object's members
		/// </summary>
		/// <param name="dr">database record to be read</param>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// Both Guid columns are read as text and converted with DWConvertion.ToGuid.
			m_ID = DWConvertion.ToGuid(dr[ModelAttribute.MEMBER_ID].ToString());
			m_IDModel = DWConvertion.ToGuid(dr[ModelAttribute.MEMBER_IDMODEL].ToString());
			// Name is cast directly to string, so the row's Name column must hold a string; a
			// DBNull there throws InvalidCastException, while Description and DefaultValue below
			// map DBNull to null.
			m_Name = (string)dr[ModelAttribute.MEMBER_NAME];
			if (!(dr[ModelAttribute.MEMBER_DESCRIPTION] is System.DBNull))
                m_Description = (string)dr[ModelAttribute.MEMBER_DESCRIPTION];
            else
                m_Description = null;
			if (!(dr[ModelAttribute.MEMBER_DEFAULTVALUE] is System.DBNull))
                m_DefaultValue = (string)dr[ModelAttribute.MEMBER_DEFAULTVALUE];
            else
                m_DefaultValue = null;
			// Both flags go through DWConvertion.ToBoolean rather than a direct cast.
			m_OnlyOffline = DWConvertion.ToBoolean(dr[ModelAttribute.MEMBER_ONLYOFFLINE]);
			m_IsNumeric = DWConvertion.ToBoolean(dr[ModelAttribute.MEMBER_ISNUMERIC]);
			// A DBNull Length becomes a null IntValue; otherwise the column is converted with
			// Convert.ToInt32, so for example a stored 50 sets Length.Value to 50.
			if (!(dr[ModelAttribute.MEMBER_LENGTH] is System.DBNull))
			{
				m_Length.Value = Convert.ToInt32(dr[ModelAttribute.MEMBER_LENGTH]);
			}
			else
                m_Length.SetNull();
		}

		/// <summary>
		/// copys the values of the object's members to the database record
		/// </summary>
		/// <param name="dt">datatable with the DB columns</param>
		/// <param name="arr">values</param>
		protected override void UpdateMember(System.Data.DataTable dt, ref System.Object[] arr)
		{
			// Each slot is found by column name with IndexOf, so the DataTable must contain all
			// eight MEMBER_* columns; a missing column gives index -1 and the assignment throws
			// IndexOutOfRangeException.
			arr[dt.Columns.IndexOf(ModelAttribute.MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(ModelAttribute.MEMBER_IDMODEL)] = m_IDModel;
			arr[dt.Columns.IndexOf(ModelAttribute.MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(ModelAttribute.MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(ModelAttribute.MEMBER_DEFAULTVALUE)] = m_DefaultValue;
			arr[dt.Columns.IndexOf(ModelAttribute.MEMBER_ONLYOFFLINE)] = m_OnlyOffline;
			arr[dt.Columns.IndexOf(ModelAttribute.MEMBER_ISNUMERIC)] = m_IsNumeric;
			// A null Length is written as DBNull.Value and a set one as its int value, matching
			// how RefreshMember reads it back.
			if (m_Length.Null)
			{
				arr[dt.Columns.IndexOf(ModelAttribute.MEMBER_LENGTH)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(ModelAttribute.MEMBER_LENGTH)] = m_Length.Value;
			}
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			if (!IsValid)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

        /// <summary>
        /// Saves only when the object is valid and either checked out or new. It returns false only
        /// when Update fails, and true otherwise, including when nothing was saved; attributes have
        /// no child collections to save.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                    if (!Update(throwException))
                        return false;
            }
            return true;
        }
		#endregion

		#region member property

		/// <summary>
		/// Parent collection
		/// </summary>
		/// <returns>ModelAttributes</returns>
		public ModelAttributes Parent
		{
			get
			{
                OnAccess();
                return (ModelAttributes)m_Parent;
			}
		}

		/// <summary>
		/// History
		/// </summary>
		/// <returns>ModelAttributeHistories</returns>
		public ModelAttributeHistories History
		{
			get
			{
                // Each read asks the root factory for a new history collection built for this
                // attribute.
                ModelAttributeHistories c = Root().Factory.CreateModelAttributeHistories(Root(), this);
                return c;
			}
		}
        
        /// <summary>
        /// read only member ID
        /// </summary>
		/// <returns>System.Guid</returns>
		public System.Guid ID
        {
            get { return m_ID; }
        }

		/// <summary>
		/// member data storage
		/// </summary>
		private System.Guid m_ID;

		/// <summary>
		/// member property IDModel
		/// </summary>
		/// <returns>System.Guid</returns>
		public System.Guid IDModel
		{
			get
			{
				OnAccess();
				return m_IDModel;
			}
			set
			{
				// When the root allows it, the setter calls OnAccess before writing; the value is
				// stored and SetChanged called only when CanChange(true) permits, otherwise the
				// assignment is ignored.
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_IDModel = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// member data storage
		/// </summary>
		private System.Guid m_IDModel;

		/// <summary>
		/// member property Model
		/// </summary>
		/// <returns>Model</returns>
		public Model Model
		{
			get
			{
				// Returns null when no model is linked. Otherwise the root cache is tried first;
				// on a cache miss, a Models collection is created with no parent and the same
				// read-only flag, filtered with WC_PREFIX + ID='<upper-case Guid>', and indexed by
				// the Guid.
				if (m_IDModel != System.Guid.Empty)
				{
                    ITreeBase obj = Root().Cache.GetObject(m_IDModel);
                    if (obj is Model)
                    {
                        return (Model)obj;
                    }
                    Models col = Root().Factory.CreateModels(null, IsReadOnly);
					col.Init(WC_PREFIX + @"ID='" + m_IDModel.ToString().ToUpper() + @"'");
					return col[m_IDModel];
				}
				return null;
			}
		}

		/// <summary>
		/// member property Name
		/// </summary>
		/// <returns>string</returns>
		public string Name
		{
			get
			{
				OnAccess();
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
		/// <summary>
		/// member data storage
		/// </summary>
		private string m_Name = System.String.Empty;

		/// <summary>
		/// member property Description
		/// </summary>
		/// <returns>string</returns>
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
		/// member data storage
		/// </summary>
		private string m_Description;

		/// <summary>
		/// member property DefaultValue
		/// </summary>
		/// <returns>string</returns>
		public string DefaultValue
		{
			get
			{
				OnAccess();
				return m_DefaultValue;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_DefaultValue = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// member data storage
		/// </summary>
		private string m_DefaultValue;

		/// <summary>
		/// member property OnlyOffline
		/// </summary>
		/// <returns>bool</returns>
		public bool OnlyOffline
		{
			get
			{
				OnAccess();
				return m_OnlyOffline;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_OnlyOffline = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// member data storage
		/// </summary>
		private bool m_OnlyOffline;

		/// <summary>
		/// member property IsNumeric
		/// </summary>
		/// <returns>bool</returns>
		public bool IsNumeric
		{
			get
			{
				OnAccess();
				return m_IsNumeric;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_IsNumeric = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// member data storage
		/// </summary>
		private bool m_IsNumeric;

		/// <summary>
		/// member property Length
		/// </summary>
		/// <returns>IntValue</returns>
		public IntValue Length
		{
			get
			{
				OnAccess();
				return m_Length;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					// The given IntValue is stored as passed, after CanChange(true) allows it.
					m_Length = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// member data storage
		/// </summary>
		private IntValue m_Length = new IntValue(IntValue.DefaultValue, false);

        /// <summary>
        /// The static Property_* getters expose the column names so callers can name a property
        /// without an instance.
        /// </summary>
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static string Property_IDModel
        {
            get { return MEMBER_IDMODEL; }
        }

        public static string Property_Name
        {
            get { return MEMBER_NAME; }
        }

        public static string Property_Description
        {
            get { return MEMBER_DESCRIPTION; }
        }

        public static string Property_DefaultValue
        {
            get { return MEMBER_DEFAULTVALUE; }
        }

        public static string Property_OnlyOffline
        {
            get { return MEMBER_ONLYOFFLINE; }
        }

        public static string Property_IsNumeric
        {
            get { return MEMBER_ISNUMERIC; }
        }

        public static string Property_Length
        {
            get { return MEMBER_LENGTH; }
        }

		#endregion

        #region member collection

        /// <summary>
        /// Returns a new StringCollection on each call, listing the eight column names in the same
        /// order as the MEMBER_* constants.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection strMember = new StringCollection();
            strMember.Add(MEMBER_ID);
            strMember.Add(MEMBER_IDMODEL);
            strMember.Add(MEMBER_NAME);
            strMember.Add(MEMBER_DESCRIPTION);
            strMember.Add(MEMBER_DEFAULTVALUE);
            strMember.Add(MEMBER_ONLYOFFLINE);
            strMember.Add(MEMBER_ISNUMERIC);
            strMember.Add(MEMBER_LENGTH);
            return strMember;
        }
        #endregion

        #endregion


	}
}
