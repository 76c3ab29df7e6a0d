/*
 * Stores one link between a model role permission and a registered application as three GUIDs: its
 * own ID and the two reference IDs. RefreshMember reads those GUIDs from a DataRow, and
 * UpdateMember writes them into a row array; both use the MEMBER_ column names that DataMembers
 * returns. The two object properties hold only IDs. Their getters look the ID up in the root's
 * cache before loading a one-item collection. Their setters accept only a non-null target under
 * the same root, store its ID and call SetChanged.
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
	/// Member properties for ModelRegisterredRolePermission.
	/// </summary>
	public class ModelRegisterredRolePermission : DataObjectBase
	{
		#region Members

	    internal const string CLASSNAME = "ModelRegisterredRolePermission";

	    /// <summary>
	    /// Returned by both ObjectType and the static ObjectName, so anything matching on the type
	    /// string sees this value rather than CLASSNAME.
	    /// </summary>
	    internal const string OBJECT_TYPE = "RegisterredModelRolePermission";

	    internal const bool OBJECTGROUP_SSO = false;

	    /// <summary>
	    /// These column names tie the fields to DataTable columns in DataMembers, RefreshMember and
	    /// UpdateMember, and the static Property_ accessors expose them; renaming one moves the
	    /// binding everywhere at once.
	    /// </summary>
	    internal const string MEMBER_ID = "ID";

	    internal const string MEMBER_IDROLEPERM = "IDRolePerm";

	    internal const string MEMBER_IDREGISTERREDAPPLICATION = "IDRegisterredApplication";

        private ObjectId _id;
        private Guid m_ID;
        /// <summary>
        /// A reference ID of Guid.Empty means unset; the related object getter then throws
        /// EmptyMemberPropertyException instead of looking anything up.
        /// </summary>
        private Guid m_IDRolePerm;
        private Guid m_IDRegisterredApplication;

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



		#endregion Members

		#region Methods

        internal override StringCollection DataMembers()
		{
			return new StringCollection{MEMBER_ID,MEMBER_IDROLEPERM,MEMBER_IDREGISTERREDAPPLICATION};
		}

		#endregion Methods

        #region Methods_Object

        protected internal ModelRegisterredRolePermission(DataCollectionBase<ModelRegisterredRolePermission> Parent, bool ReadOnly)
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
        /// The base class clears first, then both reference IDs are reset to Guid.Empty; m_ID stays
        /// as it is here, so the key survives.
        /// </summary>
        protected internal override void Clear()
		{
            base.Clear();
            m_IDRolePerm = Guid.Empty;
            m_IDRegisterredApplication = Guid.Empty;
	    }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Every column is turned into text with ToString and converted by DWConvertion.ToGuid. A
        /// column missing from dr makes the DataRow indexer throw ArgumentException.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
		{
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDRolePerm = DWConvertion.ToGuid(dr[MEMBER_IDROLEPERM].ToString());
            m_IDRegisterredApplication = DWConvertion.ToGuid(dr[MEMBER_IDREGISTERREDAPPLICATION].ToString());
		}

        /// <summary>
        /// Each field is written at its column's position in dt, so arr must be as long as
        /// dt.Columns. IndexOf gives -1 for an absent column name, and the assignment then throws
        /// IndexOutOfRangeException.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDROLEPERM)] = m_IDRolePerm;
            arr[dt.Columns.IndexOf(MEMBER_IDREGISTERREDAPPLICATION)] = m_IDRegisterredApplication;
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
            // Saves only when the object is valid and either new or checked out, returning false
            // if Update fails; in any other state the method reports success without saving.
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
            // Creates the ObjectId from m_ID on first read and hands back that same instance
            // afterwards.
            get { return _id ?? (_id = new ObjectId(m_ID)); }
        }

        /// <summary>
        /// History management
        /// </summary>
        public ModelRegisterredRolePermissionHistories History
        {
            get
            {
                // Each read goes back to the root's factory with the root and this object; the
                // result is not cached in a field.
                ModelRegisterredRolePermissionHistories h = this.Root().Factory.CreateModelRegisterredRolePermissionHistories(this.Root(), this);
                return h;
            }
        }

        /// <summary>
        /// The Model Role Permission.
        /// </summary>
        public Guid ModelRolePermissionID
        {
            get { return m_IDRolePerm; }
            // The internal setter writes the ID as given, without the CanChange, null or root
            // checks and without the SetChanged call that the ModelRolePermission setter makes.
            internal set { m_IDRolePerm = value; }
        }

        /// <summary>
        /// Get the Model Role Permission.
        /// </summary>
        public ModelRolePermission ModelRolePermission
        {
            get
            {
                // Resolution order: a ModelRolePermission found in the root cache is returned
                // directly. Otherwise a parentless collection with this object's read-only flag is
                // initialized with an ID filter and indexed by the same GUID. For example,
                // 3f2504e0-4f89-11d3-9a0c-0305e82c3301 goes into the filter as
                // ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301' following WC_PREFIX.
                if (m_IDRolePerm != Guid.Empty)
                {
                    ITreeBase refItem;
                    refItem = this.Root().Cache.GetObject(m_IDRolePerm);
                    if (refItem is ModelRolePermission)
                    {
                        return (ModelRolePermission)refItem;
                    }
                    ModelRolePermissions coll = this.Root().Factory.CreateModelRolePermissions(null, this.IsReadOnly);
                    coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRolePerm.ToString().ToUpper() + "'");
                    return coll[m_IDRolePerm];
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ModelRolePermission");
                }
            }
            set
            {
                // OnAccess runs before CanChange(true) only when the root's
                // AllowSetterToRefreshMember is set, so the change check sees the effect of that
                // call.
                if ( this.Root().AllowSetterToRefreshMember )
                    OnAccess();
                // When CanChange(true) returns false the assignment is skipped entirely and
                // SetChanged does not run.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // A value from another root throws with both roots' CosID values. Only the
                        // value's ID is kept, so the getter looks the object up again on every
                        // read.
                        if (this.Root() == value.Root())
                        {
                            m_IDRolePerm = value.Identification();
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
                        throw new DWCoreEmptyArgumentException("ModelRolePermission");
                    }
                    // Runs only once the ID has been stored, since the null and foreign-root
                    // branches both throw before this point.
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// The Registered Application.
        /// </summary>
        public Guid RegisterredApplicationID
        {
            get { return m_IDRegisterredApplication; }
            // As with the permission ID, this setter bypasses every check and the SetChanged call.
            internal set { m_IDRegisterredApplication = value; }
        }

        /// <summary>
        /// Get the Registered Application.
        /// </summary>
        public RegisterredApplication RegisterredApplication
        {
            get
            {
                // Resolves the same way as ModelRolePermission: a cached RegisterredApplication
                // comes first, and otherwise a collection filtered on the upper-cased GUID is
                // loaded and indexed.
                if (m_IDRegisterredApplication != Guid.Empty)
                {
                    ITreeBase refItem;
                    refItem = this.Root().Cache.GetObject(m_IDRegisterredApplication);
                    if (refItem is RegisterredApplication)
                    {
                        return (RegisterredApplication)refItem;
                    }
                    RegisterredApplications coll = this.Root().Factory.CreateRegisterredApplications(null, this.IsReadOnly);
                    coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRegisterredApplication.ToString().ToUpper() + "'");
                    return coll[m_IDRegisterredApplication];
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "RegisterredApplication");
                }
            }
            set
            {
                // Uses the same steps as the ModelRolePermission setter: optional OnAccess, the
                // CanChange gate, the null and root checks, then SetChanged after the ID is
                // stored.
                if ( this.Root().AllowSetterToRefreshMember )
                    OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDRegisterredApplication = value.Identification();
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
                        throw new DWCoreEmptyArgumentException("RegisterredApplication");
                    }
                    SetChanged();
                }
            }
        }


        #endregion Properties
	}
}
