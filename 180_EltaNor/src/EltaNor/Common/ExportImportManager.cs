using System;
using System.Collections.Generic;
using System.Linq;
using AlnoLix.ObjectModel;
using QuateTo.Tools.Xml;
using AlnoLix.Tree;
using EltaNor.Common.Resources;
using QuateTo.Tools;

namespace EltaNor.Common
{
    /// <summary>
    /// Class providing import and export of the repository objects to/from the XML format.
    /// </summary>
    /// <remarks>
    /// <seealso cref="ManifestObjectDescriptor"/>
    /// <seealso cref="ContextObjectIDManager"/>
    /// </remarks>
    public abstract class ExportImportManager
    {
        #region Class implementation
        private const string NameDescriptor = "PackageDescriptor";
        private const string NameDescriptorVersion = "Version";
        private const string NameDescriptorContent = "ContentType";
        private const string NameDescriptorProject = "ProjectVersion";
        private const string NameDescriptorCatalog = "CatalogVersion";
        protected const string NameManifest = "ObjectManifest";
        protected const string NameObjects = "Objects";
        protected const string NameDependencies = "Dependencies";
        protected const int CurrentDescriptorVersion = 2;

        /// <summary>
        /// Custom <see cref="int"/> value.
        /// </summary>
        /// <value>To be filled by derived classes overriding <see cref="ExportImportManager.Convert"/> method.</value>
        protected int PackageVersion { get; set; }

        /// <summary>
        /// Package format descriptor <see cref="int"/> version.
        /// </summary>
        protected int DescriptorVersion { get; private set; }

        /// <summary>
        /// Version of the content to import/export.
        /// </summary>
        /// <remarks>
        /// During import the version stored in the package is returned, otherwise the package version.
        /// Derived classes extends this version, so they can decide which version of the Convert plug-in method use during import.
        /// </remarks>
        public int ContentVersion
        {
            // Loader is only set by the import constructor, so a non-null Loader means this
            // instance is importing.
            get
            {
                if (Loader == null)
                    return PackageVersion;
                else
                    return Loader.CustomVersion;
            }
        }
        
        protected int PackageProjectVersion { get; private set; }
        protected int PackageCatalogVersion { get; private set; }

        /// <summary>
        /// <see cref="ImportOptions"/> used during import.
        /// </summary>
        public ImportOptions Options { get; private set; }

        /// <summary>
        /// <see cref="IImportCallback"/> used during import.
        /// </summary>
        public IImportCallback ImportCallback { get; private set; }

        /// <summary>
        /// <see cref="XmlBuilder"/> used during export.
        /// </summary>
        public XmlBuilder Builder { get; private set; }

        /// <summary>
        /// <see cref="XmlLoader"/> used during import.
        /// </summary>
        public XmlLoader Loader { get; private set; }

        /// <summary>
        /// <see cref="IProject"/> we export/import to/from.
        /// </summary>
        protected IProject Project { get; private set; }

        /// <summary>
        /// <see cref="ContentType"/> describing content of the data we are going to export/just imported.
        /// </summary>
        public ContentType Content { get; protected set; }

        /// <summary>
        /// List of the repository objects we are going to export/just imported.
        /// </summary>
        protected List<ManifestObjectDescriptor> Descriptors { get; private set; }

        protected List<IRepositoryObject> Objects { get; private set; }

        protected ExportImportManager(IProject project)
        {
            Project = project;
            Updater = new ContextObjectIDManager(false);
            Objects = new List<IRepositoryObject>();
            Descriptors = new List<ManifestObjectDescriptor>();

            // Export stamps the package with the current project and catalog upgrade versions, so
            // an import can tell which schema the objects came from.
            PackageProjectVersion = project.Service<AlnoLix.Tree.Project>().UpgradeVersion;
            // Walks three parents up from the project to reach the reporting service; a null
            // result here throws before any export starts.
            PackageCatalogVersion = (project.Parent.Parent.Parent.GetService(typeof(AlnoLix.Tree.Reporting)) as AlnoLix.Tree.Reporting).UpgradeVersion;
        }

