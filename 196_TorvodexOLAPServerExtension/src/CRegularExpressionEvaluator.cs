/*
 * Tests a value against a caller-supplied .NET regular expression, always ignoring case, and makes
 * that test available to COM clients. CRegularExpressionEvaluator forwards to the static
 * RegularExpressionEvaluator.FitsToFilter. That method prefixes the pattern with (?i) and asks
 * RegExpHolder for a Regex. RegExpHolder keeps one process-wide list of Regex objects, shared by
 * all instances and guarded by a lock, so a repeated pattern reuses the earlier Regex while it
 * stays in the list. The COM class answers IObjectSafety with the same fixed option set as the
 * wildcard class.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Torvodex.OLAP.ServerExtension
{
	/// <summary>
	/// Summary description for CRegularExpressionEvaluator.
	///  Provides mechanims for regular expression support, which is needed by customers asking for.
	/// </summary>
	[ProgId("torvodexOLAPYukonExtension.RegularExpressionEvaluator")]
	[ComVisible(true)]
	public class CRegularExpressionEvaluator : IMISRegularExpressionEvaluator, IObjectSafety
	{
		private const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001;
		private const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002;
		private const int S_OK = 0;
	
		#region Public Methods
		/// <summary>
		/// member filed for ohters wants to call.
		/// </summary>
		/// <param name="strValue">a string to be checked</param>
		/// <param name="strMask">a string contains regular expressions</param>
		/// <returns>return true if a string fits to a filter, otherwise, false will be returned.</returns>
		[ComVisible(true)]
		public bool FitsToFilter(string strValue, string strMask) 
		{
			return RegularExpressionEvaluator.FitsToFilter(strValue, strMask);
		}
		#endregion

		#region IObjectSafety Members
		/// <summary>
		/// The same fixed answer is given for every riid: both flags supported and both enabled.
		/// </summary>
		int IObjectSafety.GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
		{
			pdwSupportedOptions = (INTERFACESAFE_FOR_UNTRUSTED_CALLER| INTERFACESAFE_FOR_UNTRUSTED_DATA);
			pdwEnabledOptions = (INTERFACESAFE_FOR_UNTRUSTED_CALLER| INTERFACESAFE_FOR_UNTRUSTED_DATA);
			return S_OK;
		}

		int IObjectSafety.SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
		{
			return S_OK;
		}
		#endregion
	}

	public class RegularExpressionEvaluator
	{
		#region Public Methods
		/// <summary>
		/// This routine checked the input string om whether it matches the expression.
		/// </summary>
		/// <param name="strValue">a string to be checked</param>
		/// <param name="strMask">a string contains a regular expression</param>
		/// <returns>return true if a string fits to a filter, otherwise, false will be returned.</returns>
		public static bool FitsToFilter(string strValue, string strMask)
		{
			try
			{
				RegExpHolder holder=new RegExpHolder();

				// The "(?i)" prefix turns on case-insensitive matching for the whole pattern, and
				// the prefixed text is also the cache key. Matching is not anchored, so "sales"
				// matches "Q1 Sales" unless the mask adds ^ and $.
				Regex exp = holder.GetExpression("(?i)"+strMask);

				return exp.IsMatch(strValue);
			}
			catch (Exception)
			{
				// A null value, an invalid pattern or any other failure yields false. A null mask
				// becomes the pattern "(?i)", which matches any non-null value.
				return false;
			}
		}
		#endregion
	}

	class RegExpHolder
	{
		#region Private Fields
		/// <summary>
		/// Shared by every RegExpHolder. Initialize creates it on demand; Destroy and the size
		/// limit in GetExpression empty it.
		/// </summary>
		static ArrayList	regExps;
		static readonly object	regExpsLock = new object();
		#endregion

		#region Public methods
		public RegExpHolder()
		{
			// Every construction runs Initialize, so a list released by Destroy is recreated
			// before the next lookup.
			Initialize();
		}

		/// <summary>
		/// This routine initializes the search list if it has not been done yet. This
		/// routine can be called repeatedly and won't cause any duplicates.
		/// </summary>
		public static void Initialize()
		{
			if (regExps == null)
			{
				regExps=new ArrayList();
			}
		}

		/// <summary>
		/// This routine releases the search list.
		/// </summary>
		public static void Destroy()
		{
			regExps.Clear();
			regExps = null;
		}


		/// <summary>
		/// This will routine will return an existing regular expression if it already matches
		///  the expression, create a new one and add it into the alive expression list.
		/// </summary>
		/// <param name="expression">a regular expression</param>
		/// <returns> a regular expression.</returns>
		public Regex GetExpression(string expression)
		{
			// The lookup, the clearing and the add all run under one lock, so concurrent callers
			// never see a half-updated list.
			lock (regExpsLock)
			{
				// search an existisn expression
				for (int i=0; i < regExps.Count; ++i)
				{
					// get a temporary expression from the alive list
					string aliveStr = regExps[i].ToString();

					// Regex.ToString returns the pattern the Regex was built from, so a zero
					// result means this exact pattern is already cached.
					if (expression.CompareTo(aliveStr)==0)
					{
						// return if we already have one inside.
						return (Regex)regExps[i];
					}
				}

				// once the list grows exceeding 30, we then clear them out and recreate them.
				if (regExps.Count > 30)
				{
					// The check runs before adding, so the list holds up to 31 patterns. A 32nd
					// distinct pattern empties it and leaves 1 entry.
					regExps.Clear();
				}

				// Bad syntax throws here, before the add, so an invalid pattern never enters the
				// list.
				Regex re = new Regex(expression);

				// add the new one into the list.
				regExps.Add(re);

				return re;
			}
		}

		#endregion
	}
}
