/*
 * Moves one project shared string through a content package. The export constructor captures its
 * name, description, type id and effective value in the project's default language. The loader
 * constructor reads the same fields from a ProjectSharedString element, using the names
 * ExportToXml writes. On import the string is found by name or added with its type, value and
 * language, and then its description and default-language value are overwritten.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
	/// <summary>
	/// Carries one project shared string through a content package: its name, description, type and
	/// its value in the project's default language.
	/// </summary>
	internal sealed class ProjectSharedStringContent : ContentObjectBase<ProjectSharedString>
	{
		private class ProjectSharedStringContentObject : ContentObjectDataBase<ProjectSharedString>, IContentObject<ProjectSharedString>
		{
			public ProjectSharedStringContentObject(ProjectSharedString dataObject) : base(dataObject)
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
				// Shared strings carry no permissions of their own; the project's decides.
				return DataObject.Project.GetInheritedPermission(PermissionID.ObjectPermission.Edit);
			}

			public bool CheckSkipPermission()
			{
				return true;
			}
		}

		public ProjectSharedStringContent(ProjectSharedString sharedString, ProjectContentPackage contentPackage) : base(contentPackage)
		{
			Parent = sharedString.Project;
			Id = sharedString.Id;
			Name = sharedString.Name;
			Description = sharedString.Description;
			TypeId = sharedString.ProjectSharedStringTypeID;
			// Only the default language's effective value is carried; values in other languages
			// are not exported.
			Value = sharedString.GetEffectiveValue(Parent.DefaultLanguage);
		}

		public ProjectSharedStringContent(ProjectContentPackageLoader xmlLoader, Project project, ProjectContentPackage contentPackage) : base(contentPackage)
		{
			Parent = project;
			// Unlike the optional selections with a found flag, this selection has none, so every
			// read below always runs.
			using (xmlLoader.SelectRequiredElement("ProjectSharedString"))
			{
				Id = xmlLoader.ReadRequiredAttribute<ObjectId>("Id");
				Name = xmlLoader.ReadNameAttribute("Name", ContentObjectType);
				TypeId = xmlLoader.ReadRequiredAttribute<ObjectId>("Type");
				Description = xmlLoader.ReadRequiredElement<string>("Description");
				Value = xmlLoader.ReadRequiredElement<string>("Value");
			}
		}

		/// <summary>
		/// The project that owns the string, used for its default language and its
		/// ProjectSharedStrings collection.
		/// </summary>
		public Project Parent { get; private set; }
		public string Description { get; private set; }
		public ObjectId TypeId { get; private set; }
		public string Value { get; private set; }

		public override ObjectDescriptor ContentObjectType { get { return ObjectDescriptors.ProjectSharedString; } }

		protected override void ExportToXml(ProjectContentPackageBuilder xmlBuilder)
		{
			xmlBuilder.BeginElement("ProjectSharedString");
			xmlBuilder.AddAttribute("Id", Id);
			xmlBuilder.AddAttribute("Name", Name);
			xmlBuilder.AddAttribute("Type", TypeId);
			xmlBuilder.AddElement("Description", Description);
			xmlBuilder.AddElement("Value", Value);
			xmlBuilder.EndElement();
		}

		protected override void ImportToObject(IContentObject<ProjectSharedString> sharedString)
		{
			Checkout(sharedString.DataObject);
			sharedString.DataObject.Description = Description;
			// If the string has no value object for the default language, nothing is written. A
			// null Value is written as an empty string.
			var value = sharedString.DataObject.GetEffectiveStringValue(Parent.DefaultLanguage);
			if (value != null)
				value.Content = Value ?? string.Empty;
			// true is passed as the content flag for every shared string, whatever the source.
			SetContentProperties(sharedString, true);
			sharedString.Update();
		}

		protected override IContentObject<ProjectSharedString> CreateNewObject()
		{
			// Add takes the type id, value and default language; Name is set on the wrapper
			// afterwards.
			var sharedString = new ProjectSharedStringContentObject(Parent.ProjectSharedStrings.Add(TypeId, Value, Parent.DefaultLanguage));
			sharedString.Name = Name;
			return sharedString;
		}

		protected override IContentObject<ProjectSharedString> FindObject(string name)
		{
			if (!Parent.ProjectSharedStrings.ContainsName(name)) return null;
			return new ProjectSharedStringContentObject(Parent.ProjectSharedStrings[name]);
		}
	}
}
