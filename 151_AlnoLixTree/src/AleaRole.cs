using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.Resource;


namespace AlnoLix.Tree
{
	/// <summary>
    /// <para xml:lang="it">Autorizzazione per il project</para>
    /// <para xml:lang="fr">Autorisation pour le projet</para>
    /// <para xml:lang="en">Authorisation for the project</para>
	/// </summary>
	public class AleaRole: DataObjectBase
	{
        #region "new members"
        /// <summary>
        /// Hiding with new gives this class its own values; the MEMBER_ strings double as the
        /// column names read in RefreshMember and written in UpdateMember.
        /// </summary>
        static internal new readonly string CLASSNAME = "AleaRole";  // dotnet type
		static internal new readonly string OBJECT_TYPE = "ProjectOrModelRole";
		static internal new readonly bool OBJECTGROUP_SSO = false;
        static internal new readonly string MEMBER_ID = "ID";
        static internal new readonly string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
        static internal new readonly string MEMBER_NAME = "Name";
        static internal new readonly string MEMBER_DESCRIPTION = "Description";
        static internal new readonly string MEMBER_CHILDORDER = "ChildOrder";

        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDProjectOrModel { get { return MEMBER_IDPROJECTORMODEL; } }
        public static string Property_Name { get { return MEMBER_NAME; } }
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
        public static string Property_ChildOrder { get { return MEMBER_CHILDORDER; } }

        /// <summary>
        /// Returns the list of the members of the object that need to be persisted.
        /// </summary>
        override internal StringCollection DataMembers()
		{
			// Only these columns are persisted; a new column must also be handled in RefreshMember
			// and UpdateMember.
			StringCollection list = new StringCollection();
			list.Add(MEMBER_ID);
			list.Add(MEMBER_IDPROJECTORMODEL);
			list.Add(MEMBER_NAME);
			list.Add(MEMBER_DESCRIPTION);
			list.Add(MEMBER_CHILDORDER);
			return list;
		}
		#endregion

		#region privatedata
		private System.Guid m_ID;
		private System.Guid m_IDProjectOrModel;
		private string m_Name = string.Empty;
		private string m_Description;
		/// <summary>
		/// ChildOrder is optional and can be null; Clear and RefreshMember rely on SetNull to
		/// express that state.
		/// </summary>
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
		private AleaRoleSettings m_AleaRoleSettings = null;
		private AleaRoleAuthorizationObjects m_RoleAuthorizationObjects = null;
		private AleaRolePermissions m_RolePermissions = null;
		#endregion

		#region constructors
		protected internal AleaRole( DataCollectionBase Parent, bool ReadOnly)		// Class is createable only using the Factory
			:base(Parent, ReadOnly)
		{
		}
		#endregion

		#region specifics
		/// <summary>
		/// Returns the object identification.
		/// </summary>
		public override System.Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Sets the object identification. Only for internal use.
		/// </summary>
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}

		/// <summary>
		/// Returns the name of the column identifing the object internally (in this case "ID").
		/// </summary>
		internal override string IdentificationColumn()
		{
			return AleaRole.MEMBER_ID;
		}

