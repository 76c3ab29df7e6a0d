/*
 * Data holders for lookup lists: site collections, web applications, features and products tied to
 * a Dorveren10Category, property-bag settings, deployment details and web part configuration
 * lists. Every member is a get/set pair over a private field with no validation, so null and empty
 * strings pass through unchanged. WebPartConfigs ties into Configuration by holding a list of
 * them.
 */
using System;
using System.Collections.Generic;

namespace Dorveren.Configuration.classes
{
    /// <summary>
    /// Declares no members, and with no access modifier it is internal to its assembly.
    /// </summary>
    class Lookup
    {
    }

    #region //Lookups for Site and Web Application
    /// <summary>
    /// Pairs a display name with a site collection Guid; both are set only by callers.
    /// </summary>
    public class DorverenSiteCollectionItem
    {
        private string _siteCollectionName;
        private Guid _siteCillectionGuid;
        public string SiteCollectionName
        {
            get { return _siteCollectionName; }
            set { _siteCollectionName = value; }
        }

        public Guid SiteCollectionGuid
        {
            get { return _siteCillectionGuid; }
            set { _siteCillectionGuid = value; }
        }
    }
    /// <summary>
    /// Same shape for web applications; the WebApplicationGuid property reads and writes the field
    /// named _webCollectionGuid.
    /// </summary>
    public class DorverenWebApplicationItem
    {
        private string _webApplicationName;
        private Guid _webCollectionGuid;
        public string WebApplicationName
        {
            get { return _webApplicationName; }
            set { _webApplicationName = value; }
        }
        public Guid WebApplicationGuid
        {
            get { return _webCollectionGuid; }
            set { _webCollectionGuid = value; }
        }
    }
    #endregion

    #region //Lookups for Product List

    /// <summary>
    /// One feature row with checkbox state. IsChecked holds the current state and IsCheckedChanged
    /// is a separate flag that callers must set themselves, because nothing here links the two.
    /// </summary>
    public class DorverenFeature
    {
        private string _featureId;
        private string _featureName;
        /// <summary>
        /// Backing field for CategoryType, of the same Dorveren10Category type that ProductLookUp
        /// uses for ProductType.
        /// </summary>
        private Dorveren10Category _category;
        private bool _isChecked;
        private bool _isCheckedChanged;

        public string FeatureId
        {
            get { return _featureId; }
            set { _featureId = value; }
        }

        public string FeatureName
        {
            get { return _featureName; }
            set { _featureName = value; }
        }

        public Dorveren10Category CategoryType
        {
            get { return _category; }
            set { _category = value; }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; }
        }

