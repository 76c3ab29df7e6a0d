using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.Tree;
using ZalneZa.Common;


namespace AlnoLix.Tree
{
	/// <summary>
	/// Links one reporting model (project or model), one authorization object and one preferred
	/// role. The object has no name of its own, so name lookups and uniqueness checks do not apply
	/// to it.
	/// </summary>
	public class ReportingPreferredRole : DataObjectBase
	{

		#region constants

		internal const string CLASSNAME = "ReportingPreferredRole";
		internal const string OBJECT_TYPE = "PreferredModelRoleAuthorizationObject";
		internal const bool OBJECTGROUP_SSO = false;


		#region Properties

		// data reader column names

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		internal const string MEMBER_IDROLE = "IDRole";

		/// <summary>Coherent form of ID</summary>
		private ObjectId _id = null;

		private System.Guid m_ID;
		private System.Guid m_IDProjectOrModel;
		private System.Guid m_IDAuthorizationObject;
		private System.Guid m_IDRole;

		/// <summary>
		/// Unique identification of this object
		/// </summary>
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}

		/// <summary>
		/// Unique identification of the associated Reporting object
		/// </summary>
		public static string Property_IDProjectOrModel
		{
			get
			{
				return MEMBER_IDPROJECTORMODEL;
			}
		}

		/// <summary>
		/// Unique identification of the associated Authorization Object
		/// </summary>
		public static string Property_IDAuthorizationObject
		{
			get
			{
				return MEMBER_IDAUTHORIZATIONOBJECT;
			}
		}

		/// <summary>
		/// Unique identification of the asscoated Reporting Role
		/// </summary>
		public static string Property_IDRole
		{
			get
			{
				return MEMBER_IDROLE;
			}
		}

		#endregion

		#endregion

		#region Construction

