namespace Dorveren.ElmeRio.ISA
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// The workspace inventory (workspace-isa.xml): the Dorveren solutions installed in the farm and,
    /// per site collection, its activated features and application deployments.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schema.dorveren.com/ICM/WorkSpace")]
    [XmlRoot("Workspace", Namespace = "http://schema.dorveren.com/ICM/WorkSpace", IsNullable = false)]
    public class WorkSpaceApplicationType
    {
        private static XmlSerializer serializer;

        [XmlArray("Solutions", Order = 0)]
        [XmlArrayItem("Solution", IsNullable = false)]
        public List<SolutionTypeSolution> Solutions { get; set; } = new List<SolutionTypeSolution>();

        [XmlArray("SiteCollections", Order = 1)]
        [XmlArrayItem("SiteCollection", IsNullable = false)]
        public List<SiteCollectionTypeSiteCollection> SiteCollections { get; set; } = new List<SiteCollectionTypeSiteCollection>();

        private static XmlSerializer Serializer
        {
            get { return serializer ?? (serializer = new XmlSerializer(typeof(WorkSpaceApplicationType))); }
        }

        /// <summary>The inventory read from the file; null when there is none or it cannot be read.</summary>
        public static WorkSpaceApplicationType LoadFromFile(string fileName)
        {
            try
            {
                using (XmlReader reader = XmlReader.Create(fileName))
                {
                    return (WorkSpaceApplicationType)Serializer.Deserialize(reader);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Writes the inventory, creating its folder; entries set to null are left out.</summary>
        public virtual void SaveToFile(string fileName)
        {
            Solutions.RemoveAll(s => s == null);
            SiteCollections.RemoveAll(s => s == null);
            foreach (SiteCollectionTypeSiteCollection site in SiteCollections)
            {
                site.Features.RemoveAll(f => f == null);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                Serializer.Serialize(writer, this);
            }
        }

        /// <summary>As SaveToFile, with a failure handed back in error instead of thrown.</summary>
        public virtual void SaveToFile(string fileName, ref Exception error)
        {
            try
            {
                SaveToFile(fileName);
            }
            catch (Exception e)
            {
                error = e;
            }
        }
    }

    /// <summary>A solution of the inventory, by its braced GUID, with the web applications it is deployed to.</summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schema.dorveren.com/ICM/WorkSpace")]
    public class SolutionTypeSolution
    {
        [XmlAttribute("Name")]
        public string SolutionName { get; set; }

        [XmlAttribute("Guid")]
        public string SolutionGUID { get; set; }

        [XmlElement("WebApplication")]
        public List<SolutionTypeSolutionWebApplication> WebApplications { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schema.dorveren.com/ICM/WorkSpace")]
    public class SolutionTypeSolutionWebApplication
    {
        [XmlAttribute("Name")]
        public string WebApplicationName { get; set; }

        [XmlAttribute]
        public string AuthenticationType { get; set; }
    }

    /// <summary>A site collection of the inventory, by its URL, with its activated features and deployments.</summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schema.dorveren.com/ICM/WorkSpace")]
    public class SiteCollectionTypeSiteCollection
    {
        [XmlAttribute("Name")]
        public string SiteCollectionName { get; set; }

        [XmlAttribute("Url")]
        public string SiteCollectionURL { get; set; }

        [XmlElement("Feature")]
        public List<SiteCollectionTypeSiteCollectionFeature> Features { get; set; } = new List<SiteCollectionTypeSiteCollectionFeature>();

        [XmlElement("Deployment")]
        public List<SiteCollectionTypeSiteCollectionDeployment> Deployments { get; set; } = new List<SiteCollectionTypeSiteCollectionDeployment>();
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schema.dorveren.com/ICM/WorkSpace")]
    public class SiteCollectionTypeSiteCollectionFeature
    {
        [XmlAttribute("Guid")]
        public string FeatureGUID { get; set; }

        [XmlAttribute("Name")]
        public string FeatureName { get; set; }
    }

    /// <summary>An application deployment recorded for a site collection (one row of its Deployment list).</summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schema.dorveren.com/ICM/WorkSpace")]
    public class SiteCollectionTypeSiteCollectionDeployment
    {
        [XmlAttribute]
        public string LogicalID { get; set; }

        [XmlAttribute]
        public string Protocol { get; set; }

        [XmlAttribute]
        public string PortNumber { get; set; }

        [XmlAttribute]
        public string Context { get; set; }

        [XmlAttribute]
        public string Tenant { get; set; }

        [XmlAttribute]
        public string Version { get; set; }
    }
}
