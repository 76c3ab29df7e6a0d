using System;
using System.Security.Principal;
using System.Web;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Services
{
    /// <summary>
    /// A set of methods exposing the current HttpContext and other methods
    /// indispensable for web service operations
    /// </summary>
    public interface IHttpContextHelper
    {
        /// <summary>
        /// Encodes the URL
        /// </summary>
        /// <param name="value">The URL to be encoded</param>
        /// <returns>The encoded URL</returns>
        string UrlEncode(string value);

        /// <summary>
        /// Gets a safe instace of the current HTTP context
        /// </summary>
        /// <returns>A safe instace of HttpContext</returns>
        HttpContext GetInstance();

        /// <summary>
        /// Gets a value indicating whether this is an https request
        /// </summary>
        /// <param name="request">The HTTP request</param>
        /// <returns>True if this is an https request, false otherwise</returns>
        bool IsSecureConnection(HttpRequest request);
        
        /// <summary>
        /// Gets the server information for the current HTTP request
        /// </summary>
        /// <returns>A safe instance of HttpServerUtility</returns>
        HttpServerUtility GetServer();
        
        /// <summary>
        /// Gets the application state for the current HTTP request
        /// </summary>
        /// <returns>A safe instance of HttpApplicationState</returns>
        HttpApplicationState GetApplication();
        
        /// <summary>
        /// Gets the current HTTP request
        /// </summary>
        /// <returns>A safe instance of HttpRequest</returns>
        HttpRequest GetRequest();

        /// <summary>
        /// Gets the current HTTP response
        /// </summary>
        /// <returns>A safe instance of HttpResponse</returns>
        HttpResponse GetResponse();
        
        /// <summary>
        /// Gets the Uri of the current request
        /// </summary>
        /// <returns>The absolute URI</returns>
        string GetAbsoluteUri();
        
        /// <summary>
        /// Gets information about the user that sent the request
        /// </summary>
        /// <returns>An IPrincipal instance</returns>
        IPrincipal GetUser();
    }
}
