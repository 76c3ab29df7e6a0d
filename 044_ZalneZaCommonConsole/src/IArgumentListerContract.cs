/*
 * Code Contracts companion class for IArgumentLister, linked through ContractClassFor. Its bodies
 * contain no Contract calls and only return false or null; enumeration stays abstract.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;


namespace ZalneZa.Common.Console
{
	[ContractClassFor(typeof(IArgumentLister))]
	internal abstract class IArgumentListerContract : IArgumentLister
	{
		public bool TryGetArgument(ArgId id, out Argument argument)
		{
			argument = null;
			return false;
		}

		public bool IsPresent(ArgId id)
		{
			return false;
		}

		public abstract IEnumerator<Argument> GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
