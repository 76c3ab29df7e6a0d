using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Xml;
using ZalneZa.Repository.Resources;
using AlnoLix.LogAPI;

namespace ZalneZa.Repository.OldClient.Configuration
{
	/// <summary>
	/// Contains log filter definition.
	/// </summary>
	public class Filter
	{
		#region Properties

		/// <summary>
		/// Name of the filter.
		/// </summary>
		public string Name 
		{ 
			get
			{
				return _name;  
			}
			set
			{
				// Whitespace-only names are rejected too, so every filter has a non-blank name for
				// the case-insensitive lookups in Filters and Refresh.
				if (value.IsNullOrEmptyAfterTrim())
				{
					throw new ArgumentException(Strings_Exceptions.Exp_ValueIsNullOrEmptyException);
				}
				_name = value;
			}
		}
		private string _name;

		/// <summary>
		/// Description for the filter.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Determines whether the filter is turned on.
		/// </summary>
		public bool Enabled { get; set; }

		/// <summary>
		/// Log level for the filter.
		/// </summary>
		public LogLevelType LogLevel { get; set; }

		/// <summary>
		/// Log type for the filter.
		/// </summary>
		public LogType LogType { get; set; }

		/// <summary>
		/// List of IDs (either single value or range).
		/// </summary>
		public IDs IDs { get; private set; }

		#endregion

		#region Ctor

		/// <summary>
		/// Skips the Name check; Load fills the fields afterwards, straight into _name.
		/// </summary>
		internal Filter()
		{
			IDs = new IDs();
		}

		/// <summary>
		/// Creates a filter with specified values.
		/// </summary>
		/// <param name="name">Filter name.</param>
		/// <param name="description">Filter description.</param>
		/// <param name="level">Log level of the filter.</param>
		/// <param name="type">Log type of the filter.</param>
		public Filter(string name, string description, LogLevelType level, LogType type)
		{
			IDs = new IDs();
			Name = name;
			Description = description;
			Enabled = false;
			LogLevel = level;
			LogType = type;
		}
		#endregion

		#region Internal methods

		/// <summary>
		/// IDs is rebuilt through IDs.DeepCopy, so editing the copy's ranges leaves this filter
		/// untouched.
		/// </summary>
		internal Filter DeepCopy()
		{
			var filter = 
				new Filter
					{
						Name = _name,
						Description = Description,
						Enabled = Enabled,
						LogLevel = LogLevel,
						LogType = LogType
					};
            filter.IDs = IDs.DeepCopy();
            return filter;
		}

		internal void Save(XmlBuilder builder)
		{
			builder.BeginElement("Filter");
			builder.AddElement("Name", _name);
			builder.AddElement("Description", Description);
			builder.AddElement("Enabled", Enabled.ToString().ToLower());
			builder.AddElement("LogLevel", LogLevel);
			builder.AddElement("LogType", LogType);
			IDs.Save(builder);
			builder.EndElement();
		}
		
		internal void Load(XmlLoader loader)
		{
			// Reads straight into the field, so a name loaded from XML bypasses the non-empty
			// check in the Name setter.
			loader.ReadElement("Name", out _name);
			loader.ReadElement<string>("Description", value => Description = value);
			loader.ReadElement<bool>("Enabled", value => Enabled = value);
			loader.ReadElement<LogLevelType>("LogLevel", value => LogLevel = value);
			loader.ReadElement<LogType>("LogType", value => LogType = value);
			IDs.Load(loader);

			// A filter stored without a usable level (read as the enum's zero, Off) is forced to Error
			// and disabled, so it stays inert until someone turns it on again.
			if (LogLevel == LogLevelType.Off)
			{
				LogLevel = LogLevelType.Error;
				Enabled = false;
			}
		}

		internal void Refresh(XmlLoader loader)
		{
			// Load only appends IDs, so the list is replaced first; otherwise a refresh would add
			// the stored ranges on top of the old ones.
			IDs = new IDs();
			Load(loader);
		}

		/// <summary>
		/// Reads the Name child of the element the loader is on, to match an existing filter by
		/// case-insensitive name; returns null when none matches.
		/// </summary>
		internal static Filter FindByCurrentElement(List<Filter> filters, XmlLoader loader)
		{
			string elementName;
			loader.ReadElement("Name", out elementName);
			return filters.FirstOrDefault(f => f.Name.Equals(elementName, StringComparison.OrdinalIgnoreCase));
		}
		#endregion
	}
}
