/*
 * Moves a Reporting between a project and a content package. One constructor captures a live
 * reporting for export, the other reads the Reporting element from XML for import. The nested
 * ReportingContentObject wraps a Reporting so the base class's content properties and permission
 * checks map onto the reporting's own fields. The overrides write the XML, find an existing
 * reporting by name, create a new one, and copy the imported values onto a target reporting.
 */
using System.Collections.Generic;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Common;
using System.Collections;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
  internal sealed class ReportingContent : ContentObjectBase<Reporting>
  {
		#region ReportingContentObject

		/// <summary>
		/// Maps the generic content properties onto the reporting's ProjectContent fields.
		/// </summary>
		private class ReportingContentObject : ContentObjectDataBase<Reporting>, IContentObject<Reporting>
		{
			public ReportingContentObject(Reporting dataObject)
				: base(dataObject)
      { }

			public string Name { get { return DataObject.Name; } set { DataObject.Name = value; } }
			public ObjectId ContentId { get { return DataObject.ProjectContentID; } set { DataObject.ProjectContentID = value; } }
			public bool IsContentProtected { get { return DataObject.IsProjectContentProtected; } set { DataObject.IsProjectContentProtected = value; } }
			public ProjectContentState ContentState { get { return DataObject.ProjectContentState; } set { DataObject.ProjectContentState = value; } }

			public override IEnumerable<DataObjectBase> SubObjects
			{
				get
				{
					// A null Initializer yields an empty list, so callers can always enumerate sub
					// objects.
					if (DataObject.Initializer == null) 
						return new List<DataObjectBase>();
					return DataObject.Initializer.InitializedObjects;
				}
			}

			public bool CheckCreatePermission()
			{
				// Creation is checked against the parent project, because the reporting does not
				// exist yet; overwriting is checked against the reporting itself.
				return DataObject.Project.GetInheritedPermission(PermissionID.ObjectPermission.Edit);
			}

			public bool CheckOverwritePermission()
			{
				return DataObject.GetInheritedPermission(PermissionID.ObjectPermission.Edit);
			}

			public bool CheckSkipPermission()
			{
				return true;
			}
		}

		#endregion
    public const EReportingType ReportingType = EReportingType.ApplicationStudio;
    public ReportingContent(Reporting reporting, ProjectContentPackage contentPackage) : base(contentPackage)
    {
			// Parent is the project the reporting belongs to; CreateNewObject and FindObject work
			// on its Reportings collection.
			Parent = reporting.Project;

			Id = reporting.Id;
			Name = reporting.Name;
			Description = reporting.Description;

			UpgradeVersion = reporting.UpgradeVersion;
		}

		public ReportingContent(ProjectContentPackageLoader xmlLoader, Project project, ProjectContentPackage contentPackage) : base(contentPackage)
		{
			Parent = project;

			bool succeeded;
			using (xmlLoader.SelectElement("Reporting", out succeeded))
			{
				if (succeeded)
				{
					// A non-null ProjectContentName on the package takes precedence over the Name
					// attribute stored in the XML.
					Name = contentPackage.ProjectContentName ?? 
							xmlLoader.ReadNameAttribute("Name", ContentObjectType);
        			Id = xmlLoader.ReadRequiredAttribute<ObjectId>("Id");
        			Description = xmlLoader.ReadRequiredElement<string>("Description");
					UpgradeVersion =
						xmlLoader.ReadRequiredElement<int>("UpgradeVersion");
					// IsLoaded stays false when no Reporting element is found, and every other
					// property then keeps its default value.
					IsLoaded = true;
				}
			}
		}

		public bool IsLoaded { get; private set; }
		public Project Parent { get; private set; }
		public string Description { get; private set; }
		public int UpgradeVersion { get; private set; }

		public override ObjectDescriptor ContentObjectType { get { return ObjectDescriptors.Reporting; } }

		protected override void ExportToXml(ProjectContentPackageBuilder xmlBuilder)
		{
			// The layout matches what the loading constructor reads: Id and Name as attributes,
			// Description and UpgradeVersion as child elements.
			xmlBuilder.BeginElement("Reporting");
			xmlBuilder.AddAttribute("Id", Id);
			xmlBuilder.AddAttribute("Name", Name);
			xmlBuilder.AddElement("Description", Description);
			xmlBuilder.AddElement("UpgradeVersion", UpgradeVersion);
			xmlBuilder.EndElement();
		}

		protected override void ImportToObject(IContentObject<Reporting> reporting)
		{
			// The reporting is checked out before its properties change, and the content
			// properties are set before Update saves everything.
			Checkout(reporting.DataObject);
			reporting.DataObject.Description = Description;
			reporting.DataObject.UpgradeVersion = UpgradeVersion;
			SetContentProperties(reporting, true);
			reporting.Update();
		}

		protected override IContentObject<Reporting> CreateNewObject()
		{
			// Every new reporting is created with the ApplicationStudio type and named afterwards.
			IContentObject<Reporting> reporting = new ReportingContentObject(
				Parent.Reportings
				.Add(EReportingType.ApplicationStudio.Id())
				);
			reporting.Name = Name;
			return reporting;
		}

		protected override IContentObject<Reporting> FindObject(string name)
		{
			// A null result means the project has no reporting with this name.
			if (!Parent.Reportings.ContainsName(name)) return null;
			return new ReportingContentObject(Parent.Reportings[name]);
		}
  }
}
