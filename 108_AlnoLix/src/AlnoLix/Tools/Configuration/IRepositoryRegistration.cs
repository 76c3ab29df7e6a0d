/*
 * One named repository registration: display data, culture, remoting target, tenant,
 * authentication systems, applications, defaults, its database and the configuration that owns it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ZalneZa.Common;

namespace AlnoLix.Tools.Configuration
{
	public interface IRepositoryRegistration
	{
		string Name { get; set; }
		string UniqueName { get; } // see definiton before call; could be NULL in case the name hasn't explicitly set
		String Description { get; set; }
		CultureInfo Culture { get; set; }
		bool UseRemoting { get; set; }
		string ComputerName { get; set; }
		int PortNumber { get; set; }
		string Tenant { get; set; }
		/// <summary>
		/// Only a getter is exposed, so callers change the list in place rather than replacing it.
		/// </summary>
		List<Guid> AuthenticationSystems { get; }
		List<ApplicationDescriptor> Applications { get; }

		bool IsDefault { get; set; }
		Guid DefaultProject { get; set; }
		string DefaultProjectName { get; set; }

		Guid DefaultReportCatalog { get; set; }
		string DefaultReportCatalogName { get; set; }

		IRepositoryDatabase Database { get; }
		IRepositoryConfiguration Parent { get; }

		/// <summary>
		/// Export returns the registration as a string. SynchronizeAuthenticationSystems returns a
		/// bool result.
		/// </summary>
		string Export();
		bool SynchronizeAuthenticationSystems();
	}
}
