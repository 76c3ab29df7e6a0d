using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Content.Tasks
{
	/// <summary>
	/// Represenst a list of all preconfigured configuration task types.
	/// </summary>
	public static class ConfigurationTaskTypes
	{
		/// <summary>
		/// Gets a configuration task type used to display information texts.
		/// </summary>
		public static readonly ConfigurationTaskType Information;
		/// <summary>
		/// Gets a configuration task type used to add content permissions to roles.
		/// </summary>
		public static readonly ConfigurationTaskType AddToRole;
		/// <summary>
		/// Type for tasks that add database aliases.
		/// </summary>
		public static readonly ConfigurationTaskType AddDatabaseAlias;
		/// <summary>
		/// Type for tasks that configure an existing database alias.
		/// </summary>
		public static readonly ConfigurationTaskType ConfigureDatabaseAlias;
		/// <summary>
		/// Type for tasks that configure a content connection.
		/// </summary>
		public static readonly ConfigurationTaskType ConfigureContentConnection;
		
		private static List<ConfigurationTaskType> _tasks;
		/// <summary>
		/// Every known type is registered here. Ids read from XML are resolved against this list.
		/// </summary>
		static ConfigurationTaskTypes()
		{
			Information  = new ConfigurationTaskType("D7D932CF-A4E3-4376-9C9C-29FD66C78568", ApplicationRealm.Administration, type => new InformationTask(type));
			AddToRole = new ConfigurationTaskType("523B4B82-2AF0-4E73-810F-1B062C63D7AF", ApplicationRealm.Administration, type => new AddToRoleTask(type));
			AddDatabaseAlias = new ConfigurationTaskType("61B9E17E-0B91-48E4-979F-BFFFCE68AF30", ApplicationRealm.Administration, type => new AddDbAliasTask(type));
			ConfigureDatabaseAlias = new ConfigurationTaskType("5749731D-D654-484E-B85A-21AA78E03113", ApplicationRealm.Administration, type => new ConfigureDbAliasTask(type));
			ConfigureContentConnection = new ConfigurationTaskType("13D7375C-753E-4119-BC72-009E983C7809", ApplicationRealm.Administration, type => new ConfigureContentConnectionTask(type));

			_tasks = new List<ConfigurationTaskType>();
			_tasks.Add(Information);
			_tasks.Add(AddToRole);
			_tasks.Add(AddDatabaseAlias);
			_tasks.Add(ConfigureDatabaseAlias);
			_tasks.Add(ConfigureContentConnection);
		}

		/// <summary>
		/// Gets all of the task types available.
		/// </summary>
		public static IEnumerable<ConfigurationTaskType> All
		{
			get
			{
				return _tasks;
			}
		}

		/// <summary>
		/// Gets the configration task type with the specified ID and component.
		/// </summary>
		/// <remarks>If there is no task type entry with the specifed ID and component, the new object is returned.</remarks>
		/// <param name="id">ID of the task.</param>
		/// <param name="component">ID of the component that handles the task.</param>
		/// <returns>A configuration task type with the specified ID and component.</returns>
		public static ConfigurationTaskType Get(ObjectId id, ObjectId component)
		{
			ArgumentValidator.IsNotNullOrEmpty("id", id);
			ArgumentValidator.IsNotNullOrEmpty("component", component);

			// Both the id and the handler component must match. The same id under a different
			// component is treated as a different type.
			var type = _tasks.FirstOrDefault(t => t.Id == id && t.Handler == component);
			if(type == null)
			{
				// Unknown pairs produce a fresh, unregistered type instead of null, so a package
				// can carry task types this code does not recognise.
				type = new ConfigurationTaskType(id, component);
			}
			return type;
		}
	}
}
