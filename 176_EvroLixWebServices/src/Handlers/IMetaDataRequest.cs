/*
 * Contract for a metadata request: it holds URL parameters, validates, executes, and hands out the
 * writer for its response.
 */
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services;

namespace EvroLix.WebServices.Handlers
{
	internal interface IMetaDataRequest
	{
		string RequestParameterName { get; }
	   void Initialize();
	   void Execute();
	   bool Validate();
	   IMetaDataResponseWriter GetResponseCreator();
	   UrlParameters Parameters { get; set; }
		bool RequiresLogon { get; }
	}
}
