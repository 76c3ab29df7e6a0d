/*
 * Query string collection that keeps every value URL-encoded in the underlying NameValueCollection
 * and decodes only on read. FillFromString parses with HttpUtility.ParseQueryString, which
 * decodes, and feeds each value through Add, which re-encodes with UrlEncodeUnicode. The indexers
 * decode with UrlDecode, and ToString emits the stored encoded values. Repeated values for one
 * name are stored as a single comma-joined string, which ToString splits back into separate pairs.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Web;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Utils
{
	/// <summary>
	///  <para>Provides a strongly typed base class for query string handling.</para>
	/// </summary>
	public class QueryString : NameValueCollection
	{
		/// <summary>
		/// <para>Initializes a new instance of the <see cref="QueryString"/> class.</para>
		/// </summary>
		public QueryString()
		{
		}

		/// <summary>
		/// <para>Initializes a new instance of the <see cref="QueryString"/> class.</para>
		/// </summary>
		/// <param name="uri">URI containing query string.</param>
		public QueryString(Uri uri)
			: this(uri.Query)
		{
		}

		/// <summary>
		/// <para>Initializes a new instance of the <see cref="QueryString"/> class.</para>
		/// </summary>
		/// <param name="queryString">Query string to parse.</param>
		public QueryString(string queryString)
		{
			// Parsing happens at construction, so a null string fails the argument check in
			// FillFromString.
			this.FillFromString(queryString);
		}

		/// <summary>
		/// <para>Fills the from string.</para>
		/// </summary>
		/// <param name="input">String containing query parameters.</param>
		/// <returns>Filled query string object.</returns>
		public QueryString FillFromString(string input)
		{
			ArgumentValidator.IsNotNull("input", input);
			// Clearing first means refilling replaces the earlier contents rather than merging
			// with them.
			Clear();
			// https://msdn.microsoft.com/en-us/library/78h3yc1d(v=vs.110).aspx
			// ParseQueryString - Creates a new NameValueCollection and fills it with the name/value pairs contained in the specified query string.
			var parsed = HttpUtility.ParseQueryString(input);
			foreach (string key in parsed.AllKeys)
			{
				// Each decoded value is added non-uniquely, so "a=1&a=2" ends up stored under "a"
				// as "1,2".
				foreach (var item in parsed.GetValues(key))
				{
					this.Add(key, item, false);
				}
			}
			return this;
		}

		/// <summary>
		/// <para>Adds the non-unique parameter to query string.</para>
		/// </summary>
		/// <param name="name">Name of parameter.</param>
		/// <param name="value">Value of parameter.</param>
		/// <returns>Query string instance.</returns>
		public QueryString Add(string name, string value)
		{
			return this.Add(name, value, false);
		}

		/// <summary>
		/// <para>Adds the parameter to query string.</para>
		/// </summary>
		/// <param name="name">Name of parameter.</param>
		/// <param name="value">Value of parameter.</param>
		/// <param name="isUnique">Determines whether parameter should be unique (replace previous value).</param>
		/// <returns>Query string instance.</returns>
		public QueryString Add(string name, string value, bool isUnique)
		{
			// Reads the raw stored value, which is already encoded, or null when the name is
			// absent.
			string originalValue = base[name];
			// https://msdn.microsoft.com/en-us/library/jj606279(v=vs.110).aspx
			// URL encodes a Unicode string.
			value = HttpUtility.UrlEncodeUnicode(value);
			// A stored empty value counts as absent, so base.Add is used and the new value is
			// appended through NameValueCollection's own handling.
			if (string.IsNullOrEmpty(originalValue))
			{
				base.Add(name, value);
			}
			else
			{
				if (isUnique)
				{
					base[name] = value;
				}
				else
				{
					// Appends with a comma: a stored "1" plus a non-unique "2" gives "1,2".
					// Because UrlEncodeUnicode encodes commas, a stored comma only ever separates
					// values.
					base[name] = base[name] + "," + value;
				}
			}

			return this;
		}

		/// <summary>
		/// <para>Removes the specified parameter from query string.</para>
		/// </summary>
		/// <param name="name">Name of parameter to remove.</param>
		/// <returns>Query string instance.</returns>
		public QueryString Remove(string name)
		{
			string originalValue = base[name];
			// Only a non-empty stored value triggers removal, so a name stored with an empty value
			// stays in the collection.
			if (!string.IsNullOrEmpty(originalValue))
			{
				base.Remove(name);
			}

			return this;
		}

		/// <summary>
		/// <para>Reset query string to initial state.</para>
		/// </summary>
		/// <returns>Query string instance.</returns>
		public QueryString Reset()
		{
			Clear();
			return this;
		}

		/// <summary>
		/// <para>Gets the string value of the query string parameter.</para>
		/// </summary>
		///
		/// <value>
		/// <para>The value of the query string parameter.</para>
		/// </value>
		///
		/// <remarks>
		/// <para>Sets the value of the query string parameter.</para>
		/// </remarks>
		///
		/// <overloads>
		/// <summary>
		/// <para>Gets or sets value of the parameter.</para>
		/// </summary>
		/// <param name="name">
		/// <para>The name of the parameter.</para>
		/// </param>
		///
		/// <summary>
		/// <para>Gets or sets value of the parameter.</para>
		/// </summary>
		/// <param name="index">
		/// <para>The second parameter.</para>
		/// </param>
		/// </overloads>
		public new string this[string name]
		{
			// Decodes the whole stored string, so a name with several values reads back as one
			// comma-joined string, e.g. "1,2".
			get { return HttpUtility.UrlDecode(base[name]); }
			set
			{
				// Assigning null removes the name; any other value replaces all existing values
				// through a unique Add.
				if (value == null)
				{
					this.Remove(name);
				}
				else
				{
					this.Add(name, value, true);
				}
			}
		}

		/// <summary>
		/// <para>Gets the string value of the query string parameter.</para>
		/// </summary>
		///
		/// <value>
		/// <para>The value of the query string parameter.</para>
		/// </value>
		///
		/// <overloads>
		/// <summary>
		/// <para>Gets or sets value of the parameter.</para>
		/// </summary>
		/// <param name="name">
		/// <para>The name of the parameter.</para>
		/// </param>
		///
		/// <summary>
		/// <para>Gets or sets value of the parameter.</para>
		/// </summary>
		/// <param name="index">
		/// <para>The second parameter.</para>
		/// </param>
		/// </overloads>
		public new string this[int index]
		{
			get { return HttpUtility.UrlDecode(base[index]); }
		}

		/// <summary>
		/// <para>Determines whether query string contains parameter with the specified name.</para>
		/// </summary>
		/// <param name="name">Parameter name to check for existence.</param>
		/// <returns>true if query string contains parameter with the specified name; otherwise false.</returns>
		public bool Contains(string name)
		{
			var value = base[name];
			// Returns false both for a missing name and for a name whose stored value is empty.
			return !string.IsNullOrEmpty(value);
		}

		/// <summary>
		/// <para>Returns a <see cref="System.String"/> that represents this instance.</para>
		/// </summary>
		/// <returns>
		/// <para>A <see cref="System.String"/> that represents this instance.</para>
		/// </returns>
		public override string ToString()
		{
			var sb = new StringBuilder();
			foreach (var key in AllKeys)
			{
				var value = base[key];
				if (!string.IsNullOrEmpty(value))
				{
					// Splitting on commas recovers the separate values because commas inside
					// values are stored encoded. Names are encoded on output here because Add
					// stores them as given.
					foreach (var item in value.Split(','))
					{
						// The first pair is prefixed with "?" and every later pair with "&". For
						// example, a stored as "1,2" and b as "x" give "?a=1&a=2&b=x".
						sb.Append(sb.Length == 0 ? "?" : "&").Append(HttpUtility.UrlEncodeUnicode(key)).Append("=").Append(item);
					}
				}
			}

			return sb.ToString();
		}
	}
}
