using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
	/// <summary>
	/// The dashboard catalog role of an ApplicationRole: the DashboardCatalogRole of the same name as the project role, with the
	/// description, rank and protection the ApplicationRole element carries. Written only when the package
	/// holds the dashboard catalog.
	/// </summary>
	internal sealed class DashboardRoleContent : ContentObjectBase<DashboardCatalogRole>
	{
		private class DashboardCatalogRoleContentObject : ContentObjectDataBase<DashboardCatalogRole>, IContentObject<DashboardCatalogRole>
		{
			public DashboardCatalogRoleContentObject(DashboardCatalogRole dataObject) : base(dataObject)
			{
			}

			public string Name { get { return DataObject.Name; } set { DataObject.Name = value; } }
			public ObjectId ContentId { get { return DataObject.ProjectContentID; } set { DataObject.ProjectContentID = value; } }
			public bool IsContentProtected { get { return DataObject.IsProjectContentProtected; } set { DataObject.IsProjectContentProtected = value; } }
			public ProjectContentState ContentState { get { return DataObject.ProjectContentState; } set { DataObject.ProjectContentState = value; } }

			public bool CheckCreatePermission()
			{
				return DataObject.DashboardCatalog.GetInheritedPermission(PermissionID.ObjectPermission.Edit);
			}

			public bool CheckOverwritePermission()
			{
				return DataObject.DashboardCatalog.GetInheritedPermission(PermissionID.ObjectPermission.Edit);
			}

			public bool CheckSkipPermission()
			{
				return true;
			}
		}

		private readonly ApplicationRole _role;
		private readonly DashboardCatalog _application;

		public DashboardRoleContent(ApplicationRole role, DashboardCatalog application, ProjectContentPackage contentPackage) : base(contentPackage)
		{
			_role = role;
			_application = application;
			// As in ApplicationRole.GetRank, the application role of the project role's name is taken directly.
			Id = application.DashboardCatalogRoles[role.Name].Id;
			Name = role.Name;
		}

		/// <summary>
		/// If the DashboardCatalogRole element is absent, IsLoaded stays false.
		/// </summary>
		public DashboardRoleContent(ProjectContentPackageLoader xmlLoader, ApplicationRole role, ProjectContentPackage contentPackage) : base(contentPackage)
		{
			_role = role;
			Name = role.Name;

			bool selected;
			using (xmlLoader.SelectElement("DashboardCatalogRole", out selected))
			{
				if (selected)
				{
					Id = xmlLoader.ReadRequiredAttribute<ObjectId>("Id");
					IsLoaded = true;
				}
			}
		}

		public bool IsLoaded { get; private set; }

		public override ObjectDescriptor ContentObjectType { get { return ObjectDescriptors.DashboardCatalogRole; } }

		protected override void ExportToXml(ProjectContentPackageBuilder xmlBuilder)
		{
			xmlBuilder.BeginElement("DashboardCatalogRole");
			xmlBuilder.AddAttribute("Id", Id);
			xmlBuilder.EndElement();
		}

		protected override void ImportToObject(IContentObject<DashboardCatalogRole> role)
		{
			Checkout(role.DataObject);
			role.DataObject.Description = _role.Description;
			role.DataObject.ChildOrder = _role.Rank;
			SetContentProperties(role, _role.IsProtected);
			role.Update();
		}

		protected override IContentObject<DashboardCatalogRole> CreateNewObject()
		{
			var role = new DashboardCatalogRoleContentObject(FindApplication().DashboardCatalogRoles.Add());
			role.Name = Name;
			return role;
		}

		protected override IContentObject<DashboardCatalogRole> FindObject(string name)
		{
			var application = FindApplication();
			if (application == null || !application.DashboardCatalogRoles.ContainsName(name)) return null;
			return new DashboardCatalogRoleContentObject(application.DashboardCatalogRoles[name]);
		}

		/// <summary>
		/// A project holds at most one dashboard catalog, so it is matched by existence, as in DashboardCatalogContent.
		/// </summary>
		private DashboardCatalog FindApplication()
		{
			return _application ?? _role.Project.DashboardCatalogs.FirstOrDefault<DashboardCatalog>();
		}
	}
}
