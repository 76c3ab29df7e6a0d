/*
 * Link refers to a repository configuration by a source path and an optional scope, and finds the
 * configuration object itself only when it is first read. Save and Load write and read the name,
 * description, path and type as XML elements. Files older than custom version 3 have no Type
 * element and leave the scope null, so the lookup then matches by source alone. The lookup runs on
 * the Configurations collection reached through Parent.Parent.Parent and falls back to its
 * LoadConfiguration.
 */
using System;
using System.Linq;

using ZalneZa.Common.Extenders;
using ZalneZa.Common.Xml;

namespace AlnoLix.Tools.Configuration
{
	public class Link
	{
		private string _name;
		private string _source;
		private ConfigurationScope? _scope;
		private IRepositoryConfiguration _configuration;

		/// <summary>
		/// Leaves name, source and scope unset, so they come only from Load or a later assignment.
		/// </summary>
		internal Link(Links parent)
		{
			Parent = parent;
		}

		/// <summary>
		/// Sets the fields directly and skips the Name check; _configuration stays null, so the new
		/// link runs its own lookup on first read.
		/// </summary>
		internal Link(Links parent, string name, string description, ConfigurationScope? scope, string source)
		{
			Parent = parent;
			_name = name;
			Description = description;
			_scope = scope;
			_source = source;
		}

		/// <summary>
		/// Goes through the checking setters, so a blank name or a null configuration throws, and
		/// the scope and source are taken from the configuration.
		/// </summary>
		public Link(string name, string description, IRepositoryConfiguration configuration)
		{
			Name = name;
			Description = description;
			Configuration = configuration;
		}

		public string Name
		{
			get { return _name; }
			set
			{
				if (value.IsNullOrEmptyAfterTrim())
					throw new DWCoreToolsConfigurationInvalidNameException();
				_name = value;
			}
		}
		public string Description { get; set; }

		public IRepositoryConfiguration Configuration
		{
			// A found result is cached, but a null result is not, so a later read searches again.
			get { return _configuration ?? (_configuration = FindConfiguration()); }
			private set
			{
				if (value == null)
					throw new ValueIsNullOrEmptyException();
				_configuration = value;
				_scope = _configuration.Type;
				_source = _configuration.Source;
			}
		}

		internal Links Parent { get; set; }

		internal Link DeepCopy()
		{
			return new Link(Parent, _name, Description, _scope, _source);
		}

		internal void Save(XmlBuilder builder)
		{
			builder.BeginElement("Link");
			builder.AddElement("Name", _name);
			builder.AddElement("Description", Description);
			builder.AddElement("Path", _source);
			// Reading Configuration here may run FindConfiguration, which already sets _scope;
			// this line then sets it to the resolved Type, or LocalFile if nothing was found.
			if (!_scope.HasValue)
				_scope = Configuration != null ? _configuration.Type : ConfigurationScope.LocalFile;
			builder.AddElement("Type", _scope.Value);
			builder.EndElement();
		}

		internal void Load(XmlLoader loader, Links parent)
		{
			// For example, with version 2 and three links already in parent, the name becomes
			// "Link4".
			if (loader.CustomVersion <= 2)
				_name = "Link" + (parent.Count + 1);
			else
				loader.ReadElement("Name", out _name);
			loader.ReadElement<string>("Description", v => Description = v);
			loader.ReadElement("Path", out _source);
			// Reset first so a reused link keeps no old scope when the file has no Type element.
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
			Configuration conf = null;
			//if no scope was stored, find existing configuration by source first
			if (!_scope.HasValue)
			{
				// The match ignores case, so "C:\Repo" and "c:\repo" count as the same source.
				conf = Parent.Parent.Parent.Configurations.Where(c => String.Compare(c.Source, _source, true) == 0).FirstOrDefault() as Configuration;
				_scope = conf != null ? conf.Type : ConfigurationScope.LocalFile;
			}
			else
			{
				conf =  Parent.Parent.Parent.Configurations.
					Where(c => c.Type == _scope.GetValueOrDefault() && _scope.HasValue).
					Where(c=>String.Compare(c.Source,_source,true)==0).
					FirstOrDefault() as Configuration;
			}
			// Neither search found a match, so a configuration is loaded from the scope and
			// source.
			if (conf == null)
				conf = Parent.Parent.Parent.LoadConfiguration(_scope.Value, _source) as Configuration;
			return conf;
		}
	}
}
