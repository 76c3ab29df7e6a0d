using System;
using System.Collections.Generic;

namespace AlnoLix.Tools.Configuration
{
	/// <summary>
	/// Registrations are keyed by name, so names must be unique within a configuration.
	/// </summary>
	public interface IRepositoryRegistrations : System.Collections.Generic.IEnumerable<IRepositoryRegistration>
	{
		int Count { get; }
		IRepositoryRegistration this[string name] { get; }
		IRepositoryRegistration Add(string name);
		IRepositoryRegistration Add(string name, IRepositoryDatabase database);
		void Add(IRepositoryRegistration registration);
		/// <summary>
		/// Imports the specified crypted definition.
		/// </summary>
		/// <param name="cryptedDefinition">The crypted definition.</param>
		IRepositoryRegistration Import(string cryptedDefinition);
		/// <summary>
		/// Imports the specified crypted definition.
		/// </summary>
		/// <param name="cryptedDefinition">The crypted definition.</param>
		/// <param name="renameRegistration">A method that renames a registration, if a naming conflict was detected.</param>
		IRepositoryRegistration Import(string cryptedDefinition, Func<string, string> renameRegistration);
		/// <summary>
		/// Looks up the registration to remove by its name.
		/// </summary>
		void Remove(string name);
	}

}
