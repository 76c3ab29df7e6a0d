/*
 * Holds a named reference to a repository configuration as a source path and an optional scope,
 * and resolves it to a configuration object only when it is first read. Links are built in code
 * from a configuration, or from saved XML through Load, where older formats lack the name and the
 * scope. Save and FindConfiguration both fill in a missing scope, taking it from a loaded
 * configuration with the same source or else using Enterprise. Resolution goes through
 * Parent.Parent.Parent, which must supply the known configurations and load new ones.
 */
using System;
using System.Linq;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Xml;
using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.OldClient.Configuration
{
    public class Link
    {
        private String _name;
        private String _source;
        private ConfigurationScope? _scope;
        private IRepositoryConfiguration _configuration;

        internal Link(Links parent)
        {
            Parent = parent;
        }

        internal Link(Links parent, String name, String description, ConfigurationScope? scope, String source)
        {
            Parent = parent;
            _name = name;
            Description = description;
            _scope = scope;
            _source = source;
        }

        public Link(String name, String description, IRepositoryConfiguration configuration)
        {
            Name = name;
            Description = description;
            Configuration = configuration;
        }

        public String Name
        {
            get
            {
                return _name;
            }
            set
            {
                ArgumentValidator.IsNotNullOrWhiteSpace("value", value);
                _name = value;
            }
        }
                
        public String Description { get; set; }

        public IRepositoryConfiguration Configuration
        {
            get 
            { 
               // Resolved once and then kept; a null result is not kept, so the next read searches
               // again.
               return _configuration ?? (_configuration = FindConfiguration()); 
            }
            private set
            {
                ArgumentValidator.IsNotNull("value", value);
                _configuration = value;
                // Scope and source are copied from the configuration, so Save and DeepCopy can
                // work from the fields alone.
                _scope = _configuration.Type;
                _source = _configuration.Source;
            }
        }

        internal Links Parent { get; set; }

        internal Link DeepCopy()
        {
            // The copy gets the name, description, scope and source but not the resolved
            // configuration, which it looks up again on first use.
            return new Link(Parent, _name, Description, _scope, _source);
        }

        internal void Save(XmlBuilder builder)
        {
            builder.BeginElement("Link");
            builder.AddElement("Name", _name);
            builder.AddElement("Description", Description);
            builder.AddElement("Path", _source);
            // Reading Configuration may run FindConfiguration, which sets _scope itself before
            // Type is written.
            if (!_scope.HasValue)
                _scope = (Configuration != null ? _configuration.Type : ConfigurationScope.Enterprise);
            builder.AddElement("Type", _scope.Value);
            builder.EndElement();
        }

        internal void Load(XmlLoader loader, Links parent)
        {
            // Versions 2 and below store no name, so one is made from the parent's count: with two
            // links already present, the name is Link3.
            if (loader.CustomVersion <= 2)
                _name = "Link" + (parent.Count + 1);
            else
                loader.ReadElement("Name", out _name);          
            loader.ReadElement<string>("Description", value => Description = value);
            loader.ReadElement("Path", out _source);
            // Cleared first, so versions below 3, which store no type, leave the scope to be
            // chosen in FindConfiguration.
            _scope = null;
            if (loader.CustomVersion >= 3)
            {
                ConfigurationScope scope;
                loader.ReadElement("Type", out scope);
                _scope = scope;
            }
        }

        private Configuration FindConfiguration()
        {
            Configuration configuration = null;
            if (!_scope.HasValue)
            {
                // Sources are compared ignoring case. With no scope, the first configuration with
                // that source sets the scope; if there is none, Enterprise is used.
                configuration = Parent.Parent.Parent.Configurations.FirstOrDefault(c => String.Compare(c.Source, _source, true) == 0) as Configuration;
                _scope = (configuration != null ? configuration.Type : ConfigurationScope.Enterprise);
            }
            else
                configuration = Parent.Parent.Parent.Configurations.Where(c => c.Type == _scope).FirstOrDefault(c => String.Compare(c.Source, _source, true) == 0) as Configuration;

            // When nothing loaded matches, the configuration is loaded from the source in the
            // chosen scope; a result that is not a Configuration becomes null through the as cast.
            if (configuration == null)
                configuration = Parent.Parent.Parent.LoadConfiguration(_scope.Value, _source) as Configuration;

            return configuration;
        }
    }
}
