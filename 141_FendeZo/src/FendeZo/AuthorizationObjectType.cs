using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AlnoLix.Tools;
using System.Data;
using AlnoLix.ServerAPI;
namespace FendeZo
{
    /// <summary>
    /// Type of the authorization objects
    /// </summary>
	[ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual),Guid("dd246a5e-cd50-4b56-83c4-d90f16fca60f")]
    [Description("Type of the authorization objects")]
    public class AuthorizationObjectType : DataObjectBase
	{
		/// <summary>
		/// Object type name passed to the data layer and returned by ObjectType and ObjectName.
		/// </summary>
		internal const string OBJECT_TYPE = "AuthorizationObjectType";	// name of the database object
        internal const bool OBJECTGROUP_SSO = false;					// ref value for the runtime objectgroup
        internal const string MEMBER_ID = "ID";							// member name in the database 
        internal const string MEMBER_NAME = "Name";						// member name in the database 
        internal const string MEMBER_DESCRIPTION = "Description";		// member name in the database 
        internal const string MEMBER_ENUM = "Enum";						// member name in the database 
        internal const string MEMBER_SSOTYPE = "SsoType";				// member name in the database 
        internal const string MEMBER_TYPE = "Type";						// member name in the database 
		
		/////////////////////////////////////////
        // member variables of Authentication Objects
        private Guid   m_ID;						// unique ID in the database, assigned after the first save and never changes
		private string m_Name=string.Empty;			// unique name in the database 
        private string m_Description;				// Description of the authentication object
        private int m_Enum;							// Unique enum of the authentication object
        private Guid   m_SsoType;					// Type of custom SSO, NULL in case of manual
        private int m_Type;							// type of authenticaion type (0)unknown, (1)user, (2)group
		/////////////////////////////////////////
		// constructor
		/// <summary>
		/// Internal constructor.
		/// </summary>
		protected internal AuthorizationObjectType  (DataCollectionBase Parent, bool ReadOnly):base(Parent, ReadOnly) {}
        
        // return the ID of the object
        /// <summary>
        /// read-only ID of the data object
        /// </summary>
        [ComVisible(false)]
        public override System.Guid  Identification() { return m_ID; }
		// sets the ID of the object
		internal override void Identification  (System.Guid ID)
		{	 
			m_ID=ID;
		}
		// the name of the identification column
        internal override string IdentificationColumn() { return MEMBER_ID; }
        // sso dependent of not
        internal override bool IsSsoMember() { return OBJECTGROUP_SSO; }
        // multiple object types related
        internal override bool MultipleParentType() { return true; }

        /// <summary>
        /// returns the name of the object
        /// </summary>
        [ComVisible(false)]
        public override string IdentificationName() 
        {
            // - checkout in case of lazy load
            OnAccess();
            return m_Name;
        }
        /// <summary>
        /// the class (type) name of the object
        /// </summary>
        [ComVisible(false)]
        public override string ObjectType() { return OBJECT_TYPE; }
        /// <summary>
        /// Retrieves the type of the object.
        /// </summary>
        [ComVisible(false)]
        public static string ObjectName() { return OBJECT_TYPE; }
		

		/// <summary>
		/// Refreshes the initial loaded collections
		/// </summary>
		protected override void RefreshCollections ()
		{
            // The result is unused; this type has no child collections to refresh.
            bool isnew = ID == System.Guid.Empty.ToString();
		}

        /// <summary>
        /// Disables making the name unique
        /// </summary>
        protected override bool MakeNameUnique()
        {
            // Returning false stops the base class from altering the name to make it unique.
            return false;
        }

        /// <summary>
		/// clears all class-specific members and resets the initial state
		/// </summary>
		protected internal override void Clear()
		{
            // The base state is reset first, then the class members go back to the same defaults a
            // new object has.
            base.Clear();
			m_Name=string.Empty;  
            m_Description = null;
            m_Enum = 0;
            m_SsoType = System.Guid.Empty;
            m_Type = 0;
        }

        /// <summary>
        /// refreshes the values of the members
        /// </summary>
		internal override void RefreshMember (DataRow dr)
		{
			// The column value is converted to text before parsing, so the row may hold a Guid or
			// a string.
			m_ID =  DWConvertion.ToGuid(dr[AuthorizationObjectType.MEMBER_ID].ToString());
			// A DBNull in the name column throws an invalid cast here, because unlike description
			// it is not checked.
			m_Name = (string)dr[AuthorizationObjectType.MEMBER_NAME];
            if (!(dr[AuthorizationObjectType.MEMBER_DESCRIPTION]    is DBNull))
                m_Description = (string)dr[AuthorizationObjectType.MEMBER_DESCRIPTION];
            else
                m_Description = null;
            m_Enum = System.Convert.ToInt32(dr[AuthorizationObjectType.MEMBER_ENUM]);
            // A DBNull SSO type maps to Guid.Empty, and UpdateMember turns Guid.Empty back into
            // DBNull.
            if (!(dr[AuthorizationObjectType.MEMBER_SSOTYPE] is DBNull))
                m_SsoType = DWConvertion.ToGuid(dr[AuthorizationObjectType.MEMBER_SSOTYPE].ToString());
            else
                m_SsoType = System.Guid.Empty;
            m_Type = System.Convert.ToInt32(dr[AuthorizationObjectType.MEMBER_TYPE]);
        }
		// update the database
		protected override void UpdateMember (DataTable dt, ref object[] arr)
		{
			// Lazy properties are loaded before the row is written, so no unloaded default values
			// are saved.
			if (!LazyLoaded()) LoadLazyProperties(true);
			// Each value is placed by looking up its column index in the table, so the array order
			// follows the table and not this code.
			arr[dt.Columns.IndexOf(AuthorizationObjectType.MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(AuthorizationObjectType.MEMBER_NAME)] = this.m_Name;
            arr[dt.Columns.IndexOf(AuthorizationObjectType.MEMBER_DESCRIPTION)] = this.m_Description;
            arr[dt.Columns.IndexOf(AuthorizationObjectType.MEMBER_ENUM)] = this.m_Enum;
            // Guid.Empty is stored as NULL, which marks the manual case; any other value is saved
            // as given.
            if (m_SsoType == System.Guid.Empty)
                arr[dt.Columns.IndexOf(AuthorizationObjectType.MEMBER_SSOTYPE)] = System.DBNull.Value;
            else
                arr[dt.Columns.IndexOf(AuthorizationObjectType.MEMBER_SSOTYPE)] = this.m_SsoType;
            arr[dt.Columns.IndexOf(AuthorizationObjectType.MEMBER_TYPE)] = this.m_Type;
		}

        /// <summary>
        /// Class-specific loading of lazy properties; nothing to load for this type
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            // There are no lazy properties for this type, so nothing is done even for a valid
            // object.
            if (IsValid)
            {
            }
        }

		// calls the update method to persist dependig objects of the current one
		internal override bool UpdateWithChildCollections (bool recursive, bool throwException)
		{	
			// - only if persistent
			if (IsValid)
				if (IsCheckedout || IsNew)	// only if checked out or new
				{
					// - save object
					if (! this.Update(throwException)) return false;
				}
			// Returns true without saving when the object is not valid or is neither checked out
			// nor new.
			return true;
		}

        #region PROPERTIES

        /// <summary>
        /// read-only ID of the data object
        /// </summary>
        [DispId(50000)]
        [Description("read-only ID of the data object")]
        public string ID
        {
            get
            {
                // Returns Guid.Empty as text, all zeros, until an ID has been set.
                return m_ID.ToString();
            }
        }

        /// <summary>
        /// Parent of the current object.
        /// Use to access the members of the parent collection
        /// </summary>
        [DispId(50001)]
        [Description("Returns the parent object.")]
        public AuthorizationObjectTypes Parent
        {
            get
            {
                // - checkout in case of lazy load
                OnAccess();
                // The base parent field is cast to the collection type; this is the collection,
                // not a data object.
                return (AuthorizationObjectTypes)m_Parent;
            }
        }

        /// <summary>
        /// Unique name of the authentication object
        /// </summary>
		[DispId(110)] 
		[Description("Unique name of the authentication object")]
		public string Name
		{
			get
			{
                // - checkout in case of lazy load
				OnAccess();
				return m_Name;
			}
			set 
			{
                // A value that may not be changed is dropped without an error; SetChanged only
                // marks an accepted change.
                if (CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
			}
		}

        /// <summary>
        /// Description of the authentication object
        /// </summary>
        [DispId(120)]
        [Description("Description of the authentication object")]
        public string Description
		{
			get
			{
                // - checkout in case of lazy load
				OnAccess();
				return m_Description;
			}
			set 
			{
				if (CanChange(true))
				{
                    m_Description = value;
					SetChanged(); 
				}
			}
		}

        /// <summary>
        /// Unique enum of the authentication object
        /// </summary>
        [DispId(130)]
        [Description("Unique enum of the authentication object")]
        public int Enum
		{
			get
			{
                // - checkout in case of lazy load
				OnAccess();
				return m_Enum;
			}
			set 
			{
                if (CanChange(true))
                {
                    m_Enum = value;
					SetChanged(); 
				}
			}
		}

        /// <summary>
        /// Type of custom SSO, NULL in case of manual
        /// </summary>
        [DispId(140)]
        [Description("Type of custom SSO, NULL in case of manual")]
        public string SsoType
		{
			get
			{
                // - checkout in case of lazy load
				OnAccess();
				// Guid.Empty comes back as its all-zero string, not null, when there is no SSO
				// type.
				return m_SsoType.ToString();
			}
			set 
			{
				if (CanChange(true))
				{
					// The text must be a valid Guid or the constructor throws; null throws as
					// well, so the manual case cannot be set through this property.
					m_SsoType = new System.Guid (value);
					SetChanged(); 
				}
			}
		}

        /// <summary>
        /// type of authenticaion type (0)unknown, (1)user, (2)group
        /// </summary>
        [DispId(150)]
        [Description("type of authenticaion type (0)unknown, (1)user, (2)group")]
        public int Type
		{
			get
			{
                // - checkout in case of lazy load
				OnAccess();
				return m_Type;
			}
			set 
			{
				if (CanChange(true))
				{
					// The value is not checked against the 0, 1, 2 range in the comment.
					m_Type = value;
					SetChanged(); 
				}
			}
		}

        #endregion
    }
}