        public bool IsCheckedChanged
        {
            get { return _isCheckedChanged; }
            set { _isCheckedChanged = value; }
        }
    }

    /// <summary>
    /// A product lookup row. FeatureId, TenantId and SiteId are stored as strings, unlike the Guid
    /// FeatureId in DeploymentDetails, so comparing the two needs a conversion.
    /// </summary>
    public class ProductLookUp
    {
        private string _featureId;
        private string _uniqueName;
        private string _name;
        private string _description;
        private Dorveren10Category _productType;
        private string _urlPath;
        private string _defaultLogicalId;
        private string _tenantId;
        private string _siteId;

        public string FeatureId
        {
            get { return _featureId; }
            set { _featureId = value; }
        }

        public string UniqueName
        {
            get { return _uniqueName; }
            set { _uniqueName = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public Dorveren10Category ProductType
        {
            get { return _productType; }
            set { _productType = value; }
        }

        /// <summary>
        /// Kept as a plain string; nothing here checks that it forms a valid URL or path.
        /// </summary>
        public string URLPath
        {
            get { return _urlPath; }
            set { _urlPath = value; }
        }

        public string DefaultLogicalId
        {
            get { return _defaultLogicalId; }
            set { _defaultLogicalId = value; }
        }

        public string TenantId
        {
            get { return _tenantId; }
            set { _tenantId = value; }
        }
        public string SiteId
        {
            get { return _siteId; }
            set { _siteId = value; }
        }
    }

    #endregion

    #region //Property Bag Configurations

    /// <summary>
    /// Groups four settings under one title; the parameterless constructor leaves all four null.
    /// </summary>
    public class PropertyBagConfigurations
    {
        private string _title;
        private string _defaultSite;
        private string _logicalid;
        private string _defaultTenant;

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string DefaultSite
        {
            get { return _defaultSite; }
            set { _defaultSite = value; }
        }

        public string Logicalid
        {
            get { return _logicalid; }
            set { _logicalid = value; }
        }

        public string DefaultTenant
        {
            get { return _defaultTenant; }
            set { _defaultTenant = value; }
        }
        public PropertyBagConfigurations() { }

        /// <summary>
        /// The parameter names match the private field names, so the assignments go through the
        /// properties. A plain _title = _title inside this constructor would assign the parameter
        /// to itself and leave the field null.
        /// </summary>
        public PropertyBagConfigurations(string _title, string _defaultSite, string _logicalId, string _defaultTenant)
        {
            Title = _title;
            DefaultSite = _defaultSite;
            Logicalid = _logicalId;
            DefaultTenant = _defaultTenant;
        }
    }

    #endregion

    #region //Feature and Web Part Properties

    /// <summary>
    /// Describes one feature deployment. HostName, Port and Context are separate strings and
    /// UseHttps is a flag, and no URL is built from them in this class.
    /// </summary>
    public class DeploymentDetails
    {
        private Guid _featureId;
        private string _title;
        private string _contentType;
        private string _siteUrl;
        private string _siteGuid;
        private string _logicalId;
        private string _applicationVersion;
        private string _hostName;
        /// <summary>
        /// A string, so no numeric range is checked and an empty or non-numeric port is accepted.
        /// </summary>
        private string _port;
        private string _context;
        private string _defaultTenant;
        /// <summary>
        /// Defaults to false, meaning plain HTTP unless a caller sets it.
        /// </summary>
        private bool _useHttps;

        public Guid FeatureId
        {
            get { return _featureId; }
            set { _featureId = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string ContentType
        {
            get { return _contentType; }
            set { _contentType = value; }
        }

        public string SiteUrl
        {
            get { return _siteUrl; }
            set { _siteUrl = value; }
        }

        public string SiteGuid
        {
            get { return _siteGuid; }
            set { _siteGuid = value; }
        }

        public string LogicalId
        {
            get { return _logicalId; }
            set { _logicalId = value; }
        }

        public string ApplicationVersion
        {
            get { return _applicationVersion; }
            set { _applicationVersion = value; }
        }

        public string HostName
        {
            get { return _hostName; }
            set { _hostName = value; }
        }

        public string Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public string Context
        {
            get { return _context; }
            set { _context = value; }
        }

        public string DefaultTenant
        {
            get { return _defaultTenant; }
            set { _defaultTenant = value; }
        }

        public bool UseHttps
        {
            get { return _useHttps; }
            set { _useHttps = value; }
        }
    }
    /// <summary>
    /// Groups the Configuration entries belonging to one web part, identified by its feature Guid
    /// and name.
    /// </summary>
    public class WebPartConfigs
    {
        private Guid _webPartFeatureId;
        private string _webPartName;
        /// <summary>
        /// Never created by the class, so it stays null until Configurations is assigned, and
        /// callers must assign a list before adding entries.
        /// </summary>
        private List<Configuration> _configurations;

        public Guid WebPartFeatureId
        {
            get { return _webPartFeatureId; }
            set { _webPartFeatureId = value; }
        }

        public string WebPartName
        {
            get { return _webPartName; }
            set { _webPartName = value; }
        }

        public List<Configuration> Configurations
        {
            get { return _configurations; }
            set { _configurations = value; }
        }
    }
    /// <summary>
    /// One configurable key with a display title and description. IsVisible defaults to false, so
    /// entries are hidden unless set otherwise.
    /// </summary>
    public class Configuration
    {
        private bool _isVisible;
        private string _key;
        private string _title;
        private string _description;


        public bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; }
        }

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
    }
    /// <summary>
    /// A single property-bag name and value, both strings, so any other value type must be
    /// converted by the caller.
    /// </summary>
    public class PropertyBagInformation
    {
        private string _propertyName;
        private string _value;
        public string PropertyName
        {
            get { return _propertyName; }
            set { _propertyName = value; }
        }

        public string PropertyValue
        {
            get { return _value; }
            set { _value = value; }
        }
    }

    #endregion
}
