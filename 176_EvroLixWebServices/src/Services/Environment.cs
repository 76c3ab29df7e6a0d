using System;
using System.Reflection;

namespace EvroLix.WebServices.Services
{
	/// <summary>
	/// Provides access to environment data.
	/// </summary>
	public class Environment : IEnvironment
	{
		/// <summary>
		/// Gets the version of the current executing assembly
		/// </summary>
		/// <returns>The assembly version.</returns>
		public Version GetCurrentAssemblyVersion()
		{
			Log.WriteDebug(LogIDs.Services, "Entered Environment.GetCurrentAssemblyVersion");
			// The version of the assembly holding this class; request handlers compare client
			// versions to it.
			return Assembly.GetExecutingAssembly().GetName().Version;
		}		
	}
}
