using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using System;
using System.Collections.Specialized;
using System.Xml.Serialization;

namespace AlnoLix.Tree
{

	/// <summary>
	/// Class DashboardCatalogRoleSetting.
	/// @version Framework Version
	/// @stereotype object
	/// </summary>
    [Serializable]
	public class DashboardCatalogRoleSetting : DataObjectBase
	{
						
		internal const string CLASSNAME = "DashboardCatalogRoleSetting";
		/// <summary>
		/// The object type differs from CLASSNAME; ObjectType and ObjectName both report this
		/// value.
		/// </summary>
		internal const string OBJECT_TYPE = "ProjectOrModelRoleSetting";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDROLE = "IDRole";
		internal const string MEMBER_IDSETTING = "IDSetting";
		internal const string MEMBER_VALUE = "Value";
				
		/// <summary>
		/// Built lazily from m_ID by Oid and never rebuilt, so it keeps the old ID if
		/// Identification(Guid) changes m_ID later.
		/// </summary>
		private ObjectId _id;
		private Guid m_ID = Guid.Empty;
		private Guid m_IDRole = Guid.Empty;
		private Guid m_IDSetting = Guid.Empty;
		private string m_Value;
				
                /// <summary>
                /// Gets the property ID.
                /// </summary>
                /// <value>The property ID.</value>
		public static string Property_ID { get { return MEMBER_ID; } }
                /// <summary>
                /// Gets the property IDRole.
                /// </summary>
                /// <value>The property IDRole.</value>
		public static string Property_IDRole { get { return MEMBER_IDROLE; } }
                /// <summary>
                /// Gets the property IDSetting.
                /// </summary>
                /// <value>The property IDSetting.</value>
		public static string Property_IDSetting { get { return MEMBER_IDSETTING; } }
                /// <summary>
                /// Gets the property Value.
                /// </summary>
                /// <value>The property Value.</value>
		public static string Property_Value { get { return MEMBER_VALUE; } }
		
        #region Generated Methods

        /// <summary>
		/// Gets the name of the members.
		/// </summary>
		/// <returns>StringCollection.</returns>
		internal sealed override StringCollection DataMembers()
		{
			// The order here has to match the MEMBER_ constants used for column lookup in
			// UpdateMember and RefreshMember.
			return new StringCollection() { MEMBER_ID, MEMBER_IDROLE, MEMBER_IDSETTING,  MEMBER_VALUE };
		}
#endregion Methods for members except collections

		#region Internally used methods and properties

		/// <summary>
		/// Initializes a new instance of the <see cref="DashboardCatalogRoleSetting"/> class.
		/// </summary>
		/// <param name="ReadOnly">if set to <c>true</c> [read only].</param>
		protected internal DashboardCatalogRoleSetting(DataCollectionBase<DashboardCatalogRoleSetting> Parent, bool ReadOnly) : base(Parent, ReadOnly){}

		/// <summary>
		/// Gets the CosId of the object.
		/// </summary>
		/// <returns>Guid.</returns>
		public sealed override Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Internals the set identifier.
		/// </summary>
		/// <param name="ID">The ID.</param>
		internal sealed override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		/// <summary>
		/// Identifications the column.
		/// </summary>
		/// <returns>System.String.</returns>
		internal sealed override string IdentificationColumn()
		{
			return DashboardCatalogRoleSetting.MEMBER_ID;
		}
				
		/// <summary>
		/// Determines whether this instance is SSO member.
		/// </summary>
		/// <returns><c>true</c> if this instance is SSO member; otherwise, <c>false</c>.</returns>
		internal override bool IsSsoMember()
		{
			return DashboardCatalogRoleSetting.OBJECTGROUP_SSO;
		}

		/// <summary>
		/// Multiples the parent type.
		/// </summary>
		/// <returns>true</returns>
		internal sealed override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Supported properties:
		/// </summary>
		/// <returns></returns>
		public override string IdentificationName()
		{
			// There is no name member, so the identification name is always empty.
			return "";
		}

