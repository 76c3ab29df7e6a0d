/*
 * Imports the project role that belongs to an ApplicationRole, taking its values from the role
 * object instead of from its own XML. Both constructors take the id and name from the role, and
 * ExportToXml writes nothing. On import the role is found by name in the project's ProjectRoles or
 * added there, then given the ApplicationRole's description, rank and protection.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
	/// <summary>
	/// The project role of an ApplicationRole: imported first, by name, with the description, rank and
	/// protection the ApplicationRole element carries.
	/// </summary>
	internal sealed class ProjectRoleContent : ContentObjectBase<ProjectRole>
	{
		/// <summary>
		/// Wraps a ProjectRole so the package's name, content id, protection and state map onto its
		/// properties. Create and overwrite both need Edit on the project, not on the role, and
		/// skip is always allowed.
		/// </summary>
		private class ProjectRoleContentObject : ContentObjectDataBase<ProjectRole>, IContentObject<ProjectRole>
		{
			public ProjectRoleContentObject(ProjectRole dataObject) : base(dataObject)
			{
			}

			public string Name { get { return DataObject.Name; } set { DataObject.Name = value; } }
			public ObjectId ContentId { get { return DataObject.ProjectContentID; } set { DataObject.ProjectContentID = value; } }
			public bool IsContentProtected { get { return DataObject.IsProjectContentProtected; } set { DataObject.IsProjectContentProtected = value; } }
			public ProjectContentState ContentState { get { return DataObject.ProjectContentState; } set { DataObject.ProjectContentState = value; } }

			public bool CheckCreatePermission()
			{
				return DataObject.Project.GetInheritedPermission(PermissionID.ObjectPermission.Edit);
			}

			public bool CheckOverwritePermission()
			{
				return DataObject.Project.GetInheritedPermission(PermissionID.ObjectPermission.Edit);
			}

			public bool CheckSkipPermission()
			{
				return true;
			}
		}

		private readonly ApplicationRole _role;

		public ProjectRoleContent(ApplicationRole role, ProjectContentPackage contentPackage) : base(contentPackage)
		{
			_role = role;
			Id = role.Id;
			Name = role.Name;
		}

		public ProjectRoleContent(ProjectContentPackageLoader xmlLoader, ApplicationRole role, ProjectContentPackage contentPackage)
			: this(role, contentPackage)
		{
		}

		public override ObjectDescriptor ContentObjectType { get { return ObjectDescriptors.ProjectRole; } }

		/// <summary>
		/// The role's own values are written by ApplicationRole itself.
		/// </summary>
		protected override void ExportToXml(ProjectContentPackageBuilder xmlBuilder)
		{
		}

		protected override void ImportToObject(IContentObject<ProjectRole> projectRole)
		{
			Checkout(projectRole.DataObject);
			projectRole.DataObject.Description = _role.Description;
			// The ApplicationRole's Rank is stored as the project role's ChildOrder.
			projectRole.DataObject.ChildOrder = _role.Rank;
			SetContentProperties(projectRole, _role.IsProtected);
			projectRole.Update();
		}

		protected override IContentObject<ProjectRole> CreateNewObject()
		{
			var projectRole = new ProjectRoleContentObject(_role.Project.ProjectRoles.Add());
			projectRole.Name = Name;
			return projectRole;
		}

		protected override IContentObject<ProjectRole> FindObject(string name)
		{
			// A name not in the project's roles gives null; the indexer is used only after
			// ContainsName confirms the name.
			if (!_role.Project.ProjectRoles.ContainsName(name)) return null;
			return new ProjectRoleContentObject(_role.Project.ProjectRoles[name]);
		}
	}
}
