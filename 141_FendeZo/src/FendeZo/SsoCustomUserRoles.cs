using System;
using System.ComponentModel;
using System.Data;

using FendeZo;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using System.Runtime.InteropServices;


namespace FendeZo
{
    #region scriptingclasses
    /// <summary>
    /// Map of SSO role to authentication objects
    /// </summary>
    [ComVisible(true)]
    [Guid("47e639e9-3dc0-4133-b302-26e7f351e19b")]
    [Description("Map of SSO role to authentication objects")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SsoCustomUserRole : FendeZo.DataObjectBase
    {
        /// <summary>
        /// identification name of the object type.
        /// </summary>
        internal new const string OBJECT_TYPE = "SsoRoleAuthenticationObj";
        /// <summary>
        /// true if the object is specific to a single origin
        /// </summary>
        internal new const bool OBJECTGROUP_SSO = true;



        // base object members
        /// <summary>
        /// Identification column name of the base object
        /// </summary>
        internal new const string MEMBER_ID = "ID";
        /// <summary>
        /// Basic member property
        /// </summary>
        internal const string MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
        /// <summary>
        /// Basic member property
        /// </summary>
        internal const string MEMBER_IDROLE = "IDRole";

        // The attributes of the object type SsoCustomUserRole (data model)
#region attributes of SsoCustomUserRole
        /// <summary>
        /// The ID of the object.
        /// </summary>
        private System.Guid m_ID = System.Guid.Empty;

        /// <summary>
        /// Referenced ID of the authentication objects
        /// </summary>
        private System.Guid m_IDCombAuthObj = System.Guid.Empty;

        /// <summary>
        /// Referenced ID of the role
        /// </summary>
        private System.Guid m_IDRole = System.Guid.Empty;

#endregion

        #region construction and destruction

        /// <summary>
        /// default constructor.
        /// </summary>
        /// <param name="Parent"></param>
        /// <param name="ReadOnly"></param>
        /// <returns></returns>
        protected internal SsoCustomUserRole(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        #endregion

        #region baseobject
        /// <summary>
        /// gets and sets the ID of the object.
        /// </summary>
        /// <returns>Returns the identification of the object (the primary key).</returns>
        [ComVisible(false)]
        public override System.Guid Identification()
        {
            // The Guid key stays Guid.Empty until RefreshMember loads a row or the internal setter
            // assigns it.
            return this.m_ID;
        }

        /// <summary>
        /// gets and sets the ID of the object.
        /// </summary>
        /// <returns>Returns the identification of the object (the primary key).</returns>
        internal override void Identification(System.Guid ID)
        {
            // This assigns the key without calling SetChanged, so the call alone does not mark the
            // object as modified.
            this.m_ID = ID;
        }


        /// <summary>
        /// returns the name of the column in the data view which contains the identification.
        /// </summary>
        internal override string IdentificationColumn()
        {
            // This must name the same column that RefreshMember reads and UpdateMember writes for
            // m_ID.
            return SsoCustomUserRole.MEMBER_ID;
        }


        /// <summary>
        /// Overridable function that provides information if the type of the data object is a sso object.
        /// </summary>
        /// <returns>
        /// false, if IsSso is not overridden.
        /// </returns>
        /// <remarks>
        /// When overridden returns true if the object type is a sso specific object.
        /// </remarks>
        internal override bool IsSsoMember()
        {
            // Returning true flags this type as SSO-specific, which matches OBJECTGROUP_SSO.
            return true;
        }
        /// <summary>
        /// tells if there will be defined different parents in the multiple inheritance hierarchy.
        /// </summary>
        /// <returns></returns>
        internal override bool MultipleParentType()
        {
            return true;
        }


        /// <summary>
        /// Identification as string. This is not the ID.
        /// </summary>
        [ComVisible(false)]
        public override string IdentificationName()
        {
            // This type has no name member, so its identification name is always empty. For the
            // same reason MakeNameUnique has nothing to rename.
            return string.Empty;
        }

        /// <summary>
        /// Returns the name of the type of the data object as a caption.
        /// </summary>
        /// <returns>
        /// Returns the type name of the object.
        /// </returns>
        /// <remarks>
        /// In contrast to the ObjectName method, the method ObjectType can be overridden and it returns the name of the
        /// effective data type. This name does not need to be equal to the name represented by ObjectName.
        /// </remarks> with 
        [ComVisible(false)]
        public override string ObjectType()
        {
            // ObjectType and ObjectName both return "SsoRoleAuthenticationObj", which differs from
            // the class name. Code that matches on the type text must use this value.
            return SsoCustomUserRole.OBJECT_TYPE;
        }
        /// <summary>
        /// Returns a fixed name which defines the object type.
        /// </summary>
        /// <returns>
        /// Returns the type name of the object with which the current 
        /// object was instanciated.
        /// </returns>
        /// <remarks>
        /// This is an implementation of the Microsoft method within the DCOM programming interface
        /// which returns the type of the object. Use the overwritable method ObjectType if 
        /// you want to return the true type and not the type with which the data object was instanciated.
        /// </remarks> with 
        [ComVisible(false)]
        public static string ObjectName()
        {
            return SsoCustomUserRole.OBJECT_TYPE;
        }


        /// <summary>
        /// Refreshes the child collections of this object.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (this.ID != System.Guid.Empty.ToString())
            {
            }
            else
            {
            }
        }

        /// <summary>
        /// In addition to loading the definitions, this function is used to increase the unique counter
        /// such that the new name for the object will be unique for the case of queuing.
        /// </summary>
        /// <returns>
        /// This function return true if the unique member of the object was renamed.
        /// </returns>
        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// This function clears the members of the data object.
        /// </summary>
        protected internal override void Clear()
        {
            // Base members are cleared first. Both references then go back to Guid.Empty, which
            // the SsoCustomUser and SsoRole getters treat as not set. The key m_ID is left as it
            // is.
            base.Clear();
            this.m_IDCombAuthObj = System.Guid.Empty;
            this.m_IDRole = System.Guid.Empty;

        }

        /// <summary>
        /// This function refreshes the object of the data object.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // Every column passes through its string form into DWConvertion.ToGuid, so the row may
            // hold a key either as a Guid or as text.
            this.m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[SsoCustomUserRole.MEMBER_ID].ToString());
            this.m_IDCombAuthObj = AlnoLix.Tools.DWConvertion.ToGuid(dr[SsoCustomUserRole.MEMBER_IDCOMBAUTHOBJ].ToString());
            this.m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr[SsoCustomUserRole.MEMBER_IDROLE].ToString());
        }


        /// <summary>
        /// This function updates the members of the data object.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            // Lazy properties are loaded before the row array is filled, so the values written out
            // are complete.
            if (!this.LazyLoaded())
            {
                this.LoadLazyProperties(true);
            }
            // Each value goes to the index of its named column, so column order in dt does not
            // matter. A column missing from dt gives -1, and the assignment then throws
            // IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(SsoCustomUserRole.MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(SsoCustomUserRole.MEMBER_IDCOMBAUTHOBJ)] = this.m_IDCombAuthObj;
            arr[dt.Columns.IndexOf(SsoCustomUserRole.MEMBER_IDROLE)] = this.m_IDRole;
        }

        /// <summary>
        /// This function extracts the lazy members of the datarow dr
        /// </summary>
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (this.IsValid)
            {
            }
        }

        /// <summary>
        /// Updates the entire object with all subordinate childs.
        /// This function is called by the update procedure which is executed before the commit.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Only a valid object that is checked out or new is written. Any other object returns
            // true without an update, so it never fails the commit.
            if (this.IsValid)
            {
                // checkin
                if (this.IsCheckedout || this.IsNew)
                {
                    // A failed Update stops here, and false is passed up to the caller.
                    if (!this.Update(throwException))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Returns the member by ID.
        /// </summary>
        [DispId(50000), Description("read-only ID of the data object")]
        public string ID 
		{
			get 
			{
				// Guid.ToString gives lowercase hyphenated text, but the reference getters build
				// their filters from upper-cased text. Compare IDs without regard to case.
				return m_ID.ToString();
			} 
		}


        /// <summary>
        /// Returns the parent object.
        /// </summary>
        [Description("Returns the parent object.")]
        [DispId(50001)]
        public SsoCustomUserRoles Parent 
		{
			get
			{
				// OnAccess runs before the parent is handed out. The cast throws
				// InvalidCastException if m_Parent is not an SsoCustomUserRoles.
				this.OnAccess();
				return (SsoCustomUserRoles)(this.m_Parent);
			}
		}

        /// <summary>
        /// Returns the history view of an object. Every change made to the object is protocolled
        /// and attached to the object.
        /// </summary>
        [Description("return the SsoCustomUserRoleHistories collection")]
        [DispId(50002)]
        public SsoCustomUserRoleHistories History
        {
            get
            {
                try
                {
					// A new history collection is built and initialised for this object on every
					// read. Nothing is cached between calls.
					SsoCustomUserRoleHistories rc = new SsoCustomUserRoleHistories(this.Root);
                    rc.Init(this);
                    return rc;
                }
                catch (System.Exception ex)
                {
                    // Every failure is wrapped in COMTreeException, so COM clients see a single
                    // exception type.
                    throw new COMTreeException(ex);
                }
            }

        }

        /// <summary>
        /// Referenced ID of the authentication objects
        /// </summary>
        [DispId(110)]
        [Description("Referenced ID of the authentication objects")]
        public SsoCustomUser SsoCustomUser
        {
            get
            {
                try
                {
                    // Guid.Empty means no user is linked. In that case the getter throws
                    // EmptyMemberPropertyException instead of returning null.
                    if (this.m_IDCombAuthObj != System.Guid.Empty)
                    {
                        // Each read creates a fresh collection filtered on the upper-cased ID, so
                        // the lookup queries again every time. ItemByGuid throws if the filter
                        // found no matching row.
                        SsoCustomUsers Coll = this.Root.Factory.CreateSsoCustomUsers(null, this.IsReadOnly);
                        Coll.Init(WC_PREFIX + "ID='" + this.m_IDCombAuthObj.ToString().ToUpper() + "'");
                        return Coll.ItemByGuid(this.m_IDCombAuthObj);
                    }
                    else
                    {
                        throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "SsoCustomUser");
                    }
                } 
				catch (System.Exception ex) 
                {
                    throw new COMTreeException(ex);
                }
            }
            set
            {
                try
                {
                    // When CanChange(true) returns false, the setter does nothing: the reference
                    // stays as it was and SetChanged is not called.
                    if (this.CanChange(true))
                    {
                        if (value != null)
                        {
                            // Both objects must share the same Root instance. A reference into
                            // another root is rejected, and both CosID values are carried in the
                            // exception.
                            if (object.ReferenceEquals(this.Root, value.Root))
                            {
                                this.m_IDCombAuthObj = value.Identification();
                            }
                            else
                            {
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root.CosID, value.Root.CosID);
                            }
                        }
                        else
                        {
                            // Null cannot clear the link. Once set, the reference can only be
                            // replaced by another object.
                            throw new AlnoLix.Tools.DWCoreEmptyArgumentException("SsoCustomUser");
                        }
                        // SetChanged is reached only after the ID was assigned, because every
                        // other path throws first.
                        this.SetChanged();
                    }
                }
                catch (System.Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }

        }

        /// <summary>
        /// Referenced ID of the role
        /// </summary>
        [DispId(120)]
        [Description("Referenced ID of the role")]
        public SsoRole SsoRole
        {
            get
            {
                try
                {
                    // The same rules apply as for SsoCustomUser. Guid.Empty throws
                    // EmptyMemberPropertyException, and each read queries a fresh SsoRoles
                    // collection filtered on the upper-cased ID.
                    if (this.m_IDRole != System.Guid.Empty)
                    {
                        SsoRoles Coll = this.Root.Factory.CreateSsoRoles(null, this.IsReadOnly);
                        Coll.Init(WC_PREFIX + "ID='" + this.m_IDRole.ToString().ToUpper() + "'");
                        return Coll.ItemByGuid(this.m_IDRole);
                    }
                    else
                    {
                        throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "SsoRole");
                    }
                } 
				catch (System.Exception ex) 
                {
                    throw new COMTreeException(ex);
                }
            }
            set
            {
                try
                {
                    // As with SsoCustomUser, a false CanChange(true) leaves the role unchanged
                    // without an error. Null is refused, and the role must come from the same
                    // Root.
                    if (this.CanChange(true))
                    {
                        if (value != null)
                        {
                            if (object.ReferenceEquals(this.Root, value.Root))
                            {
                                this.m_IDRole = value.Identification();
                            }
                            else
                            {
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root.CosID, value.Root.CosID);
                            }
                        }
                        else
                        {
                            throw new AlnoLix.Tools.DWCoreEmptyArgumentException("SsoRole");
                        }
                        this.SetChanged();
                    }
                }
                catch (System.Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }

        }
	}


    /// <summary>
    /// The class SsoCustomGroupHistory represents an old version of SsoCustomGroup
    /// </summary>
    [Description("SsoCustomGroupHistory containing an old version of SsoCustomGroup ")]
    [ComVisible(true)]
	[Guid("e18ee24c-befe-4c1b-934f-fab636893dd0")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SsoCustomGroupHistory : FendeZo.HistoryBase
	{

		#region attributes of the object
		#region derived members
		/// <summary>
		/// These fields keep their defaults until RefreshMember fills them. Every getter loads
		/// through GetMembers first while Loaded is false.
		/// </summary>
		private System.Guid m_ID = System.Guid.Empty;
		private System.Guid m_SSOType = System.Guid.Empty;
		private string m_Name;
		private string m_Description;
		private string m_Original;
		private string m_Identifier;
		private bool m_AccountDisabled;
		private string m_Validity;
		#endregion
		#endregion


        /// <summary>
        /// Internal only constructor
        /// </summary>
        internal SsoCustomGroupHistory(Root root, DataObjectBase Parent) : base(root, Parent) 
        {
        }

        /// <summary>
        /// This function refreshes the object of the data object.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr) 
        {

            // ID and SSOType are converted straight from the cell, without the ToString step used
            // in SsoCustomUserRole.RefreshMember.
            this.m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
            this.m_SSOType = AlnoLix.Tools.DWConvertion.ToGuid(dr["SSOType"]);
            // Name and Identifier are cast directly, so DBNull in either column throws
            // InvalidCastException. Description, Original and Validity map DBNull to null.
            this.m_Name = (string)dr["Name"];

			this.m_Description = (dr["Description"] is System.DBNull ? null : (string)dr["Description"]);
			this.m_Original = (dr["Original"] is System.DBNull ? null : (string)dr["Original"]);
            this.m_Identifier = (string)dr["Identifier"];
            this.m_AccountDisabled = AlnoLix.Tools.DWConvertion.ToBoolean(dr["AccountDisabled"]);
            this.m_Validity = (dr["Validity"] is System.DBNull ? null : (string)dr["Validity"]);

		}

        /// <summary>
        /// Returns the ID of this instance
        /// </summary>
        [DispId(100), Description("ID of the object")]
        public string ID 
        {
            get 
            {
                try 
                {
                    // Reading any property triggers GetMembers on first access. A loading failure
                    // surfaces as COMTreeException from that getter.
                    if (!this.Loaded)
                        this.GetMembers();
                    return this.m_ID.ToString();
                }
                catch (System.Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }

        }

        /// <summary>
        /// Type of the SSO of the custom group
        /// </summary>
        [Description("type of the custom SSO provider"), DispId(150)]
        public string SSOType
        {
            get 
            {
                try 
                {
                    if (!this.Loaded)
                        this.GetMembers();
                    // SSOType is stored as a Guid and returned as its lowercase string form.
                    return this.m_SSOType.ToString();
                }
                catch (System.Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }

        }

        /// <summary>
        /// Unique user name of the group
        /// </summary>
        [Description("unique user name of sso custom goup"), DispId(110)]
        public string Name
        {
            get 
            {
                try 
                {
                    if (!this.Loaded)
                        this.GetMembers();
                    return this.m_Name;
                }
                catch (System.Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }

        }

        /// <summary>
        /// Description of the object
        /// </summary>
        [DispId(120), Description("Description of the registered windows Group ")]
        public string Description
        {
            get 
            {
                try 
                {
                    if (!this.Loaded)
                        this.GetMembers();
                    return this.m_Description;
                }
                catch (System.Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }

        }

        /// <summary>
        /// Original name of the custom group
        /// </summary>
        [Description("Original name of the custom group, delivered by the operating system"), DispId(130)]
        public string Original
		{
            get 
            {
                try 
                {
                    if (!this.Loaded)
                        this.GetMembers();
                    return this.m_Original;
                }
                catch (System.Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }

        }

        /// <summary>
        /// String identifier of the custom group
        /// </summary>
        [Description("String identifier delivered by the sso provider"), DispId(140)]
        public string Identifier
        {
            get 
            {
                try 
                {
                    if (!this.Loaded)
                        this.GetMembers();
                    return this.m_Identifier;
                }
                catch (System.Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }

        }

        /// <summary>
        /// Account Disabled?
        /// </summary>
        [Description("If set to true, the account is disabled."), DispId(160)]
        public bool AccountDisabled
        {
            get 
            {
                try 
                {
                    if (!this.Loaded)
                        this.GetMembers();
                    return this.m_AccountDisabled;
                }
                catch (System.Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }

        }
   
        /// <summary>
        /// Validity of the object
        /// </summary>
        [Description("Contains Xml structure defining the validity of the object, otherwise null."), DispId(170)]
        public string Validity
        {
            get 
            {
                try 
                {
                    if (!this.Loaded)
                        this.GetMembers();
                    return this.m_Validity;
                }
                catch (System.Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }

        }
    }
    #endregion
}
