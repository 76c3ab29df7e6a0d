/*
 * Packages a repository project as XML entries and moves it between the repository and a file.
 * Export writes a "RepositoryProject" entry and then a "Manifest" entry. Import first checks for
 * conflicts, then copies the content into a project while content objects register themselves and
 * any pending renames. CommitImport or RollbackImport then finishes the import. The package object
 * itself holds the state shared between these steps: the configuration, the shared strings, the
 * registered import objects, the rename entries and the default language, and it is handed to
 * every content object it builds.
 */
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Content;
using ZalneZa.Common.Content.Import;
using ZalneZa.Common.Xml;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.ContentPackages.ContentObjects;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ProjectSharedStrings = ZalneZa.Repository.Metadata.ContentPackages.ContentObjects.ProjectSharedStrings;
using ProjectContent = ZalneZa.Repository.Metadata.ContentPackages.ContentObjects.ProjectContent;
using ProjectLanguages = ZalneZa.Repository.Metadata.ContentPackages.ContentObjects.ProjectLanguages;

namespace ZalneZa.Repository.Metadata.ContentPackages
{
    internal class ProjectContentPackage : ContentPackage
    {
        /// <summary>
        /// Filled lazily by the Manifest getter, or by nothing when the package has no "Manifest"
        /// entry.
        /// </summary>
        private ProjectContentManifest _manifest;
        /// <summary>
        /// Temporary-name entries added by RegisterNewObjectName and replayed by CommitImport
        /// before any object is committed.
        /// </summary>
        private List<ObjectRenameEntry> _renameObjects;
        /// <summary>
        /// Content objects registered during an import; CommitImport and RollbackImport walk them
        /// newest first and then empty the list.
        /// </summary>
        private List<IContentObject<DataObjectBase>> _importObjects;
        /// <summary>
        /// Set only through SetDefaultLanguage(ProjectLanguage) and read by
        /// SetDefaultLanguage(Project) at commit time.
        /// </summary>
        private ProjectLanguage _defaultLanguage;
        /// <summary>
        /// Written as the custom version of the "RepositoryProject" entry on export; Validate
        /// rejects entries with a higher version.
        /// </summary>
        public const Int32 ContentVersion = 4;

        public ProjectContentPackage(IRepositoryMetadata metadata)
        {
            Metadata = metadata;
        }

        public ProjectContentPackage(IRepositoryMetadata metadata, ApplicationPackage parent)
            : base(parent)
        {
            Metadata = metadata;
        }


        public ProjectContentPackage(IRepositoryMetadata metadata, ApplicationPackageType contentType)
            : base(contentType)
        {
            Metadata = metadata;
        }

        public ProjectContentPackage(ContentPackage other, IRepositoryMetadata metadata) : base(other)
        {
            Metadata = metadata;
        }

        public IRepositoryMetadata Metadata { get; private set; }

        public ProjectContentManifest Manifest
        {
            get
            {
                // The parsed manifest is cached only once it exists, so a package without a
                // "Manifest" entry re-checks on every read and keeps returning null.
                if (_manifest == null)
                {
                    if (!HasEntry("Manifest"))
                    {
                        return null;
                    }
                    // The manifest reader needs the DatabaseSchemaVersion and
                    // ApplicationBuildVersion elements and throws PackageFormatException when
                    // either one is missing.
                    var xmlLoader = new ProjectContentPackageLoader(GetXmlEntryAsString("Manifest"), this);
                    _manifest = new ProjectContentManifest(xmlLoader);
                }

                return _manifest;
            }
        }

        public ProjectPackageConfiguration Configuration { get; private set; }

