/*
 * Carries one repository registration as a WCF data contract and maps it to and from XML. Save
 * writes one RepositoryRegistration element with a Name attribute, then Description and Tenant,
 * the authentication system and application id lists, an optional DefaultAccess block and the
 * Definition. Load reads that same layout back, in the same order, from an XmlLoader positioned on
 * such an element. The two methods must change together, because Load looks for exactly the
 * element and attribute names that Save writes.
 */
namespace ZalneZa.Repository.RegistrationService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    using ZalneZa.Common.Xml;

    [DataContract]
    public class RepositoryRegistration
    {
        #region Members

        [DataMember]
        public string Name
        {
            get;
            set;
        }
        
        [DataMember]
        public string Description
        {
            get;
            set;
        }
        
        [DataMember]
        public string Tenant
        {
            get;
            set;
        }
        
        /// <summary>
        /// Ids of authentication systems. Save enumerates this list, so it must not be null when
        /// saving.
        /// </summary>
        [DataMember]
        public List<Guid> AuthenticationSystems
        {
            get;
            set;
        }
        
        [DataMember]
        public List<Guid> Applications
        {
            get;
            set;
        }
        
        /// <summary>
        /// Decides whether Save writes the DefaultAccess block. The four default fields below reach
        /// the XML only when this is true.
        /// </summary>
        [DataMember]
        public bool IsDefault
        {
            get;
            set;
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
        public string Definition
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Each SelectElement of a child is paired with an UnselectElement, so the loader is back
        /// on the registration element before the next read.
        /// </summary>
        public void Load(XmlLoader loader)
        {
            loader.ReadAttribute<string>("Name", value => Name = value);
            loader.ReadElement<string>("Description", value => Description = value);
            loader.ReadElement<string>("Tenant", value => Tenant = value);

            loader.SelectElement("AuthenticationSystems");
            // A new list is created, so loading replaces the ids instead of appending to existing
            // ones.
            AuthenticationSystems = new List<Guid>();
            loader.ForEachChildElement( 
                () =>
                    {
                        Guid authenticationSystem; 
                        loader.ReadElement(out authenticationSystem);
                        AuthenticationSystems.Add(authenticationSystem);
                    }
                );
            loader.UnselectElement();

            loader.SelectElement("Applications");
            Applications = new List<Guid>();
            loader.ForEachChildElement(
                () =>
                    {
                        Guid application;
                        loader.ReadElement(out application);
                        Applications.Add(application);
                    });
            loader.UnselectElement();

            // Reset first, so a registration without DefaultAccess loads as not default. The
            // default project and catalog fields then keep their prior values, which on a new
            // instance are Guid.Empty and null.
            IsDefault = false;
            if (loader.SelectElement("DefaultAccess"))
            {
                IsDefault = true;
                loader.SelectElement("Project");
                loader.ReadAttribute<Guid>("ID", value => DefaultProject = value);
                loader.ReadAttribute<string>("Name", value => DefaultProjectName = value);
                loader.UnselectElement();
                loader.SelectElement("ReportCatalog");
                loader.ReadAttribute<Guid>("ID", value => DefaultReportCatalog = value);
                loader.ReadAttribute<string>("Name", value => DefaultReportCatalogName = value);
                loader.UnselectElement();
                // This second UnselectElement leaves DefaultAccess itself, matching the
                // SelectElement in the if.
                loader.UnselectElement();
            }

            loader.ReadElement<string>("Definition", value => Definition = value);
        }

        /// <summary>
        /// Both id lists must be non-null, or the foreach loops throw. RepositoryRegistrations.Add
        /// fills in missing lists.
        /// </summary>
        public void Save(XmlBuilder builder)
        {
            builder.BeginElement("RepositoryRegistration");
            builder.AddAttribute("Name", Name);
            builder.AddElement("Description", Description);
            builder.AddElement("Tenant", Tenant);

            builder.BeginElement("AuthenticationSystems");
            foreach (Guid authentication in AuthenticationSystems)
            {
                // Each id becomes its own child element, which Load reads back as one child in
                // ForEachChildElement.
                builder.AddElement("AuthenticationSystem", authentication);
            }
            builder.EndElement();

            builder.BeginElement("Applications");
            foreach (Guid application in Applications)
            {
                builder.AddElement("Application", application);
            }
            builder.EndElement();

            if (IsDefault)
            {
                builder.BeginElement("DefaultAccess");
                builder.BeginElement("Project");
                builder.AddAttribute("ID", DefaultProject);
                builder.AddAttribute("Name", DefaultProjectName);
                builder.EndElement();
                builder.BeginElement("ReportCatalog");
                builder.AddAttribute("ID", DefaultReportCatalog);
                builder.AddAttribute("Name", DefaultReportCatalogName);
                builder.EndElement();
                builder.EndElement();
            }

            builder.AddElement("Definition", Definition);
            builder.EndElement();
        }
    }
}
