/*
 * Entity for one role setting value: a row with its own ID, a role ID, a setting ID and a string
 * value, mapped to and from a DataTable through the column-name constants. Getters call OnAccess
 * before returning loaded values, and setters check CanChange and then mark the object changed.
 * The IDRole setter also moves the object into the chosen role's settings collection. Role and
 * Setting are resolved from the root's cache first, and otherwise by loading a collection filtered
 * by ID.
 */
namespace AlnoLix.Tree
{
	#region Using
    using System;
    using System.Data;
    using System.Collections.Specialized;
    using ZalneZa.Common;
    using ZalneZa.Common.Application;
    using AlnoLix;
    using AlnoLix.Tools;
	#endregion Using

	public class ProjectRoleSetting : DataObjectBase
	{
		#region Constant Definition
		// BIW Specific
		internal const string CLASSNAME = "ProjectRoleSetting";
		/// <summary>
		/// ObjectType and ObjectName both return this value, which differs from CLASSNAME.
		/// </summary>
		internal const string OBJECT_TYPE = "ProjectOrModelRoleSetting";
		internal const bool OBJECTGROUP_SSO = false;

		// BIW Column names
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDROLE = "IDRole";
		internal const string MEMBER_IDSETTING = "IDSetting";
		internal const string MEMBER_VALUE = "Value";
		#endregion Constant Definition

		#region Variable Declaration
		// BIW Specific member variables
		private ObjectId _id;

		// BIW Attributes
		private Guid m_ID;
        private Guid m_IDRole;
        private Guid m_IDSetting;
        private string m_Value;
		#endregion Variable Declaration

		#region Properties
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDRole { get { return MEMBER_IDROLE; } }
		public static string Property_IDSetting { get { return MEMBER_IDSETTING; } }
		public static string Property_Value { get { return MEMBER_VALUE; } }
		#endregion Properties

		/// <summary>
		/// Lists the four columns this entity reads and writes, in the same order that
		/// RefreshMember and UpdateMember handle them.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection arr = new StringCollection();
			arr.Add(MEMBER_ID);
			arr.Add(MEMBER_IDROLE);
			arr.Add(MEMBER_IDSETTING);
			arr.Add(MEMBER_VALUE);
			return arr;
		}

