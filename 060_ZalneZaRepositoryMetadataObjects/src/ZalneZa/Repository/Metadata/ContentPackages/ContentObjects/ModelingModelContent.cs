namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
	using System.Collections.Generic;
	using System.Linq;
	using ZalneZa.Common;
	using ZalneZa.Common.Extenders;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Metadata.Objects;
	using ZalneZa.Repository.Resources;
	using ZalneZa.Common.Content;

	/// <summary>
	///	ModelingModelContent
	/// </summary>
	internal class ModelingModelContent : ContentObjectBase<ModelingModel>
	{
		#region Properties

		/// <summary>
		/// Gets a value indicating whether this instance has been loaded.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is loaded; otherwise, <c>false</c>.
		/// </value>
		public bool IsLoaded { get; private set; }

		/// <summary>
		/// Gets the project.
		/// </summary>
		/// <value>
		/// The project.
		/// </value>
		public Project Parent { get; private set; }
		
		/// <summary>
		/// Gets or sets the Description.
		/// </summary>
		/// <value>
		/// The description.
		/// </value> 
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the TranslatableNameProjectSharedStringID.
		/// </summary>
		/// <value>
		/// The Translatable Name Project Shared String ID.
		/// </value> 
		public string TranslatableName { get; set; }

		/// <summary>
		/// Gets the type of the content object.
		/// </summary>
		/// <value>
		/// The type of the content object.
		/// </value>
		public override ObjectDescriptor ContentObjectType
		{
			get { return ObjectDescriptors.ModelingModel; }
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ModelingModelContent"/> class.
		/// </summary>
		/// <param name="modelingModel">The modelingModel.</param>
		/// <param name="contentPackage">The content package.</param>
		public ModelingModelContent(ModelingModel modelingModel, ProjectContentPackage contentPackage)
			: base(contentPackage)
		{
			// Set the parent
			Parent = modelingModel.Project;

			Id = modelingModel.Id;

			// Note; all sub objects are loaded at once (including zero search managed properties)
			Name = modelingModel.Name;
			Description = modelingModel.Description;
			TranslatableName = modelingModel.NameProjectSharedString.UName;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ModelingModelContent" /> class.
		/// </summary>
		/// <param name="xmlLoader">The XML loader.</param>
		/// <param name="project">The project.</param>
		/// <param name="contentPackage">The content package.</param> 
		public ModelingModelContent(ProjectContentPackageLoader xmlLoader, Project project, ProjectContentPackage contentPackage)
			: base(contentPackage)
		{
			// Set the parent
			Parent = project;

			bool isValid;
			// If the element is missing, IsLoaded stays false and Id, Description and
			// TranslatableName remain unset.
			using (xmlLoader.SelectElement("ModelingModel", out isValid))
			{
				if (isValid)
				{
					Id = xmlLoader.ReadRequiredAttribute<ObjectId>("Id");
					// The name is fixed rather than read from the file, matching the constant
					// written on export.
					Name = "Modeling Model";
					Description = xmlLoader.ReadRequiredElement<string>("Description");
					TranslatableName = xmlLoader.ReadNameElement("TranslatableName", ObjectDescriptors.ProjectSharedString);
					IsLoaded = true;
				}
			}
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Export a content object to Xml.
		/// </summary>
		/// <param name="xmlBuilder">The XML builder.</param>
		protected override void ExportToXml(ProjectContentPackageBuilder xmlBuilder)
		{
			xmlBuilder.BeginElement("ModelingModel");
			xmlBuilder.AddAttribute("Id", Id);
			xmlBuilder.AddAttribute("Name", "Modeling Model");
			xmlBuilder.AddElement("Description", Description);
			xmlBuilder.AddElement("TranslatableName", TranslatableName);
			xmlBuilder.EndElement();

			// The referenced shared string must travel in the package, because import resolves
			// TranslatableName against the project's shared strings.
			ContentPackage.ProjectSharedStrings.RegisterSharedString(Parent.ProjectSharedStrings[TranslatableName]);
		}

		/// <summary>
		/// Imports the object locally.
		/// </summary>
		/// <param name="modelingModel">The modelingModel.</param>
		protected override void ImportToObject(IContentObject<ModelingModel> modelingModel)
		{
			Checkout(modelingModel.DataObject);
			// The shared string is looked up by TranslatableName in the target project, so it must
			// already exist there when this runs.
			modelingModel.DataObject.NameProjectSharedString = Parent.ProjectSharedStrings[TranslatableName];
			modelingModel.DataObject.Description = Description;
			
			SetContentProperties(modelingModel, true);
			modelingModel.Update();
		}

		/// <summary>
		/// Creates the new object.
		/// </summary>
		/// <returns>The new object</returns>
		protected override IContentObject<ModelingModel> CreateNewObject()
		{
			// A project holds at most one modeling model, so creating another one is rejected.
			if (Parent.ModelingModels.Any)
			{
				throw new ImportException(GetType(), Strings_Exceptions.Exp_Import_MultipleModelingModels.RFormat());
			}
			var modelingModel = new ModelingModelContentObject(Parent.ModelingModels.Add());
			modelingModel.Name = Name;

			return modelingModel;
		}

		/// <summary>
		/// Finds the object (by name) locally.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns>The object or null if not found</returns>
		protected override IContentObject<ModelingModel> FindObject(string name)
		{
			// The name is ignored. Any existing modeling model matches, because there can be only
			// one.
			if (!Parent.ModelingModels.Any)
			{
				return null;
			}

			return new ModelingModelContentObject(Parent.ModelingModels.FirstOrDefault<ModelingModel>());
		}
		#endregion

		#region Helper classes

		/// <summary>
		/// Wrapper class around a modelingModel
		/// </summary>
		private class ModelingModelContentObject : ContentObjectDataBase<ModelingModel>, IContentObject<ModelingModel>
		{
			#region Constructor

			/// <summary>
			/// Initializes a new instance of the <see cref="ModelingModelContentObject"/> class.
			/// </summary>
			/// <param name="dataObject">The modelingModel.</param>
			public ModelingModelContentObject(ModelingModel dataObject)
				: base(dataObject)
			{
			}

			#endregion

			#region IContentObject Members

			/// <summary>
			/// Gets or sets the Name.
			/// </summary>
			/// <value>
			/// The name.
			/// </value>
			public string Name
			{
				get { return DataObject.Name; }
				set { DataObject.Name = value; }
			}

			/// <summary>
			/// Gets or sets the content id.
			/// </summary>
			/// <value>
			/// The content id.
			/// </value>
			public ObjectId ContentId
			{
				get { return DataObject.ProjectContentID; }
				set { DataObject.ProjectContentID = value; }
			}

			/// <summary>
			/// Gets or sets a value indicating whether this instance is content protected.
			/// </summary>
			/// <value>
			///   <c>true</c> if this instance is content protected; otherwise, <c>false</c>.
			/// </value>
			public bool IsContentProtected
			{
				get { return DataObject.IsProjectContentProtected; }
				set { DataObject.IsProjectContentProtected = value; }
			}

			/// <summary>
			/// Gets or sets the content state.
			/// </summary>
			/// <value>
			/// The state of the content.
			/// </value>
			public ProjectContentState ContentState
			{
				get { return DataObject.ProjectContentState; }
				set { DataObject.ProjectContentState = value; }
			}

			/// <summary>
			/// Gets sub items
			/// </summary>
			/// <value>
			/// The sub objects.
			/// </value>
			public override IEnumerable<DataObjectBase> SubObjects
			{
				get
				{
					// No initializer means no sub objects, so an empty list is returned instead of
					// null.
					if (DataObject.Initializer == null) return new List<DataObjectBase>(); return DataObject.Initializer.InitializedObjects;
				}
			}

			/// <summary>
			/// Checks the create permission.
			/// </summary>
			/// <returns>True if ok</returns>
			public bool CheckCreatePermission()
			{
				// Creating a new modeling model through import is never allowed; only overwrite or
				// skip can go ahead.
				return false;
			}

			/// <summary>
			/// Checks the overwrite permission.
			/// </summary>
			/// <returns>True if ok</returns>
			public bool CheckOverwritePermission()
			{
				return DataObject.GetInheritedPermission(PermissionID.ObjectPermission.Edit);
			}

			/// <summary>
			/// Checks the skip permission.
			/// </summary>
			/// <returns>True if ok</returns>
			public bool CheckSkipPermission()
			{
				return true;
			}

			#endregion
		}

		#endregion
	}
}
