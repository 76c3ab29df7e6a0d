/*
 * Represents one booking-store record as an in-memory object. RefreshMember copies a DataRow's
 * five columns into private fields, the guarded setters change those fields and mark the object
 * changed, and UpdateMember writes them back into a row array, turning an empty shared-string ID
 * into DBNull and back. Eleven child collections are created on first access, filtered by this
 * object's ID, and are then refreshed, unloaded, saved or dropped together by RefreshCollections,
 * FreeUnchangedLazyProperties, UpdateWithChildCollections and Clear. The remaining methods build
 * filter strings or SQL from this object's ID: they fetch effective permissions and roles,
 * filtered child selections, booking numbers and booking-data IDs, and delete all booking data in
 * one transaction.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

    

	
namespace AlnoLix.Tree
{
    /** 
	 * ApplicationBookingStore object.
	 */ 
    public class  ApplicationBookingStore: DataObjectBase
	{		
		/// <summary>
		/// Only subclasses or code in the same assembly can create instances; Parent and ReadOnly
		/// pass straight to DataObjectBase.
		/// </summary>
		protected internal ApplicationBookingStore(DataCollectionBase Parent, bool ReadOnly): base(Parent, ReadOnly) 
		{
		}

		/// <summary>
		/// CLASSNAME and OBJECT_TYPE hold the same string; OBJECT_TYPE is the one returned by
		/// ObjectType and by the static ObjectName.
		/// </summary>
		internal const string CLASSNAME = "ApplicationBookingStore";
		internal const string OBJECT_TYPE = "ApplicationBookingStore";
		internal const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// These column names are shared by DataMembers, RefreshMember, UpdateMember, the Property_
		/// accessors and the ID filters built below, so renaming one changes all of those reads and
		/// writes together.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECT = "IDProject";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_IDPROJECTSHAREDSTRING = "IDProjectSharedString";


		// Custom properties
		private string m_Name = "";


		#region MEMBERS, FIELDS, PROPERTY NAMES

		/// <summary>
		/// Builds a new StringCollection on each call with the same five columns that RefreshMember
		/// reads and UpdateMember writes.
		/// </summary>
		internal override StringCollection DataMembers() 
		{
			return new StringCollection
			{
				MEMBER_ID,
				MEMBER_IDPROJECT,
				MEMBER_NAME,
				MEMBER_DESCRIPTION,
				MEMBER_IDPROJECTSHAREDSTRING
			};
		}

		// object identification
		private Guid m_ID;

		// data members, private fields
		private Guid m_IDProject;
		/// <summary>
		/// Null here means the Description column held DBNull; RefreshMember and Clear both set it
		/// to null.
		/// </summary>
		private string m_Description;
		/// <summary>
		/// Guid.Empty here means no linked shared string; the setter below stores it for a null or
		/// foreign value, and UpdateMember writes it as DBNull.
		/// </summary>
		private Guid m_IDProjectSharedString;


		// collections' private fields
		private ApplicationBookingDatas m_ApplicationBookingDatas;
		/// <summary>
		/// These child collection fields, like the one above, stay null until their property getter
		/// first runs with a non-empty identification. Null ones are skipped by refresh, unload and
		/// update, and Clear resets all of them to null.
		/// </summary>
		private ApplicationReports m_ApplicationReports;
		private ApplicationBookingLocks m_ApplicationBookingLocks;
		private ApplicationParticipations m_ApplicationParticipations;
		private ApplicationActivityLogs m_ApplicationActivityLogs;
		private ProjectConsolidations m_ProjectConsolidations;
		private ApplicationBookingStoreAliass m_ApplicationBookingStoreAliass;
		private ApplicationBookingStoreUserPermissions m_ApplicationBookingStoreUserPermissions;
		private ApplicationBookingStoreRoles m_ApplicationBookingStoreRoles;
		private ApplicationBookingStorePreferredRoles m_ApplicationBookingStorePreferredRoles;
		private ApplicationBookingStoreUserSettings m_ApplicationBookingStoreUserSettings;


		// property names
		public static string Property_ID { get { return MEMBER_ID; } }
		/// <summary>
		/// Callers get the column names through these static accessors without reaching the
		/// internal MEMBER_ constants.
		/// </summary>
		public static string Property_IDProject { get { return MEMBER_IDPROJECT; } }
		public static string Property_Name { get { return MEMBER_NAME; } }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
		public static string Property_IDProjectSharedString { get { return MEMBER_IDPROJECTSHAREDSTRING; } }


		#endregion

		/// <summary>
		/// Returns m_ID directly, without the OnAccess call that IdentificationName and the data
		/// getters make.
		/// </summary>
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
		/// <summary>
		/// Calls OnAccess before reading m_Name, the same path the Name getter takes.
		/// </summary>
		public override string IdentificationName() 
		{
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
		protected override void RefreshCollections() 
		{
			// With an empty ID nothing is refreshed, even if some collections were already
			// created.
			if (ID == Guid.Empty)
			{
				return;
			}

			// ID is already in database so we can fetch our collections
			if (m_ApplicationBookingDatas != null)
			{
				// Only collections that already exist are refreshed; ones never accessed stay null
				// and are built by their getter on first use.
				m_ApplicationBookingDatas.ForceRefresh();
			}
			if (m_ApplicationReports != null)
			{
				m_ApplicationReports.ForceRefresh();
			}
			if (m_ApplicationBookingLocks != null)
			{
				m_ApplicationBookingLocks.ForceRefresh();
			}
			if (m_ApplicationParticipations != null)
			{
				m_ApplicationParticipations.ForceRefresh();
			}
			if (m_ApplicationActivityLogs != null)
			{
				m_ApplicationActivityLogs.ForceRefresh();
			}
			if (m_ProjectConsolidations != null)
			{
				m_ProjectConsolidations.ForceRefresh();
			}
			if (m_ApplicationBookingStoreAliass != null)
			{
				m_ApplicationBookingStoreAliass.ForceRefresh();
			}
			if (m_ApplicationBookingStoreUserPermissions != null)
			{
				m_ApplicationBookingStoreUserPermissions.ForceRefresh();
			}
			if (m_ApplicationBookingStoreRoles != null)
			{
				m_ApplicationBookingStoreRoles.ForceRefresh();
			}
			if (m_ApplicationBookingStorePreferredRoles != null)
			{
				m_ApplicationBookingStorePreferredRoles.ForceRefresh();
			}
			if (m_ApplicationBookingStoreUserSettings != null)
			{
				m_ApplicationBookingStoreUserSettings.ForceRefresh();
			}
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear() 
		{
			// The base reset runs first, then each field of this type is reset. m_ID is not
			// touched here, and m_Name goes back to the empty string of its initializer rather
			// than to null.
			base.Clear();
			
			m_IDProject = Guid.Empty;
			
			m_Name = "";
			
			m_Description = default(string);
			
			m_IDProjectSharedString = Guid.Empty;

			
			// Dropping the child collections makes each getter create and initialise a new one on
			// its next access.
			m_ApplicationBookingDatas = null;
			m_ApplicationReports = null;
			m_ApplicationBookingLocks = null;
			m_ApplicationParticipations = null;
			m_ApplicationActivityLogs = null;
			m_ProjectConsolidations = null;
			m_ApplicationBookingStoreAliass = null;
			m_ApplicationBookingStoreUserPermissions = null;
			m_ApplicationBookingStoreRoles = null;
			m_ApplicationBookingStorePreferredRoles = null;
			m_ApplicationBookingStoreUserSettings = null;
		}		
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		internal override void RefreshMember(DataRow dr)
		{    
			// Set object identification
			m_ID=DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProject=DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			// ID, IDProject and Name are read without a DBNull check, so the row must hold values
			// there; a DBNull Name makes the string cast throw InvalidCastException.
			m_Name=(string)dr[MEMBER_NAME];
			// A DBNull Description becomes null and a DBNull IDProjectSharedString becomes
			// Guid.Empty, the inverse of what UpdateMember writes.
			if(!(dr[MEMBER_DESCRIPTION] is System.DBNull))
				m_Description=(string)dr[MEMBER_DESCRIPTION];
			else
				m_Description=null;
			if(!(dr[MEMBER_IDPROJECTSHAREDSTRING] is System.DBNull))
				m_IDProjectSharedString=DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSHAREDSTRING].ToString());
			else
				m_IDProjectSharedString=Guid.Empty;

		}
	
		/// <summary>
		/// Each value goes to the slot whose index IndexOf finds by column name, so arr must be
		/// laid out like dt's columns. dt must contain all five columns; a missing one gives index
		/// -1 and an IndexOutOfRangeException.
		/// </summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{					
			// Update object identification
			arr[dt.Columns.IndexOf(MEMBER_ID)]=m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)]=m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_NAME)]=m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)]=m_Description;
			// Guid.Empty is written as DBNull.Value, so a store without a shared string comes back
			// through RefreshMember as Guid.Empty again.
			if (m_IDProjectSharedString == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)]=System.DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)]=m_IDProjectSharedString;
        }
		protected override void UpdateMemberFinished()
		{			
		}
				
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
		    bool _validationErrorsPresent = IsValid;
		}
		/// <summary>
		/// Only the recursive case does anything: it passes true down to each child collection
		/// already loaded. This type keeps no lazy fields of its own, and SupportLazyLoading
		/// returns false.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive)
			{
				if (m_ApplicationBookingDatas != null)
				{				
					m_ApplicationBookingDatas.UnloadLazyProperties(true);
				}
				if (m_ApplicationReports != null)
				{				
					m_ApplicationReports.UnloadLazyProperties(true);
				}
				if (m_ApplicationBookingLocks != null)
				{				
					m_ApplicationBookingLocks.UnloadLazyProperties(true);
				}
				if (m_ApplicationParticipations != null)
				{				
					m_ApplicationParticipations.UnloadLazyProperties(true);
				}
				if (m_ApplicationActivityLogs != null)
				{				
					m_ApplicationActivityLogs.UnloadLazyProperties(true);
				}
				if (m_ProjectConsolidations != null)
				{				
					m_ProjectConsolidations.UnloadLazyProperties(true);
				}
				if (m_ApplicationBookingStoreAliass != null)
				{				
					m_ApplicationBookingStoreAliass.UnloadLazyProperties(true);
				}
				if (m_ApplicationBookingStoreUserPermissions != null)
				{				
					m_ApplicationBookingStoreUserPermissions.UnloadLazyProperties(true);
				}
				if (m_ApplicationBookingStoreRoles != null)
				{				
					m_ApplicationBookingStoreRoles.UnloadLazyProperties(true);
				}
				if (m_ApplicationBookingStorePreferredRoles != null)
				{				
					m_ApplicationBookingStorePreferredRoles.UnloadLazyProperties(true);
				}
				if (m_ApplicationBookingStoreUserSettings != null)
				{				
					m_ApplicationBookingStoreUserSettings.UnloadLazyProperties(true);
				}
			}
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid object is neither saved nor has its children saved, yet the method still
			// returns true.
			if (IsValid)
			{
				// Update object if new or just force here if accessed (e.g. value might have been set to null)
				if (IsCheckedout || IsNew)
				{
					// Update's result gates the rest: on false the method returns before any child
					// collection is written.
					if (!Update(throwException))
					{
						return false;
					}
				}
				// Update collections (forced here)
				if (recursive && m_ApplicationReports != null)
				{
					// Children are saved in this fixed order: reports, participations, activity
					// logs, consolidations, aliases, locks, booking datas, roles, preferred roles,
					// user permissions, user settings. The first false stops the chain;
					// collections earlier in the list have already run and later ones are left
					// untouched.
					if (!m_ApplicationReports.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ApplicationParticipations != null)
				{
					if (!m_ApplicationParticipations.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ApplicationActivityLogs != null)
				{
					if (!m_ApplicationActivityLogs.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ProjectConsolidations != null)
				{
					if (!m_ProjectConsolidations.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ApplicationBookingStoreAliass != null)
				{
					if (!m_ApplicationBookingStoreAliass.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ApplicationBookingLocks != null)
				{
					if (!m_ApplicationBookingLocks.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ApplicationBookingDatas != null)
				{
					if (!m_ApplicationBookingDatas.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				// Unlike the other collections, roles are saved whenever they are loaded, even
				// when recursive is false; recursive is still passed through to them.
				if (m_ApplicationBookingStoreRoles != null)
				{
					if (!m_ApplicationBookingStoreRoles.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ApplicationBookingStorePreferredRoles != null)
				{
					if (!m_ApplicationBookingStorePreferredRoles.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ApplicationBookingStoreUserPermissions != null)
				{
					if (!m_ApplicationBookingStoreUserPermissions.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
				if (recursive && m_ApplicationBookingStoreUserSettings != null)
				{
					if (!m_ApplicationBookingStoreUserSettings.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
			}
			return true;
		}



		
		/** 
		*
		* Public properties
		*/
		public Guid ID
		{
			get { return m_ID; }
		}
		/// <summary>
		/// Casts m_Parent directly, so a parent of another collection type throws
		/// InvalidCastException; a null parent comes back as null.
		/// </summary>
		public ApplicationBookingStores Parent
		{
			get
			{
				OnAccess();
				return (ApplicationBookingStores)m_Parent;
			}
		}

		
		/** 
		* Get related ApplicationBookingStoreHistory via ApplicationBookingStoreHistoryTable. 
		* Get historical versions of same object identification. Use version numbers to 
		* identify individual versions. Each row in history represents update or delete event.
		* Rows are ordered. ID=1 being the earliest version ever. GroupID data member can be used
		* group rows related to same updated (like there could be multiple rows in object related to one update event).
		* Ver data member represents version number of row which new version or deleted version. 
		*/
		public ApplicationBookingStoreHistories History
		{
			// The factory creates a new history collection on each read; nothing is cached in this
			// object.
			get 
			{
				ApplicationBookingStoreHistories h = Root().Factory.CreateApplicationBookingStoreHistories(Root(),this);
				return h; 
			}
		}
		
		
		/*
		* Columns
		*/
		public Guid IDProject
		{
			get 
			{ 
				OnAccess();
				return m_IDProject; 
			}
			// OnAccess runs first only when the root allows setters to refresh members. When
			// CanChange(true) returns false, the new value is dropped and SetChanged is not
			// called. Name and Description follow the same pattern.
			set 
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_IDProject = value;
					SetChanged();
				}
			}	
		}
		public Project Project
		{
			get 
			{
				// Returns null when no project is linked, without touching the cache or the
				// database.
				if (m_IDProject != Guid.Empty)
				{
					// The root cache is checked first by ID; an entry of another type under that
					// ID falls through to the database query below.
					ITreeBase cacheObject = Root().Cache.GetObject(m_IDProject);
					if (cacheObject as Project != null)
					{
						return (Project)cacheObject;
					}
					else
					{
						// A fresh Projects collection with no parent is filtered on the upper-case
						// ID text, then indexed by the same Guid to pick the result.
						Projects objects = Root().Factory.CreateProjects(null,IsReadOnly);
						objects.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDProject.ToString().ToUpper() + "'");
						return objects[m_IDProject];			
					}					
				}
				return default(Project);				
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
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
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
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}	
		}
		/// <summary>
		/// The getter reads the field without OnAccess, and the internal setter writes it without
		/// CanChange or SetChanged, unlike the ProjectSharedString setter.
		/// </summary>
		public Guid ProjectSharedStringID
		{
			get 
			{ 
				return m_IDProjectSharedString; 
			}
			internal set
			{
				m_IDProjectSharedString = value;	
			}
		}
		public ProjectSharedString ProjectSharedString
		{
			get 
			{
				// Unlike Project, this getter calls OnAccess before reading the ID; the lookup
				// then follows the same cache-then-query path.
				OnAccess();
				if (m_IDProjectSharedString != Guid.Empty)
				{
					ITreeBase cacheObject = Root().Cache.GetObject(m_IDProjectSharedString);
					if (cacheObject as ProjectSharedString != null)
					{
						return (ProjectSharedString)cacheObject;
					}
					else
					{
						ProjectSharedStrings objects = Root().Factory.CreateProjectSharedStrings(null,IsReadOnly);
						objects.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDProjectSharedString.ToString().ToUpper() + "'");
						return objects[m_IDProjectSharedString];			
					}					
				}
				return default(ProjectSharedString);				
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					// Only an object from the same Root is linked. A value from another root, or
					// null, sets the link to Guid.Empty, and SetChanged runs in all three cases.
					if (value != null)
					{
						if (Root() == value.Root())
						{
							m_IDProjectSharedString = value.Identification();
						}
						else
						{
							m_IDProjectSharedString = Guid.Empty;
						}
					}
					else
					{
						m_IDProjectSharedString = Guid.Empty;	
					}
					SetChanged();
				}
			}	
		}
		
		/*
		* Collections
		*/
		public ApplicationBookingDatas ApplicationBookingDatas
		{
			get 
			{
				// The collection is built once, and only after the object has a non-empty
				// identification; before that the getter returns null. Init gets !IsNew as its
				// second argument. Each collection getter below follows this pattern.
				if (m_ApplicationBookingDatas == null && Identification() != Guid.Empty)
                {
                    m_ApplicationBookingDatas = Root().Factory.CreateApplicationBookingDatas(this, IsReadOnly);		
					m_ApplicationBookingDatas.Init(WC_PREFIX + "IDApplicationBookingStore='" + Identification().ToString().ToUpper() + "'", !(IsNew));
				}
				return m_ApplicationBookingDatas;
			}
		}
		public ApplicationReports ApplicationReports
		{
			get 
			{
				if (m_ApplicationReports == null && Identification() != Guid.Empty)
                {
                    m_ApplicationReports = Root().Factory.CreateApplicationReports(this, IsReadOnly);		
					m_ApplicationReports.Init(WC_PREFIX + "IDApplicationBookingStore='" + Identification().ToString().ToUpper() + "'", !(IsNew));
				}
				return m_ApplicationReports;
			}
		}
		public ApplicationBookingLocks ApplicationBookingLocks
		{
			get 
			{
				if (m_ApplicationBookingLocks == null && Identification() != Guid.Empty)
                {
                    m_ApplicationBookingLocks = Root().Factory.CreateApplicationBookingLocks(this, IsReadOnly);		
					m_ApplicationBookingLocks.Init(WC_PREFIX + "IDApplicationBookingStore='" + Identification().ToString().ToUpper() + "'", !(IsNew));
				}
				return m_ApplicationBookingLocks;
			}
		}
		public ApplicationParticipations ApplicationParticipations
		{
			get 
			{
				if (m_ApplicationParticipations == null && Identification() != Guid.Empty)
                {
                    m_ApplicationParticipations = Root().Factory.CreateApplicationParticipations(this, IsReadOnly);		
					// Participations are matched on IDBookingStore instead of
					// IDApplicationBookingStore.
					m_ApplicationParticipations.Init(WC_PREFIX + "IDBookingStore='" + Identification().ToString().ToUpper() + "'", !(IsNew));
				}
				return m_ApplicationParticipations;
			}
		}
		public ApplicationActivityLogs ApplicationActivityLogs
		{
			get 
			{
				if (m_ApplicationActivityLogs == null && Identification() != Guid.Empty)
                {
                    m_ApplicationActivityLogs = Root().Factory.CreateApplicationActivityLogs(this, IsReadOnly);		
					m_ApplicationActivityLogs.Init(WC_PREFIX + "IDApplicationBookingStore='" + Identification().ToString().ToUpper() + "'", !(IsNew));
				}
				return m_ApplicationActivityLogs;
			}
		}
		public ProjectConsolidations ProjectConsolidations
		{
			get 
			{
				if (m_ProjectConsolidations == null && Identification() != Guid.Empty)
                {
                    m_ProjectConsolidations = Root().Factory.CreateProjectConsolidations(this, IsReadOnly);		
					m_ProjectConsolidations.Init(WC_PREFIX + "IDApplicationBookingStore='" + Identification().ToString().ToUpper() + "'", !(IsNew));
				}
				return m_ProjectConsolidations;
			}
		}
		public ApplicationBookingStoreAliass ApplicationBookingStoreAliass
		{
			get 
			{
				if (m_ApplicationBookingStoreAliass == null && Identification() != Guid.Empty)
                {
                    m_ApplicationBookingStoreAliass = Root().Factory.CreateApplicationBookingStoreAliass(this, IsReadOnly);		
					m_ApplicationBookingStoreAliass.Init(WC_PREFIX + "IDApplicationBookingStore='" + Identification().ToString().ToUpper() + "'", !(IsNew));
				}
				return m_ApplicationBookingStoreAliass;
			}
		}
		public ApplicationBookingStoreUserPermissions ApplicationBookingStoreUserPermissions
		{
			get 
			{
				if (m_ApplicationBookingStoreUserPermissions == null && Identification() != Guid.Empty)
                {
                    m_ApplicationBookingStoreUserPermissions = Root().Factory.CreateApplicationBookingStoreUserPermissions(this, IsReadOnly);		
					// The user-permission, role, preferred-role and user-setting collections
					// filter on IDProjectOrModel instead of a booking-store column.
					m_ApplicationBookingStoreUserPermissions.Init(WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !(IsNew));
				}
				return m_ApplicationBookingStoreUserPermissions;
			}
		}
		public ApplicationBookingStoreRoles ApplicationBookingStoreRoles
		{
			get 
			{
				if (m_ApplicationBookingStoreRoles == null && Identification() != Guid.Empty)
                {
                    m_ApplicationBookingStoreRoles = Root().Factory.CreateApplicationBookingStoreRoles(this, IsReadOnly);		
					m_ApplicationBookingStoreRoles.Init(WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !(IsNew));
				}
				return m_ApplicationBookingStoreRoles;
			}
		}
		public ApplicationBookingStorePreferredRoles ApplicationBookingStorePreferredRoles
		{
			get 
			{
				if (m_ApplicationBookingStorePreferredRoles == null && Identification() != Guid.Empty)
                {
                    m_ApplicationBookingStorePreferredRoles = Root().Factory.CreateApplicationBookingStorePreferredRoles(this, IsReadOnly);		
					m_ApplicationBookingStorePreferredRoles.Init(WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !(IsNew));
				}
				return m_ApplicationBookingStorePreferredRoles;
			}
		}
		public ApplicationBookingStoreUserSettings ApplicationBookingStoreUserSettings
		{
			get 
			{
				if (m_ApplicationBookingStoreUserSettings == null && Identification() != Guid.Empty)
                {
                    m_ApplicationBookingStoreUserSettings = Root().Factory.CreateApplicationBookingStoreUserSettings(this, IsReadOnly);		
					m_ApplicationBookingStoreUserSettings.Init(WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !(IsNew));
				}
				return m_ApplicationBookingStoreUserSettings;
			}
		}

		/**
		 * Returns effective permissions for UserOrGroup.
		 * 
		 * <p><b>Note</b>: if what-if is true, then user's effective permissions depends on user's preferred role i.e. if user has preferred role and
		 * preferred role has permission FooPerm then FooPerm is in users what-if effective permissions even if not actual permission.
		 * Please be aware of extra step of fetching preferred role before calling this method.
		 * 
		 * <p><b>Note</b>: collection is read only
		 */
		public Permissions GetEffectivePermissions(AuthorizationObject UserOrGroup,bool WhatIf)
		{
			// A null user returns null, not an empty collection.
			if (UserOrGroup==null)
			{
				return null;
			}
		
			// In this method we compute effective permissions manually in client side because partial collections must be editable.
			// In ordinary permission collection effective permissions are computed dynamically on server.
			string whereClause = "";
		
			// The result collection is created read-only (second argument true) and is filled only
			// at the end, through Init.
			Permissions permissions = Root().Factory.CreatePermissions(this, true);
			DataTable dt = Root().Data.GetModelPermissions(this.Identification().ToString().ToUpper(), PermissionTypeID.ApplicationDataPermission.ToString().ToUpper(), UserOrGroup.Identification().ToString().ToUpper(), WhatIf);
			try 
			{
				StringBuilder permisionIDs = new StringBuilder();
				// Each returned permission row becomes one ID equality, and these are joined with
				// or; two rows A and B give prefix+ID='A' or prefix+ID='B'.
				foreach(DataRow row in dt.Rows)
				{
					string whereClausePart = ApplicationBookingStore.WC_PREFIX + "ID='" + row[MEMBER_ID].ToString().ToUpper() + "'";
					if (permisionIDs.Length > 0)
					{
						permisionIDs.Append(" or ");
					}
					permisionIDs.Append(whereClausePart);
				}
				whereClause = permisionIDs.ToString();
			}
			finally
			{
				// The data table is disposed in finally, whether or not building the clause
				// throws.
				if (dt != null)
				{
					dt.Dispose();
				}
			}
			// No rows leave an empty clause, which is replaced by the always-false 0=1 so the
			// collection matches nothing.
			if (whereClause.Length <= 0)
			{
				whereClause = "0=1";
			}				
			permissions.Init(whereClause);
			return permissions;			
		
		}
		
		
		/**
		 * Returns effective permissions for given role
		 * 
		 * <p><b>Note</b>: collection is read only
		 */
		public Permissions GetEffectivePermissions(ApplicationBookingStoreRole Role,bool WhatIf)
		{
			// A null role returns null, and so does a role whose booking store has a different
			// identification from this one.
			if (Role == null) 
			{
				return null;
			}
			if (Role.ApplicationBookingStore.Identification() != this.Identification())
			{
				return null;
			}
		
			// In this method we compute effective permissions manually in client side because partial collection must be editable.
			// In generic permission collection effective permissions are computed dynamically on server
			string whereClause = "";

			Permissions permissions = Root().Factory.CreatePermissions(this, true);
			// Only the role ID and the permission type go to the data layer here; clause building,
			// disposal and the 0=1 fallback work as in the user overload.
			DataTable dt = Root().Data.GetModelRolePermissions(Role.Identification().ToString().ToUpper(), PermissionTypeID.ApplicationDataPermission.ToString().ToUpper(), WhatIf);
			try 
			{
				StringBuilder permisionIDs = new StringBuilder();
				foreach(DataRow row in dt.Rows)
				{
					string whereClausePart = ApplicationBookingStore.WC_PREFIX + "ID='" + row[MEMBER_ID].ToString().ToUpper() + "'";
					if (permisionIDs.Length > 0)
	  				{
						permisionIDs.Append(" or ");
					}
	  				permisionIDs.Append(whereClausePart);
				}
				whereClause = permisionIDs.ToString();
			}
			finally 
			{
				if (dt != null)
				{
					dt.Dispose();
				}
			}
			if (whereClause.Length <= 0)
			{
				whereClause = "0=1";
			}			
			permissions.Init(whereClause);
			return permissions;
		}
		
		
		/**
		 * Returns list of effective roles involved with UserOrGroup
		 * 
		 * <p><b>Note</b>: collection is read only
		 */
		public ApplicationBookingStoreRoles GetEffectiveRoles(AuthorizationObject UserOrGroup)
		{
			if (UserOrGroup == null) 
			{	
				return null;
			}
			string whereClause = "";
			ApplicationBookingStoreRoles roles = Root().Factory.CreateApplicationBookingStoreRoles(this,true);
			DataTable dt = Root().Data.GetModelRoles(Identification().ToString().ToUpper(), UserOrGroup.Identification().ToString().ToUpper());
			try 
			{
				StringBuilder roleIDs = new StringBuilder();
				foreach(DataRow row in dt.Rows)
				{
					// Each ID is parsed into a Guid and written back in upper case; a value that
					// is not a valid GUID makes new Guid throw FormatException. IDs are quoted and
					// comma-joined into one IN list, so rows A and B give prefix+ID in ('A','B').
					Guid rid = new Guid(row[MEMBER_ID].ToString());
					string s = "'" + rid.ToString().ToUpper() + "'";
					if (roleIDs.Length > 0)
						roleIDs.Append(",");
					roleIDs.Append(s);
				}
				whereClause = roleIDs.ToString();
				if (whereClause.Length > 0)
					whereClause = WC_PREFIX + "ID in (" + whereClause + ")";
			}
			finally 
			{
				if (dt != null)
				{
					dt.Dispose();
				}
			}
			// An empty IN list is replaced by 0=1, the same fallback used by the permission
			// methods.
			if (whereClause.Length <= 0)
			{
				whereClause = "0=1";
			}			
			roles.Init(whereClause);
			return roles;
		}

		/**
		 * Returns user permissions
		 */ 
		public ApplicationBookingStoreUserPermissions GetUserPermissions(AuthorizationObject User)
		{
			if (User == null)
			{
				return null;
			}
			// A new collection is made on each call, filtered on both this store and the user, and
			// it takes this object's IsReadOnly instead of being forced read-only.
			ApplicationBookingStoreUserPermissions permissions =
				Root().Factory.CreateApplicationBookingStoreUserPermissions(this,IsReadOnly);
			string filter = "(" + WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper()  + "') and (" +
				                   WC_PREFIX + "IDAuthorizationObject='" + User.Identification().ToString().ToUpper()  + "')";
			permissions.Init(filter);
			return permissions;
		}
		
	
		/**
		 * Get inherited setting from this object. Method finds valid setting for object.
		 * 
		 * <p>
		 * Algorithm for finding valid setting is as follows:
		 * <p>
		 * Setting is search for this object first if object inherits setting. If not
		 * then setting search goes to parent objects DWModelFactory object. If setting is not
		 * still found here then default setting is searched.
		 */
		public string GetInheritedSetting(Setting Source)
		{
			// A null Source returns null without calling the data layer.
			if (Source == null)
			{
				return null;
			}
			return Root().Data.GetModelSetting(this.Identification().ToString().ToUpper(),Source.Identification().ToString().ToUpper());
		}

	
		/**
		 * Returns true if permission is assigned to this object. If permission is not assigned then
		 * effectiveness of this permission is valued as if it was assigned to this object.
		 */ 
		public bool GetInheritedPermission(Permission Source)
		{
			if (Source == null)
			{
				// A null Source counts as not assigned and returns false without calling the data
				// layer.
				return false;
			}
			return Root().Data.HasModelPermission(this.Identification().ToString().ToUpper(), Source.Identification().ToString().ToUpper());
			
		}
		
		/**
		 * Returns true if permission is assigned to this object. If permission is not assigned then
		 * effectiveness of this permission is valued as if it was assigned to this object. Method takes permission ID as parameter.
		 */ 
		public bool GetInheritedPermission(Guid PermissionID)
		{
			// Unlike the Permission overload, there is no null guard here; the Guid always goes to
			// the data layer as upper-case text.
			return Root().Data.HasModelPermission(this.Identification().ToString().ToUpper(), PermissionID.ToString().ToUpper());
		}

				
		/**
		* Select ApplicationBookingData from database
		*
		* <p><b>Note</b>: collection is read only
		*/
		public ApplicationBookingDatas SelectApplicationBookingDatas(SelectionFilters filters)
		{
			return SelectApplicationBookingDatas(filters, null);
		}
		
		/**
		* Select ApplicationBookingData from database
		*
		* <p><b>Note</b>: collection is read only
		*/
		public ApplicationBookingDatas SelectApplicationBookingDatas(SelectionFilters filters, SelectionOrders orders)
		{				
			// With neither filters nor orders, the collection property is returned, so callers
			// share that instance and get null while the identification is empty.
			if ((filters == null) && (orders == null))
			{
				// No filtering conditions, so return local collection
				return this.ApplicationBookingDatas;
			}
    		else
			{
				// Otherwise a new collection is built on each call. The store condition always
				// comes first and extra filters follow in brackets after AND: filters rendering as
				// X=1 give prefix+IDApplicationBookingStore='ID' AND (X=1), while an empty filter
				// string adds nothing.
				ApplicationBookingDatas retval = Root().Factory.CreateApplicationBookingDatas(this,IsReadOnly);
				string filterString = WC_PREFIX + "IDApplicationBookingStore='"+Identification().ToString().ToUpper() +"'";     
                if (filters != null)    
                {          
					string extraWClause = filters.ToString();
					if (extraWClause.Length > 0) 
					{
						filterString += " AND (" + extraWClause + ")";
					}			
                }
				// Orders alone still start a fresh query, filtered on the store only and sorted by
				// the orders text.
				string ordersString = string.Empty;
				if (orders != null)
				{
					ordersString = orders.ToString();
				}
				retval.Init(filterString, ordersString);
                return retval;    
			}
		}
		
		/**
		* Select ApplicationBookingLock from database
		*
		* <p><b>Note</b>: collection is read only
		*/
		public ApplicationBookingLocks SelectApplicationBookingLocks(SelectionFilters filters)
		{
			return SelectApplicationBookingLocks(filters, null);
		}
		
		/**
		* Select ApplicationBookingLock from database
		*
		* <p><b>Note</b>: collection is read only
		*/
		public ApplicationBookingLocks SelectApplicationBookingLocks(SelectionFilters filters, SelectionOrders orders)
		{				
			// Works the same way as SelectApplicationBookingDatas, over the lock collection.
			if ((filters == null) && (orders == null))
			{
				// No filtering conditions, so return local collection
				return this.ApplicationBookingLocks;
			}
    		else
			{
				ApplicationBookingLocks retval = Root().Factory.CreateApplicationBookingLocks(this,IsReadOnly);
				string filterString = WC_PREFIX + "IDApplicationBookingStore='"+Identification().ToString().ToUpper() +"'";     
                if (filters != null)    
                {          
					string extraWClause = filters.ToString();
					if (extraWClause.Length > 0) 
					{
						filterString += " AND (" + extraWClause + ")";
					}			
                }
				string ordersString = string.Empty;
				if (orders != null)
				{
					ordersString = orders.ToString();
				}
				retval.Init(filterString, ordersString);
                return retval;    
			}
		}
		
		/**
		* Select ApplicationActivityLog from database
		*
		* <p><b>Note</b>: collection is read only
		*/
		public ApplicationActivityLogs SelectApplicationActivityLogs(SelectionFilters filters)
		{
			return SelectApplicationActivityLogs(filters, null);
		}	
		
		/**
		* Select ApplicationActivityLog from database
		*
		* <p><b>Note</b>: collection is read only
		*/
		public ApplicationActivityLogs SelectApplicationActivityLogs(SelectionFilters filters, SelectionOrders orders)
		{				
			if ((filters == null) && (orders == null))
			{
				// No filtering conditions, so return local collection
				return this.ApplicationActivityLogs;
			}
    		else
			{
				// This collection is created with a null parent, while the other two Select
				// methods pass this object.
				ApplicationActivityLogs retval = Root().Factory.CreateApplicationActivityLogs(null,IsReadOnly);
				string filterString = WC_PREFIX + "IDApplicationBookingStore='"+Identification().ToString().ToUpper() +"'";     
                // The date converter is set before filters.ToString() because the filter text is
                // produced in that call; it is set only when filters are present.
                if (filters != null)    
                {          
					// Convert date ranges according to database custom
					SelectionFilter.SetDatabaseDateConverter(Root().GetDBDateConverter(), Root().GetDBDateFormat());				
					// Add possible extra conditions
					string extraWClause = filters.ToString();
					if (extraWClause.Length > 0) 
					{
						filterString += " AND (" + extraWClause + ")";
					}			
                }
				string ordersString = string.Empty;
				if (orders != null)
				{
					ordersString = orders.ToString();
				}
				retval.Init(filterString, ordersString);
                return retval;    
			}
		}
		
		
		/**
		 * Retrieves new value from application booking number queue for year.
		 */
		public int GetNextBookingNumber(int year, EApplicationBookingType bookingTypeEnum, string Periods, string Scenario)
		{
			// Guid.Empty is the value passed on when no identification attribute is found.
			Guid bookingTypeID = Guid.Empty; 
			System.Type type = bookingTypeEnum.GetType();
			// The enum member's public static field is looked up by its name; an undefined enum
			// value formats as a number, GetField returns null, and Guid.Empty is used.
			FieldInfo fi = type.GetField(bookingTypeEnum.ToString(), BindingFlags.Static | BindingFlags.Public);
			if (fi != null) 
			{ 
				object[] attributes = fi.GetCustomAttributes(false);
				for (int i=0;i < attributes.Length;i++)
				{
					// Only attributes of exactly EnumMetaIdentificationAttribute count, not
					// subclasses. If several match, the last one's ID wins, and an ID string that
					// is not a GUID throws FormatException.
					if (attributes[i].GetType() == typeof (EnumMetaIdentificationAttribute))
					{
						bookingTypeID = new Guid( ((EnumMetaIdentificationAttribute) attributes[i]).ID);
					}
				}
			}
			return GetNextBookingNumber(year, bookingTypeID, Periods, Scenario); 
		}
		
		/// <summary>
		/// Resolves the enum to its booking type Guid the same way as GetNextBookingNumber, then
		/// stores Value through the Guid overload.
		/// </summary>
		public void SetNextBookingNumber(int year, EApplicationBookingType bookingTypeEnum, string Periods, string Scenario, int Value) 
		{
			Guid bookingTypeID = Guid.Empty; 
			System.Type type = bookingTypeEnum.GetType();
			FieldInfo fi = type.GetField(bookingTypeEnum.ToString(), BindingFlags.Static | BindingFlags.Public);
			if (fi != null) 
			{ 
				object[] attributes = fi.GetCustomAttributes(false);
				for (int i=0;i < attributes.Length;i++)
				{
					if (attributes[i].GetType() == typeof (EnumMetaIdentificationAttribute))
					{
						bookingTypeID = new Guid( ((EnumMetaIdentificationAttribute) attributes[i]).ID);
					}
				}
			}
			SetNextBookingNumber(year, bookingTypeID, Periods, Scenario, Value);
		}

		public int GetNextBookingNumber(int year, Guid bookingType, string Periods, string Scenario)
		{
			// Passes this store's ID together with year, type, periods and scenario to the data
			// layer, which supplies the number.
			return Root().Data.GetNextBookingNumber(ID, year, bookingType, Periods, Scenario);
		}
	
		public void SetNextBookingNumber(int year, Guid bookingType, string Periods, string Scenario, int Value)
		{
			Root().Data.SetNextBookingNumber(ID, year, bookingType, Periods, Scenario, Value);
		}
		
		
		/*
		* Returns list with distinct booking data IDs for booking store.
		*/
		public List<Guid> GetBookingDataIDs()
		{
			List<Guid> result = new List<Guid>();	
			
			string sql = string.Format("SELECT DISTINCT IDBookingData FROM aBookingData WHERE IDBookingStore = '{0}'", ID.ToString().ToUpper());
			// Root().Data is cast through object to IDWCoreSQL. This compiles for any static type
			// and throws InvalidCastException at run time if the data layer does not implement
			// that interface; DeleteAllBookingDatas uses the same cast.
			DataTable dt = ((IDWCoreSQL)(object)Root().Data).Execute(sql);
			try
			{
				// A null table gives an empty list; otherwise the first column of each row is
				// converted and added in row order.
				if (dt != null)
				{
					for(int i = 0; i < dt.Rows.Count; i++)
					{
						Guid id = DWConvertion.ToGuid(dt.Rows[i][0]);
						result.Add(id);
					}
				}
			}
			finally
			{
				if (dt != null)
				{
					dt.Dispose();
				}
			}
			
			return result;
		}
		
		/*
		* Deletes all booking datas and corresponding accounting rows including multi-dimension rows.
		*/
		public bool DeleteAllBookingDatas()
		{
			bool result = false;
			
			// All five deletes run in one transaction. On any exception, rollback runs and the
			// exception is rethrown, so the method either returns true or throws.
			Root().Data.BeginTransaction();
			try 
			{
				// The extension rows go first because their subquery reaches this store's rows
				// through aAccounting, which the next statement empties.
				string sql = string.Format("DELETE FROM aAccountingX WHERE ID IN (SELECT ID FROM aAccounting WHERE IDBookingData IN( SELECT IDBookingData FROM aBookingData WHERE IDBookingStore='{0}'))", ID.ToString().ToUpper());
				((IDWCoreSQL)(object)Root().Data).ExecuteNonQuery(sql);
				// Removes every accounting row of this store's booking datas with no aAccountingX
				// row left. Accounting rows of other stores are not touched.
				sql = string.Format("DELETE FROM aAccounting WHERE ID NOT IN (SELECT ID FROM aAccountingX) AND IDBookingData IN (SELECT IDBookingData FROM aBookingData WHERE IDBookingStore='{0}')", ID.ToString().ToUpper());
				((IDWCoreSQL)(object)Root().Data).ExecuteNonQuery(sql);
				// This delete and the aBookingDataO one are not limited to this store: any
				// aAccountingO row whose IDAccounting no longer exists in aAccounting is removed.
				sql = "DELETE FROM aAccountingO WHERE IDAccounting NOT IN (SELECT IDAccounting FROM aAccounting)";
				((IDWCoreSQL)(object)Root().Data).ExecuteNonQuery(sql);
				// Booking data is removed only after the accounting deletes, because their
				// subqueries find this store's rows through aBookingData; reversing the order
				// would leave those accounting rows in place.
				sql = string.Format("DELETE FROM aBookingData WHERE IDBookingStore='{0}'", ID.ToString().ToUpper());
				((IDWCoreSQL)(object)Root().Data).ExecuteNonQuery(sql);
				sql = "DELETE FROM aBookingDataO WHERE IDBookingData NOT IN (SELECT IDBookingData FROM aBookingData)";
				((IDWCoreSQL)(object)Root().Data).ExecuteNonQuery(sql);
				Root().Data.CommitTransaction();
				result = true;
			}
			catch(Exception ex)
			{
				Root().Data.RollbackTransaction();
				throw ex;
			}
						
			// result is set only after the commit, so reaching this return always yields true.
			return result;
		}						
	}
}
