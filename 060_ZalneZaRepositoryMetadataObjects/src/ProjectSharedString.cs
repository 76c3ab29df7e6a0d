using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using ZalneZa.Common;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System.ComponentModel;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region Classes

	//--------------------------------------------------------------------------------
	/// <summary>
	///   <para>This is a ProjectSharedString object in the repository.</para>
	/// </summary>
	/// <remarks>
	///   <para><b>Database Schema information</b>: 
	///   This class represents the <b>ProjectSharedString</b> database object.</para>
	/// 
	///   <para><b>Hierarchy</b>:
	///   It may contain the following sub objects: 
	///   <list type="bullet">
	///     <item>ProjectSharedStringHistory</item>
	///     <item>ProjectSharedStringValue</item>
	///   </list></para>
	/// </remarks>
	public class ProjectSharedString : DataObjectBase
	{
		#region Fields
		/// <summary>
		/// Static descriptor whose Properties entries key every GetValue and SetValue call below.
		/// </summary>
		public static readonly ObjectDescriptorClasses.ProjectSharedString ObjectType = ObjectDescriptors.ProjectSharedString;

		/// <summary>
		/// Lazily created by the ProjectSharedStringValues getter or by ReloadLanguageValues; while
		/// it is null, the notification, invalidation and unload handlers below do nothing.
		/// </summary>
		private ProjectSharedStringValues _collProjectSharedStringValues;
		#endregion

		#region Constructors
		protected internal ProjectSharedString()
		{
		}
		#endregion

		#region Public
		#region Properties

		public override string IdentificationName
		{
			// The identification name is the UName property, not Name.
			get { return GetValue<string>(ObjectType.Properties.UName); }
		}

		public ProjectSharedStringHistories History
		{
			get { return Repository.Factory.CreateProjectSharedStringHistories(Repository, this); }
		}

		public string Name
		{
			get { return GetValue<string>(ObjectType.Properties.Name); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
				SetValue<string>(ObjectType.Properties.Name, value);
			}
		}

		public string Description
		{
			get { return GetValue<string>(ObjectType.Properties.Description); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
				SetValue<string>(ObjectType.Properties.Description, value);
			}
		}

		public ObjectId CreatorLanguageID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDCreatorLanguage); }
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDCreatorLanguage, value); }
		}

		public ProjectLanguage CreatorLanguage
		{
			get
			{
				// The creator language is looked up through the same property that
				// CreatorLanguageID reads, so both views always agree.
				return ProjectLanguages.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDCreatorLanguage), true);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDCreatorLanguage, value, "CreatorLanguage");
				ObjectId languageId = value != null ? value.Id : null;
				SetValue<ObjectId>(ObjectType.Properties.IDCreatorLanguage, languageId);
			}
		}

		public ObjectId IDProject
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProject); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
				SetValue<ObjectId>(ObjectType.Properties.IDProject, value);
				// Moving the string to another project must also update its parent link, so this
				// call follows the stored change.
				OnObjectParentChanged(CurrentUser);
			}
		}

		public Project Project
		{
			get { return Projects.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProject), true); }
		}

		/// <summary>
		/// A missing type reads as Unknown here, while the ProjectSharedStringType property throws
		/// in the same case.
		/// </summary>
		public EProjectSharedStringType ProjectSharedStringTypeEnum
		{
			get
			{
				ObjectId typeId = GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedStringType);
				if (typeId != null)
					return ExtenderEProjectSharedStringType.Convert(typeId);

				return EProjectSharedStringType.Unknown;
			}
			set
			{
				SetValue<ObjectId>(ObjectType.Properties.IDProjectSharedStringType, value.Id());
				// Changing the type may need an instance of a different class, so the object is
				// rebuilt and kept in RecreatedInstance.
				RecreatedInstance = RecreateInstance();
			}
		}

		public ObjectId ProjectSharedStringTypeID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedStringType); }
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDProjectSharedStringType, value); }
		}

		public ProjectSharedStringType ProjectSharedStringType
		{
			get
			{
				ObjectId typeId = GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedStringType);
				// A null or empty type ID throws EmptyMemberPropertyException instead of returning
				// null.
				if (ObjectId.IsNullOrEmpty(typeId))
				{
					throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(
						GetType(), ObjectType, Id, "ProjectSharedStringType");
				}

				return ProjectSharedStringTypes.GetOrSelect(Repository, typeId, true);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectSharedStringType, value, "ProjectSharedStringType");
				SetValue<ObjectId>(ObjectType.Properties.IDProjectSharedStringType, value.Id);
				// As with the enum setter, the instance is rebuilt after the type is stored.
				RecreatedInstance = RecreateInstance();
			}
		}

		public string UName
		{
			get { return GetValue<string>(ObjectType.Properties.UName); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.UName, value, "UName");
				SetValue<string>(ObjectType.Properties.UName, value);
			}
		}

		public ObjectId ProjectContentID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value); }
		}

		public ProjectContent ProjectContent
		{
			get
			{
				return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
				ObjectId contentId = value != null ? value.Id : null;
				SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, contentId);
			}
		}

		public ProjectContentState ProjectContentState
		{
			get { return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState); }
			set
			{
				ValidatePropertyValue<int>(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
				SetValue<int>(ObjectType.Properties.ProjectContentState, (int)value);
			}
		}

		public bool IsProjectContentProtected
		{
			get { return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); }
			set
			{
				ValidatePropertyValue<bool>(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
				SetValue<bool>(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}

		public ProjectSharedStringValues ProjectSharedStringValues
		{
			get
			{
				// Stays null while Id is null, so an object that has no Id yet has no values
				// collection.
				return EnsureInitialized(ref _collProjectSharedStringValues, () =>
					{
						ProjectSharedStringValues collProjectSharedStringValues = null;
						if (Id != null)
						{
							collProjectSharedStringValues = Repository.Factory.CreateProjectSharedStringValues(
															this, false);
							// A partially loaded string gives a partially loaded values
							// collection.
							collProjectSharedStringValues.IsPartiallyLoaded = IsPartiallyLoaded;

							// The filter uses the upper-case Id text, while ReloadLanguageValues
							// uses Id.ToString() unchanged.
							collProjectSharedStringValues.Init(
								ProjectSharedStringValue.ObjectType.Properties.IDProjectSharedString,
								Id.ToString().ToUpper());
						}

						return collProjectSharedStringValues;
					});
			}
		}
		#endregion

		#region Methods

		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		/// <summary>
		/// Returns the effective shared string value of the requested <see cref="ProjectLanguage" />.
		/// </summary>
		/// <param name="language">A <see cref="ProjectLanguage" />.</param>
		/// <returns>
		/// A <see cref="System.String" /> containing the effective value of the shared string. Null if 
		/// no shared string value could be found.
		/// </returns>
		public string GetEffectiveValue(ProjectLanguage language)
		{
			// The string overloads return the Content of the value the fallback search found, or
			// null when no language yields one.
			ProjectSharedStringValue value = GetEffectiveStringValue(language);

			if (value == null)
				return null;

			return value.Content;
		}

		/// <summary>
		/// Returns the effective <see cref="ProjectSharedStringValue" /> of the requested <see cref="ProjectLanguage" />.
		/// </summary>
		/// <param name="language">A <see cref="ProjectLanguage" />.</param>
		/// <returns>
		/// A <see cref="ProjectSharedStringValue" /> containing the effective shared string value. Null if 
		/// no shared string value could be found.
		/// </returns>
		public ProjectSharedStringValue GetEffectiveStringValue(ProjectLanguage language)
		{
			ArgumentValidator.IsNotNull("language", language);

			return CalculateEffectiveValue(language);
		}

		/// <summary>
		/// Returns the effective shared string value of the requested language.
		/// </summary>
		/// <param name="languageId">The <see cref="ProjectLanguage" /> ID. The language needs to 
		/// be part of the object's project.</param>
		/// <returns>
		/// A <see cref="System.String" /> containing the effective value of the shared string. Null if 
		/// no shared string value could be found.
		/// </returns>
		/// <exception cref="MemberDoesNotExistOrIsNotAccessibleException">A language with the 
		/// provided ID was not found in the project.</exception>
		public string GetEffectiveValue(ObjectId languageId)
		{
			ProjectSharedStringValue value = GetEffectiveStringValue(languageId);

			if (value == null)
				return null;

			return value.Content;
		}

		/// <summary>
		/// Returns the effective <see cref="ProjectSharedStringValue" /> of the requested language.
		/// </summary>
		/// <param name="languageId">The <see cref="ProjectLanguage" /> ID. The language needs to 
		/// be part of the object's project.</param>
		/// <returns>
		/// A <see cref="ProjectSharedStringValue" /> containing the effective shared string value. Null if 
		/// no shared string value could be found.
		/// </returns>
		/// <exception cref="MemberDoesNotExistOrIsNotAccessibleException">A language with the 
		/// provided ID was not found in the project.</exception>
		public ProjectSharedStringValue GetEffectiveStringValue(ObjectId languageId)
		{
			ArgumentValidator.IsNotNull("languageId", languageId);

			// Only languages of this string's project are accepted; an unknown ID throws instead
			// of falling back.
			ProjectLanguage language = Project.ProjectLanguages.TryGet(languageId);

			if (language == null)
			{
				throw new MemberDoesNotExistOrIsNotAccessibleException(
					GetType(),
					ObjectDescriptors.ProjectLanguage,
					languageId);
			}

			return CalculateEffectiveValue(language);
		}

		/// <summary>
		/// Returns the effective shared string value of the requested language.
		/// </summary>
		/// <param name="culture">The culture specification object. Culture needs to match 
		/// the <see cref="ProjectLanguage.Culture" /> value of a language in the object's 
		/// parent project.</param>
		/// <returns>
		/// A <see cref="System.String" /> containing the effective value of the shared string. Null if 
		/// no shared string value could be found.
		/// </returns>
		public string GetEffectiveValue(string culture)
		{
			ProjectSharedStringValue value = GetEffectiveStringValue(culture);

			if (value == null)
				return null;

			return value.Content;
		}

		/// <summary>
		/// Returns the effective <see cref="ProjectSharedStringValue" /> of the requested language.
		/// </summary>
		/// <param name="culture">The culture specification object. Culture needs to match 
		/// the <see cref="ProjectLanguage.Culture" /> value of a language in the object's 
		/// parent project.</param>
		/// <returns>
		/// A <see cref="ProjectSharedStringValue" /> containing the effective shared string value. Null if 
		/// no shared string value could be found.
		/// </returns>
		public ProjectSharedStringValue GetEffectiveStringValue(string culture)
		{
			// Unlike the ID overload, a culture that matches no project language is not an error;
			// it goes straight to the fallback search.
			ArgumentValidator.IsNotNullOrEmpty("culture", culture);

			return CalculateEffectiveValue(culture);
		}
		#endregion
		#endregion

		#region Protected
		/// <summary>
		/// Returning true asks the base class to make the name unique among siblings.
		/// </summary>
		protected override bool MakeNameUnique
		{
			get { return true; }
		}

		protected ProjectSharedString RecreatedInstance { get; private set; }

		/// <summary>
		/// Returns this object unchanged when no type-specific instance is wanted or when running
		/// as a service.
		/// </summary>
		protected ProjectSharedString RecreateInstance()
		{
			if (!IsValid)
			{
				// An invalid object that was already recreated hands back the stored replacement;
				// any other invalid object throws.
				if (RawData.CheckStatus(RawDataStatus.Recreated, false))
					return RecreatedInstance;

				throw new InvalidMemberException(GetType(), GetObjectType(), Id);
			}

			if (!RecreateTypeDeterminantInstance || RepositoryLibraryUserContext.IsService)
				return this;

			return this.RecreateInstance<ProjectSharedString>(
				() => Repository.Factory.CreateProjectSharedString(Id, ProjectSharedStringTypeID));
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collProjectSharedStringValues != null)
				_collProjectSharedStringValues.UnloadLazyProperties(true);
		}
		#endregion

		#region Internal
		/// <summary>
		/// Fixed initial capacity of 10 reported to the base class.
		/// </summary>
		internal override int InitialCapacity
		{
			get { return 10; }
		}

		/// <summary>
		/// Bundles the content package link, state and protection flag for content package
		/// handling.
		/// </summary>
		internal override ContentObjectSetting ContentSetting
		{
			get { return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
		}

		/// <summary>
		/// Drops the values collection so the next access rebuilds it, then invalidates the raw
		/// data.
		/// </summary>
		internal override void Cleanup()
		{
			_collProjectSharedStringValues = null;
			RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (_collProjectSharedStringValues != null)
				_collProjectSharedStringValues.Invalidate(recursive, keepPrivateData, invalidationType);
		}

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			ObjectDescriptor childType = ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
			// Only value notifications matter, and only when the collection is already loaded;
			// otherwise it loads fresh data on first access.
			if (_collProjectSharedStringValues != null && childType.Equals(ObjectDescriptors.ProjectSharedStringValue))
				_collProjectSharedStringValues.OnObjectAdded(notification);
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
			if (_collProjectSharedStringValues != null && childObjectType.Equals(ObjectDescriptors.ProjectSharedStringValue))
				_collProjectSharedStringValues.Invalidate(false, true, InvalidationType.Normal);
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor childType = dataObject.GetObjectType();
			// Short-circuit order matters: reading ProjectSharedStringValues creates the
			// collection, which is allowed only when it already exists or initializeCollection is
			// true.
			return childType.Equals(ObjectDescriptors.ProjectSharedStringValue) &&
				(_collProjectSharedStringValues != null || initializeCollection) &&
				ProjectSharedStringValues.Add(dataObject);
		}

		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid)
			{
				// Only a checked-out or new string writes its own data; its values are still
				// updated recursively in either case.
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
						return false;
				}

				if (recursive && _collProjectSharedStringValues != null &&
					!_collProjectSharedStringValues.UpdateChilds(recursive, throwException, immediateCheckin))
					return false;
			}

			return true;
		}

		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent always counts as a match.
			if (parentObject == null)
				return true;

			return parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject);
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject));
		}

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
			if (bulkData.ContainsKey(ProjectSharedStringValue.ObjectType))
				ProjectSharedStringValues.LoadDataFromBulk(bulkData);
		}

		internal override void InitializeDefaultValues(ArrayList data)
		{
			// New strings start with an empty name, content state 0 and no content protection.
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}

		internal void ReloadLanguageValues(IEnumerable<ArrayList> dataRows, DataLoadingType loadingType)
		{
			// Outside the service, an already loaded collection is reloaded in place; otherwise
			// the rows seed a new collection by merging.
			if (!RepositoryLibraryUserContext.IsService && _collProjectSharedStringValues != null)
			{
				_collProjectSharedStringValues.Reload(() => dataRows, loadingType, true, false);
				return;
			}

			EnsureInitialized(ref _collProjectSharedStringValues, () =>
				{
					ProjectSharedStringValues collProjectSharedStringValues = null;
					if (Id != null)
					{
						collProjectSharedStringValues = Repository.Factory.CreateProjectSharedStringValues(
														this, false);

						collProjectSharedStringValues.Init(
							ProjectSharedStringValue.ObjectType.Properties.IDProjectSharedString, 
							Id.ToString());
						collProjectSharedStringValues.Init(dataRows, DataLoadingType.MergeExisting);
					}

					return collProjectSharedStringValues;
				});
		}
		#endregion

		#region Private
		private ProjectSharedStringValue CalculateEffectiveValue(string culture)
		{
			ProjectLanguage language = Project.ProjectLanguages.TryGetByCulture(culture);
			if (language == null)
				return CalculateFallbackValue(culture);

			return CalculateEffectiveValue(language);
		}

		private ProjectSharedStringValue CalculateEffectiveValue(ProjectLanguage language)
		{
			ProjectSharedStringValue sharedStringValue = null;
			// A value in a disabled language is ignored and the fallback chain is used, just as if
			// there were no value.
			if (language.ProjectLanguageSetting.Enabled)
			{
				sharedStringValue = ProjectSharedStringValues.TryGet(language);
			}

			// Check if there is a value available for the current language
			if (sharedStringValue != null)
				return sharedStringValue;

			return CalculateFallbackValue(language.Culture);
		}

		private ProjectSharedStringValue CalculateFallbackValue(string culture)
		{
			//
			//If no value for the currently selected language exists, the creating language is
			//tried next.
			//
			string creatorCulture = CreatorLanguage != null ? CreatorLanguage.Culture : null;
			// The hierarchy is built from the requested culture and the creator culture; the first
			// enabled language that has a value wins, in list order.
			List<ProjectLanguage> languages = Project.ProjectLanguages.GetLanguageFallbackHierarchy(culture, creatorCulture);

			ProjectSharedStringValue foundValue;
			foreach (ProjectLanguage language in languages)
			{
				if (language.ProjectLanguageSetting.Enabled)
				{
					foundValue = ProjectSharedStringValues.TryGet(language);
					if (foundValue != null)
						return foundValue;
				}
			}

			// No enabled language in the hierarchy had a value.
			return null;
		}
		#endregion
	}
	#endregion
}
