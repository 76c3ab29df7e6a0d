using System;
using System.Collections.Specialized;
using System.Data;
using System.ComponentModel;

using AlnoLix.Tools;
using AlnoLix.Resource;
using AlnoLix.ServerAPI;
using AlnoLix.Tools.Log;
using System.ComponentModel.Design.Serialization;
using AlnoLix.ServerAPI.Database;
using System.Data.Common;
using System.Xml.Serialization;

// COS.Generated Class
// Do not modify this file
// 10.3.2 at 6. 2. 2026 12:45:45(UTC)
namespace AlnoLix.Tree
{
	/// <summary name="SsoManualUserRole">
	/// <para>
	/// Class represents record from table SsoManualUserRole
	/// </para>
	/// </summary>
	public class SsoManualUserRole : DataObjectBase
	{
		#region Public Methods

		#region Object Type Explicit Members

		#region Class CLASSNAME_DEFINITION
		/// <summary>
		/// Record linking an SsoManualUser, stored in column IDCombAuthObj, to an SsoRole, stored
		/// in column IDRole. CLASSNAME differs from OBJECT_TYPE, and ObjectType and ObjectName
		/// report OBJECT_TYPE. The object has no child collections, no lazily loaded properties and
		/// no unique-name rule.
		/// </summary>
		internal const string CLASSNAME = "SsoManualUserRole";
		#endregion

		#region Class OBJECT_TYPE_DEFINITION
		internal const string OBJECT_TYPE = "SsoRoleAuthenticationObj";
		#endregion

		#region Class OBJECTGROUP_SSO_DEFINITION
		internal const bool OBJECTGROUP_SSO = true;
		#endregion
		#endregion

		#region Members Reflection Support

		#region Constants for members
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
		internal const string MEMBER_IDROLE = "IDRole";
		#endregion

		private Guid m_ID;
		private Guid m_IDCombAuthObj;
		private Guid m_IDRole;

		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDCombAuthObj  { get  { return MEMBER_IDCOMBAUTHOBJ; }  }
		public static string Property_IDRole  { get  { return MEMBER_IDROLE; }  }

		/// <summary name="DataMembers">
		/// <para>
		/// Method return collection of object members for different puposes
		/// </para>
		/// </summary>
		/// <returns type="StringCollection">
		/// StringCollection
		/// </returns>
		internal override StringCollection DataMembers() { return new StringCollection{
			MEMBER_ID, MEMBER_IDCOMBAUTHOBJ, MEMBER_IDROLE};}

		#endregion

		#endregion

		#region Constructor, Init and Fill Methods