		/// <summary>
		/// Supported properties:
                /// - checkout
		/// </summary>
		/// <returns></returns>
		public override string ObjectType()
		{
			return DashboardCatalogRoleSetting.OBJECT_TYPE;
		}

		/// <summary>
		/// Objects the name.
                /// Used for (De)SerializationObject and UpdateParent.
		/// </summary>
		/// <returns>System.String.</returns>
		public static string ObjectName()
		{
			return DashboardCatalogRoleSetting.OBJECT_TYPE;
		}

                /// <summary>
                /// Refreshes the collections.
                /// </summary>
                protected sealed override void RefreshCollections()
                {
                }

		/// <summary>
		/// Makes the name unique.
		/// </summary>
		/// <returns>Boolean.</returns>
		protected override bool MakeNameUnique()
		{
			// Nothing is made unique because this object has no name.
			return false;
		}
				
		/// <summary>
		/// Clears this instance.
		/// </summary>
		protected internal sealed override void Clear()
		{
			// m_ID is not reset here, so the object keeps its identity after Clear.
			base.Clear();
			m_IDRole = Guid.Empty;
			m_IDSetting = Guid.Empty;
			m_Value = null;
		}

        /// <summary>
        /// Supported properties:
        /// </summary>
        /// <returns></returns>
        internal override bool SupportLazyLoading()
        {
            return false;
        }

		/// <summary>
		/// Refreshes the member.
		/// </summary>
		/// <param name="dr">The dr.</param>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// The key columns must be non-null; only Value accepts DBNull.
			m_ID = DWConvertion.ToGuid(dr[DashboardCatalogRoleSetting.MEMBER_ID].ToString());
			m_IDRole = DWConvertion.ToGuid(dr[DashboardCatalogRoleSetting.MEMBER_IDROLE].ToString());
			m_IDSetting = DWConvertion.ToGuid(dr[DashboardCatalogRoleSetting.MEMBER_IDSETTING].ToString());
			if (!(dr[MEMBER_VALUE] is DBNull)) 
				{
					m_Value = (string)dr[MEMBER_VALUE] ;
				} 
			else 
				{
					m_Value = null ;
				} 
			
		}

		/// <summary>
		/// Updates the member.
		/// </summary>
		/// <param name="dt">The dt.</param>
		/// <param name="arr">The arr.</param>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{

			// Every column in DataMembers must exist in dt, because IndexOf returns -1 for a
			// missing column and indexing arr with it throws.
			arr[dt.Columns.IndexOf(DashboardCatalogRoleSetting.MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(DashboardCatalogRoleSetting.MEMBER_IDROLE)] = m_IDRole;
			arr[dt.Columns.IndexOf(DashboardCatalogRoleSetting.MEMBER_IDSETTING)] = m_IDSetting;
			// A null m_Value is written as null rather than DBNull.Value.
			arr[dt.Columns.IndexOf(DashboardCatalogRoleSetting.MEMBER_VALUE)] = m_Value ;
			
		}