        public static ProjectContentPackage CreateFromFile(IRepositoryMetadata metadata, String filePath)
        {
            // Stays null when the extension matches neither case below, and also when the
            // application package's repository entry is not a ProjectContentPackage.
            ProjectContentPackage projectPackage = null;
            var file = new FileInfo(filePath);
            // FileInfo.Extension includes the leading dot, so Substring(1) drops it, for example
            // ".biapplication" becomes "biapplication". For a path with no extension, Extension is
            // empty and Substring(1) throws.
            var extension = file.Extension.Substring(1);

            if (ContentPackageType.Repository.FileExtension.Equals(extension))
            {
                projectPackage = new ProjectContentPackage(metadata);
                projectPackage.Load(filePath);
            }
            else if ("biapplication".Equals(extension))
            {
                // The factory makes the application package create its repository entry as a
                // ProjectContentPackage bound to the same metadata, which allows the cast below to
                // succeed.
                var appPackage = new ApplicationPackage(new ProjectContentPackageFactory(metadata));
                appPackage.Load(filePath);

                projectPackage = appPackage.Packages[ContentPackageType.Repository] as ProjectContentPackage;
            }

            return projectPackage;
        }

        /// <summary>
        /// Performs validation of the package to check that it has a valid structure.
        /// </summary>
        /// <exception cref="PackageContentException">
        /// Thrown when the metadata file should contain properties that in this case haven't been provided
        /// </exception>
        /// <exception cref="PackageVersionException">
        /// Thrown when the file has a structure version that is greater than the current one.
        /// </exception>
        public void Validate()
        {
            //Check package type should always be Repository
            if (Type != ContentPackageType.Repository)
            {
                // The checks run in a fixed order: package type, manifest entry, project entry and
                // then version, so only the first failing check is reported.
                throw new PackageContentException(this.GetType(), Strings_Exceptions.Exp_WrongContentPackageType);
            }

            if (!HasEntry("Manifest"))
            {
                throw new PackageContentException(this.GetType(), Strings_Exceptions.Exp_Import_MissingManifest);
            }

            if (!HasEntry("RepositoryProject"))
            {
                throw new PackageContentException(this.GetType(), Strings_Exceptions.Exp_Import_MissingProjectContent);
            }

            var projectEntry = GetXmlEntry("RepositoryProject");

            // For example, an entry written with custom version 5 is rejected while ContentVersion
            // is 4, but any version from 1 to 4 passes.
            if (projectEntry.CustomVersion > ContentVersion)
            {
                throw PackageVersionException.TooNew(this.GetType(), projectEntry.CustomVersion, ContentVersion);
            }
        }

        public void Export(Project project, ProjectPackageConfiguration configuration)
        {
            // Configuration and ProjectSharedStrings are set before any content object is built,
            // because every one of them receives this package.
            Configuration = configuration;
            ProjectSharedStrings = new ProjectSharedStrings(project, this);

            var builder = new ProjectContentPackageBuilder("RepositoryProject", ContentVersion);

            // Project content and models are written only for Full packages. Languages, roles
            // and shared strings are always exported.
            if(configuration.PackageType == ApplicationPackageType.Full)
            {
                var projectContent = new ProjectContent(project, this);
                projectContent.Export(builder);

                // Models are written into the same builder after the project content, in the order
                // Import and GetImportConflicts read them back.
                ExportProjectModels(builder, configuration);
            }
            
            ProjectLanguages languages = new ProjectLanguages(project, this);
            languages.Export(builder);

            ApplicationRoles roles = new ApplicationRoles(project, this);
            roles.Export(builder);

            ProjectSharedStrings.Export(builder);

            // The project entry is stored first and the manifest after it. The manifest records
            // the repository's database version and the build version of the assembly that holds
            // ProjectContentManifest.
            AddXmlEntry("RepositoryProject", builder);


            AddXmlEntry("Manifest", new ProjectContentManifest(Metadata.Repository).ConvertToXml());
        }

        public Project ImportProject(ResolveConflictDelegate resolveConflict)
        {
            var xml = GetXmlEntryAsString("RepositoryProject");
            var loader = new ProjectContentPackageLoader(xml, true, this);

            //make sure the user may insert a project 
            var conflicts = new ImportConflicts();
            // The insert-project permission is checked before any project content is read or any
            // conflict is collected.
            if (!conflicts.Any())
            {
                CheckProjectInsertPermission();
            }

            var projectContent = new ProjectContent(loader, Metadata, this);

            /*
             * This condition is false only when the user tries to import repository
             * without project. In such case the method returns null
             */
            if (projectContent.IsLoaded)
            {
                // Conflicts are collected into the same collection right before Import uses them,
                // so the resolver sees everything that this step found.
                projectContent.GetImportConflict(conflicts);
                return projectContent.Import(conflicts, resolveConflict);
            }

            return null;
        }

