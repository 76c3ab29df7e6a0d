using System;
using System.Collections.Generic;

using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Console.Help
{
	/// <summary>
	/// Provides processing context for <see cref="IHelpProvider"/>.
	/// </summary>	
	[Obsolete]
	public class HelpContext
	{
		#region members

		/// <summary>
		/// The <see cref="IArgumentProvider"/> belonging to the registry.
		/// </summary>
		private readonly IArgumentProvider _registryArguments;
		
		/// <summary>
		/// The <see cref="IArgumentProvider"/> belonging to the job.
		/// </summary>
		private readonly IArgumentProvider _jobArguments;

		/// <summary>
		/// The <see cref="Job"/> collection.
		/// </summary>
		private readonly IEnumerable<Job> _jobRegistry;

		/// <summary>
		/// The <see cref="HelpBuilder"/> used for help-text building.
		/// </summary>
		private readonly HelpBuilder _helpBuilder;

		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="HelpContext"/> class.
		/// </summary>
		/// <param name="registry">The registry <see cref="IArgumentLister"/> holder.</param>
		/// <param name="jobRegistry">The <see cref="Job"/> registry.</param>
		internal HelpContext(IArgumentLister registry, IEnumerable<Job> jobRegistry)
		{
			ArgumentValidator.IsNotNull("registry", registry);
			ArgumentValidator.IsNotNull("jobRegistry", jobRegistry);

			// Registry arguments are wrapped so help providers read them through the provider
			// interface.
			_registryArguments = new ArgumentProvider(registry);
			_jobRegistry = jobRegistry;

			// Create unspecified arg registry
			_jobArguments = ArgumentProvider.Empty;

			// Create help-builder
			_helpBuilder = new HelpBuilder();
		}

		#endregion

		#region properties

		/// <summary>
		/// Gets the <see cref="IArgumentProvider"/> of the registry.
		/// </summary>		
		public IArgumentProvider RegistryArguments
		{
			get { return _registryArguments; }
		}

		/// <summary>
		/// Gets the <see cref="IArgumentProvider"/> of the job.
		/// </summary>	
		public IArgumentProvider JobArguments
		{
			get { return _jobArguments; }
		}

		/// <summary>
		/// Gets the <see cref="IEnumerable{Job}"/> collection.
		/// </summary>	
		internal IEnumerable<Job> JobRegistry
		{
			get { return _jobRegistry; }
		}

		/// <summary>
		/// Gets the <see cref="HelpBuilder"/>.
		/// </summary>	
		public HelpBuilder Text
		{
			get { return _helpBuilder; }
		}

		#endregion
	}
}
