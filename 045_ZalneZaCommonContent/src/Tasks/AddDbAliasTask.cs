using System;
using ZalneZa.Common.Validation;
using ZalneZa.Common;
using ZalneZa.Common.Xml;

namespace ZalneZa.Common.Content.Tasks
{
	/// <summary>
	/// Represents a configuration task used to add database aliases. Internal use only.
	/// </summary>
	public sealed class AddDbAliasTask : ConfigurationTask
	{
		/// <summary>
		/// Constructs a new instance of <see cref="AddDbAliasTask"/> class with the specified parameters.
		/// </summary>
		/// <param name="aliasType">Type of the alias.</param>
		/// <param name="kind">Kind of the task.</param>
		public AddDbAliasTask(ObjectId aliasType, ConfigurationTaskKind kind)
			: base(ConfigurationTaskTypes.AddDatabaseAlias, kind)
		{
			ArgumentValidator.IsNotNullOrEmpty("aliasType", aliasType);

			// The target name is derived from the alias type, so there is one such task per alias
			// type. For example, a type whose string form is X gives the name "AddAliasX".
			this.TargetUniqueName = "AddAlias" + aliasType;
			this.TargetType = aliasType.ToString();
		}

		/// <summary>
		/// Constructs a new instance of <see cref="AddDbAliasTask"/> class with the specified parameters.
		/// This constructor is used in the loading process.
		/// </summary>
		/// <param name="aliasType">Type of the alias.</param>
		/// <param name="kind">Kind of the task.</param>
		/// <param name="definition">XML definition of the task - task specific XML.</param>
		public AddDbAliasTask(ObjectId aliasType, ConfigurationTaskKind kind, string definition)
			: base(ConfigurationTaskTypes.AddDatabaseAlias, kind, definition)
		{
			ArgumentValidator.IsNotNullOrEmpty("aliasType", aliasType);
			
			this.TargetUniqueName = "AddAlias" + aliasType;
			this.TargetType = aliasType.ToString();
		}

		/// <summary>
		/// Constructs a new instance of <see cref="AddDbAliasTask"/> class.
		/// This constructor is used in the loading process.
		/// </summary>
		/// <param name="type">Type of the task (should equal ConfigurationTaskTypes.AddDatabaseAlias).</param>
		internal AddDbAliasTask(ConfigurationTaskType type)
			: base(type)
		{
			ArgumentValidator.IsSame("type", type, ConfigurationTaskTypes.AddDatabaseAlias, "Invalid task type");
		}

		/// <summary>
		/// Gets or sets whether there is no limitation on adding database aliases.
		/// </summary>
		public bool UnlimitedCount
		{
			get
			{
				// -1 marks no limit.
				return AliasCount == -1;
			}
			set
			{
				// Setting false resets the count to 0, not to any earlier limit.
				AliasCount = value ? -1 : 0;
			}
		}
		/// <summary>
		/// Gets or sets the number of times the database alias subtask is allowed to be performed.
		/// </summary>
		/// <remarks>
		/// When value is set to -1 no limitation is applied.
		/// </remarks>
		public int AliasCount { get; set;}

		#region ConfigurationTask Implementation

		protected override void LoadDefinition(XmlLoader loader)
		{
			// A missing Count element leaves AliasCount at its default of 0.
			loader.ReadElement("Count", (int value) => AliasCount = value);
		}

		protected override void SaveDefinition(XmlBuilder builder)
		{
			builder.AddElement("Count", AliasCount);
		}

		#endregion
	}
}
