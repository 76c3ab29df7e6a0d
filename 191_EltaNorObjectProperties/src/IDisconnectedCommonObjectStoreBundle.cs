/*
 * Gives read-only repository, project and report catalog names, plus a settable AutomaticLogin
 * flag.
 */
using QuaneRaControls;
using EltaNor.ObjectModel;

namespace EltaNor.ObjectProperties
{
	public interface IDisconnectedCommonObjectStoreBundle
	{
		string RepositoryName{ get; }

		string ProjectName{ get; }

		string ReportCatalogName{ get; }

		bool AutomaticLogin{ get; set; }
	}
}
