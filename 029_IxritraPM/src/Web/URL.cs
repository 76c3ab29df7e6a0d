/*
 * Downloads an image over a web request with the given credentials and decodes it into an Image. A
 * null or empty URL, or any exception while requesting or decoding, gives a null result instead of
 * an error.
 */
using System;
using System.Net;
using System.Drawing;
using System.IO;
using Ixritra.PM.Diagnostics;

namespace Ixritra.PM.Web
{
	public class URL
	{
		#region Constructors
		/// <summary>
		/// Initialises a new instance of the <see cref="URL"/> class.
		/// </summary>
		public URL()
		{
		}
		#endregion

		#region Public Methods
		public static Image GetImage(string sURL, ICredentials credentials)
		{
			Image imgResult = null;

			// Without a URL no request is made and null is returned.
			if (sURL != null && sURL.Length > 0)
			{
				WebResponse webResponse = null;
				Stream reqStream = null;

				try
				{
                    WebRequest webRequest = WebRequest.Create(sURL);
                    webRequest.Credentials = credentials;
                    webResponse = webRequest.GetResponse();
                    reqStream = webResponse.GetResponseStream();
					imgResult = Image.FromStream(reqStream);
				}
				catch (WebException wex)
				{
					string.Format(
						"Web exception while trying to retrieve image [{0}].  Status=[{1}], Msg=[{2}]"
						, sURL
						, wex.Status.ToString()
						, wex.ToString()
						);
					imgResult = null;
				}
				catch (Exception ex)
				{
					string.Format(
						"Exception loading image [{0}].  Msg={1} "
						, sURL
						, ex.ToString()
						);
					imgResult = null;
				}
				finally
				{
					// Both are closed on every path, including after a caught exception.
					if (reqStream != null) reqStream.Close();
					if (webResponse != null) webResponse.Close();
				}
			}
			return imgResult;
		}
		#endregion
	}
}
