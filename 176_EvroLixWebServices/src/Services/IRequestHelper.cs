/*
 * Reads values from an HttpRequest: typed parameters by key, host, port and virtual directory,
 * plus the GetH* strings.
 */
using System.Web;

namespace EvroLix.WebServices.Services
{
  internal interface IRequestHelper
  {
    bool GetBool(HttpRequest request, string key);
    string GetHostName(HttpRequest request);
    int GetInt(HttpRequest request, string key);
    int GetPort(HttpRequest request);
    string GetString(HttpRequest request, string key);
    string GetVirtualDirectory(HttpRequest request);
    string GetHNumber(HttpRequest request);
    string GetHCulture(HttpRequest request);
    string GetHDate(HttpRequest request);
    string GetHCurrency(HttpRequest request);
    string GetHArray(HttpRequest request);
    string GetHTimeshift(HttpRequest request);
    bool ContainsParam(HttpRequest request, string key);
    /// <summary>
    /// These two take no request, so an implementation must obtain the request some other way.
    /// </summary>
    bool ContainsJSONPCallbackParam();
    string GetJSONPCallbackParam();
  }
}
