using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.Serialization;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Collection of a project's shared strings. An optional type restriction limits both what is
	/// loaded and what can be added.
	/// </summary>
	public class ProjectSharedStrings : DataCollectionBase<ProjectSharedString>
	{
		private bool _valuesPreloaded;
		private List<ObjectId> _restriction;

		/// <summary>
		/// Creates a new string of the specified type and returns the instance. Note: that the id is generated.
		/// </summary>
		/// <param name="idStringType">The id of the string type (from Project.LanguageDictionary.LanguageStringTypes).</param>
		/// <param name="defaultLanguageTranslation">
		/// Default language translation. This parameter is mandatory if there are more project languages. Ignored otherwise.
		/// </param>
		/// <param name="defaultLanguage">
		/// The language of the creator. This parameter is mandatory if there are more project languages. Ignored otherwise.
		/// </param>
		/// <returns>New language string instance.</returns>
		public ProjectSharedString Add(ObjectId idStringType, string defaultLanguageTranslation, ProjectLanguage defaultLanguage)
		{
			ArgumentValidator.IsNotNullOrEmpty("idStringType", idStringType);
			// A translation is mandatory for every type except Unknown, which may be created with
			// empty content.
			ArgumentValidator.IsTrue("defaultLanguageTranslation",
				idStringType == ExtenderEProjectSharedStringType.Id(EProjectSharedStringType.Unknown) || !string.IsNullOrEmpty(defaultLanguageTranslation));

			// New strings with a first translation can only be created on the project's own
			// collection. Derived views have a different parent, or none.
			var project = ParentObject as Project;
			if (project == null)
				throw new InvalidOperationException("Add method executed on non-primary collection.");

			// In a single-language project the caller's language is ignored, and the translation
			// is stored under the project's default language.
			bool singleLanguage = project.HasSingleDefaultLanguage;
			ArgumentValidator.IsTrue("defaultLanguage", singleLanguage || defaultLanguage != null);

			var result = Add(idStringType);
			if (!singleLanguage) result.CreatorLanguage = defaultLanguage;

			var stringValue = result.ProjectSharedStringValues.Add();
			stringValue.ProjectLanguage = singleLanguage ? project.DefaultLanguage : defaultLanguage;
			// Content is never null. Empty text is stored for a null translation of an Unknown
			// string.
			stringValue.Content = defaultLanguageTranslation ?? String.Empty;

			return result;
		}

		/// <summary>
		/// Exports every string of the project in every project language.
		/// </summary>
		public SharedStringExportResult Export(Stream output, SharedStringExportFormat exportType, ISharedStringsReplicationEvents eventHandler = null)
		{
			var project = ParentObject as Project;
			return Export(output, exportType, project.ProjectSharedStrings, project.ProjectLanguages, eventHandler);
		}

		public SharedStringExportResult Export(Stream output, SharedStringExportFormat exportType, IEnumerable<ProjectSharedString> strings, ISharedStringsReplicationEvents eventHandler = null)
		{
			var project = ParentObject as Project;
			return Export(output, exportType, strings, project.ProjectLanguages, eventHandler);
		}

		public SharedStringExportResult Export(Stream output, SharedStringExportFormat exportType, IEnumerable<ProjectLanguage> languages, ISharedStringsReplicationEvents eventHandler = null)
		{
			var project = ParentObject as Project;
			return Export(output, exportType, project.ProjectSharedStrings, languages, eventHandler);
		}

		/// <summary>
		/// Strings and languages are materialized once, so lazy sequences are enumerated only a
		/// single time by the exporter.
		/// </summary>
		public SharedStringExportResult Export(Stream output, SharedStringExportFormat exportType, IEnumerable<ProjectSharedString> strings, IEnumerable<ProjectLanguage> languages, ISharedStringsReplicationEvents eventHandler = null)
		{
			ArgumentValidator.IsNotNull("output", output);
			ArgumentValidator.IsNotNull("strings", strings);
			ArgumentValidator.IsNotNull("languages", languages);

			var stringArray = strings.ToList();
			var languageArray = languages.ToList();
			var project = ParentObject as Project;

			switch (exportType)
			{
				case SharedStringExportFormat.Csv:
				{
					var exporter = new SharedStringCsvReplication(SharedStringExportFormat.Csv, project, eventHandler);
					exporter.Export(output, stringArray, languageArray, SharedStringExportFormat.Csv);
					return new SharedStringExportResult { FileExtension = ".csv" };
				}
				case SharedStringExportFormat.TABsv:
				{
					var exporter = new SharedStringCsvReplication(SharedStringExportFormat.TABsv, project, eventHandler);
					exporter.Export(output, stringArray, languageArray, SharedStringExportFormat.TABsv);
					// Tab-separated output also reports the .csv extension.
					return new SharedStringExportResult { FileExtension = ".csv" };
				}
				case SharedStringExportFormat.ExcelXml:
				{
					var exporter = new SharedStringXmlReplication(project, eventHandler);
					exporter.Export(output, stringArray, languageArray);
					return new SharedStringExportResult { FileExtension = ".xml" };
				}
				case SharedStringExportFormat.Resource:
				{
					var exporter = new SharedStringResXReplication(project, eventHandler);
					// For resource files the exporter builds the result itself, including the
					// extension.
					return exporter.Export(output, stringArray, languageArray);
				}
				default:
					throw new ArgumentOutOfRangeException("exportType");
			}
		}

		public SharedStringImportResult Import(Stream source, SharedStringExportFormat exportType, ISharedStringsReplicationEvents eventHandler = null)
		{
			// A resource file holds one language, so this overload, which would pass all project
			// languages, refuses that format.
			ArgumentValidator.IsTrue("exportType", exportType != SharedStringExportFormat.Resource, "You need to specify language explicitly to import .resx file.");

			var project = ParentObject as Project;
			return Import(source, exportType, project.ProjectLanguages, eventHandler);
		}

		public SharedStringImportResult Import(Stream source, SharedStringExportFormat exportType, IEnumerable<ProjectLanguage> languages, ISharedStringsReplicationEvents eventHandler = null)
		{
			ArgumentValidator.IsNotNull("source", source);
			ArgumentValidator.IsNotNull("languages", languages);

			var languageArray = languages.ToList();
			// An empty language list imports nothing and returns an empty result, and the stream
			// is not read.
			if (!languageArray.Any())
				return new SharedStringImportResult();

			var project = ParentObject as Project;

			switch (exportType)
			{
				case SharedStringExportFormat.TABsv:
				{
					var exporter = new SharedStringCsvReplication(SharedStringExportFormat.TABsv, project, eventHandler);
					return exporter.Import(source, languageArray);
				}
				case SharedStringExportFormat.Csv:
				{
					var exporter = new SharedStringCsvReplication(SharedStringExportFormat.Csv, project, eventHandler);
					return exporter.Import(source, languageArray);
				}
				case SharedStringExportFormat.ExcelXml:
				{
					var exporter = new SharedStringXmlReplication(project, eventHandler);
					return exporter.Import(source, languageArray);
				}
				case SharedStringExportFormat.Resource:
				{
					var exporter = new SharedStringResXReplication(project, eventHandler);
					return exporter.Import(source, languageArray);
				}
				default:
					throw new ArgumentOutOfRangeException("exportType");
			}
		}

		public void Restrict(ModelType modelType)
		{
			Restrict(modelType.ProjectSharedStringTypes());
		}

		public void Restrict(params EProjectSharedStringType[] stringTypes)
		{
			Restrict((IEnumerable<EProjectSharedStringType>)stringTypes);
		}

		public void Restrict(IEnumerable<EProjectSharedStringType> stringTypes)
		{
			// A restriction can only narrow what is selected before the first load. Setting it
			// afterwards would leave members in memory that the filter excludes.
			if (IsLoaded)
				throw new CollectionRestrictionException(GetType(),
					"Cannot set content restriction of the ProjectSharedStrings collection when it is already loaded.");
			// The restriction can be set only once per collection. SuppressRestriction clears it
			// for a scope without allowing it to be replaced.
			if (_restriction != null)
				throw new CollectionRestrictionException(GetType(), "Cannot change content restriction of the collection when it is already set.");

			// The same id list checks additions in BeforeObjectAdded and filters selection. An
			// empty list is kept as a restriction, so every later Add is rejected.
			_restriction = stringTypes.Select(type => type.Id()).ToList();

			var filter = new SelectionFilter(
				ObjectDescriptors.ProjectSharedString.Properties.IDProjectSharedStringType,
				ListCompareLogic.In,
				_restriction.Select(type => type.ToString().ToUpper())
				);
			SelectionSettings.CustomFilters.Add(filter.ToString());
		}

		internal void PreloadValues()
		{
			if (RepositoryLibraryUserContext.IsService)
			{
				if (_valuesPreloaded) return;
			}
			else
			{
				// Outside the service the values are loaded again when a refresh was requested, so
				// client callers see fresh translations. In the service a single preload is kept
				// for the lifetime of the collection.
				if (_valuesPreloaded && !IsRefreshRequested) return;
			}

			var values = LoadStringValues();
			// Only strings already present in the collection receive values. Loaded values for ids
			// that are not members are dropped, and members without values are left as they are.
			foreach (var pair in InnerCollection)
			{
				if (values.ContainsKey(pair.Key))
				{
					var arrays = values[pair.Key];
					if (arrays != null)
						pair.Value.ReloadLanguageValues(arrays, DataLoadingType.Full);
				}
			}

			// The flag is set only after every member has been reloaded, so an exception part way
			// through leaves the next call free to try again.
			_valuesPreloaded = true;
		}

		private Dictionary<ObjectId, List<ArrayList>> LoadStringValues()
		{
			// One query fetches the values of every shared string in the parent project at once,
			// instead of one query per string.
			var settings = new SelectionSettings(SpecialSelectType.ProjectSharedStringValues, ParentObject.Id);
			var arrays = Repository.Data.SelectObjects(ObjectDescriptors.ProjectSharedStringValue, settings, DataLoadingType.Full, DataReturnType.AllPropertiesReturn);
			var result = new Dictionary<ObjectId, List<ArrayList>>();
			foreach (var array in arrays)
			{
				// Rows are grouped by their owning string id, so each string gets all of its
				// language values in a single ReloadLanguageValues call.
				var id = (ObjectId)array[ObjectDescriptors.ProjectSharedStringValue.Properties.IDProjectSharedString.Index];
				if (!result.ContainsKey(id))
					result[id] = new List<ArrayList>();

				result[id].Add(array);
			}
			return result;
		}

		/// <summary>
		/// Clears the add-time type check until the returned object is disposed, and then restores
		/// the previous list. The selection filter that was already added stays in place.
		/// </summary>
		internal IDisposable SuppressRestriction()
		{
			var backup = _restriction;
			_restriction = null;
			// Nested scopes restore in reverse order, because each one captured the value current
			// when it was created.
			return new EasyDispose(() => _restriction = backup);
		}

		private void BeforeObjectAdded(ObjectId id, ObjectId objectTypeId)
		{
			// With no restriction set, any type is accepted. Otherwise the type id must be one of
			// the restricted ids.
			if (_restriction != null && !_restriction.Contains(objectTypeId))
				throw new CollectionRestrictionException(GetType(), "Cannot add shared string of the type '{0}'. Shared strings collection is restricted to types: {1}.",
					objectTypeId, string.Join(",", _restriction));
		}

		/// <summary>
		/// The cache is checked first, limited to what the current repository user may see. The
		/// string is selected from the repository only on a miss. A null or empty id returns null.
		/// </summary>
		internal static ProjectSharedString GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				ProjectSharedString result;
				if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
					return result;

				// A standalone collection without a parent, initialized for this single id.
				var collection = repository.Factory.CreateProjectSharedStrings(null, true);
				if (collection != null)
				{
					collection.Init(id);
					return collection.GetOnlyOne();
				}
			}

			return null;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent object</param>
		protected internal ProjectSharedStrings(DataObjectBase parent) : base(parent) { }

		/// <summary>
		/// Gets member of object by name
		/// </summary>
		/// <exception cref="MemberDoesNotExistOrIsNotAccessibleException">if strict mode is on and item under required name doesn't exist in collection</exception>
		/// <param name="memberName">Member name</param>
		/// <returns>Shared String</returns>
		public ProjectSharedString this[string memberName]
		{
			get
			{
				var result = Name(memberName);
				if (result == null && Repository.IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
				}
				return result;
			}
		}

		/// <summary>
		/// Determines if collection contain member with required name
		/// Suitable for Linq (avoid exception)
		/// </summary>
		/// <param name="name">Name of member</param>
		/// <returns>True if exist, otherwise false</returns>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}

		/// <summary>
		/// Tries to get member with required name from collection.
		/// </summary>
		/// <param name="name">Name of member</param>
		/// <param name="item">Item to get</param>
		/// <returns>True if exist, otherwise false</returns>
		public bool TryGet(string name, out ProjectSharedString item)
		{
			item = Name(name);
			return item != null;
		}
    /// <summary>
		/// Tries to get member with required name from collection.
		/// </summary>
		/// <param name="name">Name of member</param>
		/// <returns>The member if it exists, otherwise null</returns>
    public ProjectSharedString TryGet(string name)
    {
      return Name(name);
    }

		private ProjectSharedString Name(string membername)
		{
			if (membername == null) return null;
			// Names are matched case-insensitively by upper-casing both sides, and the first match
			// in enumeration order wins when several strings share a name. A member with a null
			// UName never matches.
			foreach (var e in this) if (e != null && e.UName != null && (e.UName.ToUpper()).Equals((membername.ToUpper()))) return e;
			return null;
		}

		/// <summary>
		/// Returns ObjectDescriptor for this collection members
		/// </summary>
		/// <returns>Object Descriptor</returns>
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ProjectSharedString;
		}

		/// <summary>
		/// Creates member for this collection
		/// </summary>
		/// <param name="data">Data</param>
		/// <param name="loadingType">Data loading type</param>
		/// <returns>Created member or null</returns>
		internal override ProjectSharedString CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// Both the id and the string type id come from the row by property index and are
			// needed to create the right instance.
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			var obj = Repository.Factory.CreateProjectSharedString(id, new ObjectId(data[ProjectSharedString.ObjectType.Properties.IDProjectSharedStringType.Index].ToString()));
			// Data is loaded only into a new, not yet valid instance, so an instance the factory
			// already holds is not overwritten.
			if (obj != null && !obj.IsValid) obj.InitObjectData(data, loadingType);
			return obj;
		}

		/// <summary>
		/// Generates an ID and adds a new ProjectSharedString object to this collection.
		/// </summary>
		/// <exception cref="CollectionIsReadOnlyException">when collection is in read-only mode</exception>
		/// <param name="idIDProjectSharedStringType">Id of object to addIDProjectSharedStringType</param>
		/// <returns>Added object</returns>
		public ProjectSharedString Add(ObjectId idIDProjectSharedStringType)
		{
			return Add(ObjectId.NewId(), idIDProjectSharedStringType);
		}

		/// <summary>
		/// Adds a new ProjectSharedString object to this collection with specified ID.
		/// </summary>
		/// <exception cref="CollectionIsReadOnlyException">when the collection is in read-only mode</exception>
		/// <param name="id">ID of the new object</param>
		/// <param name="idIDProjectSharedStringType">Id of object to addIDProjectSharedStringType</param>
		/// <returns>Added object</returns>
		public ProjectSharedString Add(ObjectId id, ObjectId idIDProjectSharedStringType)
		{
			ProjectSharedString result = null;

			// Restriction is checked before the factory creates the object, so a rejected type
			// creates nothing.
			if (!IsReadOnly)
			{
				BeforeObjectAdded(id, idIDProjectSharedStringType);

				var obj = Repository.Factory.CreateProjectSharedString(id, idIDProjectSharedStringType);
				if (obj != null && !obj.IsValid)
				{
					obj.InitNewObject();
					obj.ProjectSharedStringTypeID = idIDProjectSharedStringType;
					obj.IDProject = ParentObject.Id;
					AddMemberToCollection(obj, true);
					result = obj;
				}
			}
			else throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			return result;
		}

		/// <summary>
		/// Called when object was added by notification from service
		/// </summary>
		/// <param name="notification">Notification</param>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Service notifications are ignored while a refresh is pending, because the reload
			// will bring the new object anyway.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				var typeId = (ObjectId)notification.Data[ProjectSharedString.ObjectType.Properties.IDProjectSharedStringType.Index];
				var obj = Repository.Factory.CreateProjectSharedString(id, typeId);
				if (obj != null && !obj.IsValid)
				{
					obj.InitObjectData(notification);
					AddMemberToCollection(obj, true);
				}
			}
		}

		/// <summary>
		/// Creates the view factory which can be used to create derived views.
		/// </summary>
		public ProjectSharedStringsViewFactory ViewFactory { get { return new ProjectSharedStringsViewFactory(this); } }

		/// <summary>
		/// Creates a bulk object, which can be used to insert multiple items.
		/// </summary>
		public ProjectSharedStringBulk CreateBulk()
		{
			// The constructor argument 4 is passed through as it stands. The project id is read
			// lazily when the bulk needs it.
			return new ProjectSharedStringBulk(
				4,
				() => ParentObject.Id);
		}

		/// <summary>
		/// Inserts multiple items by a bulk operation.
		/// </summary>
		/// <param name="bulk">The bulk representing items to insert</param>
		/// <exception cref="CollectionIsReadOnlyException">When the collection is in the read-only mode.</exception>
		/// <exception cref="BulkOperationsNotSupportedException">When the bulk operations are not supported for this item type</exception>
		public void AddMany(ProjectSharedStringBulk bulk)
		{
			if (IsReadOnly)
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

			var operation = Repository.BulkFactory.FromBulkCollection(bulk);
			var results = operation.Execute(GetObjectType());

            // The bulk may return rows outside this collection, for example rows the restriction
            // filter excludes. Only matching rows become members, and no property data is loaded
            // for them.
            CreateMembers(results.Where(BelongsToCollection), DataLoadingType.NoData);
		}

		/// <summary>
		/// Creates a bulk object, which can be used to load (insert or refresh) multiple read-only items.
		/// </summary>
		/// <param name="loadingType">Data loading type</param>
		/// <param name="returnType">Data returning type</param>
		public IBulkGeneralLoad<ProjectSharedStrings> CreateBulkLoad(
			DataLoadingType loadingType = DataLoadingType.NoData,
			DataReturnType returnType = DataReturnType.ConstructorProperties)
		{
			return new ProjectSharedStringsBulkLoadFactory(
				BulkLoadType.General,
				this,
				loadingType,
				returnType);
		}

		/// <summary>
		/// Creates a bulk object, which can be used to load multiple read-only items.
		/// </summary>
		/// <param name="loadingType">Data loading type</param>
		/// <param name="returnType">Data returning type</param>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(
			DataLoadingType loadingType = DataLoadingType.NoData,
			DataReturnType returnType = DataReturnType.ConstructorProperties)
		{
			return new ProjectSharedStringsBulkLoadFactory(
				BulkLoadType.ForLoading,
				this,
				loadingType,
				returnType);
		}

		public sealed class ProjectSharedStringsViewFactory : CollectionViewFactory<ProjectSharedStrings, ProjectSharedString>
		{
			internal ProjectSharedStringsViewFactory(ProjectSharedStrings collection) : base(collection) { }

			public ProjectSharedStrings CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);
				// The view is a separate, read-only collection built from this one plus an extra
				// custom filter. Items cannot be added through it.
				var result = Collection.Repository.Factory.CreateProjectSharedStrings(null, true);
				if (result != null)
				{
					result.Init(Collection);
					result.SelectionSettings.CustomFilters.Add(filter.ToString());
					result.IsReadOnly = true;
				}
				return result;
			}
		}

		private sealed class ProjectSharedStringsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectSharedStrings>
		{
			private readonly ProjectSharedStrings _collection;

			internal ProjectSharedStringsBulkLoadFactory(
				BulkLoadType bulkLoadType,
				ProjectSharedStrings collection,
				DataLoadingType loadingType,
				DataReturnType returnType) 
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectSharedString, 
					collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				// Load fills this collection, while LoadToCollection fills a fresh parentless
				// collection. The last argument to LoadBulkData differs between the two
				// accordingly.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectSharedString.PropertiesOwner, false);
			}

			public ProjectSharedStrings LoadToCollection()
			{
				var result = Repository.Factory.CreateProjectSharedStrings(null, true);
				LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectSharedString.PropertiesOwner, true);
				return result;
			}
		}
	}
}
