/*
 * WCF service contract exposing Logon to a repository, project and report catalog.
 */
using System.ServiceModel;

namespace EvroLix.WebServices.Services
{
	[ServiceContract()]
	public interface IMetaData
	{
		[OperationContract()]
		void Logon(string repository, string project, string reportCatalog);
	}
}
