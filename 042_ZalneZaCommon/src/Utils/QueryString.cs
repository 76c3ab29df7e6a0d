/*
 * Keeps query-string parameters in a NameValueCollection, with every value stored URL-encoded, and
 * decodes them again when they are read through the indexers. Values come from parsing a string or
 * Uri, or from Add, which either replaces an existing value or joins the new one to it with a
 * comma. ToString splits on that comma so that it writes one name=value pair per value.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Web;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Utils
{
	public class QueryString : NameValueCollection
	{
		public QueryString()
		{
		}

		public QueryString(Uri uri)
			: this(uri.Query)
		{
		}

		public QueryString(string queryString)
		{
			FillFromString(queryString);
		}

		public QueryString FillFromString(string input)
		{
			ArgumentValidator.IsNotNull(nameof(input), input);

			Clear();
			// ParseQueryString decodes the input, so each value is encoded again before it is
			// stored, as values added through Add are.
			var parsed = HttpUtility.ParseQueryString(input);
			foreach (var key in parsed.AllKeys)
			{
				var parsedValues = parsed.GetValues(key);
				if (parsedValues == null)
				{
					continue;
				}

				foreach (var parsedValue in parsedValues)
				{
					base.Add(key, HttpUtility.UrlEncode(parsedValue));
				}
			}

			return this;
		}

		public QueryString Add(string name, string value)
		{
			return Add(name, value, false);
		}

		public QueryString Add(string name, string value, bool isUnique)
		{
			var currValue = base[name];
			value = HttpUtility.UrlEncode(value);

			if (String.IsNullOrEmpty(currValue))
			{
				base.Add(name, value);
			}
			else if (isUnique)
			{
				base[name] = value;
			}
			else
			{
				// Values are encoded before they are joined, so a comma inside a value becomes
				// %2c. The comma added here is therefore the only unencoded one, and ToString can
				// split on it safely.
				base[name] = String.Concat(base[name], ",", value);
			}

			return this;
		}

		public QueryString Remove(string name)
		{
			var value = base[name];
			if (!String.IsNullOrEmpty(value))
			{
				base.Remove(name);
			}

			return this;
		}

		public QueryString Reset()
		{
			Clear();
			return this;
		}

		public new string this[string name]
		{
			get { return HttpUtility.UrlDecode(base[name]); }
			set
			{
				// Assigning null removes the key; any other value goes through Add and is put in
				// the place of an existing value.
				if (value == null)
				{
					Remove(name);
				}
				else
				{
					Add(name, value, true);
				}
			}
		}

		public new string this[int index]
		{
			get { return HttpUtility.UrlDecode(base[index]); }
		}

		public bool Contains(string name)
		{
			var value = base[name];
			// A key whose stored value is empty counts as absent, here and in Add and Remove.
			return !String.IsNullOrEmpty(value);
		}

		public override string ToString()
		{
			var sb = new StringBuilder();

			foreach (var key in AllKeys)
			{
				var value = base[key];
				if (String.IsNullOrEmpty(value))
				{
					continue;
				}

				var values = value.Split(',');

				foreach (var multiValue in values)
				{
					// The first pair gets "?" and later pairs get "&": keys a="1" and b="x y" give
					// "?a=1&b=x+y". Values are already encoded, so only the key is encoded here.
					sb.Append(sb.Length == 0 ? "?" : "&")
						.Append(HttpUtility.UrlEncode(key))
						.Append("=").Append(multiValue);
				}
			}

			return sb.ToString();
		}
	}
}
