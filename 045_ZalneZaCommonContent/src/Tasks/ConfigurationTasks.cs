using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Xml;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Content.Tasks
{
	/// <summary>
	/// Represents a collection of configuration tasks associated with the delivery.
	/// </summary>
	public sealed class ConfigurationTasks : IEnumerable<ConfigurationTask>
	{
		private List<ConfigurationTask> _tasks;

		internal ConfigurationTasks()
		{
			_tasks = new List<ConfigurationTask>();
		}

		/// <summary>
		/// Gets the number of tasks.
		/// </summary>
		public int Count
		{
			get
			{
				return _tasks.Count;
			}
		}

		/// <summary>
		/// Gets the <see cref="ConfigurationTask"/> represented by the specified taks type ID and target name. If the specified value is not available null is returned.
		/// </summary>
		/// <param name="type">Task type ID.</param>
		/// <param name="targetUniqueName">Name of the target.</param>
		/// <returns>Task instance or null.</returns>
		public ConfigurationTask Get(ObjectId type, string targetUniqueName)
		{
			// Matches on type id alone, ignoring the handler component. Target names compare
			// case-insensitively and the first match wins.
			return _tasks.FirstOrDefault(p => p.Type.Id == type && 
											string.Equals(p.TargetUniqueName, targetUniqueName, StringComparison.InvariantCultureIgnoreCase));
		}
		/// <summary>
		/// Gets the <see cref="ConfigurationTask"/> represented by the specified taks type and target name. If the specified value is not available null is returned.
		/// </summary>
		/// <param name="type">Task type.</param>
		/// <param name="targetUniqueName">Name of the target.</param>
		/// <returns>Task instance or null.</returns>
		public ConfigurationTask Get(ConfigurationTaskType type, string targetUniqueName)
		{
			// Compares type instances by reference unless ConfigurationTaskType overrides
			// equality.
			return _tasks.FirstOrDefault(p => p.Type == type &&
											string.Equals(p.TargetUniqueName, targetUniqueName, StringComparison.InvariantCultureIgnoreCase));
		}

		/// <summary>
		/// Adds the new task to the collection.
		/// </summary>
		/// <param name="task">The task to add.</param>
		public void Add(ConfigurationTask task)
		{
			ArgumentValidator.IsNotNull("task", task);

			// Duplicates are not checked. Two tasks with the same type and target can coexist, and
			// Get returns the earlier one.
			_tasks.Add(task);
		}
		/// <summary>
		/// Removes the task from the collection.
		/// </summary>
		/// <param name="task">The task to remove.</param>
		public void Remove(ConfigurationTask task)
		{
			ArgumentValidator.IsNotNull("task", task);

			_tasks.Remove(task);
		}

		public IEnumerator<ConfigurationTask> GetEnumerator()
		{
			return _tasks.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}


		/// <summary>
		/// Loads the configuration tasks from the specified <see cref="XmlLoader"/> object.
		/// </summary>
		/// <param name="loader">Xml loader used to perform the operation.</param>
		internal void Load(XmlLoader loader)
		{
			// A missing Tasks element is an error, but an empty one yields no tasks.
			if(!loader.SelectElement("Tasks"))
			{
				throw new PackageConfigTaskException(GetType(), "Invalid configuration tasks structure. No tasks.");
			}

			loader.ForEachChildElement(()=>
										{
											// The type is resolved first so that CreateTask can
											// build the matching subclass, which then reads the
											// full element.
											var type = ConfigurationTask.LoadType(loader);
											var task = type.CreateTask();
											task.Load(loader);

											_tasks.Add(task);
										});

			loader.UnselectElement();
		}
		/// <summary>
		/// Signals to the <see cref="XmlBuilder"/> that it has to emit all of the necessary XML elements in the result.
		/// </summary>
		/// <param name="builder">Xml builder to use in the operation.</param>
		internal void Save(XmlBuilder builder)
		{
			builder.BeginElement("Tasks");
			foreach(var task in _tasks)
			{
				task.Save(builder);
			}
			builder.EndElement();
		}
	}
}
