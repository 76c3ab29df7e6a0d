using System;
using System.Collections;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Common;
using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Parameter file of a <see cref="Model"/>
	/// </summary>
	public class ModelParameterFile : DataObjectBase
	{
        #region .. Identification ..
        /// <summary>
        /// Objects are identified by Name, which defaults to an empty string and holds at most 50
        /// characters.
        /// </summary>
        public override string IdentificationName { get { return Name;  } }
        #endregion
        #region .. Static Definitions ..

		#region .. Property descriptors .. only string and simple data types

		/// <summary>
		/// The fourth argument is the maximum length and 0 means no length limit: Name 50,
		/// Description 200, ExternalFilename 255. The history class repeats these indexes, so both
		/// must be kept in step.
		/// </summary>
		public static readonly PropertyDescriptor
			IDModelProperty = new PropertyDescriptor("IDModel", 1, false, 0),
			NameProperty = new PropertyDescriptor("Name", 2, false, 50),
			DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200),
			IDProjectCommandProperty = new PropertyDescriptor("IDProjectCommand", 4, true, 0),
			UseExternalFileProperty = new PropertyDescriptor("UseExternalFile", 5, false, 0),
			ExternalFilenameProperty = new PropertyDescriptor("ExternalFilename", 6, true, 255);

		#endregion

		#region .. Object descriptor ..

		/// <summary>
		/// Informations about object <see cref="ModelParameterFile"/>
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelParameterFile", "ModelParameterFile", IDModelProperty);

		#endregion

		#region .. property descriptors array ..

		/// <summary>
		/// Every persisted property must appear in this array to be handled through
		/// PropertyDescriptors.
		/// </summary>
		private static readonly PropertyDescriptor[] AllDescriptors =
			{
				IDModelProperty,
				NameProperty,
				DescriptionProperty,
				IDProjectCommandProperty,
				UseExternalFileProperty,
				ExternalFilenameProperty
			};

		#endregion
		#endregion
		#region .. Base Overrides ..

		internal override ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }

		/// <summary>
		/// Six properties plus the id make seven slots.
		/// </summary>
		internal override int InitialCapacity { get { return 7; } }

		internal override PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }

		/// <summary>
		/// Free the memory
		/// <para>Don't perform any type of clean-up on the data store in this method</para>
		/// </summary>
		internal override void Cleanup()
		{
			// Only the in-memory row is released. The stored data is untouched.
			RawData.Invalidate();
		}

		/// <summary>
		/// Invalidates the collections.
		/// </summary>
		/// <param name="recursive">if set to <c>true</c> [recursive].</param>
		/// <param name="keepPrivateData">if set to <c>true</c> [keep private data].</param>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		/// <summary>
		/// Free the memory in the unchanged lazy properties.
		/// For this type of objects it is called with the context of the parent object, so the child need to process the request
		/// An example of usage can be found in Fidelia token and ReportStatistics dice objects
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		/// <summary>
		/// Should never be called for non emerging objects
		/// </summary>
		/// <param name="notification"></param>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
		}

		/// <summary>
		/// Normally, this method must be overridden to reflect an object that contains another objects.
        /// This must not be called for child objects of an object, as per living host architecture. 
		/// </summary>
		/// <param name="dataObject"><see cref="DataObjectBase"/>The data object.</param>
		/// <param name="initializeCollection">if set to <c>true</c> it will initialize the collections in the parent and the parent will be finally saved</param>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
		    // the base will return false because the the containment type is null
			return false;
		}

		/// <summary>
		/// Updates the with child collections.
		/// </summary>
		/// <param name="recursive">if set to <c>true</c> [recursive].</param>
		/// <returns></returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An object that is invalid, or unchanged and not new, is reported as updated without
			// being written.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Determines whether [is my parent] [the specified user].
		/// </summary>
		/// <param name="user">The user</param>
		/// <param name="parentObject">The parent object should only be passed if it is valid</param>
		/// <returns>
		///   <c>true</c> if [is my parent] [the specified user]; otherwise, <c>false</c>.
		/// </returns>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent accepts the file as its own.
			if (parentObject == null) return true;
			// Ownership is decided only by IDModel.
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelProperty))
				return true;
			return false;
		}

		/// <summary>
		/// Called when [object parent changed].
		/// </summary>
		/// <param name="user">The current user.</param>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelProperty));
		}
		#endregion
		#region Protected constructor

		protected internal ModelParameterFile() { }

		#endregion

		#region History
		/// <summary>
		/// Only returns the history of the savepointed objects
		/// </summary>
		public ModelParameterFileHistories History
		{
		    get
		    {
		        // A new history collection is created on every get.
		        return Repository.Factory.CreateModelParameterFileHistories(Repository, this);
		    }
		}
		#endregion
		#region .. Properties ..

		#region .. IDModel ..

		public ObjectId IDModel
		{
			get { return GetValue<ObjectId>(IDModelProperty); }
			set
			{
				// Unlike the member setters, the model id has a public setter. Each assignment
				// also moves the object under the new parent.
				ValidatePropertyValue(IDModelProperty, value, "IDModel");
				SetValue(IDModelProperty, value);
				OnObjectParentChanged(CurrentUser);	
			}
		}
        /// <summary>
        /// This returns null when IDModel is null or empty, because GetOrSelect then returns null.
        /// </summary>
        public Model Model { get { return Models.GetOrSelect(Repository, GetValue<ObjectId>(IDModelProperty)); } }
		#endregion
		#region .. Name ..
		/// <summary>
		/// Gets or sets the value of Name
		/// </summary>
		public string Name
		{
			get { return GetValue<string>(NameProperty); }
			set
			{
				ValidatePropertyValue(NameProperty, value, "Name");
				SetValue(NameProperty, value);
			}
		}
		#endregion
		#region .. Description ..
		/// <summary>
		/// Gets or sets the value of Description
		/// </summary>
		public string Description
		{
			get { return GetValue<string>(DescriptionProperty); }
			set
			{
				ValidatePropertyValue(DescriptionProperty, value, "Description");
				SetValue(DescriptionProperty, value);
			}
		}
		#endregion
		#region .. ProjectCommandID ..
		/// <summary>
		/// Gets or sets the value of ProjectCommand
		/// </summary>
		public ObjectId ProjectCommandID
		{
			get { return GetValue<ObjectId>(IDProjectCommandProperty); }
			internal set { SetValue(IDProjectCommandProperty, value); }
		}
		#endregion
		#region .. ProjectCommand ..

		/// <summary>
		/// Gets or sets the value of ProjectCommand
		/// </summary>
		public ProjectCommand ProjectCommand
		{
			get
			{
				// ProjectCommand is optional. An unset id yields null instead of an exception.
				return ProjectCommands.GetOrSelect(Repository, GetValue<ObjectId>(IDProjectCommandProperty));
			}
			set
			{
				ValidateObjectPropertyValue(IDProjectCommandProperty, value, "ProjectCommand");
				// Null is accepted here and clears the link. The descriptor marks this property as
				// nullable.
				ObjectId id = value != null ? value.Id : null;
				SetValue(IDProjectCommandProperty, id);
			}
		}
		#endregion
		#region .. UseExternalFile ..
		/// <summary>
		/// Gets or sets the value of UseExternalFile
		/// </summary>
		public bool UseExternalFile
		{
			get { return GetValue<bool>(UseExternalFileProperty); }
			set
			{
				ValidatePropertyValue(UseExternalFileProperty, value, "UseExternalFile");
				SetValue(UseExternalFileProperty, value);
			}
		}
		#endregion
		#region .. ExternalFilename ..
		/// <summary>
		/// Gets or sets the value of ExternalFilename
		/// </summary>
		public string ExternalFilename
		{
			get { return GetValue<string>(ExternalFilenameProperty); }
			set
			{
				ValidatePropertyValue(ExternalFilenameProperty, value, "ExternalFilename");
				SetValue(ExternalFilenameProperty, value);
			}
		}
		#endregion

		#endregion

		/// <summary>
		/// Initialize default values for the properties
		/// </summary>
		/// <param name="data">the arrey of data the have to be completed with default values</param>
		/// <returns></returns>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			// Name defaults to an empty string and UseExternalFile to false. Description, the
			// project command and the external filename start unset.
			data[NameProperty.Index] = string.Empty;
			data[UseExternalFileProperty.Index] = false;
		}
	}
}
