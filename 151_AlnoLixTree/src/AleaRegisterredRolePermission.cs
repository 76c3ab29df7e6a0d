/*
 * Maps one database row with three Guid columns (its own ID, a role-permission ID and a
 * registered-application ID) onto a tree data object, a link between an AleaRolePermission and a
 * RegisterredApplication. RefreshMember copies a row into the private fields, and UpdateMember
 * writes them back into a row array by column name. The two navigation properties turn the stored
 * IDs into objects, first from the root's cache and otherwise by loading a filtered collection.
 * Their setters store only the target's ID and mark the object changed, so the row is written when
 * UpdateWithChildCollections runs.
 */
#region []
using System;
using System.Data;
using System.Collections.Specialized;

using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;
#endregion

namespace AlnoLix.Tree {
	using ServerAPI = AlnoLix.ServerAPI;
	#region AleaRegisterredRolePermission
	/// <summary>
	/// قالب اعمال محدودیت برای برنامه های دار ای اصالت
	/// </summary>
	public class AleaRegisterredRolePermission : DataObjectBase
	{
		internal const string CLASSNAME			= "AleaRegisterredRolePermission";
		/// <summary>
		/// ObjectType and the static ObjectName both return this value.
		/// </summary>
		internal const string OBJECT_TYPE		= "RegisterredModelRolePermission";
		internal const bool   OBJECTGROUP_SSO	= false;
	
		/// <summary>
		/// شناسه 
		/// </summary>
		internal const string MEMBER_ID					= "ID";
		/// <summary>
		/// These column names are shared by DataMembers, RefreshMember and UpdateMember, so each
		/// must match a column of the backing table.
		/// </summary>
		internal const string MEMBER_IDROLEPERM			= "IDRolePerm";
		internal const string MEMBER_IDREGISTERREDAPPLICATION = "IDRegisterredApplication";
		
		/// <summary>
		/// Guid.Empty means "not set": the navigation getters throw EmptyMemberPropertyException
		/// when their ID is still Empty.
		/// </summary>
		private System.Guid m_ID					= System.Guid.Empty;
		private System.Guid m_IDRolePerm			= System.Guid.Empty;
		private System.Guid m_IDRegisterredApplication = System.Guid.Empty;
		
		public static string Property_ID
		{
			get { return AleaRegisterredRolePermission.MEMBER_ID; }
		}
		public static string Property_IDRolePerm
		{
			get { return AleaRegisterredRolePermission.MEMBER_IDROLEPERM; }
		}
		public static string Property_IDRegisterredApplication
		{
			get { return AleaRegisterredRolePermission.MEMBER_IDREGISTERREDAPPLICATION; }
		}
		
		internal override StringCollection DataMembers()
		{
			// Lists the three persisted columns, the same set that RefreshMember reads and
			// UpdateMember writes.
			return new StringCollection() 
			{
				AleaRegisterredRolePermission.MEMBER_ID,
				AleaRegisterredRolePermission.MEMBER_IDROLEPERM,
				AleaRegisterredRolePermission.MEMBER_IDREGISTERREDAPPLICATION
			};
		}
		
		
		
		protected internal AleaRegisterredRolePermission(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{}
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
			return AleaRegisterredRolePermission.MEMBER_ID;
		}
		internal override bool IsSsoMember()
		{
			return AleaRegisterredRolePermission.OBJECTGROUP_SSO;
		}
		internal override bool MultipleParentType()
		{
			return true;
		}
	
		/// <summary>
		/// There is no name column, so the identification name is always empty.
		/// </summary>
		public override string IdentificationName()
		{
			return string.Empty;
		}
		public override string ObjectType()
		{
			return AleaRegisterredRolePermission.OBJECT_TYPE;
		}
		public static string ObjectName()
		{
			return AleaRegisterredRolePermission.OBJECT_TYPE;
		}
		
		
		protected override void RefreshCollections()
		{
		}
		
