/*
 * Declares a scoped, enumerable set of named configurations that can be added, removed, loaded and
 * refreshed.
 */
using System.Collections.Generic;

namespace ZalneZa.Repository.OldClient.Configuration
{
	internal interface IConfigurationSource : IEnumerable<Configuration>
	{
		ConfigurationScope Scope { get; }
		Configuration this[string name] { get; }
		Configuration Add(string name, string path);
		bool Remove(string name, bool removeLinks);
		void Load();
		void Refresh();
	}
}
