using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
	/// <summary>
	/// The data link model role of an ApplicationRole: the DataLinkModelRole of the same name as the project role, with the
	/// description, rank and protection the ApplicationRole element carries. Written only when the package
	/// holds the data link model.
	/// </summary>
	internal sealed class DataLinkModelRoleContent : ContentObjectBase<DataLinkModelRole>
	{
		private class DataLinkModelRoleContentObject : ContentObjectDataBase<DataLinkModelRole>, IContentObject<DataLinkModelRole>
		{
			public DataLinkModelRoleContentObject(DataLinkModelRole dataObject) : base(dataObject)
			{
			}

			public string Name { get { return DataObject.Name; } set { DataObject.Name = value; } }
			public ObjectId ContentId { get { return DataObject.ProjectContentID; } set { DataObject.ProjectContentID = value; } }
			public bool IsContentProtected { get { return DataObject.IsProjectContentProtected; } set { DataObject.IsProjectContentProtected = value; } }
			public ProjectContentState ContentState { get { return DataObject.ProjectContentState; } set { DataObject.ProjectContentState = value; } }

			public bool CheckCreatePermission()
			{
				return DataObject.DataLinkModel.GetInheritedPermission(PermissionID.ObjectPermission.Edit);
			}

			public bool CheckOverwritePermission()
			{
				return DataObject.DataLinkModel.GetInheritedPermission(PermissionID.ObjectPermission.Edit);
			}

			public bool CheckSkipPermission()
			{
				return true;
			}
		}

		private readonly ApplicationRole _role;
		private readonly DataLinkModel _application;

		public DataLinkModelRoleContent(ApplicationRole role, DataLinkModel application, ProjectContentPackage contentPackage) : base(contentPackage)
		{
			_role = role;
			_application = application;
			// As in ApplicationRole.GetRank, the application role of the project role's name is taken directly.
			Id = application.DataLinkModelRoles[role.Name].Id;
			Name = role.Name;
		}

		/// <summary>
		/// If the DataLinkModelRole element is absent, IsLoaded stays false.
		/// </summary>
		public DataLinkModelRoleContent(ProjectContentPackageLoader xmlLoader, ApplicationRole role, ProjectContentPackage contentPackage) : base(contentPackage)
		{
			_role = role;
			Name = role.Name;

			bool selected;
			using (xmlLoader.SelectElement("DataLinkModelRole", out selected))
			{
				if (selected)
				{
					Id = xmlLoader.ReadRequiredAttribute<ObjectId>("Id");
					IsLoaded = true;
				}
			}
		}

		public bool IsLoaded { get; private set; }

		public override ObjectDescriptor ContentObjectType { get { return ObjectDescriptors.DataLinkModelRole; } }

		protected override void ExportToXml(ProjectContentPackageBuilder xmlBuilder)
		{
			xmlBuilder.BeginElement("DataLinkModelRole");
			xmlBuilder.AddAttribute("Id", Id);
			xmlBuilder.EndElement();
		}

		protected override void ImportToObject(IContentObject<DataLinkModelRole> role)
		{
			Checkout(role.DataObject);
			role.DataObject.Description = _role.Description;
			role.DataObject.ChildOrder = _role.Rank;
			SetContentProperties(role, _role.IsProtected);
			role.Update();
		}

		protected override IContentObject<DataLinkModelRole> CreateNewObject()
		{
			var role = new DataLinkModelRoleContentObject(FindApplication().DataLinkModelRoles.Add());
			role.Name = Name;
			return role;
		}

		protected override IContentObject<DataLinkModelRole> FindObject(string name)
		{
			var application = FindApplication();
			if (application == null || !application.DataLinkModelRoles.ContainsName(name)) return null;
			return new DataLinkModelRoleContentObject(application.DataLinkModelRoles[name]);
		}

		/// <summary>
		/// A project holds at most one data link model, so it is matched by existence, as in DataLinkModelContent.
		/// </summary>
		private DataLinkModel FindApplication()
		{
			return _application ?? _role.Project.DataLinkModels.FirstOrDefault<DataLinkModel>();
		}
	}
}