        private void CheckProjectInsertPermission()
        {
            if (!Metadata.HasPermission(PermissionID.RepositoryPermission.InsertProject))
            {
                var permissionName = Metadata.Permissions[PermissionID.RepositoryPermission.InsertProject].NameByCulture(Thread.CurrentThread.CurrentCulture);
                throw new NotEnoughPermissionsException(this.GetType(), "'" + permissionName + "'", PermissionID.RepositoryPermission.InsertProject);
            }
        }

        /// <summary>
        /// Imports the content of this package into a concrete project
        /// </summary>
        /// <param name="project">The project where the content will be imported.</param>
        public void Import(Project project, ImportConflicts conflicts,  ResolveConflictDelegate resolveConflict)
        {
            // The sections are read in a fixed sequence: project content, languages, shared
            // strings, the five optional models and then roles.
            var xml = GetXmlEntryAsString("RepositoryProject");
            var loader = new ProjectContentPackageLoader(xml, true, this);
            var projectContent = new ProjectContent(loader, Metadata, this);
 
            /*
             * This condition is false only when the user tries to import repository
             * without project.
             */
            if (projectContent.IsLoaded)
            {
                // Overwrite is used only when the package actually contains a project element;
                // otherwise the target project's own settings are kept and only the sections below
                // are imported.
                projectContent.Overwrite(project);
            }
            
            ProjectLanguages languages = new ProjectLanguages(project, this);
            languages.Import(loader, conflicts, resolveConflict);

            // A new shared-strings object replaces the one left over from an earlier Export or
            // GetImportConflicts on this package.
            ProjectSharedStrings = new ProjectSharedStrings(project, this);
            ProjectSharedStrings.Import(loader, conflicts, resolveConflict);

            var reporting = new ReportingContent(loader, project, this);
            if (reporting.IsLoaded)
            {
                reporting.Import(conflicts, resolveConflict);
            }

            var alea = new AleaContent(loader, project, this);
            if (alea.IsLoaded)
            {
                alea.Import(conflicts, resolveConflict);
            }

            var catalog = new DashboardCatalogContent(loader, project, this);
            if (catalog.IsLoaded)
            {
                catalog.Import(conflicts, resolveConflict);
            }

            var model = new ModelingModelContent(loader, project, this);
            if (model.IsLoaded)
            {
                model.Import(conflicts, resolveConflict);
            }

            var datalink = new DataLinkModelContent(loader, project, this);
            if (datalink.IsLoaded)
            {
                datalink.Import(conflicts, resolveConflict);
            }
            
            // Roles are imported last, after every model section.
            ApplicationRoles roles = new ApplicationRoles(project, this);
            roles.Import(loader, conflicts, resolveConflict);
        }

