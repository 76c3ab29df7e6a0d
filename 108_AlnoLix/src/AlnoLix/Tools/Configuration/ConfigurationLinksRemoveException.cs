/*
 * Wraps an inner exception as a DWCoreException with code 1225 and a resource message formatted
 * with the given name.
 */
using System;

using ZalneZa.Common.Extenders;
using AlnoLix.Resource;

namespace AlnoLix.Tools.Configuration
{
	[Serializable]
	public class ConfigurationLinksRemoveException : DWCoreException
	{
		public ConfigurationLinksRemoveException(string name, Exception inner) :
			base(1225, inner, Strings_Exceptions.Exp_ConfigurationLinksRemoveException.RFormat(name))
		{
		}
	}
}
