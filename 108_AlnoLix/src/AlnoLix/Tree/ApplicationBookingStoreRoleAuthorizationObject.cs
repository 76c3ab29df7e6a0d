/*
 * Stores one link between a role and an authorization object as three GUIDs: its own ID and the
 * two reference IDs. RefreshMember copies a DataRow into the fields, and UpdateMember writes them
 * back into a row array; both go through the MEMBER_ column names that DataMembers lists. The two
 * object properties keep only IDs. Their getters resolve an ID through the root's cache and fall
 * back to loading a one-item collection. Their setters require a non-null target under the same
 * root before storing its ID and calling SetChanged.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;

using AlnoLix.ConnectionUtilities;
using ZalneZa.Common;

using AlnoLix.Tree;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Member properties for ApplicationBookingStoreRoleAuthorizationObject.
	/// </summary>
	public class ApplicationBookingStoreRoleAuthorizationObject : DataObjectBase
	{
		#region Members

	    internal const string CLASSNAME = "ApplicationBookingStoreRoleAuthorizationObject";

	    /// <summary>
	    /// Returned by both ObjectType and the static ObjectName, so lookups by type string match
	    /// this value rather than CLASSNAME.
	    /// </summary>
	    internal const string OBJECT_TYPE = "ModelRoleAuthorizationObject";

	    internal const bool OBJECTGROUP_SSO = false;

	    /// <summary>
	    /// These three column names bind the fields to DataTable columns in DataMembers,
	    /// RefreshMember and UpdateMember, and the static Property_ accessors expose them; changing
	    /// one changes the column in all of those places.
	    /// </summary>
	    internal const string MEMBER_ID = "ID";

	    internal const string MEMBER_IDROLE = "IDRole";

	    internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";

        private ObjectId _id;
        private Guid m_ID;
        /// <summary>
        /// Guid.Empty in a reference ID means unset, and the matching object getter then throws
        /// EmptyMemberPropertyException without doing any lookup.
        /// </summary>
        private Guid m_IDRole;
        private Guid m_IDAuthorizationObject;

	    public static string Property_ID
	    {
	        get { return MEMBER_ID; }
	    }

	    public static string Property_IDRole
	    {
	        get { return MEMBER_IDROLE; }
	    }

	    public static string Property_IDAuthorizationObject
	    {
	        get { return MEMBER_IDAUTHORIZATIONOBJECT; }
	    }



		#endregion Members

		#region Methods

        internal override StringCollection DataMembers()
		{
			return new StringCollection{MEMBER_ID,MEMBER_IDROLE,MEMBER_IDAUTHORIZATIONOBJECT};
		}

		#endregion Methods

        #region Methods_Object

        protected internal ApplicationBookingStoreRoleAuthorizationObject(DataCollectionBase<ApplicationBookingStoreRoleAuthorizationObject> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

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
			return (string)"";
		}

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

        public new static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections()
		{
			if (ID == Guid.Empty)
				return;
		}

        protected override bool MakeNameUnique()
		{
            return false;
		}

        /// <summary>
        /// After the base class clears, both reference IDs go back to Guid.Empty; m_ID is not
        /// touched here, so the object keeps its key.
        /// </summary>
        protected internal override void Clear()
		{
            base.Clear();
            m_IDRole = Guid.Empty;
            m_IDAuthorizationObject = Guid.Empty;
	    }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Each value goes through ToString and then DWConvertion.ToGuid. All three columns must
        /// exist in dr, because the DataRow indexer throws ArgumentException for an unknown column
        /// name.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
		{
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
		}

        /// <summary>
        /// Each field lands at its column's index in dt, so arr must cover dt.Columns.
        /// DataColumnCollection.IndexOf returns -1 for a missing name, which makes the assignment
        /// throw IndexOutOfRangeException.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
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

	    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
	    {
            // Update runs only for a valid object that is new or checked out, and a false result
            // from it is passed back; in any other state the method returns true without saving.
            if (IsValid && (IsCheckedout || IsNew) )
            {
                if (!this.Update(throwException))
                    return false;
            }
            return true;
	    }

        #endregion Methods_Object

        #region Properties

	    /// <summary>
		/// Get the current Id value.
		/// </summary>
		public Guid ID
        {
            get { return m_ID; }
		}

        /// <summary>
        /// Get the current ObjectId value.
        /// </summary>
        public ObjectId Oid
        {
            // The ObjectId is built from m_ID on first access, and the same instance is returned
            // afterwards.
            get { return _id ?? (_id = new ObjectId(m_ID)); }
        }

        /// <summary>
        /// History management
        /// </summary>
        public ApplicationBookingStoreRoleAuthorizationObjectHistories History
        {
            get
            {
                // Every read calls the root's factory again with the root and this object; nothing
                // is kept in a field.
                ApplicationBookingStoreRoleAuthorizationObjectHistories h = this.Root().Factory.CreateApplicationBookingStoreRoleAuthorizationObjectHistories(this.Root(), this);
                return h;
            }
        }

        /// <summary>
        /// The Application Booking Store Role.
        /// </summary>
        public Guid ApplicationBookingStoreRoleID
        {
            get { return m_IDRole; }
            // The internal setter stores the raw ID without the CanChange, null and root checks,
            // and without the SetChanged call that the object setter below performs.
            internal set { m_IDRole = value; }
        }

        /// <summary>
        /// Get the Application Booking Store Role.
        /// </summary>
        public ApplicationBookingStoreRole ApplicationBookingStoreRole
        {
            get
            {
                // Lookup order: an object of the right type in the root cache is returned as is.
                // Otherwise a parentless collection with this object's read-only flag is
                // initialized with a filter on ID and then indexed by the same GUID. For example,
                // 3f2504e0-4f89-11d3-9a0c-0305e82c3301 enters the filter as
                // ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301' after WC_PREFIX.
                if (m_IDRole != Guid.Empty)
                {
                    ITreeBase refItem;
                    refItem = this.Root().Cache.GetObject(m_IDRole);
                    if (refItem is ApplicationBookingStoreRole)
                    {
                        return (ApplicationBookingStoreRole)refItem;
                    }
                    ApplicationBookingStoreRoles coll = this.Root().Factory.CreateApplicationBookingStoreRoles(null, this.IsReadOnly);
                    coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                    return coll[m_IDRole];
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ApplicationBookingStoreRole");
                }
            }
            set
            {
                // When the root's AllowSetterToRefreshMember is set, OnAccess runs before
                // CanChange(true), so the change check sees whatever OnAccess did to this object.
                if ( this.Root().AllowSetterToRefreshMember )
                    OnAccess();
                // If CanChange(true) returns false, the setter does nothing further and SetChanged
                // is not called.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // A target under another root throws with both roots' CosID values. Only
                        // the target's ID is stored, so the getter resolves the object again on
                        // each read.
                        if (this.Root() == value.Root())
                        {
                            m_IDRole = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                                                           this.ObjectType(),
                                                                           this.Root().CosID,
                                                                           value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ApplicationBookingStoreRole");
                    }
                    // Reached only after the ID was stored, because the null and foreign-root
                    // branches throw first.
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// The Authorization Object.
        /// </summary>
        public Guid AuthorizationObjectID
        {
            get { return m_IDAuthorizationObject; }
            // Like the role ID setter, this skips every check and the SetChanged call.
            internal set { m_IDAuthorizationObject = value; }
        }

        /// <summary>
        /// Get the Authorization Object.
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                // Resolves in the same way as ApplicationBookingStoreRole: a cached
                // AuthorizationObject is returned first; otherwise a collection filtered on the
                // upper-cased GUID is loaded and indexed.
                if (m_IDAuthorizationObject != Guid.Empty)
                {
                    ITreeBase refItem;
                    refItem = this.Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (refItem is AuthorizationObject)
                    {
                        return (AuthorizationObject)refItem;
                    }
                    AuthorizationObjects coll = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
                    coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                    return coll[m_IDAuthorizationObject];
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AuthorizationObject");
                }
            }
            set
            {
                // Follows the same sequence as the role setter: optional OnAccess, the CanChange
                // gate, the null and root checks, then SetChanged.
                if ( this.Root().AllowSetterToRefreshMember )
                    OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDAuthorizationObject = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                                                           this.ObjectType(),
                                                                           this.Root().CosID,
                                                                           value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("AuthorizationObject");
                    }
                    SetChanged();
                }
            }
        }


        #endregion Properties
	}
}
