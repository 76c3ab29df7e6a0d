/*
 * Extension methods for turning text into a Uri and for reading or rewriting a Uri's query through
 * QueryString. A rewrite parses the existing query, applies the changes, and builds a new Uri from
 * the path part plus the rewritten query. Because only the path part is kept, the original
 * fragment is not carried over.
 */
using System.Collections.Generic;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Extenders
{
	public static class UriExtender
	{
		/// <summary>
		/// Null for text that is no URI.
		/// </summary>
		public static System.Uri SafeUri(this string value)
		{
			System.Uri uri;
			// RelativeOrAbsolute accepts most text as a relative URI, so null comes back mainly
			// for null or malformed input. A relative result cannot go through the query methods,
			// since GetLeftPart requires an absolute URI.
			return System.Uri.TryCreate(value, System.UriKind.RelativeOrAbsolute, out uri) ? uri : null;
		}

		public static string GetWithoutQueryString(this System.Uri uri)
		{
			ArgumentValidator.IsNotNull("uri", uri);

			return uri.GetLeftPart(System.UriPartial.Path);
		}

		public static System.Uri AddQueryParameter(this System.Uri uri, string name, string value, bool overwrite = false)
		{
			return uri.AddQueryParameters(overwrite, new KeyValuePair<string, string>(name, value));
		}

		public static string GetQueryParameterValue(this System.Uri uri, string name)
		{
			ArgumentValidator.IsNotNull("uri", uri);
			ArgumentValidator.IsNotNull("name", name);

			var qs = new QueryString(uri);

			return qs[name];
		}

		public static System.Uri AddQueryParameters(this System.Uri uri, params KeyValuePair<string, string>[] queryParameters)
		{
			return uri.AddQueryParameters(false, queryParameters);
		}

		public static System.Uri AddQueryParameters(this System.Uri uri, bool overwrite, params KeyValuePair<string, string>[] queryParameters)
		{
			ArgumentValidator.IsNotNull("uri", uri);
			ArgumentValidator.IsNotNull("queryParameters", queryParameters);

			var qs = new QueryString(uri);
			foreach (var kv in queryParameters)
			{
				qs.Add(kv.Key, kv.Value, overwrite);
			}

			return new System.Uri(uri.GetWithoutQueryString() + qs);
		}

		public static System.Uri RemoveQueryParameters(this System.Uri uri, params string[] names)
		{
			ArgumentValidator.IsNotNull("uri", uri);
			ArgumentValidator.IsNotNull("names", names);

			// With no query, the same instance is returned rather than a new Uri.
			if (string.IsNullOrWhiteSpace(uri.Query))
			{
				return uri;
			}

			var qs = new QueryString(uri);
			foreach (var name in names)
			{
				qs.Remove(name);
			}

			return new System.Uri(uri.GetWithoutQueryString() + qs);
		}
	}
}
