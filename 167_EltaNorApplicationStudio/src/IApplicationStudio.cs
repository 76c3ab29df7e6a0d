using System;

namespace EltaNor.ApplicationStudio
{
	using Model;

	/// <summary>
	/// Provides methods to start and logout an application studio session.
	/// As well as to retrieve service providers of individual application studio
	/// services.
	/// </summary>
	public interface IApplicationStudio : IDisposable
	{
		/// <summary>
		/// Indicates whether the instance is connected to a report server.
		/// </summary>
		bool Connected
		{
			// Read-only here. Connecting and disconnecting go through Connect and Disconnect, and
			// the instance is released through Dispose.
			get;
		}

		/// <summary>
		/// Connects the instance to a report server.
		/// </summary>
		/// <param name="cosName">The name of the common object store containing the user.</param>
		/// <param name="cosTicket">
		/// The logon ticket obtained via Onvision Ressource Pane, icPortal, or similar.
		/// </param>
		/// <param name="project">
		/// The user's project to log in to.
		/// </param>
		/// <param name="catalog">
		/// The catalog (within the project) to log in to.
		/// </param>
		/// <returns>True if the call is successful.</returns>
		bool Connect( string cosName, string cosTicket, Guid project,
			Guid catalog );

		/// <summary>
		/// Connects the instance to a report server.
		/// </summary>
		/// <param name="cosName">The name of the common object stor containing the user.</param>
		/// <param name="project">
		/// The user's project to log in to.
		/// </param>
		/// <param name="catalog">
		/// The catalog (within the project) to log in to.
		/// </param>
		/// <returns>True if the call is succesful.</returns>
		bool Connect(string cosName, Guid project, Guid catalog);

		/// <summary>
		/// Connects the instance to a report server.
		/// </summary>
		/// <param name="cosName">The name of the common object stor containing the user.</param>
		/// <param name="user">
		/// The DecisionWare user's ID or logon.
		/// </param>
		/// <param name="password">
		/// The DecisionWare user's password.
		/// </param>
		/// <param name="project">
		/// The user's project to log in to.
		/// </param>
		/// <param name="catalog">
		/// The catalog (within the project) to log in to.
		/// </param>
		/// <returns>True if the call is succesful.</returns>
		bool Connect(string cosName, string user, string password,
			Guid project, Guid catalog);

		/// <summary>
		/// Connects the instance to a report server.
		/// </summary>
		/// <param name="cosName">The name of the common object store containing the user.</param>
		/// <param name="authentication">The authentication method used to log in.</param>
		/// <param name="user">
		/// The DecisionWare user's ID or logon.
		/// </param>
		/// <param name="password">
		/// The DecisionWare user's password.
		/// </param>
		/// <param name="project">
		/// The user's project to log in to.
		/// </param>
		/// <param name="catalog">
		/// The catalog (within the project) to log in to.
		/// </param>
		/// <returns>True if successful.</returns>
		bool Connect(string cosName, SSOType authentication, string user,
			string password, Guid project, Guid catalog);

		/// <summary>
		/// Disconnects this instance from the report server.
		/// </summary>
		/// <returns>True if the call is successful.</returns>
		bool Disconnect();

		/// <summary>
		/// Sets the resource language for this instance.
		/// </summary>
		/// <param name="lcid">The localized resource language for this instance.</param>
		/// <returns>True if the resource language is accepted.</returns>
		bool SetResourceLanguage(int lcid);

		/// <summary>
		/// Returns the provider of a desired service object specified
		/// by its service type.
		/// </summary>
		/// <param name="type">
		/// The <code>ApplicationStudioServiceType</code> enumeration value
		/// indicating the desired service's type.
		/// </param>
		/// <returns>
		/// Application studio service provider to service desired by the
		/// <code>type</code> parameter.
		/// </returns>
		IApplicationStudioService GetService(ApplicationStudioServiceType type);
	}

	/// <summary>
	/// Defines the base functionality that all application studio services
	/// must implement.
	/// </summary>
	public interface IApplicationStudioService
	{
		/// <summary>
		/// Provides the type of the application studio service.
		/// </summary>
		ApplicationStudioServiceType Type { get; }

		/// <summary>
		/// Provides the name of the service object.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Provides the description of the service object in both the as well
		/// as the AS Core domain.
		/// </summary>
		string Description { get; }
	}
}
