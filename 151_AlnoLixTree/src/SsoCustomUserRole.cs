/*
 * Maps one row linking an SSO custom user (IDCombAuthObj) to a role (IDRole) onto a tree object.
 * RefreshMember reads the three GUID columns from a DataRow, and UpdateMember writes them back
 * into a row array at the positions of the table's columns. The SsoCustomUser and SsoRole
 * properties turn the stored IDs into objects: first through the root's cache, and otherwise by
 * loading a collection filtered on that ID. Their setters store the new ID only when CanChange
 * allows it and the value shares this object's root, and then mark the object changed.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.LogAPI;

namespace AlnoLix.Tree
{
	public class SsoCustomUserRole : DataObjectBase
	{
		internal const string CLASSNAME = "SsoCustomUserRole";
		internal const string OBJECT_TYPE = "SsoRoleAuthenticationObj";
		internal const Boolean OBJECTGROUP_SSO = true;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
		internal const string MEMBER_IDROLE = "IDRole";

		private System.Guid m_ID = System.Guid.Empty;
		/// <summary>
		/// Holds the user ID behind SsoCustomUserID and SsoCustomUser; while it is Guid.Empty, the
		/// SsoCustomUser getter throws EmptyMemberPropertyException.
		/// </summary>
		private System.Guid m_IDCombAuthObj = System.Guid.Empty;
		private System.Guid m_IDRole = System.Guid.Empty;

		#region Properties

		public static string Property_ID {get { return MEMBER_ID; } }
		public static string Property_IDCombAuthObj {
			get	{ return MEMBER_IDCOMBAUTHOBJ; } 
 
		}
		public static string Property_IDRole {
			get	{ return MEMBER_IDROLE; } 
 
		}
		#endregion

		#region Core

		/// <summary>
		/// These names must match the column names that RefreshMember reads and UpdateMember
		/// writes.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection members = new StringCollection();
			{
				members.Add(SsoCustomUserRole.MEMBER_ID);
				members.Add(SsoCustomUserRole.MEMBER_IDCOMBAUTHOBJ);
				members.Add(SsoCustomUserRole.MEMBER_IDROLE);
			}
			return members;
		}

		protected internal SsoCustomUserRole(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) 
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
            return MEMBER_ID;
        }

		internal override bool IsSsoMember()
		{
			return true;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		#endregion

		#region Methods

        public override String IdentificationName()
        {
            return string.Empty;
        }

		public override String ObjectType()
		{
			return SsoCustomUserRole.OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		protected override void RefreshCollections()
		{}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// This override resets only the two link IDs; m_ID is left for base.Clear to handle or
		/// keep.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDCombAuthObj = System.Guid.Empty;
			m_IDRole = System.Guid.Empty;
		}

        internal override bool SupportLazyLoading()
        {
            return false;
        }

		internal override void RefreshMember(DataRow dr)
		{
			// Each column is read through its string form, so the row must contain all three named
			// columns.
			m_ID = DWConvertion.ToGuid(dr[SsoCustomUserRole.MEMBER_ID].ToString());
			m_IDCombAuthObj = DWConvertion.ToGuid(dr[SsoCustomUserRole.MEMBER_IDCOMBAUTHOBJ].ToString());
			m_IDRole = DWConvertion.ToGuid(dr[SsoCustomUserRole.MEMBER_IDROLE].ToString());
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each column must exist in dt, because IndexOf returns -1 for an unknown name and
			// indexing arr with -1 throws.
			arr[dt.Columns.IndexOf(SsoCustomUserRole.MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(SsoCustomUserRole.MEMBER_IDCOMBAUTHOBJ)] = m_IDCombAuthObj;
			arr[dt.Columns.IndexOf(SsoCustomUserRole.MEMBER_IDROLE)] = m_IDRole;
		}

		protected override void UpdateMemberFinished()
		{}

		protected override void LoadLazy(DataRow dr, Boolean refresh)
		{
			// Nothing is loaded lazily here, which matches SupportLazyLoading returning false.
			if (!IsValid)
				return;
		}

		protected override void FreeUnchangedLazyProperties(Boolean recursive)
		{}

		internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
		{
			// An invalid object is skipped and reported as success.
			if( !IsValid )
				return true;
			// Only new or checked-out objects are written; unchanged ones return true without
			// calling Update.
			if( IsCheckedout || IsNew )
			{
				if( !this.Update(throwException) )
					return false;					
			}

			return true;
		}
		#endregion

		#region Properties

		public System.Guid ID { 
			get
			{
				return m_ID;
			}
		}

		public SsoCustomUserRoles Parent
		{
			get
			{
				OnAccess();
				return (SsoCustomUserRoles)m_Parent;
			}
		}

		public SsoCustomUserRoleHistories History
		{
			get
			{
				// A new history collection is created from the root's factory on every access.
				SsoCustomUserRoleHistories _so = this.Root().Factory.CreateSsoCustomUserRoleHistories(this.Root(), this);
				return _so;
			}
		}

		public System.Guid SsoCustomUserID { 
			get
			{
				return m_IDCombAuthObj;
			}
			// The internal setter bypasses CanChange and SetChanged, so it assigns the ID without
			// marking the object changed.
			internal set
			{
				m_IDCombAuthObj = value;
			}
		}

		public SsoCustomUser SsoCustomUser {
			get
			{
				if( m_IDCombAuthObj != System.Guid.Empty )
				{
					// The cache is checked first; if it holds another type or nothing under this
					// ID, the user is loaded instead.
					ITreeBase _so1 = Root().Cache.GetObject(m_IDCombAuthObj);
					if( _so1 is SsoCustomUser )
						return (SsoCustomUser)_so1;
   
					SsoCustomUsers _so2 = this.Root().Factory.CreateSsoCustomUsers(null, IsReadOnly);
					// The filter builds ID='<upper-case GUID>' after WC_PREFIX, and the loaded
					// collection is then indexed by the same ID.
					_so2.Init(DataObjectBase.WC_PREFIX + "ID='"+m_IDCombAuthObj.ToString().ToUpper()  + "'");
					return _so2[m_IDCombAuthObj];
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoCustomUser");
			}
			set
			{
				// When the root allows it, OnAccess runs before the change check, so the setter
				// works on current member data.
				if( Root().AllowSetterToRefreshMember )
					OnAccess();

				if( CanChange(true) )
				{
					if( value != null )
					{
						// A user from a different root is rejected, and both roots' CosID values
						// are reported in the exception.
						if( Root() == value.Root() )
							m_IDCombAuthObj = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("SsoCustomUser");

					// This is reached only after the ID was stored, because the null case and the
					// foreign-root case both throw.
					SetChanged();
				}
			}
		}

		public System.Guid SsoRoleID { 
			get
			{
				return m_IDRole;
			}
			// Like SsoCustomUserID's setter, this assigns directly, without the change check.
			internal set
			{
				m_IDRole = value;
			}
		}

		public SsoRole SsoRole {
			get
			{
				if( m_IDRole != System.Guid.Empty )
				{
					// Resolved the same way as SsoCustomUser: cache first, then a collection
					// filtered by the upper-case role ID.
					ITreeBase _so1 = Root().Cache.GetObject(m_IDRole);
					if( _so1 is SsoRole )
						return (SsoRole)_so1;
   
					SsoRoles _so2 = this.Root().Factory.CreateSsoRoles(null, IsReadOnly);
					_so2.Init(DataObjectBase.WC_PREFIX + "ID='"+m_IDRole.ToString().ToUpper()  + "'");
					return _so2[m_IDRole];
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoRole");
			}
			set
			{
				if( Root().AllowSetterToRefreshMember )
					OnAccess();

				// If CanChange returns false, the setter returns quietly and leaves m_IDRole
				// unchanged.
				if( CanChange(true) )
				{
					if( value != null )
					{
						if( Root() == value.Root() )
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
