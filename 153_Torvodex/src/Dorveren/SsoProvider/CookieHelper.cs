/*
 * Flattens a System.Net.Cookie into "name=value=domain" text and rebuilds a cookie from such text;
 * only name, value and domain are carried, so settings such as path or expiry are not kept.
 */
using System;
using System.Text;

using System.Net;

namespace Torvodex.Dorveren.SsoProvider
{
    /// <summary>
    /// Class CookieHelper
    /// </summary>
    public class CookieHelper
    {
        #region Fields (1)

        private const char DELIMITER = '=';

        #endregion Fields

        #region Constructors (1)

        private CookieHelper()
        {

        }

        #endregion Constructors

        #region Methods (2)

        public static string Serialize(Cookie cookie)
        {
            // A null cookie yields an empty string rather than an exception.
            if (null != cookie)
            {
                StringBuilder sb = new StringBuilder();

                sb.Append(cookie.Name);
                sb.Append(DELIMITER);
                sb.Append(cookie.Value);
                sb.Append(DELIMITER);
                sb.Append(cookie.Domain);

                return sb.ToString();
            }
            return string.Empty;
        }

        public static Cookie Deserialize(string text)
        {
            string[] arr = text.Split(DELIMITER);
            int i = 0;
            Cookie cookie = new Cookie();

            cookie.Name = arr[i++];
            // The value is every piece between the first and the last, rejoined with '=':
            // "sid=a=b=host" splits into four pieces, giving name "sid", value "a=b" and domain
            // "host".
            cookie.Value = string.Join(DELIMITER.ToString(), arr, i, arr.Length - 2);
            cookie.Domain = arr[arr.Length - 1];

            return cookie;
        }

        #endregion Methods
    }
}
