using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

namespace ZalneZa.Common.CommandLine
{
	/// <summary>
	/// This class is intended to add an implementation of several methods of the <see cref="IArgumentLister"/> interface.
	/// The code contracts are enclosed to verify the contracts of the interface.
	/// </summary>
	[ZalneZa.Common.Annotations.ExcludeFromLogging]
	[ContractClassFor(typeof(IArgumentLister))]
	abstract class IArgumentListerContract : IArgumentLister
	{
		/// <summary>
		/// A contract-class stub: its bodies are placeholders for Code Contracts and are never run
		/// as real logic.
		/// </summary>
		public bool TryGetArgument(ArgId id, out Argument argument)
		{
			argument = default(Argument);
			return default(bool);
		}

		public abstract IEnumerator<Argument> GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
