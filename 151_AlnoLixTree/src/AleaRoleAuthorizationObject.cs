/*
 * Holds one link record tying a role ID to an authorization-object ID, alongside the record's own
 * ID. RefreshMember copies a DataRow into three Guid fields, and UpdateMember writes them back
 * into an object array. Both use the member-name constants as column names. The AleaRole and
 * AuthorizationObject properties resolve the stored IDs to objects, first through the root's cache
 * and then by loading a collection filtered on that ID. Their setters store only the target's
 * identification after checking that it shares this object's root, and then flag the object as
 * changed.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Object linking a role to an authorization object.
	/// </summary>
    public class AleaRoleAuthorizationObject : DataObjectBase
	{
		/* Internal name of class */
		internal const string CLASSNAME = "AleaRoleAuthorizationObject";

		/* Types of addressable items */
		internal const string OBJECT_TYPE = "ModelRoleAuthorizationObject";

		/* Is member object saved in SSO? */
		internal const bool OBJECTGROUP_SSO = false;

		/* Properties */
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDROLE = "IDRole";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";

        /* Values for static properties */
        private Guid m_ID;
        private Guid m_IDRole;
        private Guid m_IDAuthorizationObject;

        public static string Property_ID
        {
            get
            {
                return AleaRoleAuthorizationObject.MEMBER_ID;
            }
        }
        public static string Property_IDRole
        {
            get
            {
                return AleaRoleAuthorizationObject.MEMBER_IDROLE;
            }
        }
        public static string Property_IDAuthorizationObject
        {
            get
            {
                return AleaRoleAuthorizationObject.MEMBER_IDAUTHORIZATIONOBJECT;
            }
        }

        /* Publish property list */
		internal override StringCollection DataMembers()
		{
            // These three names are also the column names read in RefreshMember and written in
            // UpdateMember, so a new field has to be added in all three places.
            StringCollection membernames = new StringCollection();

            membernames.Add(AleaRoleAuthorizationObject.MEMBER_ID);
            membernames.Add(AleaRoleAuthorizationObject.MEMBER_IDROLE);
            membernames.Add(AleaRoleAuthorizationObject.MEMBER_IDAUTHORIZATIONOBJECT);

			return membernames;
		}

		/* Constructor */
        protected internal AleaRoleAuthorizationObject(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
		{
		}

		public override Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Apart from RefreshMember, this is the only way m_ID gets set, because the public ID
		/// property has no setter.
		/// </summary>
		internal override void Identification(Guid ID)
		{
			this.m_ID = ID;
		}

		/* Where identification resides */
		internal override string IdentificationColumn()
		{
			return AleaRoleAuthorizationObject.MEMBER_ID;
		}

		/* Is member part of sso */
		internal override bool IsSsoMember()
		{
			return false;
		}

		/* Multiple parent types */
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// The link has no name field, so it reports an empty name.
		/// </summary>
		public override string IdentificationName()
		{
			return string.Empty;
		}

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

        public static string ObjectName()
        {
            return AleaRoleAuthorizationObject.OBJECT_TYPE;
        }

		protected override void RefreshCollections()
		{
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected override internal void Clear()
		{
			// The base state is cleared first; m_ID is left as is, and only the two link IDs go
			// back to Guid.Empty.
			base.Clear();

			m_IDRole = Guid.Empty;
			m_IDAuthorizationObject = Guid.Empty;
		}

		/* Support lazy load of members */
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/* Refresh of a member */
		internal override void RefreshMember(DataRow dr)
		{
			// Each value is converted through its string form, so the row's cell type does not
			// have to be Guid.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
            // Each slot is found by column name rather than position. DataColumnCollection.IndexOf
            // returns -1 for a missing column, and writing at -1 throws IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
		}

		protected override void UpdateMemberFinished()
		{
		}

		/* WARNING: Input DataRow is attached to a datatable and will not be freed */
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// There are no child collections, so only this object is saved. It counts as success when
		/// the object is invalid or neither checked out nor new, and fails only when Update returns
		/// false.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			/* Update ourselfs */
			if (this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
				{
					if (this.Update(throwException) == false) return false;
				}
			}

			return true;
		}

        public System.Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        public AleaRoleAuthorizationObjects Parent
        {
            get
            {
                /* Test this object, because object may have become stale */
                this.OnAccess();
                // The cast throws InvalidCastException if the object was created under a different
                // collection type.
                return (AleaRoleAuthorizationObjects)this.m_Parent;
            }
        }

        public AleaRoleAuthorizationObjectHistories History
        {
            get
            {
                // A new history collection is built through the factory on every read; nothing is
                // cached here.
                AleaRoleAuthorizationObjectHistories members = Root().Factory.CreateAleaRoleAuthorizationObjectHistories(this.Root(), this);
                return members;
            }
        }

        public System.Guid AleaRoleID
        {
            get
            {
                return m_IDRole;
            }
            // Unlike the AleaRole setter, this writes the raw ID with no root check and no
            // SetChanged call.
            internal set
            {
                m_IDRole = value;
            }
        }

        public AleaRole AleaRole
        {
            get
            {
                // Guid.Empty means no role is linked, and the getter throws instead of returning
                // null.
                if (m_IDRole != Guid.Empty)
                {
                    /* Load from cache if possible */
                    ITreeBase obj2 = this.Root().Cache.GetObject(m_IDRole);
                    if (obj2 is AleaRole) return (AleaRole)obj2;

                    AleaRoles members = this.Root().Factory.CreateAleaRoles(null, this.IsReadOnly);
                    // Guid.ToString gives lowercase hex with hyphens, so the ID is uppercased
                    // before it is quoted into the ID filter.
                    members.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                    // If no row matched, the collection indexer returns null, or throws when the
                    // root's IndexerThrowsException is set.
                    return members[m_IDRole];
                }
                else throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AleaRole");
            }
            set
            {
                // The object is re-read before the change only when the root allows setters to
                // refresh.
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
                // When CanChange returns false, nothing is stored and SetChanged is not called.
                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        // A role from another root is rejected; only its identification is kept,
                        // not the object reference.
                        if (this.Root() == value.Root())
                        {
                            m_IDRole = value.Identification();
                        }
                        else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                    }
                    else throw new DWCoreEmptyArgumentException("AleaRole");

                    this.SetChanged();
                }
            }
        }


        public System.Guid AuthorizationObjectID
        {
            get
            {
                return m_IDAuthorizationObject;
            }
            internal set
            {
                m_IDAuthorizationObject = value;
            }
        }

        /// <summary>
        /// Follows the same cache-then-load lookup and the same setter checks as AleaRole, applied
        /// to the authorization-object ID.
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                if (m_IDAuthorizationObject != Guid.Empty)
                {
                    /* Load from cache if possible */
                    ITreeBase obj2 = this.Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (obj2 is AuthorizationObject) return (AuthorizationObject)obj2;

                    AuthorizationObjects members = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
                    members.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                    return members[m_IDAuthorizationObject];
                }
                else throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AuthorizationObject");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDAuthorizationObject = value.Identification();
                        }
                        else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                    }
                    else throw new DWCoreEmptyArgumentException("AuthorizationObject");

                    this.SetChanged();
                }
            }
        }
	}
}