		protected override bool MakeNameUnique()
		{
			return false;
		}
		/// <summary>
		/// Resets only the two reference IDs after the base reset; m_ID is not touched here.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDRolePerm = System.Guid.Empty;
			m_IDRegisterredApplication = System.Guid.Empty;
		}
	
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		
		/// <summary>
		/// Each value goes through ToString and then DWConvertion.ToGuid, so the column's stored
		/// type does not matter as long as its text converts.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID				= DWConvertion.ToGuid(dr[AleaRegisterredRolePermission.MEMBER_ID].ToString());
			m_IDRolePerm		= DWConvertion.ToGuid(dr[AleaRegisterredRolePermission.MEMBER_IDROLEPERM].ToString());
			m_IDRegisterredApplication = DWConvertion.ToGuid(dr[AleaRegisterredRolePermission.MEMBER_IDREGISTERREDAPPLICATION].ToString());
		}
		
		/// <summary>
		/// Columns are located with IndexOf, which returns -1 for an absent name, so every one of
		/// the three columns must exist in dt.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(AleaRegisterredRolePermission.MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(AleaRegisterredRolePermission.MEMBER_IDROLEPERM)] = m_IDRolePerm;
			arr[dt.Columns.IndexOf(AleaRegisterredRolePermission.MEMBER_IDREGISTERREDAPPLICATION)] = m_IDRegisterredApplication;
		}
		protected override void UpdateMemberFinished()
		{
		}
	
		
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if(IsValid)
			{
			}
		}
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
		
		/// <summary>
		/// There are no child collections, so recursive is ignored; only a valid object that is
		/// checked out or new is saved, and every other case reports success.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid)
			{
				if(IsCheckedout || IsNew)
				{
					if(!Update(throwException))
						return false;
				}
			}
			return true;
		}
		/// <summary>
		/// شناسه 
		/// </summary>
		public System.Guid ID
		{
			get 
			{ 	
				return m_ID;
			}
		}
		public AleaRegisterredRolePermissions Parent
		{
			get 
			{
				OnAccess();
				return (AleaRegisterredRolePermissions)m_Parent;
			}
		}
		/// <summary>
		/// Builds a new history collection from the root factory on each read.
		/// </summary>
		public AleaRegisterredRolePermissionHistories History
		{
			get
			{
				AleaRegisterredRolePermissionHistories colled = this.Root().Factory.CreateAleaRegisterredRolePermissionHistories(this.Root(), this);
				return colled;
			}
		}
		
		/// <summary>
		/// شماره نقش عملیاتی
		/// </summary>
		public System.Guid AleaRolePermissionID
		{
			get
			{
				return m_IDRolePerm;
			}
			internal set
			{
				m_IDRolePerm = value;
			}
		}
		public AleaRolePermission AleaRolePermission
		{
			get
			{
				// Resolution order: the root cache by ID, then a read-only-matching collection
				// loaded with a where clause on the upper-cased Guid text, then the collection's
				// indexer.
				if (m_IDRolePerm != System.Guid.Empty)
				{
					ITreeBase cachedObject = this.Root().Cache.GetObject(m_IDRolePerm);
					if (cachedObject is AleaRolePermission)
					{
						return (AleaRolePermission)cachedObject;
					}
					else
					{
						AleaRolePermissions dataObjectFactory = this.Root().Factory.CreateAleaRolePermissions(null, this.IsReadOnly);
						dataObjectFactory.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRolePerm.ToString().ToUpper() + "'");
						return dataObjectFactory[m_IDRolePerm];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AleaRolePermission");
				}
			}
			set 
			{
				// If CanChange(true) is false the assignment is silently dropped and SetChanged is
				// not called.
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					if (value != null)
					{
						// The target must share this object's root; otherwise its ID is rejected
						// with an exception naming both roots' CosID.
						if (this.Root() == value.Root())
							m_IDRolePerm = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
					}
					else 
						throw new DWCoreEmptyArgumentException("AleaRolePermission");
					
					SetChanged();
				}
			}
		}
		/// <summary>
		/// شماره برنامه دارای
		/// </summary>
		public System.Guid RegisterredApplicationID
		{
			get
			{
				return m_IDRegisterredApplication;
			}
			internal set
			{
				m_IDRegisterredApplication = value;
			}
		}
		public RegisterredApplication RegisterredApplication
		{
			// Same cache-then-load lookup as AleaRolePermission, keyed on
			// m_IDRegisterredApplication.
			get
			{
				if (m_IDRegisterredApplication != System.Guid.Empty)
				{
					ITreeBase cachedObject = this.Root().Cache.GetObject(m_IDRegisterredApplication);
					if (cachedObject is RegisterredApplication)
					{
						return (RegisterredApplication)cachedObject;
					}
					else
					{
						RegisterredApplications dataObjectFactory = this.Root().Factory.CreateRegisterredApplications(null, this.IsReadOnly);
						dataObjectFactory.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRegisterredApplication.ToString().ToUpper() + "'");
						return dataObjectFactory[m_IDRegisterredApplication];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "RegisterredApplication");
				}
			}
			set 
			{
				// Follows the same checks as the AleaRolePermission setter: optional refresh,
				// CanChange gate, null rejection and same-root rule.
				if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
							m_IDRegisterredApplication = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
					}
					else 
						throw new DWCoreEmptyArgumentException("RegisterredApplication");
					
					SetChanged();
				}
			}
		}
	}
	#endregion
}
