/*
 * Imports the Reporting role that matches an ApplicationRole by name, using the ApplicationRole's
 * description, rank and protection. For export, the first constructor resolves the ReportingRole
 * of that name in the given Reporting and keeps the Reporting itself. The loader constructor
 * instead records the Reporting's name, taken from the package's content name or from the
 * ReportingRole element. FindApplication then resolves that name in the project, and FindObject
 * and CreateNewObject work on the roles of the Reporting it returns.
 */
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
	/// <summary>
	/// The Reporting role of an ApplicationRole: the ReportingRole of the same name as the project role, with the
	/// description, rank and protection the ApplicationRole element carries. Written only when the package
	/// holds the Reporting.
	/// </summary>
	internal sealed class ReportingRoleContent : ContentObjectBase<ReportingRole>
	{
		/// <summary>
		/// Create and overwrite need Edit on the Reporting that owns the role; skip is always
		/// allowed.
		/// </summary>
		private class ReportingRoleContentObject : ContentObjectDataBase<ReportingRole>, IContentObject<ReportingRole>
		{
			public ReportingRoleContentObject(ReportingRole dataObject) : base(dataObject)
			{
			}

			public string Name { get { return DataObject.Name; } set { DataObject.Name = value; } }
			public ObjectId ContentId { get { return DataObject.ProjectContentID; } set { DataObject.ProjectContentID = value; } }
			public bool IsContentProtected { get { return DataObject.IsProjectContentProtected; } set { DataObject.IsProjectContentProtected = value; } }
			public ProjectContentState ContentState { get { return DataObject.ProjectContentState; } set { DataObject.ProjectContentState = value; } }

			public bool CheckCreatePermission()
			{
				return DataObject.Reporting.GetInheritedPermission(PermissionID.ObjectPermission.Edit);
			}

			public bool CheckOverwritePermission()
			{
				return DataObject.Reporting.GetInheritedPermission(PermissionID.ObjectPermission.Edit);
			}

			public bool CheckSkipPermission()
			{
				return true;
			}
		}

		private readonly ApplicationRole _role;
		private readonly Reporting _application;
		/// <summary>
		/// Set only by the loader constructor, and used by FindApplication when _application is
		/// null.
		/// </summary>
		private readonly string _applicationName;

		public ReportingRoleContent(ApplicationRole role, Reporting application, ProjectContentPackage contentPackage) : base(contentPackage)
		{
			_role = role;
			_application = application;
			// As in ApplicationRole.GetRank, the application role of the project role's name is taken directly.
			Id = application.ReportingRoles[role.Name].Id;
			Name = role.Name;
		}

		/// <summary>
		/// If the ReportingRole element is absent, IsLoaded stays false.
		/// </summary>
		public ReportingRoleContent(ProjectContentPackageLoader xmlLoader, ApplicationRole role, ProjectContentPackage contentPackage) : base(contentPackage)
		{
			_role = role;
			Name = role.Name;

			// When the element is absent, Id and _applicationName stay unset, so FindApplication
			// returns null and FindObject finds nothing.
			bool selected;
			using (xmlLoader.SelectElement("ReportingRole", out selected))
			{
				if (selected)
				{
					Id = xmlLoader.ReadRequiredAttribute<ObjectId>("Id");
					// A package-level content name overrides the Reporting name stored in the element, as in ReportingContent.
					_applicationName = contentPackage.ProjectContentName ?? xmlLoader.ReadNameAttribute("Reporting", ObjectDescriptors.Reporting);
					IsLoaded = true;
				}
			}
		}

		public bool IsLoaded { get; private set; }

		public override ObjectDescriptor ContentObjectType { get { return ObjectDescriptors.ReportingRole; } }

		protected override void ExportToXml(ProjectContentPackageBuilder xmlBuilder)
		{
			xmlBuilder.BeginElement("ReportingRole");
			xmlBuilder.AddAttribute("Id", Id);
			// _application is set only by the first constructor, so only instances built from a
			// live Reporting can write this attribute.
			xmlBuilder.AddAttribute("Reporting", _application.Name);
			xmlBuilder.EndElement();
		}

		protected override void ImportToObject(IContentObject<ReportingRole> role)
		{
			Checkout(role.DataObject);
			role.DataObject.Description = _role.Description;
			// Rank becomes ChildOrder, as for the project role.
			role.DataObject.ChildOrder = _role.Rank;
			SetContentProperties(role, _role.IsProtected);
			role.Update();
		}

		protected override IContentObject<ReportingRole> CreateNewObject()
		{
			var role = new ReportingRoleContentObject(FindApplication().ReportingRoles.Add());
			role.Name = Name;
			return role;
		}

		protected override IContentObject<ReportingRole> FindObject(string name)
		{
			var application = FindApplication();
			if (application == null || !application.ReportingRoles.ContainsName(name)) return null;
			return new ReportingRoleContentObject(application.ReportingRoles[name]);
		}

		/// <summary>
		/// Example: with _application null and _applicationName naming a Reporting the project
		/// holds, that Reporting is returned; an unknown or null name gives null.
		/// </summary>
		private Reporting FindApplication()
		{
			if (_application != null) return _application;
			if (_applicationName == null || !_role.Project.Reportings.ContainsName(_applicationName)) return null;
			return _role.Project.Reportings[_applicationName];
		}
	}
}
