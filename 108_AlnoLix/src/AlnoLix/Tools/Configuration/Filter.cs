using System;
using AlnoLix.LogAPI;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Xml;

namespace AlnoLix.Tools.Configuration
{
	/// <summary>Describes a single log filter, 
	/// which i.e. defines which log messages to let through to the 
	/// sinks with a matching log type.</summary>
	public class Filter
	{
		#region Private Attributes

		/// <summary>unique name of the filter</summary>
		private string _name;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Filter"/> class.
		/// </summary>
		internal Filter()
		{
			// IDs is created here because Load and DeepCopy call into it and expect it to be
			// non-null.
			this.IDs = new IDs();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Filter"/> class.
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="description">description</param>
		/// <param name="level">log level</param>
		/// <param name="type">log type</param>
		public Filter(string name, string description, LogLevelType level, LogType type)
		{
			this.IDs = new IDs();
			this.Name = name;
			this.Description = description;
			// New filters start disabled. They must be enabled explicitly before LogRouter creates
			// a sink for them.
			this.Enabled = false;
			this.LogLevel = level;
			this.LogType = type;
		}
		#endregion

		#region Public Properties

		/// <summary>Gets/sets the name of the target object.</summary>
		/// <exception cref="DWCoreToolsConfigurationInvalidNameException">
		/// Thrown if the name is null, empty or consists soley of whitespaces.
		/// </exception>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				if (value.IsNullOrEmptyAfterTrim())
				{
					throw new DWCoreToolsConfigurationInvalidNameException();
				}
				_name = value;
			}
		}

		/// <summary>Gets or sets a value indicating whether filter is enabled.</summary>
		public bool Enabled
		{
			get;
			set;
		}

		/// <summary>Gets/Sets the loglevel used in the filter.</summary>
		/// <value>The log level.</value>
		public LogLevelType LogLevel
		{
			get;
			set;
		}

		/// <summary>Gets/Sets the logtype used in the filter.</summary>
		/// <value>The log type.</value>
		public LogType LogType
		{
			get;
			set;
		}

		/// <summary>Gets system identifiers.</summary>
		/// <value>The IDs.</value>
		public IDs IDs
		{
			get;
			private set;
		}

		#endregion

		#region Internal Methods
		/// <summary>Descriptive shortcut text</summary>
		public string Description
		{
			get;
			set;
		}

		/// <summary>
		/// Creates and retrives a copy of this configuration environment.
		/// </summary>
		/// <returns>a Filter object that is a deep copy of this configuration environment.</returns>
		internal Filter DeepCopy()
		{
			Filter newFilter = new Filter();
			// Name goes through the setter, so copying a filter whose name was loaded empty throws
			// here.
			newFilter.Name = this._name;
			newFilter.Description = this.Description;
			newFilter.Enabled = Enabled;
			newFilter.LogLevel = this.LogLevel;
			newFilter.LogType = this.LogType;
			newFilter.IDs = this.IDs.DeepCopy();
			return newFilter;
		}

		/// <summary>
		/// Serializes this object using a XmlBuilder.
		/// </summary>
		/// <param name="builder"> The builder used to serialize this object.</param>
		internal void Save(XmlBuilder builder)
		{
			builder.BeginElement("Filter");

			builder.AddElement<string>("Name", this._name);
			builder.AddElement<string>("Description", this.Description);
			// The value is written as lowercase "true" or "false".
			builder.AddElement<string>("Enabled", this.Enabled.ToString().ToLower());
			builder.AddElement<LogLevelType>("LogLevel", this.LogLevel);
			builder.AddElement<LogType>("LogType", this.LogType);
			this.IDs.Save(builder);
			builder.EndElement();
		}

		/// <summary>Deserializes a filter from file.</summary>
		/// <param name="loader">The loader used to load this object.</param>
		internal void Load(XmlLoader loader)
		{
			// The name is read into the field directly, skipping the empty-name check in the
			// setter.
			loader.ReadElement<string>("Name", out this._name);
			loader.ReadElement<string>("Description", value => Description = value);
			loader.ReadElement<bool>("Enabled", value => Enabled = value);
			loader.ReadElement<LogLevelType>("LogLevel", value => LogLevel = value);
			loader.ReadElement<LogType>("LogType", value => LogType = value);
			this.IDs.Load(loader);
			// Backwards comaptibilty fallback
			if (LogLevel == LogLevelType.Off)
			{
				LogLevel = LogLevelType.CriticalError;
				Enabled = false;
			}
		}
		#endregion
	}
}
