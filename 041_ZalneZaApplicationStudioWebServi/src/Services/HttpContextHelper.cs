using System.Security.Principal;
using System.Web;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Exceptions;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Services {
    /// <summary>
    /// Wraps the static HttpContext.Current so that callers reach the server, application, request,
    /// response, URL and user through one object. Every getter first calls CheckAvailability and
    /// throws if no context exists, instead of returning null. All members are virtual, so a
    /// subclass can replace them.
    /// </summary>
    public class HttpContextHelper : IHttpContextHelper {
        #region  Implementation of IHttpContextHelper

        public virtual string UrlEncode(string value) {
            CheckAvailability();
            return HttpContext.Current.Server.UrlEncode(value);
        }

        public virtual HttpContext GetInstance() {
            CheckAvailability();
            return HttpContext.Current;
        }

        /// <summary>
        /// Throws HttpContextDoesNotExistException when the code runs outside an HTTP request, for
        /// example on a background thread.
        /// </summary>
        protected virtual void CheckAvailability() {
            if (HttpContext.Current == null)
                throw new HttpContextDoesNotExistException("EXCEPTION_SESSION_DOES_NOT_EXIST");
        }

        /// <summary>
        /// This is the only member that does not need the current context: it reads the request
        /// passed in, so a null request throws NullReferenceException instead.
        /// </summary>
        public virtual bool IsSecureConnection(HttpRequest request) {
            return request.IsSecureConnection;
        }

        public virtual HttpServerUtility GetServer() {
            CheckAvailability();
            return HttpContext.Current.Server;
        }

        public virtual HttpApplicationState GetApplication() {
            CheckAvailability();
            return HttpContext.Current.Application;
        }

        public virtual HttpRequest GetRequest() {
            CheckAvailability();
            return HttpContext.Current.Request;
        }

        public virtual HttpResponse GetResponse() {
            CheckAvailability();
            return HttpContext.Current.Response;
        }

        /// <summary>
        /// Returns the full URL of the current request, including scheme, host, path and query.
        /// </summary>
        public virtual string GetAbsoluteUri() {
            CheckAvailability();
            return HttpContext.Current.Request.Url.AbsoluteUri;
        }

        public virtual IPrincipal GetUser() {
            CheckAvailability();
            return HttpContext.Current.User;
        }

        #endregion
    }
}
