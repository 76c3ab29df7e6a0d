using System;

namespace EltaNor.ApplicationStudio.Model
{
	/// <summary>
	/// A report catalog object contained in a project.
	/// </summary>
	public interface IProject
	{
		Guid ID { get; }

		string Name { get; }

		string Description { get; }

		IVariables Variables { get; }

		/// <summary>
		/// Variables and database aliases are scoped to the project, not to a catalog.
		/// </summary>
		IDatabaseAliases DatabaseAliases { get; }
	}
}
