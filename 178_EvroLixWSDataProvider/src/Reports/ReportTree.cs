/*
 * Top of a report hierarchy: it names the repository, project and catalog it belongs to and holds
 * the top-level folders. The names are XML attributes and the two GUIDs are child elements.
 * Folders sit under a Folders element, and each Folder loads and saves its own subtree
 * recursively.
 */
using QuateTo.Tools.Xml;
using System.Collections.Generic;
using System;
namespace EvroLix.WSDataProvider.Reports
{
    public class ReportTree : XmlObject
    {
        public ReportTree()
        {
            ProjectID = Guid.Empty;
            ReportCatalogID = Guid.Empty;
            Folders = new List<Folder>();
        }

        public String Repository { get; set; }
        public String Project { get; set; }
        public String ReportCatalog { get; set; }

        public Guid ProjectID { get; set; }
        public Guid ReportCatalogID { get; set; }

        public List<Folder> Folders { get; private set; }

        /// <summary>
        /// Joins the three names with slashes. For example, Repository "Main", Project "Sales" and
        /// ReportCatalog "Q1" give "Main / Sales / Q1"; String.Format turns a null part into an
        /// empty string.
        /// </summary>
        public String RepositoryFullName
        {
            get { return String.Format("{0} / {1} / {2}", Repository, Project, ReportCatalog); }
        }

        protected override void Load(XmlLoader loader)
        {
            loader.ReadAttribute<String>("Repository", value => this.Repository = value);
            loader.ReadAttribute<String>("Project", value => this.Project = value);
            // The XML attribute is Catalog while the property is ReportCatalog; Save writes the
            // same name.
            loader.ReadAttribute<String>("Catalog", value => this.ReportCatalog = value);

            // Unlike ReportObject.ID, these GUIDs are stored as child elements, not attributes.
            loader.ReadElement<Guid>("ProjectID", value => this.ProjectID = value);
            loader.ReadElement<Guid>("CatalogID", value => this.ReportCatalogID = value);

            if (loader.SelectElement("Folders") == true)
            {
                Folder folder = null;
                loader.ForEachChildElement(() =>
                {
                    folder = new Folder();
                    this.Folders.Add(folder);
                    folder.LoadInternal(loader);
                });

                loader.UnselectElement();
            }
        }

        protected override void Save(XmlBuilder builder)
        {
            builder.AddAttribute<String>("Repository", this.Repository);
            builder.AddAttribute<String>("Project", this.Project);
            builder.AddAttribute<String>("Catalog", this.ReportCatalog);

            builder.AddElement<Guid>("ProjectID", this.ProjectID);
            builder.AddElement<Guid>("CatalogID", this.ReportCatalogID);

            // With no folders the Folders element is left out, and Load then leaves the list
            // empty.
            if (this.Folders.Count > 0)
            {
                builder.BeginElement("Folders");
                foreach (var item in this.Folders)
                {
                    item.SaveInternal(builder);
                }
                builder.EndElement();
            }
        }
    }
}
