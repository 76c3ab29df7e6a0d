/*
 * Represents a role attached to a project or model and maps it to and from a data row with the
 * columns ID, IDProjectOrModel, Name, Description and ChildOrder: RefreshMember reads a row into
 * the fields and UpdateMember writes them back into a value array. Two child collections,
 * permissions and authorization objects, are created on first property access. They are filtered
 * by the role's ID, cached in fields, refreshed by RefreshCollections and saved after the role
 * itself by UpdateWithChildCollections. Setters only apply a value when CanChange(true) allows it,
 * and then mark the object changed with SetChanged.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using AlnoLix.Tools;

namespace FendeZo
{
	/// <summary>
	/// Auto generated class which inherits data handling from its DataObjectBase base class
	/// </summary>
	[
	ClassInterface(ClassInterfaceType.AutoDual),
	ComVisible(true),
	Description("Role for project or a model"),
	Guid("910eec29-072a-4d02-a6c6-99abbc4525b2")
	]
	public class ProjectRole : DataObjectBase
	{
		#region private and internal members and methods
		/// <summary>
		/// Returned by both ObjectType and ObjectName and passed to the exceptions thrown by
		/// Project.
		/// </summary>
		internal const string OBJECT_TYPE = "ProjectOrModelRole";
		internal const bool OBJECTGROUP_SSO = false;

		//DB fieldnames
		internal const string MEMBER_ID = "ID";
		/// <summary>
		/// Column names looked up in the DataRow and DataTable by RefreshMember and UpdateMember,
		/// so they must match the table's columns exactly.
		/// </summary>
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_CHILDORDER = "ChildOrder";

		private Guid m_ID = Guid.Empty;
		private Guid m_IDProjectOrModel = Guid.Empty;
		private string m_Name = string.Empty;
		/// <summary>
		/// Null stands for a database NULL description; RefreshMember sets it to null when the
		/// column holds DBNull.
		/// </summary>
		private string m_Description;
		/// <summary>
		/// UpdateMember writes DBNull when this value's Null flag is set, otherwise its Value.
		/// </summary>
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
		/// <summary>
		/// Both collections stay null until their property is first read for a role with a
		/// non-empty ID; Clear sets them back to null so they are rebuilt with a fresh filter.
		/// </summary>
		private ProjectRolePermissions m_RolePermissions = null;
		private ProjectRoleAuthorizationObjects m_RoleAuthorizationObjects = null;

		protected internal ProjectRole(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		[ComVisible(false)]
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
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		[ComVisible(false)]
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}

		[ComVisible(false)]
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		[ComVisible(false)]
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// A role whose ID is still empty has no child rows to reload, so nothing is refreshed.
		/// </summary>
		protected override void RefreshCollections()
		{
			//Don't refresh collections when adding new
			if (this.ID == Guid.Empty.ToString())
				return;
			// Only collections that were already created are refreshed; ones never accessed stay
			// null and load fresh on first use.
			if (m_RolePermissions != null)
				m_RolePermissions.ForceRefresh();
			if (m_RoleAuthorizationObjects != null)
				m_RoleAuthorizationObjects.ForceRefresh();
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Besides base.Clear, resets every field except m_ID, which this method leaves untouched.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDProjectOrModel = Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
			m_ChildOrder.SetNull();
			m_RolePermissions = null;
			m_RoleAuthorizationObjects = null;
		}

		#region Default member handling

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
			// Cast without a DBNull check, so the row must carry a non-null name; Description and
			// ChildOrder are the columns that tolerate DBNull.
			m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			if (!(dr[MEMBER_CHILDORDER] is DBNull))
				m_ChildOrder.Value = System.Convert.ToDouble(dr[MEMBER_CHILDORDER]);
			else
				m_ChildOrder.SetNull();
		}

		/// <summary>
		/// Places each value at the index of its named column, so the array order follows the table
		/// rather than this code; lazy properties are loaded first so no unloaded field is written
		/// out.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			if (!LazyLoaded())
				LoadLazyProperties(true);

			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			if (m_ChildOrder.Null)
				arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder.Value;
		}

		#endregion

		#region Lazyload member handling
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			bool isvalid = IsValid;
		}
		#endregion

		#endregion

		#region public members and methods

		/// <summary>
		/// Returns true without saving anything when the object is not valid; otherwise stops and
		/// returns false at the first failing step.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				// The role is written first, and only when checked out or new, so a new role
				// exists before the collections filtered by its ID are saved.
				if (IsCheckedout || IsNew)
					if (!this.Update(throwException))
						return false;
				// Authorization objects are saved before permissions; a collection that was never
				// loaded is skipped.
				if (m_RoleAuthorizationObjects != null)
					if (!m_RoleAuthorizationObjects.UpdateChilds(recursive, throwException))
						return false;
				if (m_RolePermissions != null)
					if (!m_RolePermissions.UpdateChilds(recursive, throwException))
						return false;
			}
			return true;
		}

		/// <summary>
		/// read-only ID of the data object
		/// </summary>
		[DispId(50000), Description("read-only ID of the data object")]
		public string ID
		{
			get
			{
				return m_ID.ToString();
			}
		}

		/// <summary>
		/// Returns the parent object.
		/// </summary>
		[DispId(50001), Description("Returns the parent object.")]
		public ProjectRoles Parent
		{
			get
			{
				OnAccess();
				return (ProjectRoles)m_Parent;
			}
		}

		/// <summary>
		/// return the ProjectRoleHistories collection
		/// </summary>
		[DispId(50002), Description("return the ProjectRoleHistories collection")]
		public ProjectRoleHistories History
		{
			get
			{
				try
				{
					// A new history collection is built on every read and not cached; any failure
					// is rethrown as COMTreeException.
					ProjectRoleHistories obj = new ProjectRoleHistories(Root);
					obj.Init(this);
					return obj;
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}

		[DispId(110), Description("Referenced ID of either project or any model")]
		public Project Project
		{
			get
			{
				try
				{
					// The GUID is upper-cased into a WC_PREFIX filter, then the matching project
					// is taken from the loaded collection. With an empty ID the
					// EmptyMemberPropertyException is itself caught and wrapped in
					// COMTreeException.
					if (m_IDProjectOrModel != Guid.Empty)
					{
						Projects objs = Root.Factory.CreateProjects(null, IsReadOnly);
						objs.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
						return objs.ItemByGuid(m_IDProjectOrModel);
					}
					else
						throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Project");
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
			set
			{
				try
				{
					if (CanChange(true))
					{
						// Null throws DWCoreEmptyArgumentException, and a project from a different
						// Root throws InconsistentMemberPropertyException; only a project sharing
						// this Root is stored, and SetChanged runs only after that.
						if (value != null)
							if (Root == value.Root)
								m_IDProjectOrModel = value.Identification();
							else
								throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root.CosID, value.Root.CosID);
						else
							throw new DWCoreEmptyArgumentException("Project");
						SetChanged();
					}
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}
		/// <summary>
		/// Unique name of the role within the parent
		/// </summary>
		[DispId(120), Description("Unique name of the role within the parent")]
		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				// When CanChange(true) returns false the assignment is dropped without an error,
				// and the same holds for Description and ChildOrder.
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Description of the role
		/// </summary>
		[DispId(130), Description("Description of the role")]
		public string Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// ChildOrder for the ranking of roles in case of preferred role
		/// </summary>
		[DispId(140), Description("ChildOrder for the ranking of roles in case of preferred role")]
		public DoubleValue ChildOrder
		{
			get
			{
				OnAccess();
				return m_ChildOrder;
			}
			set
			{
				if (CanChange(true))
				{
					m_ChildOrder = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns the main ProjectRolePermissions collection.
		/// </summary>
		[DispId(108700), Description("Returns the main ProjectRolePermissions collection.")]
		public ProjectRolePermissions ProjectRolePermissions
		{
			get
			{
				try
				{
					// For a new role whose ID is still empty this returns null, and keeps
					// returning null until an ID is set.
					if (m_RolePermissions == null)
						if (Identification() != Guid.Empty)
						{
							m_RolePermissions = Root.Factory.CreateProjectRolePermissions(this, IsReadOnly);
							m_RolePermissions.Init(WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'");
						}
					return m_RolePermissions;
				}
				catch (Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		} 
		/// <summary>
		/// Returns the main ProjectRoleAuthorizationObjects collection.
		/// </summary>
		[DispId(105400), Description("Returns the main ProjectRoleAuthorizationObjects collection.")]
		public ProjectRoleAuthorizationObjects ProjectRoleAuthorizationObjects
		{
			get
			{
				try
				{
					if (m_RoleAuthorizationObjects == null)
						if (Identification() != Guid.Empty)
						{
							// Built like ProjectRolePermissions: created once, filtered on IDRole
							// with the upper-cased ID, and null while the role has no ID.
							m_RoleAuthorizationObjects = Root.Factory.CreateProjectRoleAuthorizationObjects(this, IsReadOnly);
							m_RoleAuthorizationObjects.Init(WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'");
						}
					return m_RoleAuthorizationObjects;
				}
				catch (Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}
		#endregion
	}
}
