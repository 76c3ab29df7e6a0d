/*
 * Code Contracts companion class for IArgumentProvider. The implemented members contain no
 * Contract calls and return null, false or default(T), while the generic GetArgument and both
 * TryGetArgument overloads stay abstract. The non-generic enumerator forwards to the generic one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;


namespace ZalneZa.Common.Console
{
	[ContractClassFor(typeof(IArgumentProvider))]
	internal abstract class IArgumentProviderContract : IArgumentProvider
	{
		public Argument GetArgument(ArgId id)
		{
			return null;
		}

		public abstract T GetArgument<T>() where T : Argument;

		public abstract bool TryGetArgument(ArgId id, out Argument arg);

		public abstract bool TryGetArgument<T>(out T arg) where T : Argument;

		public string GetValue(ArgId id)
		{
			return null;
		}

		public string GetValue(ArgId id, string defaultValue)
		{
			return null;
		}

		public T GetValue<T>(ArgId id, T defaultValue)
		{
			return default(T);
		}

		public bool IsPresent(ArgId id)
		{
			return false;
		}

		public IEnumerator<Argument> GetEnumerator()
		{
			return null;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
