/*
 * Writes and reads a business error code, with optional detail text, as a pair of HTTP headers.
 * The helpers extend NameValueCollection, so the same code serves both response and request
 * headers. The code travels as the enum's integer value in invariant culture, and only a header
 * that parses as an integer is turned back into the enum.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace ZalneZa.Service.Common
{
	/// <summary>
	/// Provides a manager error header helper with functions to use when
	/// reading or writing business error headers.
	/// </summary>
	public static class ManagerErrorHeader
	{
		#region Constants
		/// <summary>
		/// Name of business error header.
		/// </summary>
		public const string HeaderName = "BIManagerError";

		/// <summary>
		/// Name of business error header detail.
		/// </summary>
		public const string DetailHeaderName = "BIManagerErrorDetail";
		#endregion

		#region Methods
		/// <summary>
		/// Adds business error header and optional detail to HTTP response headers.
		/// </summary>
		/// <param name="headers">HTTP response headers collection.</param>
		/// <param name="error">Business error to add.</param>
		/// <param name="detail">Business error detail to add.</param>
		public static void AddHeader(this NameValueCollection headers, ManagerError error, string detail)
		{
			// Add appends rather than replaces, so a second call joins the values with a comma,
			// for example "1,2", which TryReadHeader can no longer parse.
			headers.Add(HeaderName, ((int)error).ToString(CultureInfo.InvariantCulture));
			if (!string.IsNullOrEmpty(detail))
			{
				headers.Add(DetailHeaderName, detail);
			}
		}

		/// <summary>
		/// Tries to read business error header and optional detail from HTTP request headers.
		/// </summary>
		/// <param name="headers">HTTP request headers collection.</param>
		/// <param name="detail">Business error detail on return if available.</param>
		/// <returns>Business error if available in request headers, <c>null</c> otherwise.</returns>
		public static ManagerError? TryReadHeader(this NameValueCollection headers, out string detail)
		{
			string errorString = headers[HeaderName];
			// detail is read before the error check, so it is returned even when the error header
			// is missing or invalid.
			detail = headers[DetailHeaderName];
			if (string.IsNullOrEmpty(errorString))
			{
				return null;
			}

			int errorCode;
			if (Int32.TryParse(errorString, out errorCode))
			{
				// Any integer is cast, even one that matches no named ManagerError value.
				return (ManagerError)errorCode;
			}

			return null;
		}
		#endregion
	}
}
