/*
 * Wraps the ASP.NET session of the current HTTP context behind IHttpSession. Every member first
 * calls CheckSessionAvailability, so it throws when there is no context or no session. Values go
 * in and come out by string key.
 */
using System.Web;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Exceptions;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Services {
    public class HttpSession : IHttpSession {
        #region Implementation of IHttpSession

        /// <summary>
        /// A key whose stored value is null counts as absent, the same as a key that was never
        /// added.
        /// </summary>
        public virtual bool Contains(string key) {
            CheckSessionAvailability();
            return HttpContext.Current.Session[key] != null;
        }

        /// <summary>
        /// A missing key gives default(T); a stored object of another type throws
        /// InvalidCastException.
        /// </summary>
        public virtual T Get<T>(string key) {
            CheckSessionAvailability();
            // A missing key on a value type is unboxed from default, so Get<int> returns 0 and
            // Get<bool> returns false, indistinguishable from stored zeros.
            return (T)(HttpContext.Current.Session[key] ?? default(T));
        }

        public virtual void Remove(string key) {
            CheckSessionAvailability();
            HttpContext.Current.Session.Remove(key);
        }

        public virtual void Add(string key, object instance) {
            CheckSessionAvailability();
            HttpContext.Current.Session.Add(key, instance);
        }

        /// <summary>
        /// The session locale identifier; both the getter and the setter check that a session
        /// exists first.
        /// </summary>
        public int LCID {
            get {
                CheckSessionAvailability();
                return HttpContext.Current.Session.LCID;
            }
            set {
                CheckSessionAvailability();
                HttpContext.Current.Session.LCID = value;
            }
        }
        #endregion

        /// <summary>
        /// A context can exist without a session, for example in a handler that does not enable
        /// session state, so both must be checked.
        /// </summary>
        protected virtual void CheckSessionAvailability() {
            if (HttpContext.Current == null || HttpContext.Current.Session == null)
                throw new HttpSessionDoesNotExistException("EXCEPTION_SESSION_DOES_NOT_EXIST");
        }
    }
}
