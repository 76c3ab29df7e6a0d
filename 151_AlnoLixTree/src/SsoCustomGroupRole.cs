using System;
using System.Data;

using AlnoLix.Replication;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Record linking an SsoCustomGroup to an SsoRole. Its object type string is
	/// SsoRoleAuthenticationObj, not the class name, and ObjectType and ObjectName both return that
	/// string.
	/// </summary>
	public class SsoCustomGroupRole : DataObjectBase
	{
		internal const string CLASSNAME = "SsoCustomGroupRole";
		/// <summary>ObjectType</summary>
		internal const string OBJECT_TYPE = "SsoRoleAuthenticationObj";
		/// <summary>Is SSO ObjectGroup</summary>
		internal const bool OBJECTGROUP_SSO = true;

		#region Private members
		internal const string MEMBER_ID = "ID";
		private System.Guid m_ID;
		/// <summary>
		/// The IDCombAuthObj column holds the SsoCustomGroup ID that SsoCustomGroupID exposes.
		/// Property_IDCombAuthObj returns this column name, not the property name.
		/// </summary>
		internal const string MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
		private System.Guid m_IDCombAuthObj;
		/// <summary>
		/// The IDRole column backs SsoRoleID and the SsoRole property.
		/// </summary>
		internal const string MEMBER_IDROLE = "IDRole";
		private System.Guid m_IDRole;
		#endregion
		#region Public property methods
		/// <summary>Returns property name for type Guid</summary>
		public static string Property_ID { //!!pattern-alias:Name [OBJECTSSO]-[CLASSNAME]_[SYSTEMTYPE]
			get { return MEMBER_ID; } // Pattern: [SYSTEMTYPE]-[VISUALNAME]
		}
		/// <summary>Returns property name for type Guid</summary>
		public static string Property_IDCombAuthObj { //!!pattern-alias:IDSsoCustomGroup [OBJECTSSO]-[CLASSNAME]_[SYSTEMTYPE]
			get { return MEMBER_IDCOMBAUTHOBJ; } // Pattern: [SYSTEMTYPE]-[VISUALNAME]
		}
		/// <summary>Returns property name for type Guid</summary>
		public static string Property_IDRole { //!!pattern-alias:IDSsoRole [OBJECTSSO]-[CLASSNAME]_[SYSTEMTYPE]
			get { return MEMBER_IDROLE; } // Pattern: [SYSTEMTYPE]-[VISUALNAME]
		}
		#endregion

		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			// The list must match the columns used in RefreshMember and UpdateMember.
			return new System.Collections.Specialized.StringCollection() {
				MEMBER_ID,
				MEMBER_IDCOMBAUTHOBJ,
				MEMBER_IDROLE
			};
		}

		#region Constructors

		/// <summary>Constructor</summary>
		protected internal SsoCustomGroupRole(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		#endregion

		#region Public methods
		/// <summary>See base method.</summary>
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

		/// <summary>
		/// True puts this record in the SSO object group.
		/// </summary>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{//!!multipleparenttype-noindex
			return true;
		}

		/// <summary>Returns the unique identification name of the object, if any.</summary>
		/// <returns>A unique Name String value or empty.</returns>
		public override string IdentificationName()
		{
			return string.Empty;
		}

		/// <summary>See base method.</summary>
		public override string ObjectType() 
		{ 
			return OBJECT_TYPE; 
		}
		/// <summary>
		/// This is a convenience method.
		/// Can be used if a DataObject should be accessed without having an instance of it.
		/// </summary>
		public static string ObjectName() 
		{
			return OBJECT_TYPE;
		}
		#endregion

		#region DataObjectBase constraints methods
		/// <summary>See base method.</summary>
		protected override void RefreshCollections()
		{
		}

		protected override bool MakeNameUnique()
		{//!!makenameunique-noindex
			return false;
		}

		#endregion

		#region DataObjectBase internal methods
		/// <summary>Clear object members.</summary>
		protected internal override void Clear()
		{
			base.Clear();
			// Reset links make the SsoCustomGroup and SsoRole getters throw
			// EmptyMemberPropertyException until they are set again.
			m_IDCombAuthObj = System.Guid.Empty;
			m_IDRole = System.Guid.Empty;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>See base method.</summary>
		/// <remarks>NEVER MODIFY THIS METHOD UNLESS YOU MODIFY THE PARENT VERSION!</remarks>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDCombAuthObj = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDCOMBAUTHOBJ].ToString());
			m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
		}

		/// <summary>See base method.</summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			// A column missing from dt gives index -1 and throws here.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDCOMBAUTHOBJ)] = m_IDCombAuthObj;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
		}

		/// <summary>
		/// This method is called after the UpdateMember method has completed for all
		/// objects in the DWCore.
		/// This allows objects to store extra information from changes made
		/// in the current session and still be available in the following
		/// AfterObjectsUsed method call.
		/// </summary>
		/// <remarks>Do not use this method unless you fully understand it's purpose</remarks>
		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>Lazy load object.</summary>
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			if(IsValid)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Records that are not checked out and not new are skipped and reported as success.
			if(IsValid && (IsCheckedout || IsNew))
			{
				if(!Update(throwException))
					return false;
			}
			return true;
		}		
		#endregion

		#region Public properties

		/// <summary>Unique identification value.</summary>
		public System.Guid ID 
		{ 
			get { return m_ID; }	
		}

		/// <summary>Parent SsoCustomGroupRoles object.</summary>
		public SsoCustomGroupRoles Parent 
		{
			get 
			{ 
				OnAccess();
				return (SsoCustomGroupRoles)m_Parent; 
			}
		}

		/// <summary>Histories collection.</summary>
		public SsoCustomGroupRoleHistories History 
		{
			get 
			{
				// A new history collection is built on every access.
				SsoCustomGroupRoleHistories retObj = Root().Factory.CreateSsoCustomGroupRoleHistories(Root(), this);
				return retObj;
			}
		}

		/// <summary>Unique ID to the associated SsoCustomGroup object.</summary>
		public System.Guid SsoCustomGroupID 
		{
			get 
			{ 
				return m_IDCombAuthObj; 
			}
			// Internal write with no CanChange check, no root check and no SetChanged.
			internal set
			{
				m_IDCombAuthObj = value;
			}
		}
		/// <summary>Associated SsoCustomGroup object.</summary>
		public SsoCustomGroup SsoCustomGroup
		{
			get
			{
				if(m_IDCombAuthObj != System.Guid.Empty)
				{
					// The cache is tried first. A miss or a wrong type loads a one-row collection
					// filtered on the upper-cased GUID.
					ITreeBase retObj = Root().Cache.GetObject(m_IDCombAuthObj);
					if(retObj is SsoCustomGroup)
						return (SsoCustomGroup)retObj;
					else
					{
						SsoCustomGroups aCollection = Root().Factory.CreateSsoCustomGroups(null, IsReadOnly);
						aCollection.Init(WC_PREFIX + "ID='"+m_IDCombAuthObj.ToString().ToUpper()+"'");
						
						return aCollection[m_IDCombAuthObj];
					}
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoCustomGroup");
			}
			set
			{
				// The refresh runs only when the root allows setters to refresh members.
				if (Root().AllowSetterToRefreshMember)
					OnAccess();	
				if(CanChange(true))
				{
					if(value != null)
					{
						// Group and record must share one root. Otherwise both CosIDs are reported
						// and the stored ID is unchanged.
						if(Root() != value.Root())
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						else
							m_IDCombAuthObj = value.Identification();
					}
					else
						throw new DWCoreEmptyArgumentException("SsoCustomGroup");
					// Reached only after assignment. Null and root-mismatch cases throw before
					// this line.
					SetChanged();
				}
				
			}
		}

		/// <summary>Unique ID to the associated SsoRole object.</summary>
		public System.Guid SsoRoleID 
		{
			get 
			{ 
				return m_IDRole; 
			}
			internal set
			{
				m_IDRole = value;
			}
		}
		/// <summary>Associated SsoRole object.</summary>
		public SsoRole SsoRole
		{
			get
			{
				if(m_IDRole != System.Guid.Empty)
				{
					// A cache miss or an object of another type falls back to a filtered SsoRoles
					// load.
					ITreeBase retObj = Root().Cache.GetObject(m_IDRole);
					if(retObj is SsoRole)
						return (SsoRole)retObj;
					else
					{
						SsoRoles aCollection = Root().Factory.CreateSsoRoles(null, IsReadOnly);
						aCollection.Init(WC_PREFIX + "ID='"+m_IDRole.ToString().ToUpper()+"'");
						
						return aCollection[m_IDRole];
					}
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoRole");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();	
				if(CanChange(true))
				{
					if(value != null)
					{
						// Role and record must share one root. On a mismatch the stored ID is
						// kept.
						if(Root() != value.Root())
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						else
							m_IDRole = value.Identification();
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