		#region Constructor
		protected internal ProjectRoleSetting(DataCollectionBase<ProjectRoleSetting> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		#endregion Constructor

		#region General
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

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		#endregion General

		protected override void RefreshCollections()
		{
			if (this.ID == Guid.Empty) return;
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Runs the base reset first, then clears the role, setting and value; m_ID is left as is,
		/// so the object keeps its identity.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDRole = Guid.Empty;
			m_IDSetting = Guid.Empty;
			m_Value = null;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// ID
			m_ID = (Guid)((object)DWConvertion.ToGuid(dr[MEMBER_ID].ToString()));
            // IDRole
			m_IDRole = (Guid)((object)DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString()));
			// IDSetting
			m_IDSetting = (Guid)((object)DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString()));
            // Value
            if (!(dr[MEMBER_VALUE] is DBNull))
                m_Value = (string)dr[MEMBER_VALUE];
            else
                m_Value = null;
		}

		/// <summary>
		/// Each target slot is found with DataColumnCollection.IndexOf, which returns -1 for a
		/// missing column, so dt must contain all four columns or the array write throws.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// ID
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            // IDRole
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = this.m_IDRole;
			// IDSetting
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = this.m_IDSetting;
			// Value
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = this.m_Value;
		}

		protected override void UpdateMemberFinished()
		{
		}

		#region Lazy Loading
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
            if (IsValid) { };
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		#endregion Lazy Loading

		#region School Integration Server
		/// <summary>
		/// No child collections exist, so recursive is ignored. A valid object is written only when
		/// it is checked out or new, and a false result from Update is passed on. Invalid or
		/// unchanged objects report success.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
				{
					if (this.Update(throwException) == false) return false;
				}
			}
			return true;
		}
		#endregion School Integration Server

		#region Relationship Properties
        public Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        /// <summary>
        /// Built from m_ID on first read and reused afterwards.
        /// </summary>
        public ObjectId Oid
        {
            get
            {
                if (_id == null)
                {
                    _id = new ObjectId(m_ID);
                }
                return _id;
            }
        }

        /// <summary>
        /// Asks the factory for a new history collection on every read, scoped to this setting.
        /// </summary>
        public ProjectRoleSettingHistories History
        {
            get
            {
                ProjectRoleSettingHistories histories = this.Root().Factory.CreateProjectRoleSettingHistories(this.Root(), this);
                return histories;
            }
        }

		/// <summary>
		/// OnAccess runs first when the framework may refresh members, and a write refused by
		/// CanChange is dropped without error. After the ID is stored, if the resolved role's
		/// ProjectRoleSettings collection is not the current parent, the object is moved there and
		/// a debug line is logged. Role is resolved several times here.
		/// </summary>
		public Guid IDRole
		{
			get
			{
				OnAccess();
				return m_IDRole;
			}
			set
			{
				// If the property is being set by the BIW Framework, load the value of the property.
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (!CanChange(true)) return;

				m_IDRole = value;

                // Update the parent object to be consistent with the value of IDRole
                if (Role != null && !this.Parent.Equals(Role.ProjectRoleSettings))
                {
                  ApplicationContext.Log.Debug(GetType(), 101, "ProjectRoleSetting {0} is changing Parent to {1}", Identification(), Role.Identification());
                  this.Parent = Role.ProjectRoleSettings;
                }

				SetChanged();

			}
		}

		/// <summary>
		/// Does not call OnAccess, unlike IDRole and Setting. For a non-empty ID it returns a
		/// cached ProjectRole if the cache holds one. Otherwise it initialises a ProjectRoles
		/// collection with WC_PREFIX plus ID='...' using the upper-case GUID text, then indexes
		/// that collection by the ID. An empty ID yields null.
		/// </summary>
		public ProjectRole Role
		{
			get
			{
				if (m_IDRole != Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDRole);
					if (obj is ProjectRole)
					{
						return (ProjectRole)obj;
					}

					ProjectRoles objs = this.Root().Factory.CreateProjectRoles(null, IsReadOnly);
					objs.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
					return objs[m_IDRole];
				}
				return null;
			}
		}

        /// <summary>
        /// Raw access to the setting ID: the getter skips OnAccess, and the internal setter skips
        /// CanChange and SetChanged, so a write through it is not marked as a change.
        /// </summary>
        public Guid SettingID
        {
            get
            {
                return m_IDSetting;
            }
            internal set
            {
                m_IDSetting = value;
            }
        }

        /// <summary>
        /// Resolves like Role, but throws EmptyMemberPropertyException instead of returning null
        /// when no setting ID is set. The setter rejects null with DWCoreEmptyArgumentException and
        /// rejects a setting from another root with InconsistentMemberPropertyException carrying
        /// both CosIDs. Only the setting's ID is stored.
        /// </summary>
        public Setting Setting
        {
            get
            {
                OnAccess();
                if (m_IDSetting != Guid.Empty)
                {
                    ITreeBase obj = this.Root().Cache.GetObject(m_IDSetting);
                    if (obj is Setting)
                    {
                        return (Setting)obj;
                    }

                    Settings objs = this.Root().Factory.CreateSettings(null, this.IsReadOnly);
                    objs.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
                    return objs[m_IDSetting];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
            }
            set
            {
                // If the property is being set by the BIW Framework, load the value of the property.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (!CanChange(true)) return;

                if (value != null)
                {
                    if (object.ReferenceEquals(this.Root(), value.Root()))
                    {
                        m_IDSetting = value.Identification();
                    }
                    else
                    {
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                    }
                }
                else
                {
                    throw new DWCoreEmptyArgumentException("Setting");
                }
                SetChanged();
            }
        }

        /// <summary>
        /// Null is accepted; RefreshMember also produces null when the column is DBNull.
        /// </summary>
        public string Value
        {
            get
            {
                OnAccess();
                return m_Value;
            }
            set
            {
                // If the property is being set by the BIW Framework, load the value of the property.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (!CanChange(true)) return;

                m_Value = value;
                SetChanged();
            }
        }

		#endregion Relationship Properties
	}
}
