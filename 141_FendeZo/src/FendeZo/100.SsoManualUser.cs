/*
 * Holds one manually added user as a COM-visible data object: RefreshMember copies a DataRow into
 * the private fields, and UpdateMember writes them back into a value array laid out by a
 * DataTable's column order. PasswordHistory is not read with the other columns; LoadLazy fills it
 * on demand and tracks that with its own flag. The groups, roles and property-value collections
 * are built on first access, filtered by this user's ID, and cached until Clear drops them.
 * RefreshCollections reloads the cached collections, and UpdateWithChildCollections saves them.
 * Every property setter only changes its field when CanChange(true) allows it, and then calls
 * SetChanged.
 */
using System;
using System.Data;

using AlnoLix.Tools;

using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FendeZo
{
	/// <summary>
	/// ClassInterfaceType.AutoDual exposes the public members to COM through a generated dual
	/// interface, so the ComVisible(false) markers below keep those overrides off it; the fixed
	/// Guid and the DispIds keep the COM identity stable.
	/// </summary>
	[Guid("16ea9466-ddea-440d-a29f-74f99611e341"),
	ClassInterface(ClassInterfaceType.AutoDual),
	Description("A manual added user"),
	ComVisible(true)]
	public class SsoManualUser : DataObjectBase
	{
		#region members

		internal const string OBJECT_TYPE = "SsoManualUser";
		internal const bool OBJECTGROUP_SSO = true;

		/// <summary>
		/// These strings serve as keys into a DataRow in RefreshMember and LoadLazy, and as column
		/// names for DataTable lookups in UpdateMember, so each must match the table's column name
		/// exactly.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_PASSWORD = "Password";
		internal const string MEMBER_PASSWORDDATE = "PasswordDate";
		internal const string MEMBER_FORCEPASSWORDCHANGE = "ForcePasswordChange";
		internal const string MEMBER_PASSWORDLIFETIMECHECKDISABLED = "PasswordLifetimeCheckDisabled";
		internal const string MEMBER_ACCOUNTDISABLED = "AccountDisabled";
		internal const string MEMBER_BADLOGINCOUNT = "BadLoginCount";
		internal const string MEMBER_PASSWORDHISTORY = "PasswordHistory";
		internal const string MEMBER_CULTURE = "Culture";
		internal const string MEMBER_USERSECURITY = "UserSecurity";
		internal const string MEMBER_VALIDITY = "Validity";

		private Guid m_ID = Guid.Empty;
		private string m_Name = String.Empty;
		private string m_Description = null;
		private string m_Password = null;
		/// <summary>
		/// Clear leaves this field and m_ID untouched, so a fresh object keeps its construction
		/// time until a row is read or the property is set.
		/// </summary>
		private DateTime m_PasswordDate = DateTime.Now;
		private bool m_ForcePasswordChange = false;
		private bool m_PasswordLifetimeCheckDisabled = false;
		private bool m_AccountDisabled = false;
		private int m_BadLoginCount = 0;
		private string m_PasswordHistory = null;
		/// <summary>
		/// True once PasswordHistory has been read from a row or assigned through its setter; Clear
		/// resets it so the next read loads the value again.
		/// </summary>
		private bool m_Lazy_PasswordHistory = false;
		private string m_Culture = null;
		private string m_UserSecurity = null;
		private string m_Validity = null;
		// collections
		private SsoManualUserManualGroups m_SsoManualUserManualGroups = null;
		private SsoManualUserRoles m_SsoManualUserRoles = null;
		private SsoManualUserPropertyValues m_SsoManualUserPropertyValues = null;

		#endregion

		#region implementation of DataObjectBase

		protected internal SsoManualUser(
			DataCollectionBase Parent, 
			bool ReadOnly) :
			base (Parent, ReadOnly)
		{
		}

		// identification
		[ComVisible (false)]
		public override System.Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Sets the key directly without SetChanged, unlike the public setters.
		/// </summary>
		internal override void Identification (System.Guid ID)
		{
			m_ID = ID;
		}

		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}
		
		#region base implementation
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}
		#endregion

		[ComVisible (false)]
		public override string IdentificationName()
		{
			// Most getters call OnAccess before they read a field; ID, History and the collection
			// getters do not.
			OnAccess();

			return m_Name;
		}

		// object type
		[ComVisible (false)]
		public override string ObjectType()
		{
			return SsoManualUser.OBJECT_TYPE;
		}

		[ComVisible (false)]
		public static string ObjectName()
		{
			return SsoManualUser.OBJECT_TYPE;
		}

		protected override void RefreshCollections()
		{
			// Guid.ToString() gives "00000000-0000-0000-0000-000000000000" for an empty key, so an
			// object without an ID skips the refresh.
			if(this.ID == Guid.Empty.ToString())
				return;

			// A collection that has never been read is still null and needs no refresh, because
			// its getter will load it fresh on first use.
			if(m_SsoManualUserManualGroups != null)
				m_SsoManualUserManualGroups.ForceRefresh();

			if(m_SsoManualUserRoles != null)
				m_SsoManualUserRoles.ForceRefresh();

			if(m_SsoManualUserPropertyValues != null)
				m_SsoManualUserPropertyValues.ForceRefresh();
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear()
		{
			// The field values here match the field initializers. Setting the collections to null
			// makes their getters rebuild them, using the current ID, on the next access.
			base.Clear();

			m_Name = String.Empty;
			m_Description = null;
			m_Password = null;
			m_ForcePasswordChange = false;
			m_PasswordLifetimeCheckDisabled = false;
			m_AccountDisabled = false;
			m_BadLoginCount = 0;
			m_PasswordHistory = null;
			m_Lazy_PasswordHistory = false;
			m_Culture = null;
			m_UserSecurity = null;
			m_Validity = null;

			// collections
			m_SsoManualUserManualGroups = null;
			m_SsoManualUserRoles = null;
			m_SsoManualUserPropertyValues = null;
		}

		// refresh of the members
		internal override void RefreshMember (DataRow dr)
		{
			// specific implementation
			m_ID = DWConvertion.ToGuid(dr[ SsoManualUser.MEMBER_ID ].ToString());
			// Name, PasswordDate, BadLoginCount and the flag columns have no DBNull check, so the
			// row must hold values for them: a DBNull in Name or PasswordDate makes the direct
			// cast throw InvalidCastException.
			m_Name = (string) dr[ SsoManualUser.MEMBER_NAME ];

			// Nullable text columns become null here, and UpdateMember writes that null back
			// unchanged.
			if(!(dr[ SsoManualUser.MEMBER_DESCRIPTION ] is System.DBNull))
				m_Description = (string) dr[ SsoManualUser.MEMBER_DESCRIPTION ];
			else
				m_Description = null;

			if(!(dr[ SsoManualUser.MEMBER_PASSWORD ] is System.DBNull))
				m_Password = (string) dr[ SsoManualUser.MEMBER_PASSWORD ];
			else
				m_Password = null;

			m_PasswordDate = (DateTime) dr[ SsoManualUser.MEMBER_PASSWORDDATE ];

			m_ForcePasswordChange = DWConvertion.ToBoolean(dr[ SsoManualUser.MEMBER_FORCEPASSWORDCHANGE ]);
			m_PasswordLifetimeCheckDisabled = DWConvertion.ToBoolean(dr[ SsoManualUser.MEMBER_PASSWORDLIFETIMECHECKDISABLED ]);
			m_AccountDisabled = DWConvertion.ToBoolean(dr[ SsoManualUser.MEMBER_ACCOUNTDISABLED ]);
			m_BadLoginCount = System.Convert.ToInt32(dr[ SsoManualUser.MEMBER_BADLOGINCOUNT ]);

			if(!(dr[ SsoManualUser.MEMBER_CULTURE ] is System.DBNull))
				m_Culture = (string) dr[ SsoManualUser.MEMBER_CULTURE ];
			else
				m_Culture = null;

			if(!(dr[ SsoManualUser.MEMBER_USERSECURITY ] is System.DBNull))
				m_UserSecurity = (string)dr[ SsoManualUser.MEMBER_USERSECURITY ];
			else
				m_UserSecurity = null;

			if(!(dr[ SsoManualUser.MEMBER_VALIDITY ] is System.DBNull))
				m_Validity = (string)dr[ SsoManualUser.MEMBER_VALIDITY ];
			else
				m_Validity = null;
		}

		protected override void UpdateMember (
			DataTable dt, 
			ref object[] arr)
		{
			// The array below also receives m_PasswordHistory, which is still null unless it has
			// been loaded or set, so lazy properties are loaded first whenever LazyLoaded reports
			// they are not.
			if(!LazyLoaded())
				LoadLazyProperties(true);

			// specific implementation
			arr[dt.Columns.IndexOf (SsoManualUser.MEMBER_ID)]								= m_ID;
			// Each value goes to the index of its column in dt, so the array follows the table's
			// schema rather than the order of these lines; IndexOf returns -1 for a missing
			// column, and that index throws.
			arr[dt.Columns.IndexOf (SsoManualUser.MEMBER_NAME)]								= m_Name;
			arr[dt.Columns.IndexOf (SsoManualUser.MEMBER_DESCRIPTION)]						= m_Description;
			arr[dt.Columns.IndexOf (SsoManualUser.MEMBER_PASSWORD)]							= m_Password;
			arr[dt.Columns.IndexOf (SsoManualUser.MEMBER_PASSWORDDATE)]						= m_PasswordDate;
			arr[dt.Columns.IndexOf (SsoManualUser.MEMBER_FORCEPASSWORDCHANGE)]				= m_ForcePasswordChange;
			arr[dt.Columns.IndexOf (SsoManualUser.MEMBER_PASSWORDLIFETIMECHECKDISABLED)]	= m_PasswordLifetimeCheckDisabled;
			arr[dt.Columns.IndexOf (SsoManualUser.MEMBER_ACCOUNTDISABLED)]					= m_AccountDisabled;
			arr[dt.Columns.IndexOf (SsoManualUser.MEMBER_BADLOGINCOUNT)]					= m_BadLoginCount;
			arr[dt.Columns.IndexOf (SsoManualUser.MEMBER_PASSWORDHISTORY)]					= m_PasswordHistory;
			arr[dt.Columns.IndexOf (SsoManualUser.MEMBER_CULTURE)]							= m_Culture;
			arr[dt.Columns.IndexOf (SsoManualUser.MEMBER_USERSECURITY)]						= m_UserSecurity;
			arr[dt.Columns.IndexOf (SsoManualUser.MEMBER_VALIDITY)]							= m_Validity;

		}

		// lazy loading of members
		protected override void LoadLazy (DataRow dr, bool refresh)
		{
			if (IsValid == true)
			{
				// The condition amounts to "not yet loaded, or refresh requested". With the flag
				// true and refresh false, the current value is kept, including one assigned
				// through the setter and not yet saved.
				if(m_Lazy_PasswordHistory == false || (m_Lazy_PasswordHistory == true && refresh != false))
				{
					if(!(dr [ SsoManualUser.MEMBER_PASSWORDHISTORY ] is System.DBNull))
						m_PasswordHistory = (string) dr [ SsoManualUser.MEMBER_PASSWORDHISTORY ];
					else
						m_PasswordHistory = null;

					// The flag is also set when the column is DBNull, so a null history is not
					// read again.
					m_Lazy_PasswordHistory = true;
				}
			}
		}

		/// <summary>
		/// An invalid object returns true without saving anything. Otherwise it first saves itself,
		/// if it is checked out or new. It then saves property values, manual groups and roles in
		/// that order and returns false at the first step that fails, so later steps are not
		/// attempted.
		/// </summary>
		internal override bool UpdateWithChildCollections(
			bool recursive,
			bool throwException)
		{
			if (this.IsValid == true)
			{
				if(this.IsCheckedout || this.IsNew)
				{
					if (!this.Update(throwException))
						return false;
				}

				if(m_SsoManualUserPropertyValues != null && !m_SsoManualUserPropertyValues.UpdateChilds(recursive, throwException))
					return false;

				if(m_SsoManualUserManualGroups != null && !m_SsoManualUserManualGroups.UpdateChilds(recursive, throwException))
					return false;

				if(m_SsoManualUserRoles != null && !m_SsoManualUserRoles.UpdateChilds(recursive, throwException))
					return false;
			}


			return true;
		}

		#endregion

		#region public properties
		
		[
		Description("read-only ID of the data object"),
		DispId(50000)
		]
		public string ID
		{
			get 
			{
				// Guid.ToString() yields lowercase hex with hyphens; the collection filters below
				// use the uppercase form instead.
				return m_ID.ToString();
			}
		}

		[
		Description("Returns the parent object."),
		DispId(50001)
		]
		public SsoManualUsers Parent
		{
			get
			{
				OnAccess();
				return (SsoManualUsers) m_Parent;
			}
		}

		[
		Description("return the SsoManualUserHistories collection"),
		DispId(50002)
		]
		public SsoManualUserHistories History
		{
			get
			{
				try
				{
					// A new history collection is built on each read and is not cached, unlike the
					// other child collections.
					SsoManualUserHistories childs = new SsoManualUserHistories(this.Root);
					childs.Init(this);

					return childs;
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}

		#endregion

		#region public fix properties

		[
		Description("Name of the manual user"),
		DispId(110)
		]
		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				if(this.CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}

		[
		Description("Description of the manual user"),
		DispId(120)
		]
		public string Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if(this.CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		[
		Description("Password of the manual user. It can be up to 100 characters."),
		DispId(130)		
		]
		public string Password
		{
			get
			{
				OnAccess();
				return m_Password;
			}
			set
			{
				if(this.CanChange(true))
				{
					m_Password = value;
					SetChanged();
				}
			}
		}

		[
		Description("Date of changed password"),
		DispId(140)		
		]
		public DateTime PasswordDate
		{
			get
			{
				OnAccess();
				return m_PasswordDate;
			}
			set
			{
				if(this.CanChange(true))
				{
					m_PasswordDate = value;
					SetChanged();
				}
			}
		}

		[
		Description ("If set to true, the password has to be changed during next logon"),
		DispId(150)
		]
		public bool ForcePasswordChange
		{
			get
			{
				OnAccess();
				return m_ForcePasswordChange;
			}
			set
			{
				if(this.CanChange(true))
				{
					m_ForcePasswordChange = value;
					SetChanged();
				}
			}
		}

		[
		Description ("If set to true, the check of the password lifetime is disabled"),
		DispId(160)
		]
		public bool PasswordLifetimeCheckDisabled
		{
			get
			{
				OnAccess();
				return m_PasswordLifetimeCheckDisabled;
			}
			set
			{
				if(this.CanChange(true))
				{
					m_PasswordLifetimeCheckDisabled = value;
					SetChanged();
				}
			}
		}

		[
		Description ("If set to true, the account is disabled."),
		DispId(170)
		]
		public bool AccountDisabled
		{
			get
			{
				OnAccess();
				return m_AccountDisabled;
			}
			set
			{
				if(this.CanChange(true))
				{
					m_AccountDisabled = value;
					SetChanged();
				}
			}
		}

		[
		Description ("Number of bad login attempts, set to 0 on valid logon"),
		DispId(180)
		]
		public int BadLoginCount
		{
			get
			{
				OnAccess();
				return m_BadLoginCount;
			}
			set
			{
				if(this.CanChange(true))
				{
					m_BadLoginCount = value;
					SetChanged();
				}
			}
		}

		[
		Description ("List of n prior used passwords coded"),
		DispId(190)
		]
		public string PasswordHistory
		{
			get
			{
				// The history is loaded only when this property's flag is false and LazyLoaded
				// also reports false; otherwise the current field value is returned as is.
				try
				{
					OnAccess(); 

					// lazy load members
					if(!m_Lazy_PasswordHistory && !LazyLoaded())
						LoadLazyProperties(true);

					return m_PasswordHistory;
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
			set
			{
				if(this.CanChange(true))
				{
					m_PasswordHistory = value;
					// Setting the flag keeps a later LoadLazy call without refresh from
					// overwriting the assigned value with the stored one.
					m_Lazy_PasswordHistory = true;
					SetChanged();
				}
			}
		}

		[
		Description ("Culture used for storing name and password"),
		DispId(200)
		]
		public string Culture
		{
			get
			{
				OnAccess();
				return m_Culture;
			}
			set
			{
				if(this.CanChange(true))
				{
					m_Culture = value;
					SetChanged();
				}
			}
		}

		[
		Description("Contains Xml structure defining the validity of the object, otherwise null."),
		DispId(210)
		]
		public string Validity
		{
			get
			{
				OnAccess();
				return m_Validity;
			}
			set
			{
				if(this.CanChange(true))
				{
					m_Validity = value;
					SetChanged();
				}
			}
		}

		[
		Description("Contains Xml structure defining the user security of the object, otherwise null."),
		DispId(220)
		]
		public string UserSecurity
		{
			get
			{
				OnAccess();
				return m_UserSecurity;
			}
			set
			{
				if(this.CanChange(true))
				{
					m_UserSecurity = value;
					SetChanged();
				}
			}
		}

		[
		Description("Returns the main SsoManualUserManualGroups collection."),
		DispId(113500)
		]
		public SsoManualUserManualGroups SsoManualUserManualGroups 
		{ 
			get
			{	
				try
				{
					// An object without an ID returns null here and creates nothing, so the
					// collection is only built once the user has an ID. The filter is WC_PREFIX
					// followed by, for example, IDManualUser='1A2B...' with the ID in uppercase.
					if (m_SsoManualUserManualGroups == null && this.Identification() != Guid.Empty)
					{
						// The collection comes from the root's factory and takes over this user's
						// read-only flag.
						m_SsoManualUserManualGroups = this.Root.Factory.CreateSsoManualUserManualGroups(this, this.IsReadOnly);
						m_SsoManualUserManualGroups.Init(WC_PREFIX + "IDManualUser='" + this.Identification().ToString().ToUpper() + "'");
					}
				
					return m_SsoManualUserManualGroups;
				}
				catch (Exception e)
				{
					throw new COMTreeException (e);
				}
			}
		}

		[
		Description("Returns the main SsoManualUserRoles collection."),
		DispId(114300)
		]
		public SsoManualUserRoles SsoManualUserRoles 
		{ 
			get
			{	
				try
				{
					if (m_SsoManualUserRoles == null && this.Identification() != Guid.Empty)
					{
						m_SsoManualUserRoles = this.Root.Factory.CreateSsoManualUserRoles(this, this.IsReadOnly);
						// Roles and property values are filtered on the IDCombAuthObj column,
						// while manual groups use IDManualUser.
						m_SsoManualUserRoles.Init(WC_PREFIX + "IDCombAuthObj='" + this.Identification().ToString().ToUpper() + "'");
					}
				
					return m_SsoManualUserRoles;
				}
				catch (Exception e)
				{
					throw new COMTreeException (e);
				}
			}
		}

		[
		Description("Returns the main SsoManualUserPropertyValues collection."),
		DispId(114000)
		]
		public SsoManualUserPropertyValues SsoManualUserPropertyValues 
		{ 
			get
			{	
				try
				{
					if (m_SsoManualUserPropertyValues == null && this.Identification() != Guid.Empty)
					{
						m_SsoManualUserPropertyValues = this.Root.Factory.CreateSsoManualUserPropertyValues(this, this.IsReadOnly);
						m_SsoManualUserPropertyValues.Init(WC_PREFIX + "IDCombAuthObj='" + this.Identification().ToString().ToUpper() + "'");
					}
				
					return m_SsoManualUserPropertyValues;
				}
				catch (Exception e)
				{
					throw new COMTreeException (e);
				}
			}
		}

		[
		Description("Get or set the validity object defineing the valid datetime range of the user"),
		DispId(50010)
		]
		public ValidityDate ValidityObject
		{
			get
			{
				OnAccess();

				// Each read deserializes a new ValidityDate from the stored string, so changes
				// made to the returned object only take effect once it is assigned back through
				// the setter.
				ValidityDate valObj = new ValidityDate();

				valObj.Deserialize(m_Validity);

				return valObj;
			}
			set
			{
				if(this.CanChange(true))
				{
					// This stores the serialized form in the same field that the Validity property
					// exposes, so both properties read the same data.
					m_Validity = value.Serialize();
					SetChanged();
				}
			}
		}
		#endregion
	}
}
