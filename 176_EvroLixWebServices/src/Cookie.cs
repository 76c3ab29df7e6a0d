/*
 * Reads and writes the application's single cookie, which keeps the last user, authentication
 * system, repository, project and report catalog as URL-encoded subvalues. CreateCookie builds the
 * cookie and SetCookie puts it on the response; the two getters decode one subvalue each from the
 * request.
 */
using System;
using System.Web;

namespace EvroLix.WebServices
{
    public class Cookie
    {
        #region Constants

        private const string COOKIE_NAME = "TORVODEX";
        private const string COOKIE_PROP_LASTUSER = "lastUser";
        private const string COOKIE_PROP_LASTAUTHSYSTEM = "lastAuthSystem";
        private const string COOKIE_PROP_LASTREPOSITORY = "lastRepository";
        private const string COOKIE_PROP_LASTPROJECT = "lastProject";
        private const string COOKIE_PROP_LASTREPORTCATALOG = "lastReportCatalog";

        #endregion Constants

        #region Methods

        public static string GetLastUsedRepositoryFromCookie(HttpRequest request, HttpServerUtility server)
        {
            // "-" is returned only when the request carries no such cookie at all.
            string repositoryValue = "-";

            HttpCookie requestCookie = request.Cookies.Get(COOKIE_NAME);
            if (requestCookie != null)
            {
                repositoryValue = server.UrlDecode(requestCookie.Values.Get(COOKIE_PROP_LASTREPOSITORY));
            }

            return repositoryValue;
        }

        public static string GetUserNameFromCookie(HttpRequest request, HttpServerUtility server)
        {
            // Empty when the request has no cookie; otherwise the decoded lastUser subvalue.
            string userValue = string.Empty;

            HttpCookie requestCookie = request.Cookies.Get(COOKIE_NAME);
            if (requestCookie != null)
            {
                userValue = server.UrlDecode(requestCookie.Values.Get(COOKIE_PROP_LASTUSER));
            }

            return userValue;
        }

        public static HttpCookie CreateCookie(HttpServerUtility server, string lastUser, string lastAuthSystem, string lastRepository, string lastProject, string lastReportCatalog)
        {
            HttpCookie cookie = new HttpCookie(COOKIE_NAME);
            // Expires 356 days after the current local time.
            cookie.Expires = DateTime.Now + new TimeSpan(356, 0, 0, 0);
            // Only lastUser is checked for null or empty before encoding; the other four values go
            // straight to UrlEncode.
            if (!string.IsNullOrEmpty(lastUser))
            {
                lastUser = server.UrlEncode(lastUser);
            }

            cookie.Values.Add(COOKIE_PROP_LASTUSER, lastUser);
            cookie.Values.Add(COOKIE_PROP_LASTAUTHSYSTEM, server.UrlEncode(lastAuthSystem));
            cookie.Values.Add(COOKIE_PROP_LASTREPOSITORY, server.UrlEncode(lastRepository));
            cookie.Values.Add(COOKIE_PROP_LASTPROJECT, server.UrlEncode(lastProject));
            cookie.Values.Add(COOKIE_PROP_LASTREPORTCATALOG, server.UrlEncode(lastReportCatalog));

            return cookie;
        }

        /// <summary>
        /// Uses Add when the browser sent no such cookie, and otherwise Set, which replaces any
        /// cookie of the same name already on the response instead of adding a second one.
        /// </summary>
        public static void SetCookie(HttpRequest request, HttpResponse response, HttpCookie cookie)
        {
            if (request.Cookies.Get(COOKIE_NAME) == null)
            {
                response.Cookies.Add(cookie);
            }
            else
            {
                response.Cookies.Set(cookie);
            }

        }
        #endregion Methods
    }
}