		/// <summary name="SsoManualUserRole">
		/// <para>
		/// Class constructor
		/// </para>
		/// </summary>
		/// <param name="Parent" type="AlnoLix.ServerAPI.DataCollectionBase">
		/// <para>
		/// Parent collection
		/// </para>
		/// </param>
		/// <param name="ReadOnly" type="bool">
		/// <para>
		/// Flag specifies if object will be read only
		/// </para>
		/// </param>
		protected internal SsoManualUserRole(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		#endregion

		#region SetProperty Methods


		#endregion

		#region Basic Info and Methods

		/// <summary name="Identification">
		/// <para>
		/// Returns the id of this object
		/// </para>
		/// </summary>
		/// <returns type="System.Guid">
		/// the object id
		/// </returns>
		public override Guid Identification() { return m_ID; }

		internal override void Identification(Guid ID ) { m_ID = ID; }

		/// <summary name="IdentificationColumn">
		/// Obtains the identification column name
		/// </summary>
		internal override String IdentificationColumn() { return MEMBER_ID; }

		/// <summary name="IsSsoMember">
		/// Returns indication if this object is member of collection for SSO authentication
		/// </summary>
		internal override bool IsSsoMember() { return true; }


		/// <summary name="MultipleParentType">
		/// Returns indication if this object's parent collection can store more than one type of member  
		/// </summary>
		internal override bool MultipleParentType() { return true; }

		/// <summary name="IdentificationName">
		/// <para>
		/// returns contructed identification string
		/// </para>
		/// </summary>
		/// <returns>
		/// Returns an empty string
		/// </returns>
		public override string IdentificationName(){
			return "";
		}

		/// <summary name="ObjectType">
		/// <para>
		/// returns the object type of COS.GEN object according to its class
		/// </para>
		/// </summary>
		/// <returns>
		/// name of the object type
		/// </returns>

		public override string ObjectType() 
		{
			return OBJECT_TYPE;
		}

		/// <summary name="ObjectName">
		/// <para>
		/// Method for static account of DW type of object
		/// </para>
		/// </summary>
		/// <returns type="String">
		/// String
		/// </returns>
		public static string ObjectName()  {
			return OBJECT_TYPE;
		}

		/// <summary name="RefreshCollections">
		/// <para>
		/// Initializes sub-collections of a new object; this object has none
		/// </para>
		/// </summary>
		protected override void RefreshCollections()
		{
		}


		/// <summary name="MakeNameUnique">
		/// <para>
		/// if set to true, every time a Name property is set, a trigger will force the name value to be unique
		/// </para>
		/// </summary>
		/// <returns type="bool">
		/// Boolean
		/// </returns>
		protected override bool MakeNameUnique() { return false; }

		/// <summary name="Clear">
		/// <para>
		/// Clear all properties
		/// </para>
		/// </summary>
		protected internal override void Clear()
		{
  			// Only the two reference IDs are reset after the base state. m_ID is kept, so the
  			// object keeps its identity.
  			base.Clear();
			m_IDCombAuthObj = Guid.Empty;
			m_IDRole = Guid.Empty;
		}
		#endregion

		#region Lazy Loading Methods

		/// <summary name="SupportLazyLoading">
		/// <para>
		/// Returns whether the object supports lazy loading of its properties
		/// </para>
		/// </summary>
		/// <returns type="System.Boolean">
		/// Boolean
		/// </returns>
		internal override bool SupportLazyLoading() { return false; }

		/// <summary name="RefreshMember">
		/// <para>
		/// Refresh from table SsoManualUserRole
		/// </para>
		/// </summary>
		/// <param name="dr" type="System.Data.DataRow">
		/// <para>
		/// Data row read from the database
		/// </para>
		/// </param>
		internal override void RefreshMember(DataRow dr)
		{
			// All three columns are read through their string form and converted by
			// DWConvertion.ToGuid.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDCombAuthObj = DWConvertion.ToGuid(dr[MEMBER_IDCOMBAUTHOBJ].ToString());
			m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
		}

		/// <summary name="UpdateMember">
		/// <para>
		/// Writes the member values into the row values used for the database update
		/// </para>
		/// </summary>
		/// <param name="dt" type="System.Data.DataTable">
		/// <para>
		/// Table holding the columns of the record
		/// </para>
		/// </param>
		/// <param name="arr" type="object[]">
		/// <para>
		/// Values of the row
		/// </para>
		/// </param>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each value goes to the position of its column name in dt. IndexOf returns -1 for a
			// missing column, and indexing with -1 throws, so dt must contain ID, IDCombAuthObj
			// and IDRole.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDCOMBAUTHOBJ)] = m_IDCombAuthObj;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
		}

		/// <summary name="UpdateMemberFinished">
		/// <para>
		/// Called after the update has finished
		/// </para>
		/// </summary>
		protected override void UpdateMemberFinished()	{}

		/// <summary name="LoadLazy">
		/// <para>
		/// Loads the lazily loaded properties of the object
		/// </para>
		/// </summary>
		/// <param name="dr" type="System.Data.DataRow">
		/// <para>
		/// Data row read from the database
		/// </para>
		/// </param>
		/// <param name="refresh" type="System.Boolean">
		/// <para>
		/// Flag whether the properties are refreshed
		/// </para>
		/// </param>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
				return;
		}

