using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
	/// <summary>
	/// The modeling model role of an ApplicationRole: the ModelingModelRole of the same name as the project role, with the
	/// description, rank and protection the ApplicationRole element carries. Written only when the package
	/// holds the modeling model.
	/// </summary>
	internal sealed class ModelingModelRoleContent : ContentObjectBase<ModelingModelRole>
	{
		private class ModelingModelRoleContentObject : ContentObjectDataBase<ModelingModelRole>, IContentObject<ModelingModelRole>
		{
			public ModelingModelRoleContentObject(ModelingModelRole dataObject) : base(dataObject)
			{
			}

			public string Name { get { return DataObject.Name; } set { DataObject.Name = value; } }
			public ObjectId ContentId { get { return DataObject.ProjectContentID; } set { DataObject.ProjectContentID = value; } }
			public bool IsContentProtected { get { return DataObject.IsProjectContentProtected; } set { DataObject.IsProjectContentProtected = value; } }
			public ProjectContentState ContentState { get { return DataObject.ProjectContentState; } set { DataObject.ProjectContentState = value; } }

			public bool CheckCreatePermission()
			{
				return DataObject.ModelingModel.GetInheritedPermission(PermissionID.ObjectPermission.Edit);
			}

			public bool CheckOverwritePermission()
			{
				return DataObject.ModelingModel.GetInheritedPermission(PermissionID.ObjectPermission.Edit);
			}

			public bool CheckSkipPermission()
			{
				return true;
			}
		}

		private readonly ApplicationRole _role;
		private readonly ModelingModel _application;

		public ModelingModelRoleContent(ApplicationRole role, ModelingModel application, ProjectContentPackage contentPackage) : base(contentPackage)
		{
			_role = role;
			_application = application;
			// As in ApplicationRole.GetRank, the application role of the project role's name is taken directly.
			Id = application.ModelingModelRoles[role.Name].Id;
			Name = role.Name;
		}

		/// <summary>
		/// If the ModelingModelRole element is absent, IsLoaded stays false.
		/// </summary>
		public ModelingModelRoleContent(ProjectContentPackageLoader xmlLoader, ApplicationRole role, ProjectContentPackage contentPackage) : base(contentPackage)
		{
			_role = role;
			Name = role.Name;

			bool selected;
			using (xmlLoader.SelectElement("ModelingModelRole", out selected))
			{
				if (selected)
				{
					Id = xmlLoader.ReadRequiredAttribute<ObjectId>("Id");
					IsLoaded = true;
				}
			}
		}

		public bool IsLoaded { get; private set; }

		public override ObjectDescriptor ContentObjectType { get { return ObjectDescriptors.ModelingModelRole; } }

		protected override void ExportToXml(ProjectContentPackageBuilder xmlBuilder)
		{
			xmlBuilder.BeginElement("ModelingModelRole");
			xmlBuilder.AddAttribute("Id", Id);
			xmlBuilder.EndElement();
		}

		protected override void ImportToObject(IContentObject<ModelingModelRole> role)
		{
			Checkout(role.DataObject);
			role.DataObject.Description = _role.Description;
			role.DataObject.ChildOrder = _role.Rank;
			SetContentProperties(role, _role.IsProtected);
			role.Update();
		}

		protected override IContentObject<ModelingModelRole> CreateNewObject()
		{
			var role = new ModelingModelRoleContentObject(FindApplication().ModelingModelRoles.Add());
			role.Name = Name;
			return role;
		}

		protected override IContentObject<ModelingModelRole> FindObject(string name)
		{
			var application = FindApplication();
			if (application == null || !application.ModelingModelRoles.ContainsName(name)) return null;
			return new ModelingModelRoleContentObject(application.ModelingModelRoles[name]);
		}

		/// <summary>
		/// A project holds at most one modeling model, so it is matched by existence, as in ModelingModelContent.
		/// </summary>
		private ModelingModel FindApplication()
		{
			return _application ?? _role.Project.ModelingModels.FirstOrDefault<ModelingModel>();
		}
	}
}
