#region

using System;
using System.Collections.Specialized;
using System.Data;
using ZalneZa.Common;
using AlnoLix;
using AlnoLix.Tools;

#endregion

namespace AlnoLix.Tree
{
	/// <summary>An instance of a SsoRolePermission-object.</summary>
	public class SsoRolePermission : DataObjectBase
	{
		#region Constants

		internal const string CLASSNAME = "SsoRolePermission";
		internal const string OBJECT_TYPE = "SsoRolePermission";
		/// <summary>
		/// Marks this type as part of the sign-on object group, unlike the dashboard types.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = true;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPERM = "IDPerm";
		internal const string MEMBER_IDROLE = "IDRole";

		#endregion

		#region Members

		private ObjectId _id;
		private Guid m_ID;
		private Guid m_IDPerm;
		private Guid m_IDRole;

		#endregion

		#region Properties

		/// <summary>Constant for the ID-property. Useful when constructing where-clauses</summary>
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		/// <summary>Constant for the IDPerm-property. Useful when constructing where-clauses</summary>
		public static string Property_IDPerm
		{
			get { return MEMBER_IDPERM; }
		}

		/// <summary>Constant for the IDRole-property. Useful when constructing where-clauses</summary>
		public static string Property_IDRole
		{
			get { return MEMBER_IDROLE; }
		}

		#endregion

		#region Internal

		internal override StringCollection DataMembers()
		{
			StringCollection sList = new StringCollection();
			sList.Add(MEMBER_ID);
			sList.Add(MEMBER_IDPERM);
			sList.Add(MEMBER_IDROLE);
			return sList;
		}

		#endregion

		#region Constructors

		/// <summary>Constructor for collection, not to be used.</summary>
		protected internal SsoRolePermission(DataCollectionBase<SsoRolePermission> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		#endregion

		#region Implementation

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

		public override string IdentificationName()
		{
			return "";
		}

		#endregion

		#region Public

		/// <summary>Returns the ServerAPI-type of the current instance.</summary>
		/// <returns>Returns the ServerAPI-type of the current instance.</returns>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>Get the objecttype.</summary>
		/// <returns>Object type.</returns>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		#endregion

		protected override void RefreshCollections()
		{
			if (ID.Equals(Guid.Empty))
				return;
		}

		/// <summary>Ensure unique name by modifing name if the name already exists in another instance.</summary>
		/// <returns>true if changed name</returns>
		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear()
		{
			base.Clear();
			m_IDPerm = Guid.Empty;
			m_IDRole = Guid.Empty;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Each column is read through ToString before Guid conversion.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDPerm = DWConvertion.ToGuid(dr[MEMBER_IDPERM].ToString());
			m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
		}

		/// <summary>
		/// A column missing from the table gives IndexOf -1 and this assignment throws.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPERM)] = m_IDPerm;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
				return;
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Only valid items that are checked out or new are written; anything else counts as
		/// success without a save.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}
			}
			return true;
		}

		#region Properties

		/// <summary>Gets the unique ID</summary>
		/// <value>Guid</value>
		public Guid ID
		{
			get { return m_ID; }
		}

		/// <summary>Gets the unique Object-ID</summary>
		/// <value>ObjectID</value>
		public ObjectId Oid
		{
			// The ObjectId is built once and then reused.
			get { return _id ?? (_id = new ObjectId(m_ID)); }
		}

		/// <summary>Returns the historyobject related to this object.</summary>
		/// <value>SsoRolePermissionHistories</value>
		public SsoRolePermissionHistories History
		{
			// A new histories object is built on every read.
			get
			{
				SsoRolePermissionHistories hist = Root().Factory.CreateSsoRolePermissionHistories(Root(), this);
				return hist;
			}
		}

		/// <summary>The ID that this instance just has as a member reference (not exists in DB?).</summary>
		/// <value>Guid</value>
		public Guid SsoPermissionID
		{
			get { return m_IDPerm; }
			// The internal setter skips CanChange and SetChanged, so a change made here is not
			// marked for saving.
			internal set { m_IDPerm = value; }
		}

		/// <summary>The SsoPermission-object that this instance just has a member reference to.</summary>
		/// <value>SsoPermission</value>
		public SsoPermission SsoPermission
		{
			get
			{
				// An empty permission id throws rather than giving null.
				if (!m_IDPerm.Equals(Guid.Empty))
				{
					ITreeBase o = Root().Cache.GetObject(m_IDPerm);
					if (o is SsoPermission)
					{
						return (SsoPermission) o;
					}
					SsoPermissions objs = Root().Factory.CreateSsoPermissions(null, IsReadOnly);
					objs.Init(WC_PREFIX + "ID='" + m_IDPerm.ToString().ToUpper() + "'");
					return objs[m_IDPerm];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoPermission");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// The permission must share this object's root; otherwise the setter
						// throws and stores nothing.
						if (Root() == value.Root())
							m_IDPerm = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
							                                              ObjectType(), Root().CosID,
							                                              value.Root().CosID);
					}
					else
					{
						throw new DWCoreEmptyArgumentException("SsoPermission");
					}
					SetChanged();
				}
			}
		}

		/// <summary>The ID that this instance just has as a member reference (not exists in DB?).</summary>
		/// <value>Guid</value>
		public Guid SsoRoleID
		{
			get { return m_IDRole; }
			internal set { m_IDRole = value; }
		}

		/// <summary>The SsoRole-object that this instance just has a member reference to.</summary>
		/// <value>SsoRole</value>
		public SsoRole SsoRole
		{
			get
			{
				// An empty role id throws rather than giving null.
				if (!m_IDRole.Equals(Guid.Empty))
				{
					ITreeBase o = Root().Cache.GetObject(m_IDRole);
					if (o is SsoRole)
					{
						return (SsoRole) o;
					}
					SsoRoles objs = Root().Factory.CreateSsoRoles(null, IsReadOnly);
					objs.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
					return objs[m_IDRole];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoRole");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// The role must share this object's root; otherwise the setter throws and
						// stores nothing.
						if (Root() == value.Root())
							m_IDRole = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
							                                              ObjectType(), Root().CosID,
							                                              value.Root().CosID);
					}
					else
					{
						throw new DWCoreEmptyArgumentException("SsoRole");
					}
					SetChanged();
				}
			}
		}

		#endregion
	}
}
