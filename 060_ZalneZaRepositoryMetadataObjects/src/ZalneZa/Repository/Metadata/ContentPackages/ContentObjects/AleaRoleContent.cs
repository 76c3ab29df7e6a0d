using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
	/// <summary>
	/// The Alea role of an ApplicationRole: the AleaRole of the same name as the project role, with the
	/// description, rank and protection the ApplicationRole element carries. Written only when the package
	/// holds the Alea.
	/// </summary>
	internal sealed class AleaRoleContent : ContentObjectBase<AleaRole>
	{
		private class AleaRoleContentObject : ContentObjectDataBase<AleaRole>, IContentObject<AleaRole>
		{
			public AleaRoleContentObject(AleaRole dataObject) : base(dataObject)
			{
			}

			public string Name { get { return DataObject.Name; } set { DataObject.Name = value; } }
			public ObjectId ContentId { get { return DataObject.ProjectContentID; } set { DataObject.ProjectContentID = value; } }
			public bool IsContentProtected { get { return DataObject.IsProjectContentProtected; } set { DataObject.IsProjectContentProtected = value; } }
			public ProjectContentState ContentState { get { return DataObject.ProjectContentState; } set { DataObject.ProjectContentState = value; } }

			public bool CheckCreatePermission()
			{
				return DataObject.Alea.GetInheritedPermission(PermissionID.ObjectPermission.Edit);
			}

			public bool CheckOverwritePermission()
			{
				return DataObject.Alea.GetInheritedPermission(PermissionID.ObjectPermission.Edit);
			}

			public bool CheckSkipPermission()
			{
				return true;
			}
		}

		private readonly ApplicationRole _role;
		private readonly Alea _application;
		private readonly string _applicationName;

		public AleaRoleContent(ApplicationRole role, Alea application, ProjectContentPackage contentPackage) : base(contentPackage)
		{
			_role = role;
			_application = application;
			// As in ApplicationRole.GetRank, the application role of the project role's name is taken directly.
			Id = application.AleaRoles[role.Name].Id;
			Name = role.Name;
		}

		/// <summary>
		/// If the AleaRole element is absent, IsLoaded stays false.
		/// </summary>
		public AleaRoleContent(ProjectContentPackageLoader xmlLoader, ApplicationRole role, ProjectContentPackage contentPackage) : base(contentPackage)
		{
			_role = role;
			Name = role.Name;

			bool selected;
			using (xmlLoader.SelectElement("AleaRole", out selected))
			{
				if (selected)
				{
					Id = xmlLoader.ReadRequiredAttribute<ObjectId>("Id");
					// A package-level content name overrides the Alea name stored in the element, as in AleaContent.
					_applicationName = contentPackage.ProjectContentName ?? xmlLoader.ReadNameAttribute("Alea", ObjectDescriptors.Alea);
					IsLoaded = true;
				}
			}
		}

		public bool IsLoaded { get; private set; }

		public override ObjectDescriptor ContentObjectType { get { return ObjectDescriptors.AleaRole; } }

		protected override void ExportToXml(ProjectContentPackageBuilder xmlBuilder)
		{
			xmlBuilder.BeginElement("AleaRole");
			xmlBuilder.AddAttribute("Id", Id);
			xmlBuilder.AddAttribute("Alea", _application.Name);
			xmlBuilder.EndElement();
		}

		protected override void ImportToObject(IContentObject<AleaRole> role)
		{
			Checkout(role.DataObject);
			role.DataObject.Description = _role.Description;
			role.DataObject.ChildOrder = _role.Rank;
			SetContentProperties(role, _role.IsProtected);
			role.Update();
		}

		protected override IContentObject<AleaRole> CreateNewObject()
		{
			var role = new AleaRoleContentObject(FindApplication().AleaRoles.Add());
			role.Name = Name;
			return role;
		}

		protected override IContentObject<AleaRole> FindObject(string name)
		{
			var application = FindApplication();
			if (application == null || !application.AleaRoles.ContainsName(name)) return null;
			return new AleaRoleContentObject(application.AleaRoles[name]);
		}

		private Alea FindApplication()
		{
			if (_application != null) return _application;
			if (_applicationName == null || !_role.Project.Aleas.ContainsName(_applicationName)) return null;
			return _role.Project.Aleas[_applicationName];
		}
	}
}
