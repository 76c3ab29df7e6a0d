/*
 * Moves a project's single data link model into and out of a content package. One constructor
 * copies id, name and description from a live model for export; the other reads them from a
 * DataLinkModel XML element for import. ExportToXml writes the same element, attribute and child
 * names that the loader reads. On import, FindObject or CreateNewObject supplies the target
 * wrapped in DataLinkModelContentObject, and ImportToObject copies the description onto it.
 */
namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
	using System.Collections.Generic;
	using System.Linq;
	using ZalneZa.Common;
	using ZalneZa.Common.Content;
	using ZalneZa.Common.Extenders;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Metadata.Objects;
	using ZalneZa.Repository.Resources;

	/// <summary>
	///	Carries the project's data link model through a content package.
	/// </summary>
	internal class DataLinkModelContent : ContentObjectBase<DataLinkModel>
	{
		/// <summary>
		/// Set only by the XML constructor when the element was found; the export constructor
		/// leaves it false.
		/// </summary>
		public bool IsLoaded { get; private set; }

		public Project Parent { get; private set; }

		public string Description { get; set; }

		public override ObjectDescriptor ContentObjectType
		{
			get { return ObjectDescriptors.DataLinkModel; }
		}

		public DataLinkModelContent(DataLinkModel dataLinkModel, ProjectContentPackage contentPackage)
			: base(contentPackage)
		{
			Parent = dataLinkModel.Project;
			Id = dataLinkModel.Id;
			Name = dataLinkModel.Name;
			Description = dataLinkModel.Description;
		}

		/// <summary>
		/// If the DataLinkModel element is missing, IsLoaded stays false.
		/// </summary>
		public DataLinkModelContent(ProjectContentPackageLoader xmlLoader, Project project, ProjectContentPackage contentPackage)
			: base(contentPackage)
		{
			Parent = project;

			bool isValid;
			// The selection is disposed when the block ends, whether or not the element was found.
			using (xmlLoader.SelectElement("DataLinkModel", out isValid))
			{
				if (isValid)
				{
					Id = xmlLoader.ReadRequiredAttribute<ObjectId>("Id");
					Name = xmlLoader.ReadNameAttribute("Name", ContentObjectType);
					Description = xmlLoader.ReadRequiredElement<string>("Description");
					IsLoaded = true;
				}
			}
		}

		protected override void ExportToXml(ProjectContentPackageBuilder xmlBuilder)
		{
			xmlBuilder.BeginElement("DataLinkModel");
			xmlBuilder.AddAttribute("Id", Id);
			xmlBuilder.AddAttribute("Name", Name);
			xmlBuilder.AddElement("Description", Description);
			xmlBuilder.EndElement();
		}

		protected override void ImportToObject(IContentObject<DataLinkModel> dataLinkModel)
		{
			// The model is checked out before its description changes. SetContentProperties gets
			// true as its flag, where the role contents pass their role's IsProtected. Update
			// comes last to store the changes.
			Checkout(dataLinkModel.DataObject);
			dataLinkModel.DataObject.Description = Description;
			SetContentProperties(dataLinkModel, true);
			dataLinkModel.Update();
		}

		/// <summary>
		/// A project holds at most one data link model, so creating another one is rejected.
		/// </summary>
		protected override IContentObject<DataLinkModel> CreateNewObject()
		{
			if (Parent.DataLinkModels.Any)
			{
				throw new ImportException(GetType(), Strings_Exceptions.Exp_Import_MultipleDataLinkModels.RFormat());
			}
			// Add creates the model in the project's collection; the wrapper forwards Name and the
			// content properties to it.
			var dataLinkModel = new DataLinkModelContentObject(Parent.DataLinkModels.Add());
			dataLinkModel.Name = Name;
			return dataLinkModel;
		}

		/// <summary>
		/// Any existing data link model matches, because there can be only one.
		/// </summary>
		protected override IContentObject<DataLinkModel> FindObject(string name)
		{
			if (!Parent.DataLinkModels.Any)
			{
				return null;
			}
			return new DataLinkModelContentObject(Parent.DataLinkModels.FirstOrDefault<DataLinkModel>());
		}

		/// <summary>
		/// Maps the package's name, content id, protection and state onto the model's own
		/// properties.
		/// </summary>
		private class DataLinkModelContentObject : ContentObjectDataBase<DataLinkModel>, IContentObject<DataLinkModel>
		{
			public DataLinkModelContentObject(DataLinkModel dataObject)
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

			public override IEnumerable<DataObjectBase> SubObjects
			{
				get
				{
					// A model with no initializer gives an empty list instead of null.
					if (DataObject.Initializer == null) return new List<DataObjectBase>();
					return DataObject.Initializer.InitializedObjects;
				}
			}

			/// <summary>
			/// Creating needs Edit on the project, while overwriting needs Edit on the existing
			/// model itself; skipping is always allowed.
			/// </summary>
			public bool CheckCreatePermission()
			{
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
	}
}
