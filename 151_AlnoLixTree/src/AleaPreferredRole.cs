using System;
using System.Data;
using System.Collections.Specialized;

using AlnoLix.ServerConnect;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This is the PreferredModelRoleAuthorizationObject class.
	/// </summary>
	public class AleaPreferredRole : DataObjectBase
	{
		#region Attributes

		internal const string CLASSNAME = "AleaPreferredRole";
		internal const string OBJECT_TYPE = "PreferredModelRoleAuthorizationObject";
		internal const bool OBJECTGROUP_SSO = false;

		// Data base information ------
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		internal const string MEMBER_IDROLE = "IDRole";
		// END: Data base information ------

		// Attributes ------
		private Guid m_ID;
		private Guid m_IDProjectOrModel;
		private Guid m_IDAuthorizationObject;
		private Guid m_IDRole;

		#region Attribute names

		// Attribute name of the ID property
		public static string Property_ID { get { return MEMBER_ID; } }

		// Attribute name of the IDProjectOrModel property
		public static string Property_IDProjectOrModel { get { return MEMBER_IDPROJECTORMODEL; } }

		// Attribute name of the IDAuthorizationObject property
		public static string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }

		// Attribute name of the IDRole property
		public static string Property_IDRole { get { return MEMBER_IDROLE; } }
		#endregion

		#endregion

		#region Methods

		#region DataMembers

		/// <summary>
		/// Returns the data members of this class stored in a StringCollection.
		/// </summary>
		/// <returns>StringCollection containing the members</returns>
		internal override StringCollection DataMembers()
		{
			return new StringCollection()
			{
				AleaPreferredRole.MEMBER_ID,
				AleaPreferredRole.MEMBER_IDPROJECTORMODEL,
				AleaPreferredRole.MEMBER_IDAUTHORIZATIONOBJECT,
				AleaPreferredRole.MEMBER_IDROLE
			};
		}


		#endregion

		#region Constructor


		/// <summary>
		/// Creates an instance of this class.
		///
		/// This constructor is only invoked from the factory-method
		/// <see cref="TreeFactory.CreateAleaPreferredRole"/> or
		/// the clone method.
		/// </summary>
		/// <param name="Parent">the owner of this object</param>
		/// <param name="ReadOnly">if true the object is read only</param>
		protected internal AleaPreferredRole(DataCollectionBase Parent, Boolean ReadOnly)
			: base(Parent, ReadOnly)
		{ }

		#endregion

		#region Identification

		/// <summary>
		/// This method will return the ID attribute of this object.
		/// </summary>
		/// <returns>
		/// the attribute ID
		/// </returns>
		public override Guid Identification() { return m_ID; }

		/// <summary>
		/// Sets the ID property.
		/// </summary>
		/// <param name="ID">the new ID</param>
		internal override void Identification(Guid ID) { m_ID = ID; }

		/// <summary>
		/// Returns the name of the identification column in the database
		/// </summary>
		/// <returns>the primary key</returns>
		internal override string IdentificationColumn() { return AleaPreferredRole.MEMBER_ID; }

		/// <summary>
		/// Returns whether this object type takes part in Single-Sign-On
		/// </summary>
		/// <returns>
		/// true if this object type supports SSO, otherwise false
		/// </returns>
		internal override Boolean IsSsoMember()
		{
			return AleaPreferredRole.OBJECTGROUP_SSO;
		}

		internal override Boolean MultipleParentType() { return true; }

		/// <summary>
		///	Returns the name of the identification attribute of this object type.
		/// </summary>
		public override string IdentificationName()
		{
			return string.Empty;
		}

		public override string ObjectType()
		{
			return AleaPreferredRole.OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return AleaPreferredRole.OBJECT_TYPE;
		}
		#endregion
		#region Refreshing

		protected override void RefreshCollections()
		{
#if !WINLUA_CLIENT && !WINLUA4JAVA
			if (this.ID == Guid.Empty)
				return;
#endif
		}

		#endregion

		/// <summary>
		/// This method is provided because classes
		/// which are childs of the Named class must
		/// be able to prevent the "ensure unique names"
		/// functionality
		/// </summary>
		protected override Boolean MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear()
		{
			base.Clear();
			this.m_IDProjectOrModel = Guid.Empty;
			this.m_IDAuthorizationObject = Guid.Empty;
			this.m_IDRole = Guid.Empty;
		}

		/// <summary>
		/// Returns whether this object type supports lazy loading
		/// </summary>
		internal override Boolean SupportLazyLoading() { return false; }

		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
			this.m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
			this.m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = this.m_IDProjectOrModel;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = this.m_IDAuthorizationObject;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = this.m_IDRole;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, Boolean refresh)
		{
			if (!IsValid)
				return;
		}

		protected override void FreeUnchangedLazyProperties(Boolean recursive)
		{
		}

		internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
		{
			if (IsValid)
				if (IsCheckedout || IsNew)
					if (!this.Update(throwException))
						return false;

			return true;
		}

		#endregion

		#region Properties

		public Guid ID { get { return this.m_ID; } }

		/// <summary>
		/// Returns the parent
		/// </summary>
		public new AleaPreferredRoles Parent
		{
			get
			{
				OnAccess();
				return (AleaPreferredRoles)this.m_Parent;
			}
		}

		public AleaPreferredRoleHistories History
		{
			get
			{
				AleaPreferredRoleHistories ret =
					this.Root().Factory.CreateAleaPreferredRoleHistories(this.Root(), this);

				return ret;
			}
		}

		/// <summary>
		/// This property defines the ID of the Project or Model which the ModelRoleAuthorization will match.
		/// </summary>
		public Guid AleaID { get { return m_IDProjectOrModel; } internal set { m_IDProjectOrModel = value; } }

		/// <summary>
		/// This property corresponds to the  ID property but returns a reference to the instance of the Project or Model object.
		/// In a non writable collection it is impossible to change the reference.
		/// </summary>
		public Alea Alea
		{
			get
			{
				if (m_IDProjectOrModel != Guid.Empty)
				{
					ITreeBase iTb = this.Root().Cache.GetObject(m_IDProjectOrModel);
					if (iTb is Alea)
						return (Alea)iTb;

					Aleas cos = this.Root().Factory.CreateAleas(null, this.IsReadOnly);
					cos.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
					return cos[m_IDProjectOrModel];
				}
				else
					throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Alea");
			}

			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
							m_IDProjectOrModel = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("Alea");

					SetChanged();
				}
			}
		}

		/// <summary>
		/// This property defines the ID of the Authorization Object which the ModelRoleAuthorization will match.
		/// </summary>
		public Guid AuthorizationObjectID { get { return m_IDAuthorizationObject; } internal set { m_IDAuthorizationObject = value; } }

		/// <summary>
		/// This property corresponds to the  ID property but returns a reference to the instance of the Authorization Object object.
		/// In a non writable collection it is impossible to change the reference.
		/// </summary>
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				if (m_IDAuthorizationObject != Guid.Empty)
				{
					ITreeBase iTb = this.Root().Cache.GetObject(m_IDAuthorizationObject);
					if (iTb is AuthorizationObject)
						return (AuthorizationObject)iTb;

					AuthorizationObjects cos = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
					cos.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
					return cos[m_IDAuthorizationObject];
				}
				else
					throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AuthorizationObject");
			}

			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
							m_IDAuthorizationObject = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("AuthorizationObject");

					SetChanged();
				}
			}
		}

		/// <summary>
		/// This property defines the ID of the Role Object which the ModelRoleAuthorization will use.
		/// </summary>
		public Guid AleaRoleID { get { return m_IDRole; } internal set { m_IDRole = value; } }

		/// <summary>
		/// This property corresponds to the  ID property but returns a reference to the instance of the Role Object object.
		/// In a non writable collection it is impossible to change the reference.
		/// </summary>
		public AleaRole AleaRole
		{
			get
			{
				if (m_IDRole != Guid.Empty)
				{
					ITreeBase iTb = this.Root().Cache.GetObject(m_IDRole);
					if (iTb is AleaRole)
						return (AleaRole)iTb;

					AleaRoles cos = this.Root().Factory.CreateAleaRoles(null, this.IsReadOnly);
					cos.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
					return cos[m_IDRole];
				}
				else
					throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AleaRole");
			}

			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
							m_IDRole = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("AleaRole");

					SetChanged();
				}
			}
		}
		#endregion
	}
}
