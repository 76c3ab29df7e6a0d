namespace Dorveren.ElmeRio.ISA
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// The installer configuration (Dorveren10WorkspaceInstallerConfig.xml): the features the installer
    /// knows, where their WSPs stand and what they write to the farm property bag, and the solutions by
    /// WSP file name.
    /// </summary>
    [Serializable]
    [XmlRoot("Dorveren10WorkspaceInstaller", Namespace = "", IsNullable = false)]
    public class Dorveren10WorkspaceInstallerType
    {
        [XmlElement("Dorveren10WorkspaceFeature")]
        public List<Dorveren10WorkspaceFeatureType> Dorveren10WorkspaceFeature { get; set; } = new List<Dorveren10WorkspaceFeatureType>();

        [XmlElement("Dorveren10WorkspaceSolution")]
        public List<Dorveren10WorkspaceSolution> Dorveren10WorkspaceSolution { get; set; } = new List<Dorveren10WorkspaceSolution>();
    }

    [Serializable]
    public class Dorveren10WorkspaceFeatureType
    {
        [XmlAttribute] public string UniqueName { get; set; }
        [XmlAttribute] public string InstallPath { get; set; }
        [XmlAttribute] public string GUID { get; set; }
        [XmlAttribute] public string PropertyBagKey { get; set; }
        [XmlAttribute] public string EBIPropertyBagKey { get; set; }
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string Description { get; set; }
        [XmlAttribute] public string Category { get; set; }
        [XmlAttribute] public string URLPath { get; set; }
        [XmlAttribute] public string LogicalIdPrefix { get; set; }
        [XmlAttribute] public string DefaultTenantId { get; set; }
        [XmlAttribute] public string SiteFeatureGUID { get; set; }
        [XmlAttribute] public string IconUrl { get; set; }
        [XmlAttribute] public string ClaimName { get; set; }
        [XmlAttribute] public string ClaimNotes { get; set; }
        [XmlAttribute] public string ClaimType { get; set; }
        [XmlAttribute] public string GropName { get; set; }
    }

    /// <summary>A solution the installer deploys: its WSP file name (Id) and display name.</summary>
    [Serializable]
    public class Dorveren10WorkspaceSolution
    {
        [XmlAttribute] public string Id { get; set; }
        [XmlAttribute] public string Name { get; set; }
    }

    /// <summary>The step of a solution's deployment that failed, as the summary file names it.</summary>
    public enum DeploymentType
    {
        AddSolution,
        DeploySolution,
        RemoveSolution,
        UpgradeSolution
    }
}