        /// <summary>
        /// Import constructor: parses the XML at once, so a malformed package fails here rather
        /// than in CheckForImport.
        /// </summary>
        protected ExportImportManager(IProject project, string xml, IImportCallback callback, ImportOptions options)
        {
            Project = project;
            Loader = new XmlLoader(xml,true);
            Options = options;
            ImportCallback = callback;
            // The ID manager is created in import mode here and in export mode in the other
            // constructor; the two must not be swapped.
            Updater = new ContextObjectIDManager(true);
            Objects = new List<IRepositoryObject>();
            Descriptors = new List<ManifestObjectDescriptor>();
        }

        /// <summary>
        /// Creates <see cref="ManifestObjectDescriptor"/> used to export an object.
        /// </summary>
        /// <param name="ro"><see cref="IRepositoryObject"/> to export</param>
        /// <returns>
        /// <see cref="ManifestObjectDescriptor"/> used to store common manifest information about the objects in package.
        /// </returns>
        /// <remarks>
        /// A derived class overrides this method to create its own <see cref="ManifestObjectDescriptor"/>.
        /// </remarks>
        protected abstract ManifestObjectDescriptor CreateManifestDescriptor(IRepositoryObject ro);

        /// <summary>
        /// Creates <see cref="ManifestObjectDescriptor"/> used to import an object.
        /// </summary>
        /// <param name="nodeName">Name of the XML node to import.</param>
        /// <returns>
        /// <see cref="ManifestObjectDescriptor"/> used to store common manifest information about the objects in package.
        /// </returns>
        /// <remarks>
        /// A derived class overrides this method to create its own <see cref="ManifestObjectDescriptor"/>.
        /// </remarks>
        protected abstract ManifestObjectDescriptor CreateManifestDescriptor(string nodeName);

        /// <summary>
        /// Begins the export process by creating internal structures.
        /// </summary>
        /// <seealso cref="EndExport"/>
        public void BeginExport()
        {
            // Element order is fixed: descriptor, manifest, then an open Objects element that
            // derived code fills before EndExport closes it.
            Builder = new XmlBuilder("onVisionXmlCopy", PackageVersion);
            // Only the current descriptor version is ever written; older versions exist only in
            // packages read on import.
            Builder.BeginElement<int>(NameDescriptor, NameDescriptorVersion, CurrentDescriptorVersion);
            Builder.AddElement<ContentType>(NameDescriptorContent, Content);
            Builder.AddElement<int>(NameDescriptorProject, PackageProjectVersion);
            Builder.AddElement<int>(NameDescriptorCatalog, PackageCatalogVersion);
            Builder.EndElement();
            Builder.BeginElement(NameManifest);
            // Descriptors must be collected through AddForExportInternal before this call, because
            // the manifest is written once and never revisited.
            foreach (ManifestObjectDescriptor d in Descriptors)
                d.Save(Builder);
            Builder.EndElement();
            Builder.BeginElement(NameObjects);
        }

        /// <summary>
        /// Checks if the object is to be exported.
        /// </summary>
        /// <param name="ro">Object to check.</param>
        /// <returns>
        /// True, if the object is to be exported, false otherwise.
        /// </returns>
        public bool ShouldExport(IRepositoryObject ro)
        {
            return Objects.Contains(ro);
        }

        /// <summary>
        /// Ends the export process.
        /// </summary>
        /// <seealso cref="BeginExport"/>
        public void EndExport()
        {
            // Without BeginExport there is nothing open to close, so the call is ignored.
            if (Builder == null)
                return;

            // Closes the Objects element left open by BeginExport.
            Builder.EndElement();
            Builder.BeginElement(NameDependencies);
            // The Dependencies element is written even when empty so every package has the same
            // shape.
            if (Updater.HasIDs)
                ExportDependencies();
            Builder.EndElement();
            // Closes the root element.
            Builder.EndElement();
            CheckPackageConsistency();
        }

