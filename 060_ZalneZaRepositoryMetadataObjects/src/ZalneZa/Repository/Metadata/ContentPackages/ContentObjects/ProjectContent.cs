/*
 * Carries a project's own settings (id, name, description, upgrade version) between a live Project
 * and the XML of a project content package. It is filled either from a Project or by reading a
 * Project element through the loader, and written back out by ExportToXml. ImportToObject applies
 * it to a target by copying description and upgrade version and then calling Update.
 * CreateNewObject and FindObject resolve targets by name in the metadata's Projects collection.
 * The nested ProjectContentObject adapts a Project to IContentObject, including the permission
 * checks that decide whether it may be created or overwritten.
 */
using System.Collections.Generic;
using ZalneZa.Common;
using System.Linq;
using ZalneZa.Common.Content;
using ZalneZa.Common.Content.Import;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
    internal sealed class ProjectContent : ContentObjectBase<Project>
    {
        /// <summary>
        /// Metadata whose Projects collection CreateNewObject and FindObject search and extend;
        /// taken from the project in one constructor and passed in by the other.
        /// </summary>
        private IRepositoryMetadata _metadata;

        /// <summary>
        /// Snapshot constructor: copies the project's current values so they can be exported;
        /// IsLoaded stays false on this path.
        /// </summary>
        public ProjectContent(Project project, ProjectContentPackage contentPackage)
            : base(contentPackage)
        {
            _metadata = project.Metadata;
            this.Id = project.Id;
            this.Name = project.Name;
            this.Description = project.Description;
            this.UpgradeVersion = project.UpgradeVersion;
        }

        /// <summary>
        /// Reads the values from the package XML; when no Project element is found nothing is read,
        /// IsLoaded stays false and the properties keep their defaults.
        /// </summary>
        public ProjectContent(ProjectContentPackageLoader xmlLoader, IRepositoryMetadata metadata, ProjectContentPackage contentPackage)
            : base(contentPackage)
        {
            _metadata = metadata;

            bool found;
            // The reads below happen inside the scope returned by SelectElement, which the using
            // block disposes even if a required read throws.
            using (xmlLoader.SelectElement("Project", out found))
            {
                if (found)
                {
                    // Id, Description and UpgradeVersion are read as required values, while Name
                    // goes through the name reader with the project descriptor.
                    this.Id = xmlLoader.ReadRequiredAttribute<ObjectId>("Id");
                    this.Name = xmlLoader.ReadNameAttribute("Name", ContentObjectType);

                    this.Description =  xmlLoader.ReadRequiredElement<string>("Description");
                    this.UpgradeVersion = xmlLoader.ReadRequiredElement<int>("UpgradeVersion");

                    this.IsLoaded = true;
                }
            }
        }

        /// <summary>
        /// True only when the loader constructor found a Project element.
        /// </summary>
        public bool IsLoaded { get; private set; }

        public string Description { get; private set; }

        public int UpgradeVersion { get; private set; }

        /// <summary>
        /// Applies this content to an existing project: wraps it, copies the values through
        /// ImportToObject, then registers the wrapper with the package.
        /// </summary>
        public void Overwrite(Project project)
        {
            IContentObject<Project> contentObject = new ProjectContentObject(project);

            this.ImportToObject(contentObject);
            this.ContentPackage.RegisterImportObject(contentObject);
        }

        #region IContentObject members

        public override ObjectDescriptor ContentObjectType
        {
            get { return ObjectDescriptors.Project; }
        }

        #endregion

        #region Implementation details

        /// <summary>
        /// Writes the same names the loader constructor reads (a Project element with Id and Name
        /// attributes, Description and UpgradeVersion children), so an exported package can be read
        /// back.
        /// </summary>
        protected override void ExportToXml(ProjectContentPackageBuilder xmlBuilder)
        {
            xmlBuilder.BeginElement("Project");

            xmlBuilder.AddAttribute("Id", this.Id);
            xmlBuilder.AddAttribute("Name", this.Name);

            xmlBuilder.AddElement("Description", this.Description);
            xmlBuilder.AddElement("UpgradeVersion", this.UpgradeVersion);

            xmlBuilder.EndElement();
        }

        protected override void ImportToObject(IContentObject<Project> project)
        {
            // Checkout runs before any field of the target is changed.
            this.Checkout(project.DataObject);

            project.DataObject.Description = this.Description;
            project.DataObject.UpgradeVersion = this.UpgradeVersion;
            // Update comes after both assignments, so it sees the new description and upgrade
            // version together.
            project.Update();
        }

        /// <summary>
        /// Adds a new project to the metadata and gives it this content's name; description and
        /// upgrade version are left for ImportToObject.
        /// </summary>
        protected override IContentObject<Project> CreateNewObject()
        {
            IContentObject<Project> project = new ProjectContentObject(_metadata.Projects.Add());

            project.Name = this.Name;

            return project;
        }

        /// <summary>
        /// Returns null when no project has this name; otherwise wraps the existing project.
        /// </summary>
        protected override IContentObject<Project> FindObject(string name)
        {
            if (!_metadata.Projects.ContainsName(name))
            {
                return null;
            }

            return new ProjectContentObject(_metadata.Projects[name]);
        }

        #endregion

        #region Private classes

        /// <summary>
        /// Name writes through to the wrapped project, while ContentId, IsContentProtected and
        /// ContentState return fixed values and their setters discard input.
        /// </summary>
        private class ProjectContentObject : ContentObjectDataBase<Project>, IContentObject<Project>
        {
            public ProjectContentObject(Project dataObject)
                : base(dataObject)
            {
            }

            #region IContentObject<Project> members

            public string Name
            {
                get
                {
                    return this.DataObject.Name;
                }

                set
                {
                    this.DataObject.Name = value;
                }
            }

            public ObjectId ContentId
            {
                get
                {
                    return null;
                }

                set
                {
                }
            }

            public bool IsContentProtected
            {
                get
                {
                    return false;
                }

                set
                {
                }
            }

            public ProjectContentState ContentState
            {
                get
                {
                    return ProjectContentState.Unknown;
                }

                set
                {
                }
            }

            public override IEnumerable<DataObjectBase> SubObjects
            {
                get
                {
                    // With no initializer there are no sub-objects, so an empty list is returned
                    // instead of null.
                    if (this.DataObject.Initializer == null)
                    {
                        return new List<DataObjectBase>();
                    }

                    return this.DataObject.Initializer.InitializedObjects;
                }
            }

            public bool CheckCreatePermission()
            {
                return this.DataObject.Metadata.HasPermission(PermissionID.RepositoryPermission.InsertProject);
            }

            /// <summary>
            /// Overwrite is allowed only when every reporting, alea and dashboard catalog in the
            /// project, and then the project itself, has both inherited Edit and Administer; a
            /// single object lacking either fails the check.
            /// </summary>
            public bool CheckOverwritePermission()
            {
                if (this.DataObject.Reportings.Any((reporting) => !reporting.GetInheritedPermission(PermissionID.ObjectPermission.Edit) || !reporting.GetInheritedPermission(PermissionID.ObjectPermission.Administer)))
                {
                    return false;
                }

                if (this.DataObject.Aleas.Any((reporting) => !reporting.GetInheritedPermission(PermissionID.ObjectPermission.Edit) || !reporting.GetInheritedPermission(PermissionID.ObjectPermission.Administer)))
                {
                    return false;
                }

                if (this.DataObject.DashboardCatalogs.Any((reporting) => !reporting.GetInheritedPermission(PermissionID.ObjectPermission.Edit) || !reporting.GetInheritedPermission(PermissionID.ObjectPermission.Administer)))
                {
                    return false;
                }

                return this.DataObject.GetInheritedPermission(PermissionID.ObjectPermission.Edit) && this.DataObject.GetInheritedPermission(PermissionID.ObjectPermission.Administer);
            }

            /// <summary>
            /// Skipping is never permitted for a project.
            /// </summary>
            public bool CheckSkipPermission()
            {
                return false;
            }

            #endregion
        }

        #endregion
    }
}
