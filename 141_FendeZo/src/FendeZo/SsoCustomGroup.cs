/*
 * Represents one group record with eight columns. Property getters call OnAccess before returning
 * a field, and setters only write when CanChange(true) allows it, then mark the object changed
 * with SetChanged. RefreshMember copies a data row into the fields, and UpdateMember writes them
 * back into a row array. Three child collections are created on first access from Root.Factory,
 * filtered by this group's ID, and kept until Clear drops them. UpdateWithChildCollections saves
 * the group first and then those child collections that have been created.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using FendeZo;
using System.ComponentModel;
using AlnoLix.Tools;
using System.Xml;
using System.Xml.Serialization;

namespace FendeZo
{
	/// <summary>
	/// Definition of a sso wide Group, Placeholder for a custom-group
	/// </summary>
	[Guid("0887e852-e7c4-4d55-82dd-68c8b3baa067"), ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Description("Definition of a sso wide Group, Placeholder for a custom-group")]
	public class SsoCustomGroup : DataObjectBase
	{
		/// <summary>
		/// Passes the owning collection and the read-only flag to DataObjectBase.
		/// </summary>
		protected internal SsoCustomGroup(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}
		/// <summary>
		/// Returned by both ObjectType and the static ObjectName, so an instance and the type yield
		/// the same string.
		/// </summary>
		internal const string OBJECT_TYPE =	"SsoCustomGroup";
		internal const bool OBJECTGROUP_SSO = true;

		#region MEMBER DEFINITION
		/// <summary>
		/// Column names read by RefreshMember and written by UpdateMember; MEMBER_ID is also what
		/// IdentificationColumn reports.
		/// </summary>
		internal const string MEMBER_ID =	"ID" ;
		internal const string MEMBER_SSOTYPE =	"SSOType" ;
		internal const string MEMBER_NAME =	"Name" ;
		internal const string MEMBER_DESCRIPTION =	"Description" ;
		internal const string MEMBER_ORIGINAL =	"Original" ;
		internal const string MEMBER_IDENTIFIER =	"Identifier" ;
		internal const string MEMBER_ACCOUNTDISABLED =	"AccountDisabled" ;
		internal const string MEMBER_VALIDITY =	"Validity" ;
		#endregion

		#region MEMBER VARIABLES
		/// <summary>
		/// These defaults are the same values Clear restores, except that Clear leaves m_ID alone.
		/// </summary>
		private System.Guid m_ID;
		private System.Guid m_SSOType = System.Guid.Empty;
		private string m_Name = string.Empty;
		private string m_Description = null;
		private string m_Original = null;
		private string m_Identifier = string.Empty;
		private bool m_AccountDisabled = false;
		private string m_Validity = null;
		#endregion

		#region MEMBER ACCESS
		/// <summary>
		/// read-only ID of the data object
		/// </summary>
		[Description("read-only ID of the data object")]
		[DispId(50000)]
		public string ID 
		{
			get 
			{ 
				// Unlike the other getters this does not call OnAccess, and it uses the default
				// Guid format, which RefreshCollections compares against Guid.Empty.ToString().
				return m_ID.ToString();				
			}
		}

		/// <summary>
		/// Returns the parent object.
		/// </summary>
		[Description("Returns the parent object.")]
		[DispId(50001)]
		public SsoCustomGroups Parent
		{ 
			get 
			{
				OnAccess();
				return (SsoCustomGroups)m_Parent;
			}
		}
		/// <summary>
		/// return the SsoCustomGroupHistories collection
		/// </summary>
		[Description("return the SsoCustomGroupHistories collection")]
		[DispId(50002)]
		public SsoCustomGroupHistories History {
			get{
				try{
					// A new history collection is built and loaded on every read, not cached.
					SsoCustomGroupHistories Coll = new SsoCustomGroupHistories(base.Root);
					Coll.Init(this);
					return Coll;
				}
				catch(Exception ex) { 
					throw new COMTreeException(ex); 
				}
			}
		}

		/// <summary>
		/// type of the custom SSO provider
		/// </summary>
		[Description("type of the custom SSO provider")]
		[DispId(150)]
		public string SSOType 
		{
			set 
			{
				if(CanChange(true))
				{
					// A value that is not a valid Guid string makes the Guid constructor throw,
					// leaving the old value and skipping SetChanged.
					m_SSOType = new System.Guid(value);
					SetChanged();
				}
			}

			get {
				OnAccess();
				return m_SSOType.ToString();
			}
		}

		/// <summary>
		/// unique user name of sso custom goup
		/// </summary>
		[Description("unique user name of sso custom goup")]
		[DispId(110)]
		public string Name 
		{
			set 
			{
				if(CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}

			get {
				OnAccess();
				return m_Name;
			}
		}

		/// <summary>
		/// Description of the registered windows Group 
		/// </summary>
		[Description("Description of the registered windows Group ")]
		[DispId(120)]
		public string Description 
		{
			set 
			{
				if(CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}

			get {
				OnAccess();
				return m_Description;
			}
		}

		/// <summary>
		/// Original name of the custom group, delivered by the operating system
		/// </summary>
		[Description("Original name of the custom group, delivered by the operating system")]
		[DispId(130)]
		public string Original 
		{
			set 
			{
				if(CanChange(true))
				{
					m_Original = value;
					SetChanged();
				}
			}

			get {
				OnAccess();
				return m_Original;
			}
		}

		/// <summary>
		/// String identifier delivered by the sso provider
		/// </summary>
		[Description("String identifier delivered by the sso provider")]
		[DispId(140)]
		public string Identifier 
		{
			set 
			{
				if(CanChange(true))
				{
					m_Identifier = value;
					SetChanged();
				}
			}

			get {
				OnAccess();
				return m_Identifier;
			}
		}

		/// <summary>
		/// If set to true, the account is disabled.
		/// </summary>
		[Description("If set to true, the account is disabled.")]
		[DispId(160)]
		public bool AccountDisabled 
		{
			set 
			{
				if(CanChange(true))
				{
					m_AccountDisabled = value;
					SetChanged();
				}
			}

			get {
				OnAccess();
				return m_AccountDisabled;
			}
		}

		/// <summary>
		/// Contains Xml structure defining the validity of the object, otherwise null.
		/// </summary>
		[Description("Contains Xml structure defining the validity of the object, otherwise null.")]
		[DispId(170)]
		public string Validity 
		{
			set 
			{
				if(CanChange(true))
				{
					// Holds the serialized form that ValidityObject reads and writes, so both
					// properties share this one field.
					m_Validity = value;
					SetChanged();
				}
			}

			get {
				OnAccess();
				return m_Validity;
			}
		}

		private SsoCustomGroupManualGroups m_SsoCustomGroupManualGroups = null;
		/// <summary>
		/// Returns the main SsoCustomGroupManualGroups collection.
		/// </summary>
		[Description("Returns the main SsoCustomGroupManualGroups collection.")]
		[DispId(113000)]
		public SsoCustomGroupManualGroups SsoCustomGroupManualGroups
		{
			get{
				try{
					// Until the group has a non-empty ID this returns null; once created, the
					// collection is cached until Clear.
					if (m_SsoCustomGroupManualGroups == null && this.Identification() != System.Guid.Empty)
					{
						m_SsoCustomGroupManualGroups = base.Root.Factory.CreateSsoCustomGroupManualGroups(this, IsReadOnly);
						// The filter selects rows whose IDCustomGroup equals this ID in upper
						// case, e.g. WC_PREFIX followed by IDCustomGroup='<ID in upper case>'.
						m_SsoCustomGroupManualGroups.Init(WC_PREFIX + "IDCustomGroup='" + this.Identification().ToString().ToUpper() + "'");
					}
					return m_SsoCustomGroupManualGroups;
				}
				catch(Exception ex) { 
					throw new COMTreeException(ex); 
				}
			}
		}
		private SsoCustomGroupRoles m_SsoCustomGroupRoles = null;
		/// <summary>
		/// Returns the main SsoCustomGroupRoles collection.
		/// </summary>
		[Description("Returns the main SsoCustomGroupRoles collection.")]
		[DispId(114300)]
		public SsoCustomGroupRoles SsoCustomGroupRoles
		{
			get{
				try{
					if (m_SsoCustomGroupRoles == null && this.Identification() != System.Guid.Empty)
					{
						m_SsoCustomGroupRoles = base.Root.Factory.CreateSsoCustomGroupRoles(this, IsReadOnly);
						// Roles and property values filter on IDCombAuthObj rather than
						// IDCustomGroup.
						m_SsoCustomGroupRoles.Init(WC_PREFIX + "IDCombAuthObj='" + this.Identification().ToString().ToUpper() + "'");
					}
					return m_SsoCustomGroupRoles;
				}
				catch(Exception ex) { 
					throw new COMTreeException(ex); 
				}
			}
		}
		private SsoCustomGroupPropertyValues m_SsoCustomGroupPropertyValues = null;
		/// <summary>
		/// Returns the main SsoCustomGroupPropertyValues collection.
		/// </summary>
		[Description("Returns the main SsoCustomGroupPropertyValues collection.")]
		[DispId(114000)]
		public SsoCustomGroupPropertyValues SsoCustomGroupPropertyValues
		{
			get{
				try{
					if (m_SsoCustomGroupPropertyValues == null && this.Identification() != System.Guid.Empty)
					{
						m_SsoCustomGroupPropertyValues = base.Root.Factory.CreateSsoCustomGroupPropertyValues(this, IsReadOnly);
						m_SsoCustomGroupPropertyValues.Init(WC_PREFIX + "IDCombAuthObj='" + this.Identification().ToString().ToUpper() + "'");
					}
					return m_SsoCustomGroupPropertyValues;
				}
				catch(Exception ex) { 
					throw new COMTreeException(ex); 
				}
			}
		}

		/// <summary>
		/// Get or set the validity object defineing the valid datetime range of the group
		/// </summary>
		[Description("Get or set the validity object defineing the valid datetime range of the group")]
		[DispId(50010)]
		public ValidityDate ValidityObject {
			
			set 
			{
				if(CanChange(true))
				{
					// Serializes the given object into m_Validity; a null value fails here when
					// the change is allowed.
					m_Validity = value.Serialize();
					SetChanged();
				}
			}

			get {
				OnAccess();
				// Each read deserializes a fresh object, so edits to it only reach the group when
				// it is assigned back.
				ValidityDate val = new ValidityDate();
				val.Deserialize(m_Validity);
				return val;
			}
		}
		#endregion
		#region PROTECTED METHODS
		[ComVisible(false)]
		public override Guid Identification() { 
			return m_ID;
		}
		internal override void Identification(Guid ID) {
			m_ID =ID;
		}
		internal override string IdentificationColumn() {
			return MEMBER_ID;
		}

		internal override bool IsSsoMember() {
			return OBJECTGROUP_SSO;
		}
		internal override bool MultipleParentType()
		{
			return true;
		}
		[ComVisible(false)]
		public override string IdentificationName() { 
			OnAccess();
			return m_Name;
		}

		[ComVisible(false)]
		public override string ObjectType() { 
			return OBJECT_TYPE;
		}

		[ComVisible(false)]
		public static string ObjectName() { 
			return OBJECT_TYPE;
		}

		protected override void RefreshCollections() {
			// Only collections already created are reloaded; ones not yet created will load on
			// their first access anyway.
			if(this.ID == Guid.Empty.ToString()) return;
			if (m_SsoCustomGroupManualGroups != null)
				m_SsoCustomGroupManualGroups.ForceRefresh();
			if (m_SsoCustomGroupRoles != null)
				m_SsoCustomGroupRoles.ForceRefresh();
			if (m_SsoCustomGroupPropertyValues != null)
				m_SsoCustomGroupPropertyValues.ForceRefresh();
		}

		protected override bool MakeNameUnique() 
		{
			return false;
		}

		protected internal override void Clear() 
		{
			// Dropping the cached collections makes the next access create them again for the
			// current ID.
			base.Clear ();
			m_SSOType = System.Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
			m_Original = null;
			m_Identifier = string.Empty;
			m_AccountDisabled = false;
			m_Validity = null;
			m_SsoCustomGroupManualGroups = null;
			m_SsoCustomGroupRoles = null;
			m_SsoCustomGroupPropertyValues = null;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// ID and SSOType go through DWConvertion.ToGuid on the column text, while Name and
			// Identifier are cast directly and so must not be DBNull.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_SSOType = DWConvertion.ToGuid(dr[MEMBER_SSOTYPE].ToString());
			m_Name =  (string)dr[MEMBER_NAME];
			// Description, Original and Validity turn a DBNull column into null.
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			if (!(dr[MEMBER_ORIGINAL] is System.DBNull))
				m_Original = (string)dr[MEMBER_ORIGINAL];
			else
				m_Original = null;
			m_Identifier = (string)dr[MEMBER_IDENTIFIER];
			m_AccountDisabled = DWConvertion.ToBoolean(dr[MEMBER_ACCOUNTDISABLED]);
			if (!(dr[MEMBER_VALIDITY] is System.DBNull))
				m_Validity = (string)dr[MEMBER_VALIDITY];
			else
				m_Validity = null;
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Lazy properties are loaded first so the array receives complete values.
			if(!LazyLoaded())
				LoadLazyProperties(true);
			// Each value goes into the slot of its column found by name; a missing column gives
			// IndexOf -1 and the assignment throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_SSOTYPE)] = m_SSOType;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ORIGINAL)] = m_Original;
			arr[dt.Columns.IndexOf(MEMBER_IDENTIFIER)] = m_Identifier;
			arr[dt.Columns.IndexOf(MEMBER_ACCOUNTDISABLED)] = m_AccountDisabled;
			arr[dt.Columns.IndexOf(MEMBER_VALIDITY)] = m_Validity;
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// Only evaluates IsValid; no fields of this type are filled here.
			bool isvalid = IsValid;
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid object saves nothing and still reports success.
			if (IsValid)
			{
				// The group itself is written only when checked out or new; otherwise only its
				// children are saved.
				if (IsCheckedout || IsNew)
				{
					// The group is saved before any child collection, and any step that returns
					// false ends the method, so later collections are not saved.
					if (!Update(throwException))
					{
						return false;
					}
				}
				if (this.m_SsoCustomGroupPropertyValues != null)
				{
					if (!m_SsoCustomGroupPropertyValues.UpdateChilds(recursive, throwException))
						return false;
				}
				// Manual groups are saved only on a recursive update, while property values and
				// roles are saved either way when they exist.
				if (recursive)
				{
					if (m_SsoCustomGroupManualGroups != null)
					{
						if (!m_SsoCustomGroupManualGroups.UpdateChilds(recursive, throwException))
							return false;
					}
				}
				if (this.m_SsoCustomGroupRoles != null)
				{
					if (!m_SsoCustomGroupRoles.UpdateChilds(recursive, throwException))
						return false;
				}
			}
			return true;
		}
		#endregion
	}
}