        /// <summary>
        /// All the package descriptors loaded (or stored) during BeginImport (or EndExport).
        /// </summary>
        public IEnumerable<ManifestObjectDescriptor> PackageObjects
        {
            get { return Descriptors; }
        }

        /// <summary>
        /// All the imported repository objects.
        /// </summary>
        public IEnumerable<IRepositoryObject> ImportedObjects
        {
            get { return Objects; }
        }

        /// <summary>
        /// Checks the version of the export file and converts it, if needed.
        /// </summary>
        /// <returns>True for valid nad for-convertion files, false otherwise</returns>
        public bool CheckForImport()
        {
            // Version check and conversion run first so the reads below always see the current
            // layout.
            if (CheckVersion() == false)
                return false;

            if (Convert() == false)
            {
                Project.Parent.Parent.Parent.MessageStack.Add(Strings.Error_PackageConversion);
                return false;
            }

            // After conversion even an old package has a PackageDescriptor, so a missing one means
            // the file is not a valid package.
            if (Loader.SelectElement(NameDescriptor) == false)
                return false;
            Loader.ReadElement<ContentType>(NameDescriptorContent, delegate(ContentType value) { Content = value; });
            Loader.ReadElement<int>(NameDescriptorProject, delegate(int value) { PackageProjectVersion = value; });
            Loader.ReadElement<int>(NameDescriptorCatalog, delegate(int value) { PackageCatalogVersion = value; });
            Loader.UnselectElement();

            // A package whose content type is missing or unreadable is rejected.
            if (Content == ContentType.NotSpecified)
                return false;

            if (Loader.SelectElement(NameManifest) == false)
                return false;
            // Any manifest entry the derived class cannot map to a descriptor aborts the whole
            // check.
            if (Loader.ForEachChildElement(delegate() 
            {
                ManifestObjectDescriptor desc = CreateManifestDescriptor(Loader.NodeName);
                if (desc == null)
                    return false;
                desc.Load(Loader);
                Descriptors.Add(desc);
                return true;
            }) == false)
                return false;
            Loader.UnselectElement();

            // Objects stays selected on success; ForEachDescriptor iterates its children and
            // EndImport unselects it.
            if (Loader.SelectElement(NameObjects) == false)
                return false;

            if (IsValidContent() == false)
                return false;

            return true;
        }

        /// <summary>
        /// Begins import process by loading data about objects to import.
        /// </summary>
        /// <returns>
        /// True, if file successfully loaded, false otherwise.
        /// </returns>
        /// <seealso cref="EndImport"/>
        public bool BeginImport(bool onlyLocal = false)
        {
            // On failure no transaction is open yet, so the caller has nothing to roll back.
            if (CheckForImport() == false)
                return false;
            
            // With onlyLocal no transaction is begun, yet EndImport still commits or rolls back on
            // the parent.
            if (!onlyLocal)
                Project.Parent.BeginTransaction();
            return true;
        }

        /// <summary>
        /// Gets the <see cref="ManifestObjectDescriptor"/> out of the remaining descriptors.
        /// </summary>
        /// <typeparam name="T"><see cref="ManifestObjectDescriptor"/>-derived type</typeparam>
        /// <returns>
        /// The first <see cref="ManifestObjectDescriptor"/> descriptor of the remaining descriptors which is of the given type.
        /// </returns>
        /// <remarks>
        /// The descriptor will be removed from the remaining descriptors list.
        /// </remarks>
        public T PopNextManifestDescriptor<T>() where T : ManifestObjectDescriptor
        {
            // Each descriptor is handed out once; removal keeps the next call from returning the
            // same one.
            if (Descriptors.Count == 0) return null;
            // Takes the first remaining descriptor of type T, so objects are matched to
            // descriptors by order within each type.
            ManifestObjectDescriptor desc = Descriptors.FirstOrDefault(d => d is T);
            if (desc == null)
                return null;
            Descriptors.Remove(desc);
            return desc as T;
        }


