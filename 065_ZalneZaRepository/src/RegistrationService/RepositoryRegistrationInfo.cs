/*
 * Read-only view of a registration that the registration contract hands to clients. Unlike
 * RepositoryRegistration, it carries no tenant and no application list.
 */
namespace ZalneZa.Repository.RegistrationService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class RepositoryRegistrationInfo
    {
        /// <summary>
        /// Internal, so only this assembly builds instances. The authentication list is stored as
        /// the given reference.
        /// </summary>
        internal RepositoryRegistrationInfo(string name, string description, Guid project, string projectName, Guid catalog, string catalogName, List<Guid> authentications, string definition)
        {
            Name = name;
            Description = description;
            // Counts as default only when both ids are set. For example, a project id with
            // Guid.Empty as catalog gives false, although both ids are still copied below.
            IsDefault = project != Guid.Empty && catalog != Guid.Empty;
            DefaultProject = project;
            DefaultProjectName = projectName;
            DefaultReportCatalog = catalog;
            DefaultReportCatalogName = catalogName;
            AuthenticationSystems = authentications;
            Definition = definition;
        }

        #region Members

        /// <summary>
        /// Private setters still take part in data contract serialization, so clients receive these
        /// values.
        /// </summary>
        [DataMember]
        public string Name
        {
            get;
            private set;
        }
        
        [DataMember]
        public string Description
        {
            get;
            private set;
        }
        
        [DataMember]
        public bool IsDefault
        {
            get;
            private set;
        }

        [DataMember]
        public Guid DefaultProject
        {
            get;
            set;
        }

        [DataMember]
        public string DefaultProjectName
        {
            get;
            set;
        }

        [DataMember]
        public Guid DefaultReportCatalog
        {
            get;
            set;
        }

        [DataMember]
        public string DefaultReportCatalogName
        {
            get;
            set;
        }

        [DataMember]
        public List<Guid> AuthenticationSystems
        {
            get;
            set;
        }

        [DataMember]
        public string Definition
        {
            get;
            private set;
        }
        #endregion
    }
}
