using System;
using AlnoLix.Tools.Configuration;
using ZalneZa.Repository.Sso;
using AlnoLix.Global;
namespace AlnoLix.ServerAPI.Database
{
	/// <summary>
	/// One SSO provider build and the range of database versions it supports.
	/// </summary>
	public interface ISsoProviderVersion
	{
		/// <summary>
		/// Gets the name of the Sso provider.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Gets the source folder.
		/// </summary>
		/// <remarks>
		/// Points to the root of the Sso provider source files.
		/// </remarks>
		string SourceFolder { get; }

		/// <summary>
		/// Gets the lower version bound.
		/// </summary>
		DatabaseVersion From { get; }

		/// <summary>
		/// Gets the higher version bound.
		/// </summary>
		DatabaseVersion To { get; }

		/// <summary>
		/// Gets the driver runtime version
		/// </summary>
		Version RuntimeVersion { get; }
	}
}