        /// <summary>
        /// Gets a list of conflicts that can exist when trying to import the content to a specific project
        /// </summary>
        /// <param name="project">The project where the conflicts may exist</param>
        /// <returns>A list of the conflicts found</returns>
        public ImportConflicts GetImportConflicts(Project project)
        {
            // Walks the same sections in the same order as Import but only fills the collection,
            // skipping the project element itself. No object is changed here.
            ImportConflicts conflicts = new ImportConflicts();

            String xml = GetXmlEntryAsString("RepositoryProject");
            var loader = new ProjectContentPackageLoader(xml, true, this);

            ProjectLanguages languages = new ProjectLanguages(project, this);
            languages.GetImportConflicts(loader, conflicts);

            // This replaces the ProjectSharedStrings property, so calling this method between
            // Export and a later step changes what that property holds.
            ProjectSharedStrings = new ProjectSharedStrings(project, this);
            ProjectSharedStrings.GetImportConflicts(loader, conflicts);
            
            var reporting = new ReportingContent(loader, project, this);
            if (reporting.IsLoaded)
            {
                reporting.GetImportConflict(conflicts);
            }

            var alea = new AleaContent(loader, project, this);
            if (alea.IsLoaded)
            {
                alea.GetImportConflict(conflicts);
            }

            var catalog = new DashboardCatalogContent(loader, project, this);
            if (catalog.IsLoaded)
            {
                catalog.GetImportConflict(conflicts);
            }

            var model = new ModelingModelContent(loader, project, this);
            if (model.IsLoaded)
            {
                model.GetImportConflict(conflicts);
            }

            var datalink = new DataLinkModelContent(loader, project, this);
            if (datalink.IsLoaded)
            {
                datalink.GetImportConflict(conflicts);
            }

            ApplicationRoles roles = new ApplicationRoles(project, this);
            roles.GetImportConflicts(loader, conflicts);

            return conflicts;
        }

        /// <summary>
        /// Commits the modifications made in the package to the repository
        /// </summary>
        public void CommitImport(Project project)
        {
            //First rename all the temporary objects to their final names
            RenameObjects.ForEach(renameEntry => renameEntry.DoRename());

            // Renames go first so that every object already has its final name when the commits
            // run. Objects commit in reverse order of registration, so the last registered commits
            // first.
            foreach (var contentObject in ImportObjects.AsEnumerable().Reverse())
            {
                contentObject.Commit();
            }

            //set default language
            SetDefaultLanguage(project);
            // The default language is applied only after all objects are committed, and the import
            // list is cleared afterwards. The rename list is left as it is.
            ImportObjects.Clear();
        }

        public void RollbackImport()
        {
            // Rollback uses the same newest-first order as commit.
            foreach (var contentObject in ImportObjects.AsEnumerable().Reverse())
            {
                contentObject.Rollback();
            }

            ImportObjects.Clear();
        }

        private void ExportProjectModels(ProjectContentPackageBuilder xmlBuilder, ProjectPackageConfiguration configuration)
        {
            // A null model in the configuration means that model is simply left out of the
            // package.
            if (configuration.Reporting != null)
            {
                var reportingContent = new ReportingContent(configuration.Reporting, this);
                reportingContent.Export(xmlBuilder);
            }

            if (configuration.Alea != null)
            {
                var aleaContent = new AleaContent(configuration.Alea, this);
                aleaContent.Export(xmlBuilder);
            }

            if (configuration.DashboardCatalog != null)
            {
                var dashboardContent = new DashboardCatalogContent(configuration.DashboardCatalog, this);
                dashboardContent.Export(xmlBuilder);
            }

            if (configuration.ModelingModel != null)
            {
                var modelContent = new ModelingModelContent(configuration.ModelingModel, this);
                modelContent.Export(xmlBuilder);
            }

            if (configuration.DataLinkModel != null)
            {
                var datalinkExporter = new DataLinkModelContent(configuration.DataLinkModel, this);
                datalinkExporter.Export(xmlBuilder);
            }
        }

        private void SetDefaultLanguage(Project project)
        {
            // No default language was recorded in the package. A warning is logged only when the
            // project also lacks a single default language, and nothing is changed in either case.
            if (_defaultLanguage == null)
            {
                if (!project.HasSingleDefaultLanguage)
                {
                    ApplicationContext.Log.Warning(GetType(), "Content package doesn't contains information about default language. Repository won't be soa compatible after import!");
                }
                return;
            }

            // Skips the change when the project already has exactly this language as its only
            // default, matched by Id.
            if (project.HasSingleDefaultLanguage && project.DefaultLanguage.Id == _defaultLanguage.Id)
            {
                return;
            }

            // A language missing some translations is never made the default; a warning is logged
            // and the current default stays.
            if (!project.HasCompleteTranslations(_defaultLanguage))
            {
                ApplicationContext.Log.Warning(GetType(), "Cannot set default language '{0}'. Language doesn't contains translations for all string elements.", _defaultLanguage.Culture);
                return;
            }

            project.ChangeDefaultLanguage(_defaultLanguage);
        }

