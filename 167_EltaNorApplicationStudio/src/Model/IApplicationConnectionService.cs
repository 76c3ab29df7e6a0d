using System;

namespace EltaNor.ApplicationStudio.Model
{
	/// <summary>
	/// Provides access to the underlying MTReport service model.
	/// Via this interface one can retrieve meta information on the
	/// current session, catalog and user.
	/// </summary>
	public interface IApplicationConnectionService : IApplicationStudioService, IServiceProvider
	{
		/// <summary>
		/// Provides the repository (COS) the connection object is logged into.
		/// </summary>
		string Repository { get; }

		/// <summary>
		/// Provides access to the project currently selected on the current
		/// connection.
		/// </summary>
		IProject Project{ get; }

		/// <summary>
		/// Provides access to the report catalog selected on the current connection.
		/// </summary>
		IReportCatalog ReportCatalog { get; }

	}
}
