using System;
using ZalneZa.Common.Validation;
using ZalneZa.Common;
using ZalneZa.Common.Xml;

namespace ZalneZa.Common.Content.Tasks
{
	/// <summary>
	/// Represents a configuration task used to configure a content connection. Internal use only.
	/// </summary>
	public sealed class ConfigureContentConnectionTask : ConfigurationTask
	{
		/// <summary>
		/// Constructs a new instance of <see cref="ConfigureContentConnectionTask"/> class with the specified parameters.
		/// </summary>
		/// <param name="connectionName">Name of the content connection.</param>
		/// <param name="connectionType">Type of the content connection.</param>
		/// <param name="kind">Kind of the task.</param>
		public ConfigureContentConnectionTask(string connectionName, ObjectId connectionType, ConfigurationTaskKind kind)
			: base(ConfigurationTaskTypes.ConfigureContentConnection, kind)
		{
			ArgumentValidator.IsNotNullOrEmpty("connectionName", connectionName);
			ArgumentValidator.IsNotNullOrEmpty("connectionType", connectionType);

			// The connection name serves as the target unique name used for lookups.
			this.TargetUniqueName = connectionName;
			// The connection type is stored as its string form in TargetType.
			this.TargetType = connectionType.ToString();
		}

		/// <summary>
		/// Constructs a new instance of <see cref="ConfigureContentConnectionTask"/> class with the specified parameters.
		/// This constructor is used in the loading process.
		/// </summary>
		/// <param name="connectionName">Name of the content connection.</param>
		/// <param name="connectionType">Type of the content connection.</param>
		/// <param name="kind">Kind of the task.</param>
		/// <param name="definition">XML definition of the task - task specific XML.</param>
		public ConfigureContentConnectionTask(string connectionName, ObjectId connectionType, ConfigurationTaskKind kind, string definition)
			: base(ConfigurationTaskTypes.ConfigureContentConnection, kind, definition)
		{
			ArgumentValidator.IsNotNullOrEmpty("connectionName", connectionName);
			ArgumentValidator.IsNotNullOrEmpty("connectionType", connectionType);
			
			this.TargetUniqueName = connectionName;
			this.TargetType = connectionType.ToString();
		}

		/// <summary>
		/// Constructs a new instance of <see cref="ConfigureContentConnectionTask"/> class.
		/// This constructor is used in the loading process.
		/// </summary>
		/// <param name="type">Type of the task (should equal ConfigurationTaskTypes.ConfigureContentConnection).</param>
		internal ConfigureContentConnectionTask(ConfigurationTaskType type)
			: base(type)
		{
			ArgumentValidator.IsSame("type", type, ConfigurationTaskTypes.ConfigureContentConnection, "Invalid task type");
		}

		#region ConfigurationTask Implementation

		/// <summary>
		/// No type-specific data is read. The name and type come from the Target element.
		/// </summary>
		protected override void LoadDefinition(XmlLoader loader)
		{
			
		}

		/// <summary>
		/// Writes nothing, leaving the Definition element empty.
		/// </summary>
		protected override void SaveDefinition(XmlBuilder builder)
		{

		}

		#endregion
	}
}
