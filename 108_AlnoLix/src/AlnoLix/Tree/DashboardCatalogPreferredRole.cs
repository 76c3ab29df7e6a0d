/*
 * Represents one stored record that links a dashboard catalog, an authorization object and a
 * dashboard catalog role through three Guid keys, alongside its own primary key. DataObjectBase
 * drives the row mapping: RefreshMember copies a DataRow into the fields, UpdateMember writes them
 * back into an object array by column name, and UpdateWithChildCollections saves only objects that
 * are checked out or new. Each reference property resolves its key first through the root's cache,
 * then through a newly built collection filtered on that key. Public setters pass through
 * CanChange, reject null and objects from another root, and end with SetChanged, while the
 * internal Guid setters assign directly.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Specialized;
using AlnoLix.Tools;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Threading;

namespace AlnoLix.Tree
{
	////////////////////////////////////////////////////////////////////////
	// DashboardCatalogPreferredRole
	////////////////////////////////////////////////////////////////////////
	public class DashboardCatalogPreferredRole : DataObjectBase
	{
        // This number is incremented every time the class is manually updated!!! 
        // It is used for analysing what software produced a certain xml entry.
        // GeneratedClassVersion=7


		// Class constants
		internal const string CLASSNAME								= "DashboardCatalogPreferredRole";
		/// <summary>
		/// Type string returned by both ObjectType and ObjectName and passed to the exceptions
		/// thrown by the reference getters; it differs from CLASSNAME.
		/// </summary>
		internal const string OBJECT_TYPE							= "PreferredModelRoleAuthorizationObject";
		/// <summary>
		/// Returned by IsSsoMember.
		/// </summary>
		internal const bool	OBJECTGROUP_SSO							= false;

		// Members



		internal const string MEMBER_ID								= "ID";

        /// <summary>
        /// Column names read by DataMembers, RefreshMember and UpdateMember alike, which keeps the
        /// three mapping methods in step.
        /// </summary>
        internal const string MEMBER_IDPROJECTORMODEL				= "IDProjectOrModel";

        internal const string MEMBER_IDAUTHORIZATIONOBJECT			= "IDAuthorizationObject";

        internal const string MEMBER_IDROLE							= "IDRole";

        // Member variables
		private global::ZalneZa.Common.ObjectId _id = null;
        /// <summary>
        /// Stays Guid.Empty until RefreshMember or the internal Identification overload assigns it.
        /// </summary>
        private System.Guid m_ID = System.Guid.Empty;					// PrimaryKey, NameConstraint, ExternalValue, NotNull

        /// <summary>
        /// Guid.Empty means no catalog is set, and the DashboardCatalog getter then throws instead
        /// of returning null.
        /// </summary>
        private System.Guid m_IDProjectOrModel = System.Guid.Empty;     // ExternalKey, BaseAssociation

        /// <summary>
        /// As with the catalog key, Guid.Empty makes the AuthorizationObject getter throw.
        /// </summary>
        private System.Guid m_IDAuthorizationObject = System.Guid.Empty;     // ExternalKey, BaseAssociation, OptionalContraint

        /// <summary>
        /// Guid.Empty makes the DashboardCatalogRole getter throw.
        /// </summary>
        private System.Guid m_IDRole = System.Guid.Empty;     // ExternalKey, BaseAssociation

		/// <summary>
		/// Accessor to the member names used in this class.
		/// </summary>
		public static string	Property_ID {get {return DashboardCatalogPreferredRole.MEMBER_ID;}}
		public static string	Property_IDProjectOrModel {get {return DashboardCatalogPreferredRole.MEMBER_IDPROJECTORMODEL;}}
		public static string	Property_IDAuthorizationObject {get {return DashboardCatalogPreferredRole.MEMBER_IDAUTHORIZATIONOBJECT;}}
		public static string	Property_IDRole {get {return DashboardCatalogPreferredRole.MEMBER_IDROLE;}}



		// intern (called by DataObjectBase)
		internal override StringCollection DataMembers()
		{
			// A new collection is built on each call, listing the same four names that
			// UpdateMember writes.
			return new StringCollection() {
			DashboardCatalogPreferredRole.MEMBER_ID,
			DashboardCatalogPreferredRole.MEMBER_IDPROJECTORMODEL,
			DashboardCatalogPreferredRole.MEMBER_IDAUTHORIZATIONOBJECT,
			DashboardCatalogPreferredRole.MEMBER_IDROLE		};
		}

        // ********************
        // Constructor
        // ********************
        protected internal DashboardCatalogPreferredRole (DataCollectionBase<DashboardCatalogPreferredRole> Parent, bool ReadOnly)
            :base(Parent, ReadOnly)
		{
			// Initializing members
		}

		public override System.Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Oid keeps the ObjectId built on its first read, so a value assigned here after that read
		/// is not reflected in Oid.
		/// </summary>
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
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			// Returns true, as ProjectSharedStringValue does.
			return true;
		}

		public override string IdentificationName()
		{
			// DataMembers holds no name column, so no name is reported, and MakeNameUnique
			// likewise returns false.
			return "";
		}

		public override string ObjectType()
		{
			return DashboardCatalogPreferredRole.OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return DashboardCatalogPreferredRole.OBJECT_TYPE;
		}

		/// <summary>
		/// Builds and handles the Collections
		/// </summary>
		protected override void RefreshCollections()
		{
		}


	// ********************
	// Business logic
	// ********************
		protected override bool MakeNameUnique()
		{
			return false;
		}

	// ********************
	// protected/internal
	// ********************
		protected internal override void Clear()
		{
			// The base state is cleared first, then the three foreign keys are reset to
			// Guid.Empty; m_ID is kept.
			base.Clear();

            m_IDProjectOrModel = System.Guid.Empty;
            m_IDAuthorizationObject = System.Guid.Empty;
            m_IDRole = System.Guid.Empty;
		}

		internal override bool SupportLazyLoading()
		{
			// No member is loaded lazily: RefreshMember reads all four columns at once, so
			// LoadLazy and FreeUnchangedLazyProperties have nothing to do.
			return false;
		}

		/// <summary>
		/// Each cell is turned into text with ToString before DWConvertion.ToGuid converts it; a
		/// column missing from the row makes the indexer throw.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			// Not included by primary key
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

			// 2-ary
            m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());

			// 2-ary
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());

			// 2-ary
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
		}

		/// <summary>
		/// Each value goes to the slot whose index the table reports for that column name, so the
		/// column order in dt does not matter; a column absent from dt gives index -1 and the
		/// assignment throws.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
		}

		/// <summary>
		/// No per-member change flags exist here that would need resetting after a save.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if(IsValid == false)
			{
				return;
			}

		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// No child collections exist, so recursive is ignored. Only a valid object that is checked
		/// out or new is saved; false comes back only when Update fails, and every other case,
		/// including an invalid object, returns true.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (! Update(throwException))
					{
						return false;
					}
				}
			}
			return true;
		}

	// ********************
	//
	// Public
	//
	// ********************

		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		/// <summary>
		/// Gets the ObjectID of the object. This cannot change, because the ID cannot change.
		/// </summary>
		public ObjectId Oid
		{
			// Built from m_ID on the first read and kept in _id for later reads.
			get
			{
				if (_id == null)
				{
					_id = new ObjectId(m_ID);
				}
				return _id;
			}
		}


		public DashboardCatalogPreferredRoleHistories History
		{
			get
			{
				// Each read creates a new history collection through the root's factory, with this
				// object as its parent.
				DashboardCatalogPreferredRoleHistories objs = Root().Factory.CreateDashboardCatalogPreferredRoleHistories(Root(), this);
				return objs;
			}
		}



		public System.Guid DashboardCatalogID
		{
			get
			{
				return m_IDProjectOrModel;
			}
			// The internal setter assigns the key without CanChange or SetChanged, unlike the
			// DashboardCatalog setter.
			internal set
             {
                 m_IDProjectOrModel = value;
             }
		}


		public DashboardCatalog DashboardCatalog
		{
			get
			{
				// Lookup order: a DashboardCatalog already held in the root cache under this key
				// is returned directly; otherwise a new collection is filled using the clause
				// WC_PREFIX + "ID='" + upper-case key + "'" and then indexed by the key.
				if (m_IDProjectOrModel != System.Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDProjectOrModel);

					// An object cached under this key but of another type is ignored, and the
					// query below runs.
					if (obj != null && obj is DashboardCatalog)
					{
                        return (DashboardCatalog)obj;
					}

                    DashboardCatalogs coll = Root().Factory.CreateDashboardCatalogs(null, IsReadOnly);
                    coll.Init(DataObjectBase.WC_PREFIX + DashboardCatalog.MEMBER_ID + "='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
					return coll[m_IDProjectOrModel];
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "DashboardCatalog");
				}
			}
			set
			{
				// The object's members are refreshed before the change only when the root allows
				// setters to do so.
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				// When CanChange returns false without throwing, both the assignment and
				// SetChanged are skipped.
				if (CanChange( true )) //Throws exception if Not
				{
					if (value != null)
					{
						// The catalog must belong to the same root as this object; otherwise an
						// InconsistentMemberPropertyException naming both roots' CosID values is
						// thrown and the key stays unchanged.
						if (this.Root() == value.Root())
						{
							m_IDProjectOrModel = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCore.Tools.DWCoreEmptyArgumentException("DashboardCatalog");
					}
					// Reached only after the key was assigned, because each failing branch throws.
					SetChanged();
				}
			}
		}


		public System.Guid AuthorizationObjectID
		{
			get
			{
				return m_IDAuthorizationObject;
			}
			// Same direct internal assignment as DashboardCatalogID, with no change tracking.
			internal set
             {
                 m_IDAuthorizationObject = value;
             }
		}


		public AuthorizationObject AuthorizationObject
		{
			get
			{
				// Same cache-then-query lookup as DashboardCatalog, keyed by the authorization
				// object Guid; an empty key throws.
				if (m_IDAuthorizationObject != System.Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDAuthorizationObject);

					if (obj != null && obj is AuthorizationObject)
					{
                        return (AuthorizationObject)obj;
					}

                    AuthorizationObjects coll = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
                    coll.Init(DataObjectBase.WC_PREFIX + AuthorizationObject.MEMBER_ID + "='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
					return coll[m_IDAuthorizationObject];
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "AuthorizationObject");
				}
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange( true )) //Throws exception if Not
				{
					if (value != null)
					{
						// Same root check as in the DashboardCatalog setter.
						if (this.Root() == value.Root())
						{
							m_IDAuthorizationObject = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCore.Tools.DWCoreEmptyArgumentException("AuthorizationObject");
					}
					SetChanged();
				}
			}
		}


		public System.Guid DashboardCatalogRoleID
		{
			get
			{
				return m_IDRole;
			}
			// Direct internal assignment without CanChange or SetChanged.
			internal set
             {
                 m_IDRole = value;
             }
		}


		public DashboardCatalogRole DashboardCatalogRole
		{
			get
			{
				// Same cache-then-query lookup, keyed by the role Guid; an empty key throws.
				if (m_IDRole != System.Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDRole);

					if (obj != null && obj is DashboardCatalogRole)
					{
                        return (DashboardCatalogRole)obj;
					}

                    DashboardCatalogRoles coll = Root().Factory.CreateDashboardCatalogRoles(null, IsReadOnly);
                    coll.Init(DataObjectBase.WC_PREFIX + DashboardCatalogRole.MEMBER_ID + "='" + m_IDRole.ToString().ToUpper() + "'");
					return coll[m_IDRole];
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "DashboardCatalogRole");
				}
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange( true )) //Throws exception if Not
				{
					if (value != null)
					{
						// Same root check; SetChanged follows only a successful assignment.
						if (this.Root() == value.Root())
						{
							m_IDRole = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCore.Tools.DWCoreEmptyArgumentException("DashboardCatalogRole");
					}
					SetChanged();
				}
			}
		}
	
	}
}
