namespace ZalneZa.Repository.Metadata
{
    using System.Collections.Generic;
    using ZalneZa.Repository.Metadata.Objects;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Common;
    using ZalneZa.Common.Content;

    /// <summary>
    /// Settings used by a <see cref="ProjectPackageDeployer"/> when deploying a project package.
    /// </summary>
    public class ProjectPackageConfiguration
    {
        private readonly Project _project;

        /// <summary>
        /// Initializes a new instance of <see cref="ProjectPackageConfiguration"/> for the specified project.
        /// </summary>
        /// <param name="project">a Project for the package being deployed</param>
        public ProjectPackageConfiguration(Project project)
        {
            // ProjectLanguages is not initialized here and stays null until it is set, unlike the
            // two other lists.
            _project = project;
            ApplicationRoles = new List<ProjectRole>();
            ProtectedObjects = new List<ObjectId>();
        }

        /// <summary>
        /// The the type of the package currently being deployed.
        /// </summary>
        public ApplicationPackageType PackageType { get; set; }
        /// <summary>
        /// The reporting to be included or merged to the package.
        /// </summary>
        public Reporting Reporting { get; set; }
        /// <summary>
        /// The alea to be included or merged to the package.
        /// </summary>
        public Alea Alea { get; set; }
        /// <summary>
        /// The dashboard catalog to be included or merged to the package.
        /// </summary>
        public DashboardCatalog DashboardCatalog { get; set; }
        /// <summary>
        /// The modeling model to be included or merged to the package.
        /// </summary>
        public ModelingModel ModelingModel { get; set; }
        /// <summary>
        /// The data link model to be included or merged to the package.
        /// </summary>
        public DataLinkModel DataLinkModel { get; set; }
        /// <summary>
        /// The collection of application roles to be included or merged to the package.
        /// </summary>
        public List<ProjectRole> ApplicationRoles { get; set; }
        /// <summary>
        /// The project languages in which project metadata were created.
        /// </summary>
        public List<ProjectLanguage> ProjectLanguages { get; set; }
        /// <summary>
        /// The identifiers of the package objects to be protected.
        /// </summary>
        public List<ObjectId> ProtectedObjects { get; set; }
    }
}
