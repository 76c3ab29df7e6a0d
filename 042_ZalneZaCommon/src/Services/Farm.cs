/*
 * Holds one farm's configuration: its id, identity mode, the security mode and URLs of its
 * configuration services, and its service instances. Load reads it from an XmlLoader positioned at
 * a Farm element, and Save writes the same structure back, so both must keep the names below in
 * step. Validate checks the loaded state before use. A farm made with the public constructor owns
 * an empty service list of its own. One made by its parent Farms collection fills that list lazily
 * from the parent's shared services on first access.
 */
namespace ZalneZa.Common.Services
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using ZalneZa.Common.Exceptions;
    using ZalneZa.Common.Validation;
    using ZalneZa.Common.Xml;

    /// <summary>
    /// Farm.
    /// </summary>
    public sealed class Farm : IFarm
    {
        /// <summary>
        /// Names of the XML elements and attributes shared by Load and Save.
        /// </summary>
        private const String NodeFarm = "Farm";
        private const String AttributeId = "Id";
        private const String NodeIdentityMode = "Mode";
        private const String NodeConfigurationServices = "ConfigurationServices";
        private const String AttributeSecurity = "Security";
        private const String NodeConfigurationService = "ConfigurationService";
        private const String AttributeUrl = "Url";

        /// <summary>
        /// Set only by the internal constructor. It stays null for farms made with the public one.
        /// </summary>
        private Farms _parent;
        private ObjectId _id;
        /// <summary>
        /// Created eagerly by the public constructor. Otherwise it is created and loaded on first
        /// access to Services.
        /// </summary>
        private FarmServices _services;

        /// <summary>
        /// Initializes new instance of farm object.
        /// </summary>
        /// <param name="id">Farm ID.</param>
        /// <exception cref="FrameworkException">In case when parameter validation failed.</exception>
        /// <remarks>Instances, created with this constructor cannot be added to <see cref="Farms"/>.</remarks>
        public Farm(ObjectId id)
        {
            ArgumentValidator.IsNotNull("id", id);

            _id = id;
            _services = new FarmServices(this);
            ConfigurationServices = new List<String>();
        }

        /// <summary>
        /// Used by Farms. It leaves _services null, so Services later fills it from the parent's
        /// services.
        /// </summary>
        internal Farm(Farms parent, ObjectId id)
        {
            ArgumentValidator.IsNotNull("parent", parent);
            ArgumentValidator.IsNotNull("id", id);

            _parent = parent;
            _id = id;
            ConfigurationServices = new List<String>();
        }

        /// <summary>
        /// Gets the ID of the farm.
        /// </summary>
        public ObjectId Id
        {
            get { return _id; }
            // An Empty id may be replaced by any value. Setting the current value again does
            // nothing, and any other change throws.
            set
            {
                if (_id == ObjectId.Empty)
                {
                    _id = value;
                    return;
                }
                if (_id != value)
                {
                    throw new FrameworkConfigurationException(GetType(), "Farm ID ({0}) cannot be changed once it is assigned.", _id);
                }
            }
        }

        /// <summary>
        /// Gets the role of local machine framework.
        /// </summary>
        public IdentityMode IdentityMode { get; set; }

        /// <summary>
        /// Gets security mode of endpoint to configuration service.
        /// </summary>
        public EndpointSecurityMode ConfigurationServiceSecurity { get; set; }
        
        /// <summary>
        /// Gets the URLs of the Configuration Services in farm.
        /// </summary>
        public IReadOnlyCollection<String> ConfigurationServiceUrls
        {
            // Returns whichever list is current, so after Load replaces the list this view follows
            // the new one.
            get { return ConfigurationServices; }
        }

        /// <summary>
        /// Gets the list of configuration service urls.
        /// </summary>
        public List<String> ConfigurationServices { get; private set; }
        
        /// <summary>
        /// Gets the list of service instances that run in this farm.
        /// </summary>
        public FarmServices Services
        {
            get
            {
                // A null _services is only possible for farms from the internal constructor, which
                // also set _parent.
                if (_services == null)
                {
                    _services = new FarmServices(this);
                    _services.Load(_parent.Services);
                }
                return _services;
            }
        }

        internal void Validate()
        {
            // A null id and an Empty id are both rejected, and then a farm with no URLs.
            if (Id == null || Id == ObjectId.Empty)
            {
                throw new FrameworkConfigurationException(GetType(), "Farm configuration is not valid. Farm ID is empty.");
            }
            if (ConfigurationServiceUrls.Count == 0)
            {
                throw new FrameworkConfigurationException(GetType(), "Farm configuration is not valid. No Configuration service URL is specified.");
            }
        }

        internal void Load(XmlLoader loader, String configFile)
        {
            if (!loader.IsAtNode(NodeFarm))
            {
                throw new FrameworkConfigurationException(GetType(), "Farm configuration file '{0}' has wrong format.", configFile);
            }

            // Assigns through the Id setter, so loading a different id into a farm that already
            // has one throws.
            loader.ReadAttribute(AttributeId, (ObjectId value) => Id = value);
            loader.ReadElement(NodeIdentityMode, (IdentityMode value) => IdentityMode = value);
            
            if (!loader.SelectElement(NodeConfigurationServices))
            {
                throw new FrameworkConfigurationException(GetType(), "Farm configuration file '{0}' has wrong format.", configFile);
            }

            // Replaced before reading, so loading again does not append to URLs from an earlier
            // load.
            ConfigurationServices = new List<String>();
            loader.ReadAttribute(AttributeSecurity, (EndpointSecurityMode value) => ConfigurationServiceSecurity = value);
            loader.ForEachChildElement(
                () =>
                {
                    // Every child of ConfigurationServices must be a ConfigurationService element.
                    // Any other element rejects the whole file.
                    if (!loader.IsAtNode(NodeConfigurationService))
                    {
                        throw new FrameworkConfigurationException(GetType(), "Farm configuration file '{0}' has wrong format.", configFile);
                    }

                    loader.ReadAttribute(AttributeUrl, (String value) => ConfigurationServices.Add(value));
                });
            // Leaves the ConfigurationServices element entered by SelectElement above.
            loader.UnselectElement();
        }

        internal void Save(XmlBuilder builder)
        {
            // Writes Farm with its Id, then Mode, then ConfigurationServices with its Security
            // attribute and one ConfigurationService element per URL, mirroring Load.
            builder.BeginElement(NodeFarm);
            builder.AddAttribute(AttributeId, Id);
            builder.AddElement(NodeIdentityMode, IdentityMode);
            builder.BeginElement(NodeConfigurationServices);
            builder.AddAttribute(AttributeSecurity, ConfigurationServiceSecurity);
            foreach (var cs in ConfigurationServiceUrls)
            {
                builder.AddElement(NodeConfigurationService, AttributeUrl, cs);
            }
            builder.EndElement();
            builder.EndElement();
        }
    }
}