		/// <summary>
		/// Updates the member finished.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
		}



		#region Lazy Loading

		/// <summary>
		/// Loads the lazy.
		/// </summary>
		/// <param name="dr">The dr.</param>
		/// <param name="refresh">if set to <c>true</c> [refresh].</param>
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			
			if (IsValid) {}
		}

		/// <summary>
		/// Frees the unchanged lazy properties.
		/// </summary>
		/// <param name="recursive">if set to <c>true</c> [recursive].</param>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{}
		#endregion Lazy Loading

				
        /// <summary>
        /// Only a valid object that is checked out or new is written. Every other case returns
        /// true, so skipping an object does not count as a failure.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if ((IsCheckedout) || (IsNew))
				{
					if (!Update(throwException))
					{
						return false;
					}
				}
			}
			return true;
		}
		#endregion Internally used methods and properties



		#region Public Properties and Methods

		#region Members Property

                /// <summary>
                /// Gets the ID.
                /// </summary>
                /// <value>The ID.</value>
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		/// <summary>
                /// Gets the oid.
		/// </summary>
		public ObjectId Oid
		{
			get
			{
				// The ObjectId is created on first access and cached.
				return _id ?? (_id = new ObjectId(m_ID));
			}
                }
        public DashboardCatalogRoleSettingHistories History
        {
            get
            {
                // A new history collection is created from the factory on every access, so callers
                // should keep a reference rather than read this property again.
                DashboardCatalogRoleSettingHistories histories = this.Root().Factory.CreateDashboardCatalogRoleSettingHistories(this.Root(), this);
                return histories;
            }
        }

        /// <summary>
        /// Gets or sets the IDRole.
        /// </summary>
        /// <value>The IDRole.</value>
        public Guid IDRole
        {
            get
            {
                OnAccess();
                return m_IDRole;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
                if (CanChange(true))
                {
                    m_IDRole = value;
                    // When the new role owns a different settings collection, the object moves
                    // into that collection so it always sits under its role.
                    if (Role != null && !this.Parent.Equals(this.Role.DashboardCatalogRoleSettings))
                    {
                        ApplicationContext.Log.Debug(GetType(), 101, "DashboardCatalogRoleSetting {0} is changing Parent to {1}",
                        this.Identification(), this.Role.Identification());

                        this.Parent = this.Role.DashboardCatalogRoleSettings;
                    }

                    SetChanged();
                }
            }
        }
				
		/// <summary>
                /// Gets the DashboardCatalogRole.
		/// </summary>
        /// <value>The DashboardCatalogRole.</value>
        [XmlIgnore()]
        public DashboardCatalogRole Role
        {
            get
            {
                // An empty role ID gives null. Otherwise the cache is tried first, then a one-row
                // query by ID; the indexer's result is returned, and it may be null or throw,
                // depending on the root's settings.
                if (m_IDRole != Guid.Empty)
                {
                    ITreeBase tmpitem = this.Root().Cache.GetObject(m_IDRole);
                    if (tmpitem is DashboardCatalogRole) { return (DashboardCatalogRole)tmpitem; }
                    DashboardCatalogRoles tmp = this.Root().Factory.CreateDashboardCatalogRoles(null, IsReadOnly);
                    // The ID is written in upper case into the where clause.
                    tmp.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDRole.ToString().ToUpper() + "'");
                    return tmp[m_IDRole];
                }
                return null;
            }
        }

		/// <summary>
                /// Gets the IDSetting.
		/// </summary>
                /// <value>The IDSetting.</value>
		public Guid SettingID
		{
			get
			{
				return m_IDSetting;
			}
			// The internal setter skips CanChange and SetChanged, so the object is not marked
			// changed.
			internal set
			{
				m_IDSetting = value;
			}
                }

        /// <summary>
        /// Gets the Setting.
        /// </summary>
        /// <value>The Setting.</value>
        [XmlIgnore()]
        public Setting Setting
        {
            get
            {
                // Unlike Role, an empty setting ID throws rather than returning null.
                OnAccess();
                if (m_IDSetting != Guid.Empty)
                {
                    ITreeBase tmpitem = this.Root().Cache.GetObject(m_IDSetting);
                    if (tmpitem is Setting) { return (Setting)tmpitem; }
                    Settings tmp = this.Root().Factory.CreateSettings(null, IsReadOnly);
                    tmp.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDSetting.ToString().ToUpper() + "'");
                    return tmp[m_IDSetting];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // A setting from another root is refused, because only its ID is stored,
                        // and that ID is resolved against this root.
                        if (this.Root() == value.Root())
                        {
                            m_IDSetting = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        // Null is refused, so the setting cannot be cleared through this setter.
                        throw new DWCoreEmptyArgumentException("Setting");
                    }
                    SetChanged();
                }
            }
        }



        /// <summary>
        /// Gets or sets the Value.
        /// </summary>
        /// <value>The Value.</value>
        public string Value
        {
            get
            {
                OnAccess();
                return m_Value;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
                if (this.CanChange(true))
                {
                    m_Value = value;

                    SetChanged();
                }
            }
        }
		#endregion Members Property

		#endregion Public Properties and Methods		

				
	}
}