		/// <summary>
		/// Returns true if the object belong to the SSO, or false otherwise.
		/// </summary>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		/// <summary>
		/// A role's parent can be of more than one type, so the parent is held as the single
		/// IDProjectOrModel value.
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Returns the name of the object as it identifies the object in the user interface.
		/// </summary>
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}
		#endregion

		#region overridables

		/// <summary>
		/// Returns the type of the object.
		/// </summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Returns the type of the object.
		/// </summary>
		static public string ObjectName()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Use for force the refresh of the child collections.
		/// </summary>
		override protected void RefreshCollections()
		{
			// A role with an empty ID has no stored children, so there is nothing to reload.
			if (ID == System.Guid.Empty)
				return;
			if (m_AleaRoleSettings != null)
				m_AleaRoleSettings.ForceRefresh();
			if (m_RoleAuthorizationObjects != null)
				m_RoleAuthorizationObjects.ForceRefresh();
			if (m_RolePermissions != null)
				m_RolePermissions.ForceRefresh();
		}

		/// <summary>
		/// Returns true if the object name must be unique (subobjects to a project or to a folder must have unique names).
		/// </summary>
		protected override bool MakeNameUnique()
		{
			// Roles do not have to have unique names within their collection.
			return false;
		}

		/// <summary>
		/// Clears the data strucutes and the object members of the object.
		/// Make the object empty and virgin.
		/// </summary>
		protected internal override void Clear()
		{
			// clears local control data
			base.Clear();
			// clears the member data
			m_IDProjectOrModel = System.Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
			m_ChildOrder.SetNull();

			// clears the object members
			m_AleaRoleSettings = null;
			// Child collections are dropped rather than cleared so their getters rebuild them for
			// the current ID on next access.
			m_RoleAuthorizationObjects = null;
			m_RolePermissions = null;
		}
		
		/// <summary>
		/// Returns true if the object supports lazy loading.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			// No lazy loading: every member comes from the query row in RefreshMember.
			return false;
		}

		/// <summary>
		/// Takes the current data row of the dataset result of the select query and
		/// sets the internal members and properties of the object.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
            // Going through ToString lets the conversion accept the column whether the provider
            // returns a Guid or its text.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
			// Name is required: a DBNull here makes the cast throw InvalidCastException.
			m_Name = (string) dr[MEMBER_NAME];
			if (dr[MEMBER_DESCRIPTION] is DBNull)
				m_Description = null;
			else
				m_Description = (string) dr[MEMBER_DESCRIPTION];
			// A null ChildOrder stays null, and UpdateMember writes it back as DBNull, so null
			// round-trips.
			if (dr[MEMBER_CHILDORDER] is DBNull)
				m_ChildOrder.SetNull();
			else
				m_ChildOrder.Value = Convert.ToDouble(dr[MEMBER_CHILDORDER]);
		}

		/// <summary>
		/// Updates members of an empty row ready to be submitted to the Update method.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			if (m_ChildOrder.Null)
				arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder.Value;
		}
		
		/// <summary>
		/// May be overwritteen for customizing action on object update.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>
		/// When member data is not loaded with the queries this method
		/// loads the necessary members as per application needs.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// <Begin Lazy Loading - Do not remove this line>
			if (!IsValid)
				return;
			// <End Lazy Loading - Do not remove this line>
		}
		
		/// <summary> Frees unchanged data structures for lazy loading properties. </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// <Begin FreeLazyLoadingProperties - Do not remove this line>
			if (!recursive)
				return;
			if (m_AleaRoleSettings != null)
				m_AleaRoleSettings.UnloadLazyProperties(true);
			if (m_RoleAuthorizationObjects != null)
				m_RoleAuthorizationObjects.UnloadLazyProperties(true);
			if (m_RolePermissions != null)
				m_RolePermissions.UnloadLazyProperties(true);
			// <End FreeLazyLoadingProperties - Do not remove this line>
		}

		/// <summary>
		/// Updates the object whether loaded into memory and save
		/// the changes to the db. This method is internal and it is used
		/// to update object and child objects in cascade.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				// The role's own row is saved only when checked out or new, but its child
				// collections are saved either way.
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}
				// Order is authorization objects, then settings, then permissions; the first
				// failure returns false and skips the rest.
				if (m_RoleAuthorizationObjects != null && !m_RoleAuthorizationObjects.UpdateChilds(recursive, throwException))
					return false;

				// Settings are saved only in a recursive update, unlike the other two collections.
				if (recursive && m_AleaRoleSettings != null && !m_AleaRoleSettings.UpdateChilds(recursive, throwException))
					return false;

				if (m_RolePermissions != null && !m_RolePermissions.UpdateChilds(recursive, throwException))
					return false;
			}
			return true;
		}
		#endregion

		#region publics

		#region parameters
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		
		/// <summary>
		/// Parent collection of this object.
		/// </summary>
		public AleaRoles Parent
		{
			get
			{
				OnAccess();
				return (AleaRoles)m_Parent;
			}
		}
		/// <summary>
		/// Provides access to history objects collection of this object.<br/>
		/// History objects provides "snapshots" of this object's properties at certain moment.
		/// </summary>
		public AleaRoleHistories History
		{
			get
			{
				// A new history collection is built on every access; callers should keep the
				// result instead of reading the property repeatedly.
				AleaRoleHistories history = Root().Factory.CreateAleaRoleHistories(Root(), this);
				return history;
			}
		}
		
		/// <summary>
		/// Deprecated. Please use Alea instead.
		/// </summary>
		public System.Guid AleaID
		{
			get
			{
				return m_IDProjectOrModel;
			}
			internal set 
			{
				m_IDProjectOrModel = value;
			}
		}
		/// <summary>
		/// Returns the Alea project or the Shared project containing this object. <i>[Required]</i>
		/// </summary>
		public Alea Alea
		{
			get
			{
				if (m_IDProjectOrModel != System.Guid.Empty)
				{
					// The cache is tried first; on a miss a one-row Aleas collection is queried by
					// ID.
					ITreeBase o = Root().Cache.GetObject(m_IDProjectOrModel);
					if (o is Alea)
						return (Alea)o;
					else
					{
						Aleas oAleas = Root().Factory.CreateAleas(null, IsReadOnly);
						// The ID is upper-cased, in the same form used by the child collection
						// filters below.
						oAleas.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
						return oAleas[m_IDProjectOrModel];
					}
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Alea");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
                        // An Alea from a different root cannot be assigned, because the ID would
                        // point into another tree.
                        if (Root() == value.Root())
                            m_IDProjectOrModel = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
					else
						throw new DWCoreEmptyArgumentException("Alea");
					// SetChanged is reached only after a valid assignment; both error paths throw
					// first.
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Gets/Sets the Name of the AleaRole. <i>[Required]</i>
		/// </summary>
		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Gets/Sets the Description of the AleaRole. <i>[Optional]</i>
		/// </summary>
		public string Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Gets/Sets the ChildOrder (exclusive) for all objects inside the same collection... <i>[Optional]</i>
		/// </summary>
		public DoubleValue ChildOrder
		{
			get
			{
				OnAccess();
				return m_ChildOrder;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_ChildOrder = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns the AleaRoleSettings collection that contains the settings of this role. <i>[Collection]</i>
		/// </summary>
		public AleaRoleSettings AleaRoleSettings
		{
			get
			{
				// The collection is created once and cached; while the role has no ID the property
				// returns null.
				if (m_AleaRoleSettings == null && Identification() != System.Guid.Empty)
				{
					m_AleaRoleSettings = Root().Factory.CreateAleaRoleSettings(this, IsReadOnly);			
					// The second argument is false for a new role, which has no stored settings
					// yet.
					m_AleaRoleSettings.Init(DataObjectBase.WC_PREFIX+"IDRole='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_AleaRoleSettings;
			}
		}
	
		/// <summary>
        /// Returns the RoleAuthorizationObjects collection that lists the objects that can be used by this role. <i>[Collection]</i>
		/// </summary>
		public AleaRoleAuthorizationObjects AleaRoleAuthorizationObjects
		{
			get
			{
				if (m_RoleAuthorizationObjects == null && Identification() != System.Guid.Empty)
				{
					m_RoleAuthorizationObjects = Root().Factory.CreateAleaRoleAuthorizationObjects(this, IsReadOnly);			
					// Same pattern as AleaRoleSettings: filtered on IDRole, null until the role
					// has an ID.
					m_RoleAuthorizationObjects.Init(DataObjectBase.WC_PREFIX+"IDRole='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_RoleAuthorizationObjects;
			}
		}

		/// <summary>
        /// Returns the RolePermissions collection that lists the permissions associated to this role. <i>[Collection]</i>
		/// </summary>
		public AleaRolePermissions AleaRolePermissions
		{
			get
			{
				if (m_RolePermissions == null && Identification() != System.Guid.Empty)
				{
					m_RolePermissions = Root().Factory.CreateAleaRolePermissions(this, IsReadOnly);			
					// Same pattern as AleaRoleSettings: filtered on IDRole, null until the role
					// has an ID.
					m_RolePermissions.Init(DataObjectBase.WC_PREFIX+"IDRole='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_RolePermissions;
			}
		}
		#endregion
		
		#endregion
	}
}
