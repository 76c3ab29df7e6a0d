/*
 * Maps one link row onto a DataObjectBase subclass: the row ties a dashboard-catalog role
 * permission to a registered application, using three Guid columns. Those columns are its own ID
 * and two foreign keys. The base class drives the cycle: it reads a row through RefreshMember,
 * writes values back through UpdateMember into an array indexed by column name, and calls Clear to
 * reset the object. Each foreign-key property first looks up its Guid in the root's object cache.
 * On a miss, it loads a one-row collection filtered on that ID. LoadLazy and
 * FreeUnchangedLazyProperties hold nothing, so RefreshMember reads every column.
 */
using System;
using System.Collections.Specialized;

using ZalneZa.Common;
using ZalneZa.Common.Application;

using AlnoLix.Tools;


namespace AlnoLix.Tree
{
	/// <summary>
	///  Definition class for DashboardCatalogRegisterredRolePermission business object.
	/// </summary>
	public class DashboardCatalogRegisterredRolePermission : DataObjectBase
	{
		/// <summary>
		/// Public static names of the three data columns, so callers outside the assembly can name
		/// a column without the internal MEMBER_ constants.
		/// </summary>
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		public static string Property_IDRolePerm
		{
			get { return MEMBER_IDROLEPERM; }
		}

		public static string Property_IDRegisterredApplication
		{
			get { return MEMBER_IDREGISTERREDAPPLICATION; }
		}

		/// <summary>
		/// These constants hide the base class members of the same name. The MEMBER_ values are the
		/// exact column names used to read DataRow cells and to find array indices in UpdateMember.
		/// </summary>
		internal new const string CLASSNAME = "DashboardCatalogRegisterredRolePermission";
		internal new const string OBJECT_TYPE = "RegisterredModelRolePermission";
		internal new const bool OBJECTGROUP_SSO = false;
		internal new const string MEMBER_ID = "ID";
		internal new const string MEMBER_IDROLEPERM = "IDRolePerm";
		internal new const string MEMBER_IDREGISTERREDAPPLICATION = "IDRegisterredApplication";

		/// <summary>
		/// Holds the ObjectId wrapper that Oid builds from m_ID on its first read.
		/// </summary>
		private ZalneZa.Common.ObjectId _id;
		private System.Guid m_ID;
		private Guid m_IDRolePerm;
		private Guid m_IDRegisterredApplication;

		/// <summary>
		/// Builds a new list of the column names on every call, in the order ID, IDRolePerm,
		/// IDRegisterredApplication.
		/// </summary>
		internal override StringCollection DataMembers()
		{

			StringCollection dataMembers = new StringCollection();
			dataMembers.Add(DashboardCatalogRegisterredRolePermission.MEMBER_ID);
			dataMembers.Add(DashboardCatalogRegisterredRolePermission.MEMBER_IDROLEPERM);
			dataMembers.Add(DashboardCatalogRegisterredRolePermission.MEMBER_IDREGISTERREDAPPLICATION);
            return dataMembers;
		}

		protected internal DashboardCatalogRegisterredRolePermission(DataCollectionBase<DashboardCatalogRegisterredRolePermission> Parent,
			bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// m_ID is the key other objects store when they point here. For example, the reference
		/// setters elsewhere copy value.Identification() into their own foreign-key fields.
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
			return DashboardCatalogRegisterredRolePermission.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// The table has no Name column, so an empty string is returned as the display name.
		/// </summary>
		public override string IdentificationName()
		{
			return "";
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
			if (this.ID != Guid.Empty)
			{

			}
		}

		/// <summary>
		/// Returns false, since there is no name to keep unique.
		/// </summary>
		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Runs the base reset, then sets both foreign keys to Guid.Empty. m_ID is not touched
		/// here.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			//  When clear is called the object needs to be reset
			//  Set all the foreign member keys to empty
			//  Set member for DashboardCatalogRolePermission to be empty guid
			m_IDRolePerm = Guid.Empty;

			//  Set member for RegisterredApplication to be empty guid
			m_IDRegisterredApplication = Guid.Empty;

		}

		/// <summary>
		/// Returns false, which matches the LoadLazy and FreeUnchangedLazyProperties overrides
		/// below: neither has a property to load or free.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(System.Data.DataRow dr)
		{
			((DashboardCatalogRegisterredRolePermission)this).m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

			// Each cell is turned into text and parsed by DWConvertion.ToGuid. There is no DBNull
			// check for any of the three columns, unlike the nullable keys in DashboardTheme.
			m_IDRolePerm = DWConvertion.ToGuid(dr[MEMBER_IDROLEPERM].ToString());

			m_IDRegisterredApplication = DWConvertion.ToGuid(dr[MEMBER_IDREGISTERREDAPPLICATION].ToString());

		}

		/// <summary>
		/// Each value goes to the index of its named column in dt, so the table's column order does
		/// not matter. Guid.Empty is written as a Guid, not as DBNull.
		/// </summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDROLEPERM)] = m_IDRolePerm;
			arr[dt.Columns.IndexOf(MEMBER_IDREGISTERREDAPPLICATION)] = m_IDRegisterredApplication;
		}

