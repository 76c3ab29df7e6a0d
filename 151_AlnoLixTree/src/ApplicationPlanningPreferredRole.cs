using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>This class represents a single data object that is part of a collection of objects of the type <see cref="ApplicationPlanningPreferredRoles" />. This class references the base class through its Parent property.The data object is initialized by the collection at loadtime or when a new object is added to the collection.The main key cannot be set as it is used as relation between the objects and is handled by the data layer. Key cannot be set as it is supervised by the tree layer, but can be retrieved with the <see cref="ID" /> property.Data objects can only be added/deleted by the collection the object belongs to. After changing the objects, the methods <see cref="Update" />/<see cref="Checkout" />/<see cref="Release" />/<see cref="Cancel" /> are available for saving changes or discarding changes to the object. <code>These methods are tolerant, which means that all invalid members are switched to valid values by the methods. If the members are still invalid after the switch, the process is cancelled, and an exception is thrown.</code>Changes to the objects are notified to the base class through the Parent property as all updates are done through the parents.</summary>
	/// <include file="Classes.xml" path="ApplicationPlanningPreferredRole/ApplicationPlanningPreferredRole" />
	public class ApplicationPlanningPreferredRole : DataObjectBase
	{
		/// <summary>
		/// CLASSNAME keeps the class name, while OBJECT_TYPE is the type string that ObjectType,
		/// ObjectName and every exception raised below report.
		/// </summary>
		internal const string CLASSNAME = "ApplicationPlanningPreferredRole";
		internal const string OBJECT_TYPE = "PreferredModelRoleAuthorizationObject";

		internal const bool OBJECTGROUP_SSO = false;

		#region Member Names
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		internal const string MEMBER_IDROLE = "IDRole";
		#endregion

		#region Member Variables
		private System.Guid m_ID;
		private System.Guid m_IDProjectOrModel;
		private System.Guid m_IDAuthorizationObject;
		private System.Guid m_IDRole;
		#endregion

		#region Member Properties
		public static string Property_ID => MEMBER_ID;

		public static string Property_IDProjectOrModel => MEMBER_IDPROJECTORMODEL;

		public static string Property_IDAuthorizationObject => MEMBER_IDAUTHORIZATIONOBJECT;

		public static string Property_IDRole => MEMBER_IDROLE;

		#endregion

		/// <summary>
		/// These four names must match the columns read in RefreshMember and written in
		/// UpdateMember.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection { MEMBER_ID, MEMBER_IDPROJECTORMODEL, MEMBER_IDAUTHORIZATIONOBJECT, MEMBER_IDROLE };
		}

		#region Constructor
		protected internal ApplicationPlanningPreferredRole(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
			// only used by container class
		}

		#endregion
		#region DataID Handling
		public override System.Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}

		internal override string IdentificationColumn()
		{
			return ApplicationPlanningPreferredRole.MEMBER_ID;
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
			return string.Empty;
		}
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		#endregion
		#region Helpers
		protected override void RefreshCollections()
		{
			if (ID != System.Guid.Empty)
			{
			}
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>This method sets all data members to their default values.</summary>
		protected internal override void Clear()
		{
			// The base state is reset first. This method leaves m_ID alone, so the object keeps
			// its identity and only the three reference ids go back to empty.
			base.Clear();
			m_IDProjectOrModel = System.Guid.Empty;
			m_IDAuthorizationObject = System.Guid.Empty;
			m_IDRole = System.Guid.Empty;
		}

		#endregion
		#region Refresh / Update / LazyLoad
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// The row must contain every column named in DataMembers, because the DataRow indexer
		/// throws for an unknown column name. Each value goes through its string form before
		/// DWConvertion.ToGuid.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
			m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
		}

		/// <summary>
		/// Values are placed by the table's column position, so arr must follow dt's column layout.
		/// A member column missing from dt makes IndexOf return -1 and the assignment throw.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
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
			if (IsValid)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// The object is written only when it is valid and either checked out or new. The method
		/// returns false only when that Update reports failure.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if ((IsCheckedout || IsNew))
				{
					if (!Update(throwException))
						return false;
				}
			}
			return true;
		}
		#endregion

		#region Members
		/// <summary>All data objects are identified (like a primary key) through a unique ID of the type <see cref="System.Guid" />.</summary>		
		/// <include file="Classes.xml" path="ApplicationPlanningPreferredRole/ID" />
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		/// <summary>Each data object is a child object of its collection (return value of Parent is the collection that owns the object).</summary>
		/// <include file="Classes.xml" path="ApplicationPlanningPreferredRole/Parent" />
		public ApplicationPlanningPreferredRoles Parent
		{
			get
			{
				OnAccess();
				return (ApplicationPlanningPreferredRoles)m_Parent;
			}
		}

		/// <summary>This property returns the history data set of the type <see cref="ApplicationPlanningPreferredRoleHistories"/> for this object, restored from the database.</summary>
		/// <include file="Classes.xml" path="ApplicationPlanningPreferredRole/History" />
		public ApplicationPlanningPreferredRoleHistories History
		{
			get
			{
				// Each read asks the factory for a new history collection tied to this object, so
				// hold on to the result rather than reading the property repeatedly.
				ApplicationPlanningPreferredRoleHistories col = Root().Factory.CreateApplicationPlanningPreferredRoleHistories(Root(), this);
				return (col);
			}
		}
	/// <include file="Classes.xml" path="ApplicationPlanningPreferredRole/ApplicationPlanningID" />
			public System.Guid ApplicationPlanningID
			{
				get
				{
					return m_IDProjectOrModel;
				}
			// Unlike the ApplicationPlanning setter, this assigns the raw id without CanChange,
			// without checking the root and without SetChanged.
			internal set
			{
				m_IDProjectOrModel = value;
			}
			}
	/// <include file="Classes.xml" path="ApplicationPlanningPreferredRole/ApplicationPlanning" />
	public ApplicationPlanning ApplicationPlanning
	{
		get
		{
			// An empty id throws EmptyMemberPropertyException instead of returning null.
			if (m_IDProjectOrModel != System.Guid.Empty)
			{
				// The root cache is tried first. Only on a miss, or when the cached object has
				// another type, is the data layer queried.
				ITreeBase m = Root().Cache.GetObject(m_IDProjectOrModel);
				if (m is ApplicationPlanning) {
					return (ApplicationPlanning)m;
				}

				// The lookup collection has no parent, takes this object's read-only flag and is
				// filtered to the one id, formatted as an upper-case 36-character guid string.
				ApplicationPlannings col = Root().Factory.CreateApplicationPlannings(null, IsReadOnly);
				col.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
				return col[m_IDProjectOrModel];
			}
			throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ApplicationPlanning");
		}
		set
		{
			// OnAccess runs in the setter only when the root allows setters to refresh members.
			if (Root().AllowSetterToRefreshMember)
			{
				OnAccess();
			}
			if (CanChange(true))
			{
				if (value != null)
				{
					// The new planning must belong to the same root as this object. Otherwise both
					// CosIDs are reported in the exception.
					if (Root() == value.Root())
					{
						m_IDProjectOrModel = value.Identification();
					}
					else
					{
						throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
				}
				else
				{
					throw new DWCoreEmptyArgumentException("ApplicationPlanning");
				}
				// This is reached only when CanChange(true) passed. When it fails, the value is
				// dropped and nothing is marked changed.
				SetChanged();
			}
		}
	}
		/// <include file="Classes.xml" path="ApplicationPlanningPreferredRole/AuthorizationObjectID" />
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
	/// <include file="Classes.xml" path="ApplicationPlanningPreferredRole/AuthorizationObject" />
	public AuthorizationObject AuthorizationObject
	{
		get
		{
			// Same cache-then-query resolution as ApplicationPlanning, keyed by
			// m_IDAuthorizationObject.
			if (m_IDAuthorizationObject != System.Guid.Empty)
			{
				ITreeBase m = Root().Cache.GetObject(m_IDAuthorizationObject);
				if (m is AuthorizationObject) {
					return (AuthorizationObject)m;
				}

				AuthorizationObjects col = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
				col.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
				return col[m_IDAuthorizationObject];
			}
			throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
		}
		set
		{
			if (Root().AllowSetterToRefreshMember)
			{
				OnAccess();
			}
			// Same rules as the ApplicationPlanning setter: null throws, a foreign root throws,
			// and the change is recorded only when CanChange(true) passes.
			if (CanChange(true))
			{
				if (value != null)
				{
					if (Root() == value.Root())
					{
						m_IDAuthorizationObject = value.Identification();
					}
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
	}
		/// <include file="Classes.xml" path="ApplicationPlanningPreferredRole/ApplicationPlanningRoleID" />
			public System.Guid ApplicationPlanningRoleID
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
	/// <include file="Classes.xml" path="ApplicationPlanningPreferredRole/ApplicationPlanningRole" />
	public ApplicationPlanningRole ApplicationPlanningRole
	{
		get
		{
			// Same cache-then-query resolution as ApplicationPlanning, keyed by m_IDRole.
			if (m_IDRole != System.Guid.Empty)
			{
				ITreeBase m = Root().Cache.GetObject(m_IDRole);
				if (m is ApplicationPlanningRole) {
					return (ApplicationPlanningRole)m;
				}

				ApplicationPlanningRoles col = Root().Factory.CreateApplicationPlanningRoles(null, IsReadOnly);
				col.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
				return col[m_IDRole];
			}
			throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ApplicationPlanningRole");
		}
		set
		{
			if (Root().AllowSetterToRefreshMember)
			{
				OnAccess();
			}
			// Same rules as the ApplicationPlanning setter, applied to m_IDRole.
			if (CanChange(true))
			{
				if (value != null)
				{
					if (Root() == value.Root())
					{
						m_IDRole = value.Identification();
					}
					else
					{
						throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
				}
				else
				{
					throw new DWCoreEmptyArgumentException("ApplicationPlanningRole");
				}
				SetChanged();
			}
		}
	}		
		#endregion
	}
}
