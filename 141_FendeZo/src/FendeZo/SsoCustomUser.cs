/*
 * Represents one single sign-on custom user as a COM-visible data object backed by one table row.
 * RefreshMember copies a row into the private fields, and UpdateMember writes them back into a
 * value array for the table. The scalar getters call OnAccess before reading, and every setter
 * changes its field only after CanChange(true) and then calls SetChanged. Three child collections
 * (manual groups, roles and property values) are built on first access through Root.Factory,
 * filtered by this user's ID and cached; Clear drops them and RefreshCollections forces the cached
 * ones to reload. UpdateWithChildCollections saves the user first and then its collections,
 * stopping at the first failure.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using AlnoLix.Tools;
using AlnoLix.Resource;
using AlnoLix.ServerConnect;
using AlnoLix.ServerAPI;

namespace FendeZo
{
	/// <summary> Definition of a sso wide registered custom user </summary>
	[
	    ComVisible(true),            
	    ClassInterface(ClassInterfaceType.AutoDual),
	    Description("Definition of a sso wide registered custom user"),
	    Guid("9c916fd3-a7c7-42e8-a7e2-f842b6f28163")
    ]
	public class SsoCustomUser : DataObjectBase
	{
		
		/// <summary>
		/// Type name returned by both ObjectType and the static ObjectName, so an instance and the
		/// class report the same string.
		/// </summary>
		internal const string OBJECT_TYPE = "SsoCustomUser";
		internal const bool OBJECTGROUP_SSO = true;
		
		/// <summary>
		/// Column names used to index the DataRow in RefreshMember and the DataTable columns in
		/// UpdateMember; they have to match the table's column names exactly.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_SSOTYPE = "SSOType";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_IDENTIFIER = "Identifier";
		internal const string MEMBER_ACCOUNTDISABLED = "AccountDisabled";
		internal const string MEMBER_VALIDITY = "Validity";
		
		
		#region Field definitions
		private System.Guid m_ID = System.Guid.Empty;
		private System.Guid m_SSOType = System.Guid.Empty;
		private string m_Name = String.Empty;
		/// <summary>
		/// Description and Validity hold null when their column is DBNull, while Name and
		/// Identifier start as empty strings.
		/// </summary>
		private string m_Description = null;
		private string m_Identifier = String.Empty;
		private bool m_AccountDisabled = false;
		private string m_Validity = null;
		#endregion
	
		#region Collection variable definition
		/// <summary>
		/// Each child collection stays null until its property is first read for an object with a
		/// non-empty ID.
		/// </summary>
		private SsoCustomUserManualGroups m_SsoCustomUserManualGroups = null;
		private SsoCustomUserRoles m_SsoCustomUserRoles = null;
		private SsoCustomUserPropertyValues m_SsoCustomUserPropertyValues = null;
		#endregion
		
		#region Constructor & overrides
		protected internal SsoCustomUser( DataCollectionBase Parent, bool ReadOnly ) : base(Parent, ReadOnly){}

		[ComVisible(false)]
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
		
		[ComVisible(false)]
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}
		
		[ComVisible(false)]
		public override string ObjectType()
		{ 
			return OBJECT_TYPE;
		}
		
		[ComVisible(false)]
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		protected override void RefreshCollections()
		{
			// ID is the lowercase hyphenated form of m_ID, so an object whose ID is
			// 00000000-0000-0000-0000-000000000000 returns before touching any collection.
			if (ID == System.Guid.Empty.ToString())
				return;
		
			// Only collections that were already created are refreshed; ones never read stay null
			// and are built fresh on first access.
			if (m_SsoCustomUserManualGroups != null)
				m_SsoCustomUserManualGroups.ForceRefresh();
			if (m_SsoCustomUserRoles != null)
				m_SsoCustomUserRoles.ForceRefresh();
			if (m_SsoCustomUserPropertyValues != null)
				m_SsoCustomUserPropertyValues.ForceRefresh();

		}

		protected override bool MakeNameUnique()
		{
			return false;
		}
		
		/// <summary>
		/// Every value field except m_ID goes back to its declared initial value, and the cached
		/// collections are dropped so the next read builds them again with the current ID.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_SSOType = System.Guid.Empty;
			m_Name = String.Empty;
			m_Description = null;
			m_Identifier = String.Empty;
			m_AccountDisabled = false;
			m_Validity = null;

			m_SsoCustomUserManualGroups = null;
			m_SsoCustomUserRoles = null;
			m_SsoCustomUserPropertyValues = null;
		}
		
		internal override void RefreshMember(DataRow dr)
		{
			// ID and SSOType pass through their string form to DWConvertion.ToGuid. Name and
			// Identifier are cast directly, so those columns must hold non-null strings.
			// Description and Validity turn DBNull into null.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_SSOType = DWConvertion.ToGuid(dr[MEMBER_SSOTYPE].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			
			if ( !(dr[MEMBER_DESCRIPTION] is System.DBNull)) 
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			
			m_Identifier = (string)dr[MEMBER_IDENTIFIER];
			m_AccountDisabled = DWConvertion.ToBoolean(dr[MEMBER_ACCOUNTDISABLED]);
			
			if ( !(dr[MEMBER_VALIDITY] is System.DBNull)) 
				m_Validity = (string)dr[MEMBER_VALIDITY];
			else
				m_Validity = null;
			
		}
		
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Makes sure the base class has loaded the lazy properties before the fields are
			// copied out.
			if (!LazyLoaded()) 
				LoadLazyProperties(true);
			
			// Each value goes to the slot of its named column, so dt must contain all seven
			// columns; IndexOf returns -1 for a missing name, and indexing arr with -1 throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_SSOTYPE)] = m_SSOType;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_IDENTIFIER)] = m_Identifier;
			arr[dt.Columns.IndexOf(MEMBER_ACCOUNTDISABLED)] = m_AccountDisabled;
			arr[dt.Columns.IndexOf(MEMBER_VALIDITY)] = m_Validity;
		}
		
		protected override void LoadLazy( DataRow dr, bool refresh )
		{
			// Returns at once for an invalid object; otherwise it still reads nothing, since
			// RefreshMember already reads every column of this type.
			if( !IsValid )
				return;
		}

		internal override bool UpdateWithChildCollections(bool recursive,bool throwException)
		{
			// An invalid object is skipped and counts as success, so the method returns true.
			if (IsValid)
			{
				// The user row is saved first, and only when it is new or checked out, so the
				// child collections are written after their owner.
				if (IsCheckedout || IsNew)
					if (!Update(throwException))
						return false;
						
				// Property values and roles are passed to UpdateChilds whenever they exist, but
				// manual groups only when recursive is true; the first false result ends the
				// method with false.
				if (m_SsoCustomUserPropertyValues != null)
					if (!m_SsoCustomUserPropertyValues.UpdateChilds(recursive, throwException))
						return false;
				if (recursive)
					if (m_SsoCustomUserManualGroups != null)
						if (!m_SsoCustomUserManualGroups.UpdateChilds(recursive, throwException))
							return false;

				if (m_SsoCustomUserRoles != null)
					if (!m_SsoCustomUserRoles.UpdateChilds(recursive, throwException))
						return false;
			}				
			return true;
		}
		#endregion
		#region public members
		/// <summary> read-only ID of the data object </summary>
		[
		    DispId(50000),
		    Description("read-only ID of the data object"),
		]
		public string ID
		{
            // Unlike the other getters this one skips OnAccess; the default Guid format gives
            // lowercase hex digits with hyphens.
            get { return m_ID.ToString(); }
		}
		
		/// <summary> Returns the parent object.</summary>
		[
		    DispId(50001),
		    Description("Returns the parent object."),
		]
		public SsoCustomUsers Parent
		{
			get { OnAccess();return (SsoCustomUsers) m_Parent;}
		}
		
		/// <summary> return the SsoCustomUserHistories collection </summary>
		[
		    DispId(50002),
		    Description("return the SsoCustomUserHistories collection")
		]
		public SsoCustomUserHistories History
		{
			get
			{
				try
				{
					// A new history collection is built and initialised on every read, so it is
					// not cached like the child collections; any failure is rethrown as
					// COMTreeException.
					SsoCustomUserHistories depCol = new SsoCustomUserHistories(this.Root);
					depCol.Init(this);
					return depCol;
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}

		/// <summary> type of the custom SSO provider </summary>
		[
		    DispId(140),
		    Description("type of the custom SSO provider"),
		]
		public string SSOType
		{
		    get {OnAccess(); return m_SSOType.ToString();}
		    // The string has to parse as a GUID, because the Guid constructor throws otherwise;
		    // when CanChange(true) is false the value is dropped and SetChanged is not called.
		    set {if (CanChange(true)){ m_SSOType = new System.Guid(value); SetChanged();}}
		}
	
		/// <summary> Unique Name of the custom user</summary>
		[
		    DispId(110),
		    Description("Unique Name of the custom user"),
		]
		public string Name
		{
		    get {OnAccess(); return m_Name;}
		    set {if (CanChange(true)){ m_Name = value; SetChanged();}}
		}
	
		/// <summary> Description of the custom user</summary>
		[
		    DispId(120),
		    Description("Description of the custom user"),
		]
		public string Description
		{
		    get {OnAccess(); return m_Description;}
		    set {if (CanChange(true)){ m_Description = value; SetChanged();}}
		}
	
		/// <summary> String identifier delivered by the sso provider</summary>
		[
		    DispId(130),
		    Description("String identifier delivered by the sso provider"),
		]
		public string Identifier
		{
		    get {OnAccess(); return m_Identifier;}
		    set {if (CanChange(true)){ m_Identifier = value; SetChanged();}}
		}
	
		/// <summary> If set to true, the account is disabled.</summary>
		[
		    DispId(150),
		    Description("If set to true, the account is disabled."),
		]
		public bool AccountDisabled
		{
		    get {OnAccess(); return m_AccountDisabled;}
		    set {if (CanChange(true)){ m_AccountDisabled = value; SetChanged();}}
		}
	
		/// <summary> Contains Xml structure defining the validity of the object, otherwise null.</summary>
		[
		    DispId(160),
		    Description("Contains Xml structure defining the validity of the object, otherwise null."),
		]
		public string Validity
		{
		    get {OnAccess(); return m_Validity;}
		    set {if (CanChange(true)){ m_Validity = value; SetChanged();}}
		}
	
		/// <summary> Returns the main SsoCustomUserManualGroups collection.</summary>
		[
		    DispId(113200),
            Description("Returns the main SsoCustomUserManualGroups collection."),
		]
	    public SsoCustomUserManualGroups SsoCustomUserManualGroups
        {
		    get
		    {
			    try
			    {
					// The collection is created once, and only when the ID is not empty. For an
					// object with an empty ID the getter returns null, and a later read after the
					// ID is set builds the collection.
					if (m_SsoCustomUserManualGroups == null)
						if (Identification() != System.Guid.Empty)
						{
							m_SsoCustomUserManualGroups = Root.Factory.CreateSsoCustomUserManualGroups(this,IsReadOnly);
							// The filter is WC_PREFIX followed by IDCustomUser= and the upper-case
							// ID in quotes, for example 'AB12...' for an ID starting ab12; roles
							// and property values filter on IDCombAuthObj instead.
							m_SsoCustomUserManualGroups.Init(WC_PREFIX + "IDCustomUser='" + Identification().ToString().ToUpper() + "'");
						}
						return m_SsoCustomUserManualGroups;
				}
				catch(Exception e)
				{
					throw new COMTreeException(e);
				}
            }
        }
		
		/// <summary> Returns the main SsoCustomUserRoles collection.</summary>
		[
		    DispId(114300),
            Description("Returns the main SsoCustomUserRoles collection."),
		]
	    public SsoCustomUserRoles SsoCustomUserRoles
        {
		    get
		    {
			    try
			    {
					if (m_SsoCustomUserRoles == null)
						if (Identification() != System.Guid.Empty)
						{
							m_SsoCustomUserRoles = Root.Factory.CreateSsoCustomUserRoles(this,IsReadOnly);
							m_SsoCustomUserRoles.Init(WC_PREFIX + "IDCombAuthObj='" + Identification().ToString().ToUpper() + "'");
						}
						return m_SsoCustomUserRoles;
				}
				catch(Exception e)
				{
					throw new COMTreeException(e);
				}
            }
        }
		
		/// <summary> Returns the main SsoCustomUserPropertyValues collection.</summary>
		[
		    DispId(114000),
            Description("Returns the main SsoCustomUserPropertyValues collection."),
		]
	    public SsoCustomUserPropertyValues SsoCustomUserPropertyValues
        {
		    get
		    {
			    try
			    {
					if (m_SsoCustomUserPropertyValues == null)
						if (Identification() != System.Guid.Empty)
						{
							m_SsoCustomUserPropertyValues = Root.Factory.CreateSsoCustomUserPropertyValues(this,IsReadOnly);
							m_SsoCustomUserPropertyValues.Init(WC_PREFIX + "IDCombAuthObj='" + Identification().ToString().ToUpper() + "'");
						}
						return m_SsoCustomUserPropertyValues;
				}
				catch(Exception e)
				{
					throw new COMTreeException(e);
				}
            }
        }
		
		/// <summary> Get or set the validity object defineing the valid datetime range of the user </summary>
	    [
		    DispId(50010),
            Description("Get or set the validity object defineing the valid datetime range of the user"),
	    ]
	    public ValidityDate ValidityObject
        {
		    get
		    {
				OnAccess(); 
				// A new ValidityDate is deserialized from m_Validity on every read, so changes to
				// the returned object are stored only when it is assigned back through the setter.
				ValidityDate _validity = new ValidityDate();
				_validity.Deserialize(m_Validity);
				return _validity;
			}
            set 
            {
                if ( CanChange( true ))                
                {
                    // Stores the serialized form in m_Validity, the same field that the Validity
                    // string property reads and writes.
                    m_Validity = value.Serialize();
                    SetChanged(); 
                }
            } 
		}
		
		#endregion
		
	}
}
