/*
 * Moves a project's dashboard catalog between the repository and a content package. One
 * constructor snapshots an existing catalog for export. The other reads an optional
 * DashboardCatalog element and sets IsLoaded only when that element exists. The overrides plug
 * into ContentObjectBase: FindObject returns the project's first catalog regardless of name,
 * CreateNewObject refuses when one already exists, and ImportToObject copies the description and
 * upgrade version onto the target. The nested adapter exposes a DashboardCatalog as IContentObject
 * by forwarding to the data object.
 */
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Content;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
	internal sealed class DashboardCatalogContent : ContentObjectBase<DashboardCatalog>
	{
		public DashboardCatalogContent(DashboardCatalog dashboardCatalog, ProjectContentPackage contentPackage)
			: base(contentPackage)
		{
			Parent = dashboardCatalog.Project;
			Id = dashboardCatalog.Id;
			Name = dashboardCatalog.Name;
			Description = dashboardCatalog.Description;
			UpgradeVersion = dashboardCatalog.UpgradeVersion;
		}

		public DashboardCatalogContent(ProjectContentPackageLoader xmlLoader, Project project, ProjectContentPackage contentPackage)
			: base(contentPackage)
		{
			Parent = project;

			bool selected;
			using (xmlLoader.SelectElement("DashboardCatalog", out selected))
			{
				if (selected)
				{
					Id = xmlLoader.ReadRequiredAttribute<ObjectId>("Id");
					// The name is fixed rather than read from XML, matching the constant that
					// ExportToXml writes.
					Name = "DashboardCatalog";
					Description = xmlLoader.ReadRequiredElement<string>("Description");
					UpgradeVersion = xmlLoader.ReadRequiredElement<int>("UpgradeVersion");
					// Set only here, so when the element is absent every other property keeps its
					// default.
					IsLoaded = true;
				}
			}
		}

		public bool IsLoaded { get; private set; }

		public Project Parent { get; private set; }

		public string Description { get; set; }

		public int UpgradeVersion { get; set; }

		public override ObjectDescriptor ContentObjectType
		{
			get { return ObjectDescriptors.DashboardCatalog; }
		}

		protected override void ExportToXml(ProjectContentPackageBuilder xmlBuilder)
		{
			xmlBuilder.BeginElement("DashboardCatalog");
			xmlBuilder.AddAttribute("Id", Id);
			xmlBuilder.AddAttribute("Name", "DashboardCatalog");
			xmlBuilder.AddElement("Description", Description);
			xmlBuilder.AddElement("UpgradeVersion", UpgradeVersion);
			xmlBuilder.EndElement();
		}

		protected override void ImportToObject(IContentObject<DashboardCatalog> dashboardCatalog)
		{
			// Checkout comes before any property change, and Update runs last to persist the
			// copied values.
			Checkout(dashboardCatalog.DataObject);
			dashboardCatalog.DataObject.Description = Description;
			dashboardCatalog.DataObject.UpgradeVersion = UpgradeVersion;
			SetContentProperties(dashboardCatalog, true);
			dashboardCatalog.Update();
		}

		/// <summary>
		/// Throws ImportException if the project already has any catalog, so an import can never
		/// add a second one.
		/// </summary>
		protected override IContentObject<DashboardCatalog> CreateNewObject()
		{
			if (Parent.DashboardCatalogs.Any)
			{
				throw new ImportException(GetType(), Strings_Exceptions.Exp_Import_MultipleDashboardCatalogs.RFormat());
			}
			IContentObject<DashboardCatalog> newDashboardCatalog = new DashboardCatalogContentObject(Parent.DashboardCatalogs.Add());
			newDashboardCatalog.Name = Name;
			return newDashboardCatalog;
		}

		/// <summary>
		/// The name argument is ignored; the project's first catalog is returned, or null when the
		/// project has none.
		/// </summary>
		protected override IContentObject<DashboardCatalog> FindObject(string name)
		{
			if (!Parent.DashboardCatalogs.Any)
			{
				return null;
			}
			return new DashboardCatalogContentObject(Parent.DashboardCatalogs.FirstOrDefault());
		}

		private class DashboardCatalogContentObject : ContentObjectDataBase<DashboardCatalog>, IContentObject<DashboardCatalog>
		{
			public DashboardCatalogContentObject(DashboardCatalog dataObject)
				: base(dataObject)
			{
			}

			public string Name
			{
				get { return DataObject.Name; }
				set { DataObject.Name = value; }
			}

			public ObjectId ContentId
			{
				get { return DataObject.ProjectContentID; }
				set { DataObject.ProjectContentID = value; }
			}

			public bool IsContentProtected
			{
				get { return DataObject.IsProjectContentProtected; }
				set { DataObject.IsProjectContentProtected = value; }
			}

			public ProjectContentState ContentState
			{
				get { return DataObject.ProjectContentState; }
				set { DataObject.ProjectContentState = value; }
			}

			public override System.Collections.Generic.IEnumerable<DataObjectBase> SubObjects
			{
				get
				{
					// Returns an empty list when the catalog has no Initializer, so callers can
					// enumerate without a null check.
					return DataObject.Initializer == null ? new System.Collections.Generic.List<DataObjectBase>() : DataObject.Initializer.InitializedObjects;
				}
			}

			/// <summary>
			/// Returns a constant false, so this adapter never reports permission to create.
			/// </summary>
			public bool CheckCreatePermission()
			{
				return false;
			}

			public bool CheckOverwritePermission()
			{
				// Overwriting depends on the catalog's inherited Edit permission, while skipping
				// is always allowed.
				return DataObject.GetInheritedPermission(PermissionID.ObjectPermission.Edit);
			}

			public bool CheckSkipPermission()
			{
				return true;
			}
		}
	}
}