		protected override void UpdateMemberFinished()
		{
		}
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			if ((this.IsValid))
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{

		}

		/// <summary>
		/// Saves only when the object is valid and is checked out or new. It returns false only
		/// when Update fails; in every other case, including an invalid object, it returns true.
		/// There are no child collections to walk.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if ((this.IsValid))
			{
				if (this.IsCheckedout || this.IsNew)
				{

					if (!(this.Update(throwException)))
					{
						return false;
					}
				}


			}
			return true;
		}

		public Guid ID
		{
			get { return m_ID; }
		}

		/// <summary>
		/// ID as ObjectID type
		/// </summary>
		public ZalneZa.Common.ObjectId Oid
		{
			get
			{
				// The wrapper is created once and then reused on later reads.
				if (_id == null)
				{
					_id = new ZalneZa.Common.ObjectId(this.m_ID);
				}
				return _id;
			}
		}

		/// <summary>
		/// The root's factory builds a new history collection on every read, with this object as
		/// parent, so keep the result rather than reading History repeatedly.
		/// </summary>
		public DashboardCatalogRegisterredRolePermissionHistories History
		{
			get
			{
				DashboardCatalogRegisterredRolePermissionHistories history = this.Root().Factory.CreateDashboardCatalogRegisterredRolePermissionHistories(this.Root(), this);
				return history;
			}
		}

		/// <summary>
		/// Raw foreign key. The getter does not call OnAccess. The internal setter skips CanChange
		/// and SetChanged.
		/// </summary>
		public Guid DashboardCatalogRolePermissionID
		{
			get
			{
				return this.m_IDRolePerm;
			}
			internal set
			{
				this.m_IDRolePerm = value;
			}
		}

		public DashboardCatalogRolePermission DashboardCatalogRolePermission
		{
			get
			{
				// Tries the root cache first. On a miss, it builds a filter on the ID column with
				// the upper-cased Guid text and indexes the resulting collection by the same Guid.
				// An empty key throws EmptyMemberPropertyException, so check
				// DashboardCatalogRolePermissionID first when the link may be unset.
				if (this.m_IDRolePerm != Guid.Empty)
				{
					ITreeBase obj = (this.Root().Cache.GetObject(this.m_IDRolePerm));
					if (obj is DashboardCatalogRolePermission) return (DashboardCatalogRolePermission)obj;
					global::AlnoLix.Tree.DashboardCatalogRolePermissions parentCollection = this.Root().Factory.CreateDashboardCatalogRolePermissions(null, this.IsReadOnly);
					parentCollection.Init(DataObjectBase.WC_PREFIX + DataObjectBase.MEMBER_ID + "='" + m_IDRolePerm.ToString().ToUpper() + "'");
					return parentCollection[this.m_IDRolePerm];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DashboardCatalogRolePermission");
			}
			set
			{
				if ((this.Root().AllowSetterToRefreshMember))
				{
					OnAccess();
				}
				// The key is stored and SetChanged is called only when CanChange(true) returns
				// true. Inside that branch, null throws DWCoreEmptyArgumentException and an object
				// from another root throws InconsistentMemberPropertyException, so the link always
				// names an object of this root.
				if (CanChange(true))
				{
					if (value != null)
					{
						if ((this.Root() == value.Root()))
						{
							m_IDRolePerm = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("DashboardCatalogRolePermission");
					}

					// Reached only after a valid key is stored. A throw above leaves the old key
					// in place and does not mark the object changed.
					SetChanged();
				}
			}
		}

		public Guid RegisterredApplicationID
		{
			get
			{
				return this.m_IDRegisterredApplication;
			}
			internal set
			{
				this.m_IDRegisterredApplication = value;
			}
		}

		/// <summary>
		/// Uses the same cache-then-query lookup, empty-key exception and same-root rule as
		/// DashboardCatalogRolePermission, applied to the registered application key.
		/// </summary>
		public RegisterredApplication RegisterredApplication
		{
			get
			{
				if (this.m_IDRegisterredApplication != Guid.Empty)
				{
					ITreeBase obj = (this.Root().Cache.GetObject(this.m_IDRegisterredApplication));
					if (obj is RegisterredApplication) return (RegisterredApplication)obj;
					global::AlnoLix.Tree.RegisterredApplications parentCollection = this.Root().Factory.CreateRegisterredApplications(null, this.IsReadOnly);
					parentCollection.Init(DataObjectBase.WC_PREFIX + DataObjectBase.MEMBER_ID + "='" + m_IDRegisterredApplication.ToString().ToUpper() + "'");
					return parentCollection[this.m_IDRegisterredApplication];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "RegisterredApplication");
			}
			set
			{
				if ((this.Root().AllowSetterToRefreshMember))
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						if ((this.Root() == value.Root()))
						{
							m_IDRegisterredApplication = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("RegisterredApplication");
					}

					SetChanged();
				}
			}
		}
	}
}
