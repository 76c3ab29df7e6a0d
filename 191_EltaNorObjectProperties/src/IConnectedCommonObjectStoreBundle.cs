/*
 * Adds connection details to the disconnected bundle: server name and port, repository ID and
 * description, and Guid identifiers and descriptions for the project and the report catalog.
 */
using System;
using QuaneRaControls;
using EltaNor.ObjectModel;

namespace EltaNor.ObjectProperties
{
	public interface IConnectedCommonObjectStoreBundle : IDisconnectedCommonObjectStoreBundle
	{
		string RepositoryDescription{ get; }

		string RepositoryID{ get; }

		int PortNumber{ get; }

		string ServerName{ get; }

		string ProjectDescription{ get; }

		Guid ProjectID{ get; }

		string ReportCatalogDescription{ get; }

		Guid ReportCatalogID{ get; }
	}
}