		/// <summary>
		/// These names must match the column names of the backing table, because RefreshMember and
		/// UpdateMember address columns by these strings.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection()
			{
				MEMBER_ID,
				MEMBER_IDPROJECTORMODEL,
				MEMBER_IDAUTHORIZATIONOBJECT,
				MEMBER_IDROLE
			};

		}

		/// <summary>
		/// Internal constructor. Initializes a new instance of the ReportingPreferredRole class.
		/// </summary>
		/// <param name="Parent">The parent collection of this object</param>
		/// <param name="ReadOnly">True if this object should be readonly</param>
		protected internal ReportingPreferredRole(DataCollectionBase<ReportingPreferredRole> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{

		}
		#endregion

		#region Properties
		/// <summary>
		/// Returns the GUID that identifies this object
		/// </summary>
		public override Guid Identification()
		{

			return m_ID;
		}

		/// <summary>
		/// Used internally to set the GUID that identifies this object
		/// </summary>
		internal override void Identification(Guid ID)
		{

			m_ID = ID;
		}

		/// <summary>
		/// Returns the name of the identification column
		/// </summary>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		/// <summary>
		/// Returns the SSO is a member
		/// </summary>
		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Returns the name
		/// </summary>
		public override string IdentificationName()
		{

			// Always empty, because this link has no name column.
			return "";
		}
		/// <summary>
		/// Gets the type name of this object
		/// </summary>
		public override string ObjectType()
		{

			return OBJECT_TYPE;
		}

		/// <summary>
		/// Gets the name of this object type as used when using object templates
		/// </summary>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}


		protected override void RefreshCollections()
		{

			if (ID == System.Guid.Empty)
			{
			}
		}

		/// <summary>
		/// Returning false turns off name de-duplication, since there is no name to make unique.
		/// </summary>
		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear()
		{

			base.Clear();

			// m_ID is left alone here, so the object keeps its identity after the reference
			// columns are reset to Guid.Empty.
			m_IDProjectOrModel = System.Guid.Empty;
			m_IDAuthorizationObject = System.Guid.Empty;
			m_IDRole = System.Guid.Empty;
		}

		#endregion

		#region DataLayer

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// Each column goes through ToString before conversion, so the value read depends on
			// how DWConvertion.ToGuid treats the text of a DBNull.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
			m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Values are placed by column index looked up by name, so the order of columns in the
			// table does not matter. A column missing from the table gives IndexOf -1 and the
			// write fails.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{

			if (IsValid == false)
			{
				return;
			}
		}


		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Returns true when there is nothing to save: an invalid object, or one that is neither
		/// checked out nor new. Returns false only when Update itself reports failure.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{

			if (IsValid == false)
			{
				return true;
			}

			if ((IsCheckedout || IsNew) == false)
			{
				return true;
			}
			if (this.Update(throwException) == false)
			{
				return false;
			}
			return true;
		}

		#endregion

		#region MemberProperties

		#region ID

		/// <summary>
		/// The GUID member
		/// </summary>
		public System.Guid ID
		{
			get { return m_ID; }
		}

		/// <summary>
		/// Object ID
		/// </summary>
		public ObjectId Oid => _id ?? (_id = new ObjectId(m_ID));

		#endregion

		#region History


		/// <summary>
		/// Gets the History member for ReportingPreferredRole.
		/// </summary>
		public ReportingPreferredRoleHistories History
		{
			get
			{

				// A new history collection is created on every read, so callers should keep the
				// result rather than reading the property again.
				ReportingPreferredRoleHistories h = this.Root().Factory.CreateReportingPreferredRoleHistories(this.Root(), this);

				return h;
			}
		}

		#endregion

		#region IDProjectOrModel

		/// <summary>
		/// The Guid that identifies the associated Reporting
		/// </summary>
		public System.Guid ReportingID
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
		/// The associated Reporting
		/// </summary>
		public Reporting Reporting
		{

			get
			{
				if (m_IDProjectOrModel != Guid.Empty)
				{
					// The cache is tried first. On a miss, a collection is loaded that is filtered
					// to this one ID, and the object is taken from it.
					ITreeBase o = this.Root().Cache.GetObject(m_IDProjectOrModel);
					if (o is Reporting)
					{
						return (Reporting)o;
					}

					AlnoLix.Tree.Reportings c = this.Root().Factory.CreateReportings(null, this.IsReadOnly);
					// The ID is written upper-case into the filter text, for example 'ID='
					// followed by the upper-case GUID string.
					c.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");

					return c[m_IDProjectOrModel];
				}
				// An unset link (Guid.Empty) throws instead of returning null.
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Reporting");
			}
			set
			{
				// The object may be refreshed before the edit check, so CanChange sees current
				// state.
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						// The target must belong to the same root. Linking across roots would
						// store an ID that this root's cache and factory cannot resolve.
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
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Reporting");
					}

					// The change is only marked when CanChange allowed the edit. Otherwise the
					// setter quietly does nothing.
					SetChanged();
				}
			}
		}

		#endregion

		#region IDAuthorizationObject

		/// <summary>
		/// The Guid that identifies the associated authorizationObject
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
		/// The associated AuthorizationObject
		/// </summary>
		public AuthorizationObject AuthorizationObject
		{

			get
			{
				// Same lookup order as Reporting: the cache first, then a filtered load. An empty
				// ID throws.
				if (m_IDAuthorizationObject != Guid.Empty)
				{
					ITreeBase o = this.Root().Cache.GetObject(m_IDAuthorizationObject);
					if (o is AuthorizationObject)
					{
						return (AuthorizationObject)o;
					}

					AlnoLix.Tree.AuthorizationObjects c = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
					c.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");

					return c[m_IDAuthorizationObject];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						// A cross-root link is rejected, as in the Reporting setter.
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
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("AuthorizationObject");
					}

					SetChanged();
				}
			}
		}

		#endregion

		#region IDRole

		/// <summary>
		/// The Guid that identifies the associated Reporting Role
		/// </summary>
		public System.Guid ReportingRoleID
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
		/// The associated ReportingRole
		/// </summary>
		public ReportingRole ReportingRole
		{

			get
			{
				// Same lookup order as Reporting: the cache first, then a filtered load. An empty
				// ID throws.
				if (m_IDRole != Guid.Empty)
				{
					ITreeBase o = this.Root().Cache.GetObject(m_IDRole);
					if (o is ReportingRole)
					{
						return (ReportingRole)o;
					}

					ReportingRoles c = this.Root().Factory.CreateReportingRoles(null, this.IsReadOnly);
					c.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");

					return c[m_IDRole];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingRole");
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						// A cross-root link is rejected, as in the Reporting setter.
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
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ReportingRole");
					}

					SetChanged();
				}
			}
		}

		#endregion

		#endregion

	}

}
