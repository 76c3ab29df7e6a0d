/*
 * Supplies the current assembly's Version, keeping that lookup behind an interface.
 */
using System;

namespace EvroLix.WebServices.Services
{
	public interface IEnvironment
	{
		Version GetCurrentAssemblyVersion();
	}
}