        /// <summary>
        /// Executes an option on each repository object from the import package that is of the type <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T">The type to process.</typeparam>
        /// <param name="action">The action to execute.</param>
        /// <returns>
        /// True, if all descriptors processed successfully, false otherwise.
        /// See <see cref="PopNextManifestDescriptor"/> for more details.
        /// </returns>
        public bool ForEachDescriptor<T>(Func<T, bool> action) where T : ManifestObjectDescriptor
        {
            if (Loader == null)
                return false;

            // One descriptor is popped per child element; when descriptors of T run out first,
            // iteration reports failure.
            return Loader.ForEachChildElement(delegate()
            {
                T desc = PopNextManifestDescriptor<T>();
                if(desc == null)
                    return false;
                return action.Invoke(desc);
            });
        }

        /// <summary>
        /// Registers the given repository object at the import at the end of <see cref="EndImport"/> to be imported as well.
        /// </summary>
        /// <param name="ro">Object to register</param>
        /// <remarks>
        /// <para>
        /// If the repository object is not already registered, it is updated at the end of the import.
        /// </para>
        /// <para>
        /// This method is very useful for repository objects which are not standard import/export objects
        /// but contains references from them and require to be imported.
        /// </para>
        /// </remarks>
        public void RegisterImportedObject(IRepositoryObject ro)
        {
            // Duplicates are skipped so each object is updated only once at the end of the import.
            if (Objects != null && Objects.Contains(ro) == false)
                Objects.Add(ro);
        }

        /// <summary>
        /// Ends the import process.
        /// </summary>
        /// <returns>
        /// True, if the results of the import can be committed.
        /// False if some error occurred during import.
        /// </returns>
        /// <seealso cref="BeginImport"/>
        public bool EndImport(bool success)
        {
            // Called on an export instance, nothing is done and no transaction is touched.
            if (Loader == null)
                return false;

            if (success == true)
            {
                try
                {
                    try
                    {
                        // Leaves the Objects element so Dependencies can be selected as its
                        // sibling.
                        Loader.UnselectElement();
                        if (Loader.SelectElement(NameDependencies) == false)
                        {
                            Project.Parent.RollbackTransaction();
                            return false;
                        }
                        // Returning false here and at the updates below rolls the transaction
                        // back first.
                        if (ImportDependencies() == false)
                        {
                            Project.Parent.RollbackTransaction();
                            return false;
                        }
                        Loader.UnselectElement();
                    }
                    catch (InvalidOperationException e)
                    {
                        // The message is recorded before rethrowing so the user sees it; the outer
                        // catch then rolls back.
                        Project.Parent.Parent.Parent.MessageStack.Add(e.Message);
                        throw;
                    }

                    // Every object is updated before the commit; the first failed update stops the
                    // loop.
                    foreach (IRepositoryObject ro in Objects)
                        if (ro.Update() == false)
                        {
                            Project.Parent.RollbackTransaction();
                            return false;
                        }

                    Project.Parent.CommitTransaction();
                    return true;
                }
                catch (Exception)
                {
                    Project.Parent.RollbackTransaction();
                }
                return false;
            }
            else
            {
                // A caller-requested abort rolls back and counts as a successful end, hence true.
                Project.Parent.RollbackTransaction();
                return true;
            }
        }

        /// <summary>
        /// <see cref="ContextObjectIDManager"/> used to process object IDs during import/export.
        /// </summary>
        public ContextObjectIDManager Updater { get; private set; }

