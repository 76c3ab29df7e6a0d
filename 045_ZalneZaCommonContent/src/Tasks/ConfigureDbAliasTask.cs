using System;
using ZalneZa.Common.Validation;
using ZalneZa.Common;
using ZalneZa.Common.Xml;

namespace ZalneZa.Common.Content.Tasks
{
	/// <summary>
	/// Represents a configuration task used to configure a database alias. Internal use only.
	/// </summary>
	public sealed class ConfigureDbAliasTask : ConfigurationTask
	{
		/// <summary>
		/// Constructs a new instance of <see cref="ConfigureDbAliasTask"/> class with the specified parameters.
		/// </summary>
		/// <param name="aliasName">Name of the alias.</param>
		/// <param name="aliasType">Type of the alias.</param>
		/// <param name="kind">Kind of the task.</param>
		public ConfigureDbAliasTask(string aliasName, ObjectId aliasType, ConfigurationTaskKind kind)
			: base(ConfigurationTaskTypes.ConfigureDatabaseAlias, kind)
		{
			ArgumentValidator.IsNotNullOrEmpty("aliasName", aliasName);
			ArgumentValidator.IsNotNullOrEmpty("aliasType", aliasType);
			// The alias name is the target, so Get on the collection finds this task by alias
			// name.
			this.TargetUniqueName = aliasName;
			// The alias type is kept in string form in TargetType and round-trips through the
			// Target element.
			this.TargetType = aliasType.ToString();
		}

		/// <summary>
		/// Constructs a new instance of <see cref="ConfigureDbAliasTask"/> class with the specified parameters.
		/// This constructor is used in the loading process.
		/// </summary>
		/// <param name="aliasName">Name of the alias.</param>
		/// <param name="aliasType">Type of the alias.</param>
		/// <param name="kind">Kind of the task.</param>
		/// <param name="definition">XML definition of the task - task specific XML.</param>
		public ConfigureDbAliasTask(string aliasName, ObjectId aliasType, ConfigurationTaskKind kind, string definition)
			: base(ConfigurationTaskTypes.ConfigureDatabaseAlias, kind, definition)
		{
			ArgumentValidator.IsNotNullOrEmpty("aliasName", aliasName);
			ArgumentValidator.IsNotNullOrEmpty("aliasType", aliasType);
			this.TargetUniqueName = aliasName;
			this.TargetType = aliasType.ToString();
		}

		/// <summary>
		/// Constructs a new instance of <see cref="ConfigureDbAliasTask"/> class.
		/// This constructor is used in the loading process.
		/// </summary>
		/// <param name="type">Type of the task (should equal ConfigurationTaskTypes.ConfigureDatabaseAlias).</param>
		internal ConfigureDbAliasTask(ConfigurationTaskType type)
			: base(type)
		{
			ArgumentValidator.IsSame("type", type, ConfigurationTaskTypes.ConfigureDatabaseAlias, "Invalid task type");
		}

		#region ConfigurationTask Implementation

		/// <summary>
		/// This task has no type-specific data. Everything it needs lives in the Target element.
		/// </summary>
		protected override void LoadDefinition(XmlLoader loader)
		{
			
		}

		/// <summary>
		/// Writes nothing, so a saved task has an empty Definition element.
		/// </summary>
		protected override void SaveDefinition(XmlBuilder builder)
		{
			
		}

		#endregion
	}
}
