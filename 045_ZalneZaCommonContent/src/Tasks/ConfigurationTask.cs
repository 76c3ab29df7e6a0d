using System;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Xml;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Content.Tasks
{
	/// <summary>
	/// Represents a configuration task that may be applied to the content.
	/// </summary>
	public abstract class ConfigurationTask
	{
		/// <summary>
		/// Name of the element that wraps the type-specific XML, both in DefinitionXml and inside a
		/// saved Task element.
		/// </summary>
		private const string DefinitionNode = "Definition";

		/// <summary>
		/// Fills the subclass state from the definition element. It is called from base
		/// constructors, before any subclass constructor body has run, so implementations must not
		/// rely on fields set there.
		/// </summary>
		protected abstract void LoadDefinition(XmlLoader loader);
		protected abstract void SaveDefinition(XmlBuilder builder);

		/// <summary>
		/// Constructs a new instance of <see cref="ConfigurationTask"/> class with the specified parameters.
		/// </summary>
		/// <param name="taskType">Type of the task.</param>
		/// <param name="kind">Kind of the task to create.</param>
		protected ConfigurationTask(ConfigurationTaskType taskType, ConfigurationTaskKind kind)
		{
			ArgumentValidator.IsNotNull("taskType", taskType);
			this.Type = taskType;
			this.Kind = kind;
		}

		/// <summary>
		/// Constructs a new instance of <see cref="ConfigurationTask"/> class with the specified parameters.
		/// </summary>
		/// <param name="taskType">Type of the task.</param>
		/// <param name="kind">Kind of the task.</param>
		/// <param name="definition">XML definition of the task - type specific XML.</param>
		protected ConfigurationTask(ConfigurationTaskType taskType, ConfigurationTaskKind kind, string definition)
		{
			ArgumentValidator.IsNotNull("taskType", taskType);
			
			this.Type = taskType;
			this.Kind = kind;
			
			// A null or empty definition skips LoadDefinition entirely, so the task keeps only its
			// type and kind.
			if(!string.IsNullOrEmpty(definition))
			{
				var loader = new XmlLoader(definition);
				LoadDefinition(loader);
			}
		}

		/// <summary>
		/// Constructs a new instance of <see cref="ConfigurationTask"/> class.
		/// This constructor is used in the loading process.
		/// </summary>
		/// <param name="taskType">Type of the task.</param>
		internal ConfigurationTask(ConfigurationTaskType taskType)
		{
			// Kind is left at its default (Mandatory) until Load reads the Kind attribute.
			ArgumentValidator.IsNotNull("taskType", taskType);
			this.Type = taskType;
		}

		/// <summary>
		/// Gets a type of the task.
		/// </summary>
		public ConfigurationTaskType Type { get; private set; }
		/// <summary>
		/// Gets a kind of the task.
		/// </summary>
		public ConfigurationTaskKind Kind { get; private set; }
		/// <summary>
		/// Gets or sets the name of the object that is to be configured.
		/// </summary>
		public string TargetUniqueName { get; set; }
		/// <summary>
		/// Gets or sets the type of the object that is to be configured.
		/// </summary>
		public string TargetType { get; set; }
		/// <summary>
		/// Gets or sets the localizable type of the object that is to be configured.
		/// </summary>
		public string TargetTypeName { get; set; }

		/// <summary>
		/// Gets the type specific definition of the task.
		/// </summary>
		public string DefinitionXml
		{
			// The XML is built anew on every read, so it always reflects the current state of the
			// task.
			get
			{
				var builder = new XmlBuilder(DefinitionNode);
				SaveDefinition(builder);
				return builder.Result;
			}
		}

		public override string ToString()
		{
			return string.Format("{0} ({1})", TargetUniqueName, Type);
		}

		/// <summary>
		/// Reads the configuration task type from the current task element of the specified <see cref="XmlLoader"/> object.
		/// </summary>
		/// <param name="loader">Xml loader used to perform the operation.</param>
		/// <returns>The configuration task type.</returns>
		internal static ConfigurationTaskType LoadType(XmlLoader loader)
		{
			// The loader must already be positioned on a Task element. This only peeks at the
			// attributes, so that the right subclass can be created before Load reads the same
			// element again.
			if(!loader.IsAtNode("Task"))
			{
				throw new PackageConfigTaskException(typeof(ConfigurationTask),
				                                     "Invalid configuration tasks structure.");
			}

			ObjectId taskType;
			if(!loader.ReadAttribute("Type", out taskType))
			{
				throw new PackageConfigTaskException(typeof(ConfigurationTask),
				                                     "No type specified for a configuration task.");
			}
			ObjectId taskComponentId;
			if(!loader.ReadAttribute("Component", out taskComponentId))
			{
				throw new PackageConfigTaskException(typeof(ConfigurationTask),
				                                     "No component specified for a configuration task.");
			}
			// Get never returns null for a non-empty id and component, because unknown pairs get a
			// new type, so the check below only guards against a null result.
			var type = ConfigurationTaskTypes.Get(taskType, taskComponentId);
			if(type == null)
			{
				throw new PackageConfigTaskException(typeof(ConfigurationTask),
				                                     "Configuration task type is not recognized.");
			}
			return type;
		}

		/// <summary>
		/// Loads the configration task from the specified <see cref="XmlLoader"/> object.
		/// </summary>
		/// <param name="loader">Xml loader used to perform the operation.</param>
		internal void Load(XmlLoader loader)
		{
			if(!loader.IsAtNode("Task"))
			{
				throw new PackageConfigTaskException(GetType(),
				                                     "Invalid configuration tasks structure.");
			}

			ObjectId taskType;
			if(!loader.ReadAttribute("Type", out taskType))
			{
				throw new PackageConfigTaskException(GetType(),
				                                     "No type specified for a configuration task.");
			}
			ObjectId taskComponentId;
			if(!loader.ReadAttribute("Component", out taskComponentId))
			{
				throw new PackageConfigTaskException(GetType(),
				                                     "No component specified for a configuration task.");
			}
			// Type is replaced with the value read from XML, which overrides whatever the
			// constructor set.
			this.Type = ConfigurationTaskTypes.Get(taskType, taskComponentId);
			if(Type == null)
			{
				throw new PackageConfigTaskException(GetType(),
				                                     "Configuration task type is not recognized.");
			}
			// Kind is optional in the XML. When it is missing, the current value is kept.
			loader.ReadAttribute("Kind", (ConfigurationTaskKind value) =>
			                             	{
			                             		this.Kind = value;
			                             	});

			// A Target element is required. Its attributes are each optional and leave the
			// property unchanged when absent.
			if(!loader.SelectElement("Target"))
			{
				throw new PackageConfigTaskException(GetType(),
				                                     "No target specified.");
			}
			loader.ReadAttribute("Name", (string value) =>
			                             	{
			                             		this.TargetUniqueName = value;
			                             	});
			loader.ReadAttribute("Type", (string value) =>
			                             	{
			                             		this.TargetType = value;
			                             	});
			loader.ReadAttribute("TypeName", (string value) =>
			                             	{
			                             		this.TargetTypeName = value;
			                             	});
			loader.UnselectElement();

			// A missing Definition element is allowed and leaves the subclass state as
			// constructed.
			if(loader.SelectElement(DefinitionNode))
			{
				LoadDefinition(loader);			
				loader.UnselectElement();
			}
		}

		/// <summary>
		/// Save the configuration task to the specified <see cref="XmlBuilder"/> object.
		/// </summary>
		/// <param name="builder">Xml builder used to perform the operation.</param>
		internal void Save(XmlBuilder builder)
		{
			// The layout written here must match the order and names that Load and LoadType read
			// back.
			builder.BeginElement("Task");
			builder.AddAttribute("Type", Type.Id);
			builder.AddAttribute("Component", Type.Handler);
			builder.AddAttribute("Kind", Kind);

			builder.BeginElement("Target");
			builder.AddAttribute("Name", TargetUniqueName);
			builder.AddAttribute("Type", TargetType);
			builder.AddAttribute("TypeName", TargetTypeName);
			builder.EndElement();

			builder.BeginElement(DefinitionNode);
			SaveDefinition(builder);
			builder.EndElement();

			builder.EndElement();
		}
	}
}