        /// <summary>
        /// Adding an object twice is ignored, and an object with no descriptor is never exported.
        /// </summary>
        protected void AddForExportInternal(IRepositoryObject ro)
        {
            if (Objects.Contains(ro))
                return;

            ManifestObjectDescriptor descriptor = CreateManifestDescriptor(ro);
            if (descriptor == null)
                return;

            // Objects and Descriptors grow together, keeping the manifest aligned with the
            // exported objects.
            Objects.Add(ro);
            Descriptors.Add(descriptor);
        }

        /// <summary>
        /// Default writes no dependencies; derived classes override to fill the Dependencies
        /// element.
        /// </summary>
        protected virtual bool ExportDependencies()
        {
            return true;
        }

        protected virtual bool ImportDependencies()
        {
            return true;
        }

        /// <summary>
        /// The result is not checked by EndExport, so an override reports problems on its own.
        /// </summary>
        protected virtual bool CheckPackageConsistency()
        {
            return true;
        }
        #endregion

        #region Class conversions
        protected virtual bool CheckVersion()
        {
            // Packages without a PackageDescriptor element are treated as descriptor version 0.
            if (Loader.SelectElement(NameDescriptor))
            {
                Loader.ReadAttribute<int>(NameDescriptorVersion, delegate(int value) { DescriptorVersion = value; });
                Loader.UnselectElement();
            }
            else
                DescriptorVersion = 0;

            // Packages from a newer format are refused rather than read in part.
            if (DescriptorVersion > CurrentDescriptorVersion)
            {
                Project.Parent.Parent.Parent.MessageStack.Add(
                    MessageLevel.Error, Strings.Error_NewerPackageVersion);
                return false;
            }

            // The same refusal applies when the package content version is newer than this manager
            // supports.
            if (Loader.CustomVersion > PackageVersion)
            {
                Project.Parent.Parent.Parent.MessageStack.Add(
                    MessageLevel.Error, Strings.Error_NewerPackageVersion);
                return false;
            }
            return true;
        }

        protected virtual bool Convert()
        {
            // Version 0 stored only a PackageInfo element holding the content type; it is rebuilt
            // as a full descriptor.
            if (DescriptorVersion == 0)
            {
                ContentType content;
                if (Loader.ReadElement<ContentType>("PackageInfo", out content) == false)
                    return false;

                Loader.SelectElement("PackageInfo");
                // Renaming keeps the element in place; its old text is cleared so the content
                // moves into a child element.
                Loader.RenameElement(NameDescriptor);
                Loader.WriteElementValue("");
                Loader.InsertElement(NameDescriptorContent);
                Loader.SelectElement(NameDescriptorContent);
                Loader.WriteElementValue(content.ToString());
                Loader.UnselectElement();
                Loader.InsertElement(NameDescriptorProject);
                Loader.SelectElement(NameDescriptorProject);
                // Old packages carry no project or catalog version, so 0 is written for both.
                Loader.WriteElementValue("0");
                Loader.UnselectElement();
                Loader.InsertElement(NameDescriptorCatalog);
                Loader.SelectElement(NameDescriptorCatalog);
                Loader.WriteElementValue("0");
                Loader.UnselectElement();
                Loader.UnselectElement();
                // Steps run in sequence, so a version 0 package also goes through the version 1
                // step below.
                DescriptorVersion = 1;
            }

            // Version 1 kept the root object element directly under the root; it is wrapped in a
            // new Objects element.
            if (DescriptorVersion == 1)
            {
                string rootObjectNodeName = null;
                string[] knownNames = new string[] {NameDescriptor, NameManifest, NameDependencies};
                // The last child whose name is not a known section is taken as the root object
                // element.
                Loader.ForEachChildElement(delegate() {
                    if (knownNames.Contains(Loader.NodeName) == false)
                        rootObjectNodeName = Loader.NodeName;
                });
                Loader.SelectElement(rootObjectNodeName);
                Loader.MoveElementUnderNewElement(NameObjects);
                Loader.UnselectElement();
            }


            return true;
        }

        protected abstract bool IsValidContent();
        #endregion
    }
}
