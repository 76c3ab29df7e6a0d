/*
 * Carries one application role of a content package between the repository and package XML. It is
 * built either from a live ProjectRole, for export, or from an ApplicationRole element, for
 * import. Export writes the role's own attributes and then the role definitions of each subsystem
 * present in the package configuration. Import and GetImportConflict build the per-subsystem role
 * contents from the loader passed in, and then either import them or only collect their conflicts.
 * Project role content is always handled; the reporting, Alea, dashboard, modeling model and data
 * link contents are handled only when they report IsLoaded.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
	internal sealed class ApplicationRole
	{
		/// <summary>
		/// Snapshot of an existing project role for export; identity, name, description and
		/// protection come straight from the role, while Rank is derived from the package
		/// configuration.
		/// </summary>
		public ApplicationRole(ProjectRole role, ProjectContentPackage contentPackage)
		{
			Project = role.Project;
			ContentPackage = contentPackage;
			Id = role.Id;
			Name = role.Name;
			Description = role.Description;
			// GetRank reads ContentPackage.Configuration, so this assignment must stay after
			// ContentPackage is set above.
			Rank = GetRank(role);
            IsProtected = role.IsProjectContentProtected;
		}

		/// <summary>
		/// Reads a required ApplicationRole element; a missing element, Id or Description is
		/// handled by the loader's required reads rather than here.
		/// </summary>
		public ApplicationRole(ProjectContentPackageLoader xmlLoader, Project project, ProjectContentPackage contentPackage)
		{
			Project = project;
			ContentPackage = contentPackage;

			using (xmlLoader.SelectRequiredElement("ApplicationRole"))
			{
				Id = xmlLoader.ReadRequiredAttribute<ObjectId>("Id");
				Name = xmlLoader.ReadNameAttribute("Name", ContentObjectType);
				Description = xmlLoader.ReadRequiredElement<string>("Description");
				// Rank is assigned only inside the callback, so it keeps its null default unless
				// the loader invokes it.
				xmlLoader.ReadOptionalElement<double>("Rank", value => Rank = value);
				xmlLoader.ReadOptionalElement<bool>("Protected", value => IsProtected = value, false);
			}
		}

		/// <summary>
		/// Passed to ReadNameAttribute in the XML constructor, so role names are read as project
		/// role objects.
		/// </summary>
		public ObjectDescriptor ContentObjectType
		{
			get { return ObjectDescriptors.ProjectRole; }
		}

		public Project Project { get; private set; }

		public ProjectContentPackage ContentPackage { get; private set; }

		public ObjectId Id { get; private set; }

		public string Name { get; private set; }

		public string Description { get; private set; }

		public double? Rank { get; private set; }

		public bool IsProtected { get; private set; }

		/// <summary>
		/// Project role content is imported first and unconditionally; each subsystem's role
		/// content follows only when its loader data was present.
		/// </summary>
		public void Import(ProjectContentPackageLoader xmlLoader, ImportConflicts conflicts, ResolveConflictDelegate resolveConflict)
		{
			var projectRole = new ProjectRoleContent(xmlLoader, this, ContentPackage);
			projectRole.Import(conflicts, resolveConflict);

			var reportingRole = new ReportingRoleContent(xmlLoader, this, ContentPackage);
			if (reportingRole.IsLoaded)
			{
				reportingRole.Import(conflicts, resolveConflict);
			}

			var aleaRole = new AleaRoleContent(xmlLoader, this, ContentPackage);
			if (aleaRole.IsLoaded)
			{
				aleaRole.Import(conflicts, resolveConflict);
			}

			var dashboardRole = new DashboardRoleContent(xmlLoader, this, ContentPackage);
			if (dashboardRole.IsLoaded)
			{
				dashboardRole.Import(conflicts, resolveConflict);
			}

			var modelingModelRole = new ModelingModelRoleContent(xmlLoader, this, ContentPackage);
			if (modelingModelRole.IsLoaded)
			{
				modelingModelRole.Import(conflicts, resolveConflict);
			}

			var datalinkModelRole = new DataLinkModelRoleContent(xmlLoader, this, ContentPackage);
			if (datalinkModelRole.IsLoaded)
			{
				datalinkModelRole.Import(conflicts, resolveConflict);
			}
		}

		public void Export(ProjectContentPackageBuilder xmlBuilder)
		{
			xmlBuilder.BeginElement("ApplicationRole");
			xmlBuilder.AddAttribute("Id", Id);
			xmlBuilder.AddAttribute("Name", Name);
			xmlBuilder.AddElement("Description", Description);
			xmlBuilder.AddElementOptional("Rank", Rank);
            // Protected is taken from the package's ProtectedObjects set by Id, not from the
            // IsProtected property.
            xmlBuilder.AddElement("Protected", ContentPackage.Configuration.ProtectedObjects.Contains(Id));
			ExportRoleDefinitions(xmlBuilder);
			xmlBuilder.EndElement();
		}

		/// <summary>
		/// Same construction sequence as Import, but it only records conflicts and imports nothing.
		/// </summary>
		public void GetImportConflict(ProjectContentPackageLoader xmlLoader, ImportConflicts conflicts)
		{
			var projectRole = new ProjectRoleContent(xmlLoader, this, ContentPackage);
			projectRole.GetImportConflict(conflicts);

			var reportingRole = new ReportingRoleContent(xmlLoader, this, ContentPackage);
			if (reportingRole.IsLoaded)
			{
				reportingRole.GetImportConflict(conflicts);
			}

			var aleaRole = new AleaRoleContent(xmlLoader, this, ContentPackage);
			if (aleaRole.IsLoaded)
			{
				aleaRole.GetImportConflict(conflicts);
			}

			var dashboardRole = new DashboardRoleContent(xmlLoader, this, ContentPackage);
			if (dashboardRole.IsLoaded)
			{
				dashboardRole.GetImportConflict(conflicts);
			}

			var modelingModelRole = new ModelingModelRoleContent(xmlLoader, this, ContentPackage);
			if (modelingModelRole.IsLoaded)
			{
				modelingModelRole.GetImportConflict(conflicts);
			}

			var datalinkModelRole = new DataLinkModelRoleContent(xmlLoader, this, ContentPackage);
			if (datalinkModelRole.IsLoaded)
			{
				datalinkModelRole.GetImportConflict(conflicts);
			}
		}

		/// <summary>
		/// Each subsystem's role definitions are written only when that subsystem is configured, so
		/// a package without reporting produces no reporting role content.
		/// </summary>
		private void ExportRoleDefinitions(ProjectContentPackageBuilder xmlBuilder)
		{
			var roleDefs = new ProjectRoleContent(this, ContentPackage);
			roleDefs.Export(xmlBuilder);

			var reporting = ContentPackage.Configuration.Reporting;
			if (reporting != null)
			{
				var reportingContent = new ReportingRoleContent(this, reporting, ContentPackage);
				reportingContent.Export(xmlBuilder);
			}

			var alea = ContentPackage.Configuration.Alea;
			if (alea != null)
			{
				var aleaContent = new AleaRoleContent(this, alea, ContentPackage);
				aleaContent.Export(xmlBuilder);
			}

			var dashboard = ContentPackage.Configuration.DashboardCatalog;
			if (dashboard != null)
			{
				var dashboardContent = new DashboardRoleContent(this, dashboard, ContentPackage);
				dashboardContent.Export(xmlBuilder);
			}

			var modelingModel = ContentPackage.Configuration.ModelingModel;
            if (modelingModel != null)
            {
                var modelingModelContent = new ModelingModelRoleContent(this, modelingModel, ContentPackage);
				modelingModelContent.Export(xmlBuilder);
            }

			var datalinkModel = ContentPackage.Configuration.DataLinkModel;
			if (datalinkModel != null)
			{
				var datalinkModelContent = new DataLinkModelRoleContent(this, datalinkModel, ContentPackage);
				datalinkModelContent.Export(xmlBuilder);
			}
		}

		/// <summary>
		/// Priority is reporting first, then dashboard catalog, then the role's own ChildOrder. For
		/// example, with both reporting and a dashboard catalog configured, the reporting role's
		/// ChildOrder is used. The lookups are by role name.
		/// </summary>
		private double? GetRank(ProjectRole role)
		{
			var reporting = ContentPackage.Configuration.Reporting;
			if (reporting != null)
			{
				return reporting.ReportingRoles[role.Name].ChildOrder;
			}

			var dashboardCatalog = ContentPackage.Configuration.DashboardCatalog;
			if (dashboardCatalog != null)
			{
				return dashboardCatalog.DashboardCatalogRoles[role.Name].ChildOrder;
			}

			return role.ChildOrder;
		}
	}
}
