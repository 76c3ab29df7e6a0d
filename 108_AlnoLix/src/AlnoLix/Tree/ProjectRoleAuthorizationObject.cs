using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Link row between a project role and an authorization object. Both references are required;
	/// their getters throw when a key is empty.
	/// </summary>
	public class ProjectRoleAuthorizationObject : DataObjectBase
	{
		#region Constants ==============================================================================================

		internal const string CLASSNAME="ProjectRoleAuthorizationObject";

		/// <summary>
		/// OBJECT_TYPE uses the model-role name, so ObjectType and ObjectName both return
		/// "ModelRoleAuthorizationObject".
		/// </summary>
		internal const string OBJECT_TYPE="ModelRoleAuthorizationObject";

		internal const bool   OBJECTGROUP_SSO=false;

		internal const string MEMBER_ID="ID";

		internal const string MEMBER_IDROLE="IDRole";

		internal const string MEMBER_IDAUTHORIZATIONOBJECT="IDAuthorizationObject";

		#endregion Constants

		#region Member Variables =======================================================================================

		private ObjectId _id;

		private Guid m_ID;

		private Guid m_IDRole;

		private Guid m_IDAuthorizationObject;

		#endregion Member Variables

		#region Property Name Variables ================================================================================

		/// <summary>
		/// Gets the name of the data member behind the <see cref="ID"/> property.
		/// </summary>
		public static string Property_ID
		{
			get { return ProjectRoleAuthorizationObject.MEMBER_ID; }
		}

		/// <summary>
		/// Gets the name of the data member behind the <see cref="ProjectRoleID"/> property.
		/// </summary>
		public static string Property_IDRole
		{
			get { return ProjectRoleAuthorizationObject.MEMBER_IDROLE; }
		}

		/// <summary>
		/// Gets the name of the data member behind the <see cref="AuthorizationObjectID"/> property.
		/// </summary>
		public static string Property_IDAuthorizationObject
		{
			get { return ProjectRoleAuthorizationObject.MEMBER_IDAUTHORIZATIONOBJECT; }
		}

		#endregion Property Name Variables

		#region Basic Methods ==========================================================================================

		internal override StringCollection DataMembers()
		{
			return new StringCollection { MEMBER_ID, MEMBER_IDROLE, MEMBER_IDAUTHORIZATIONOBJECT };
		}

		#endregion Basic Methods

		#region Constructors and Initializers ==========================================================================

/*
\doc  AlnoLix.Tree.ProjectRoleAuthorizationObject.ProjectRoleAuthorizationObject

\txt    Constructor of class ProjectRoleAuthorizationObject.
*/
		protected internal ProjectRoleAuthorizationObject(DataCollectionBase<ProjectRoleAuthorizationObject> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}


		public override System.Guid Identification()
		{
			return this.m_ID;
		}


		internal override void Identification(System.Guid ID)
		{
			this.m_ID = ID;
		}


		internal override string IdentificationColumn()
		{
			return ProjectRoleAuthorizationObject.MEMBER_ID;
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
		/// Link rows have no name of their own, so the empty string is their display identity.
		/// </summary>
		public override string IdentificationName()
		{
			return "";
		}


		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}


		/// <summary>
		/// Gets the object-name.
		/// </summary>
		/// <returns>returns ModelRoleAuthorizationObject as String</returns>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

/*
\doc  AlnoLix.Tree.ProjectRoleAuthorizationObject.RefreshCollections

\decl   protected override void AlnoLix.Tree.ProjectRoleAuthorizationObject.RefreshCollections()

\txt    Refreshes the collections of the object. This object has no child collections.
*/
		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty)
				return;
		}

		protected override bool MakeNameUnique()
		{
			// Returns false, since there is no name to make unique.
			return false;
		}


		/// <summary>
		/// Clear the current instance of object. That means that all member-variables
		/// are set to default state (null). Also primaty keys are set NULL and child
		/// collections are empty.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			this.m_IDRole = Guid.Empty;
			this.m_IDAuthorizationObject = Guid.Empty;
		}


		internal override bool SupportLazyLoading()
		{
			return false;
		}


		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
			this.m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
		}


		/// <summary>
		/// Both keys are written even when they are Guid.Empty. Unlike the optional keys elsewhere,
		/// they are not converted to DBNull.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = this.m_IDRole;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = this.m_IDAuthorizationObject;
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
			if (IsValid && (IsCheckedout || IsNew))
				if (!Update(throwException))
					return false;

			if (!IsValid)
				return true;

			return true;
		}

		#endregion Constructors and Initializers

		#region Getter/Setter Methods ==================================================================================



		/// <summary>
		/// Gets the <see cref="System.Guid"/> value of the property <b>ID</b> of this object.
		/// <para>Primary key of this object</para>
		/// </summary>
		/// <value>
		/// Value of the property <see cref="System.Guid"/>
		/// <para>default value is <see cref="DBNULL"/>, that means that there is no value set</para>
		/// </value>
		public Guid ID
		{
			get
			{
				return this.m_ID;
			}
		}

        #region ObjectId

        /// <summary>
        /// Gets the <see cref="ZalneZa.Common.ObjectId"/> value of the property <b>ID</b> of this object.
        /// <para>Primary key of this object</para>
        /// </summary>
        /// <value>
        /// Value of the property <see cref="ZalneZa.Common.ObjectId"/>
        /// </value>
        public ObjectId Oid
        {
            get { return _id ?? (_id = new ObjectId(m_ID)); }
        }

        #endregion ObjectId

		/// <summary>
		/// Access method for the <see cref="ProjectRoleAuthorizationObjectHistories"/> object referenced by this instance.
		/// </summary>
		/// <value>
		/// History Records of the desired object are created by restricting query (Datadefinition -
		/// QueryRestricted)
		/// </value>
		public ProjectRoleAuthorizationObjectHistories History
		{

			get
			{
				ProjectRoleAuthorizationObjectHistories history = Root().Factory.CreateProjectRoleAuthorizationObjectHistories(Root(), this);
				return history;
			}

		}


		/// <summary>
		/// Gets or sets the <see cref="System.Guid"/> value of the property <b>ProjectRoleID</b> of this object.
		/// <para>Project Role ID to Project Role Authorization Object link</para>
		/// </summary>
		public System.Guid ProjectRoleID
		{
			get
			{
				return m_IDRole;
			}
			internal set
			{
				m_IDRole = value;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="Tree.ProjectRole"/> value of the property <b>ProjectRole</b> of this object.
		/// <para>Project Role ID to Project Role Authorization Object link</para>
		/// </summary>
		public ProjectRole ProjectRole
		{
			get
			{
				// An empty role key is treated as an error, not as "no role", because every link
				// must reference a role.
				if (m_IDRole != Guid.Empty)
				{
					ITreeBase refObject=Root().Cache.GetObject(m_IDRole);

					if (refObject is ProjectRole)
						return (ProjectRole)refObject;
					else
					{
						global::AlnoLix.Tree.ProjectRoles col = Root().Factory.CreateProjectRoles(null, IsReadOnly);
						col.Init(WC_PREFIX + "ID" + "='" + m_IDRole.ToString().ToUpper() + "'");
						return col[m_IDRole];
					}

				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectRole");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (!CanChange(true))
					return;

				if (value != null)
				{
					// Assigning a role from a different repository root throws instead of silently
					// clearing the reference. Clearing would leave the required key empty.
					if (Root() == value.Root())
						m_IDRole = value.Identification();
					else
					{
						throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
				}
				else
				{
					// Null cannot be assigned. The link always keeps a role.
					throw new DWCoreEmptyArgumentException("ProjectRole");
				}
				SetChanged();
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="System.Guid"/> value of the property <b>AuthorizationObjectID</b> of this object.
		/// <para>Project Role ID to Project Role Authorization Object link</para>
		/// </summary>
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
		/// Gets or sets the <see cref="Tree.AuthorizationObject"/> value of the property <b>AuthorizationObject</b> of this object.
		/// <para>Project Role ID to Project Role Authorization Object link</para>
		/// </summary>
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				// An empty authorization key throws, which matches the required ProjectRole
				// reference.
				if (m_IDAuthorizationObject != Guid.Empty)
				{
					ITreeBase refObject=Root().Cache.GetObject(m_IDAuthorizationObject);

					if (refObject is AuthorizationObject)
						return (AuthorizationObject)refObject;
					else
					{
						global::AlnoLix.Tree.AuthorizationObjects col = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
						col.Init(WC_PREFIX + "ID" + "='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
						return col[m_IDAuthorizationObject];
					}

				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (!CanChange(true))
					return;

				if (value != null)
				{
					if (Root() == value.Root())
						m_IDAuthorizationObject = value.Identification();
					else
					{
						throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
				}
				else
				{
					throw new DWCoreEmptyArgumentException("AuthorizationObject");
				}
				SetChanged();
			}
		}

		#endregion Getter/Setter Methods
	}
}