		/// <summary name="FreeUnchangedLazyProperties">
		/// <para>
		/// Frees lazily loaded properties that were not changed
		/// </para>
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive) {}
		#endregion

		#region CheckOut/Update

		/// <summary name="UpdateWithChildCollections">
		/// <para>
		/// Updates the object together with its child collections
		/// </para>
		/// </summary>
		/// <param name="recursive" type="System.Boolean">
		/// <para>
		/// Flag for recursive update
		/// </para>
		/// </param>
		/// <param name="throwException" type="System.Boolean">
		/// <para>
		/// Flag whether an exception is thrown on failure
		/// </para>
		/// </param>
		/// <returns type="System.Boolean">
		/// Boolean
		/// </returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Only a valid object that is checked out or new is written. Anything else returns
			// true without writing. There are no child collections, so recursive plays no part.
			// The result is false only when Update returns false.
			if (this.IsValid)
				if (this.IsCheckedout || this.IsNew)
					if (!this.Update(throwException))
						return false;
			return true;
		}
		#endregion

		#region Property Accessors


		public Guid ID { get { return m_ID; } }

		/// <summary name="Parent">
		/// <para>
		/// Returns the parent object of this object
		/// </para>
		/// </summary>
		/// <returns type="AlnoLix.Tree.SsoManualUserRoles">
		/// the PARENT type object
		/// </returns>
		public new SsoManualUserRoles Parent
		{
			get
			{
				OnAccess();
				return (SsoManualUserRoles)m_Parent;
			}
		}


		/// <summary name="History">
		/// Returns the history records of this object.
		/// </summary>
		public SsoManualUserRoleHistories History
		{
			get
			{
				// Each access asks the factory for a new history collection, so nothing is cached
				// between calls.
				SsoManualUserRoleHistories ssomanualuserroleHistories = this.Root().Factory.CreateSsoManualUserRoleHistories(Root(), this);
				return ssomanualuserroleHistories;
			}
		}


		/// <summary name="SsoManualUserID">
		/// ID of the referenced SsoManualUser, stored in column IDCombAuthObj.
		/// </summary>
		public Guid SsoManualUserID
		{
			get
			{
				// This returns the raw ID without loading the user. The internal setter bypasses
				// CanChange and SetChanged, unlike the SsoManualUser setter.
				return m_IDCombAuthObj;
			}
			internal set
			{
				m_IDCombAuthObj = value;
			}
		}


		/// <summary name="SsoManualUser">
		/// Referenced SsoManualUser object.
		/// </summary>
		public SsoManualUser SsoManualUser
		{
			get
			{
				// Lookup order is the root cache first, then a query by ID. An empty ID throws
				// EmptyMemberPropertyException.
				if (m_IDCombAuthObj != Guid.Empty)
				{
					ITreeBase tmp = Root().Cache.GetObject(m_IDCombAuthObj);
					if (tmp is SsoManualUser)
						return (SsoManualUser)tmp;
					else
					{
						SsoManualUsers users = Root().Factory.CreateSsoManualUsers(null, this.IsReadOnly);
						// The query collection has no parent and takes this object's read-only
						// flag. The Guid is upper-cased inside the filter text.
						users.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDCombAuthObj.ToString().ToUpper() + "'");
						// When the query finds nothing, the Guid indexer returns null or throws,
						// depending on IndexerThrowsException.
						return users[m_IDCombAuthObj];
					}
				}
				throw new EmptyMemberPropertyException(ObjectType(),Identification(),"SsoManualUser");
			}

			set
			{
				// OnAccess runs only when the root allows setters to refresh the member.
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				// When CanChange(true) is false, the assignment is silently skipped. A null value
				// or a value from another root throws. SetChanged is reached only after the ID has
				// been stored.
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
							m_IDCombAuthObj = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("SsoManualUser");
					SetChanged();
				}
			}
		}


		/// <summary name="SsoRoleID">
		/// ID of the referenced SsoRole, stored in column IDRole.
		/// </summary>
		public Guid SsoRoleID
		{
			get
			{
				// This returns the raw ID without loading the role. The internal setter bypasses
				// CanChange and SetChanged.
				return m_IDRole;
			}
			internal set
			{
				m_IDRole = value;
			}
		}


		/// <summary name="SsoRole">
		/// Referenced SsoRole object.
		/// </summary>
		public SsoRole SsoRole
		{
			get
			{
				// Same rules as SsoManualUser: cache first, then a query by ID, and an empty ID
				// throws.
				if (m_IDRole != Guid.Empty)
				{
					ITreeBase tmp = Root().Cache.GetObject(m_IDRole);
					if (tmp is SsoRole)
						return (SsoRole)tmp;
					else
					{
						SsoRoles roles = Root().Factory.CreateSsoRoles(null, this.IsReadOnly);
						roles.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
						return roles[m_IDRole];
					}
				}
				throw new EmptyMemberPropertyException(ObjectType(),Identification(),"SsoRole");
			}

			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				// Same rules as the SsoManualUser setter: a skip when the object cannot change, a
				// throw on null or a foreign root, and SetChanged only after assignment.
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
							m_IDRole = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("SsoRole");
					SetChanged();
				}
			}
		}

		#endregion
	}

}
