/*
 * Set of named configurations for one scope. It can be enumerated, indexed by name, added to,
 * removed from and reloaded.
 */
using System.Collections.Generic;

namespace AlnoLix.Tools.Configuration
{
	/// <summary>
	/// Source of the OTLS configuration.
	/// </summary>
	internal interface IConfigurationSource : IEnumerable<Configuration>
	{
		ConfigurationScope Scope { get; }

		Configuration this[string name] { get; }

		Configuration Add(string name, string path);
		/// <summary>
		/// removeLinks chooses whether links pointing to the removed configuration are also
		/// dropped.
		/// </summary>
		bool Remove(string name, bool removeLinks);
		void Load();
		void Refresh();
	}
}