        public void RegisterImportObject(IContentObject<DataObjectBase> contentObject)
        {
            ImportObjects.Add(contentObject);
        }

        public String RegisterNewObjectName(IContentObject<DataObjectBase> contentObject, String newName)
        {
            // A fresh ObjectId string serves as the temporary name, which keeps it apart from the
            // real names already in the repository.
            var tempName = ObjectId.NewId().ToString(); // new name which we register as a rename we want do before creating an object
            // OldName is taken from the object's current name at this moment, so later lookups can
            // match either the old name or the final name.
            var renameEntry = new ObjectRenameEntry(contentObject, newName, tempName);
            RenameObjects.Add(renameEntry);
            return tempName;
        }

        public String GetTemporaryObjectName(String name, ObjectDescriptor objectType)
        {
            // The first entry whose old or final name matches and whose data object has the same
            // type wins. For example, after registering "Sales" renamed to "Sales2", both "Sales"
            // and "Sales2" resolve to the temporary id, and any other name comes back unchanged.
            var entry = RenameObjects.FirstOrDefault(i => (i.OldName == name || i.NewName == name) && i.ContentObject.DataObject.GetObjectType() == objectType);
            if (entry != null)
            {
                return entry.TemporaryName;
            }

            return name;
        }

        public void SetDefaultLanguage(ProjectLanguage language)
        {
            _defaultLanguage = language;
        }

        /// <summary>
        /// Always Repository, which is the condition the first check in Validate relies on.
        /// </summary>
        public override ContentPackageType Type
        {
            get
            {
                return ContentPackageType.Repository;
            }
        }

        public ProjectSharedStrings ProjectSharedStrings { get; private set; }

        public String ProjectContentName { get; set; }

        public ObjectId ProjectContentId { get; set; }

        /// <summary>
        /// Read from the library's user context on every call and not stored in the package.
        /// </summary>
        public Boolean IsServiceMode { get { return RepositoryLibraryUserContext.IsService; } }

        private List<IContentObject<DataObjectBase>> ImportObjects
        {
            // Both lists are created on first use, so an import that registers nothing still
            // clears and iterates without null checks.
            get { return _importObjects ?? (_importObjects = new List<IContentObject<DataObjectBase>>()); }
        }

        private List<ObjectRenameEntry> RenameObjects
        {
            get { return _renameObjects ?? (_renameObjects = new List<ObjectRenameEntry>()); }
        }

        /// <summary>
        /// Holds one pending rename: the object, its name when registered, the final name and the
        /// temporary id used until commit.
        /// </summary>
        private class ObjectRenameEntry
        {
            public ObjectRenameEntry(IContentObject<DataObjectBase> contentObject, string newName, string temporaryName)
            {
                ContentObject = contentObject;
                NewName = newName;
                OldName = contentObject.Name;
                TemporaryName = temporaryName;
            }

            public IContentObject<DataObjectBase> ContentObject { get; private set; }
            public String NewName { get; private set; }
            public String OldName { get; private set; }
            public String TemporaryName { get; private set; }

            public void DoRename()
            {
                // Checks out only objects that already exist in the repository and are not checked
                // out yet; new or initial objects are renamed in place.
                if (!ContentObject.DataObject.IsCheckedout && !ContentObject.DataObject.IsNew && !ContentObject.DataObject.IsInitial)
                {
                    ContentObject.DataObject.Checkout(true);
                }

                ContentObject.Name = NewName;

                // Objects that are new or inserted and need a recursive first check-in are checked
                // in together with their children; every other object is checked in alone.
                if (ContentObject.DataObject.IsFirstTimeCheckinRecursive && (ContentObject.DataObject .IsNew || ContentObject.DataObject.IsInserted))
                {
                    ContentObject.DataObject.CheckinRecursive(true);
                }
                else
                {
                    ContentObject.DataObject.Checkin(true);
                }
            }
        }
    }
}
