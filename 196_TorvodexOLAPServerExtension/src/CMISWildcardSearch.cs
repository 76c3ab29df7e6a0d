/*
 * Matches a value against a semicolon-separated list of wildcard masks, ignoring case, and makes
 * that check available to COM clients. CMISWildcardSearch only forwards FitsToFilter to the static
 * WildcardSearch.FitsToFilter. That method turns each mask into an anchored regular expression and
 * returns true if any one of them matches the whole value. The COM class also implements
 * IObjectSafety, reporting a fixed option set and ignoring requests to change it.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Torvodex.OLAP.ServerExtension
{
	/// <summary>
	/// Summary description for CMISWildcardSearch.
	///  Provides mechanims for wildcard searches
	/// </summary>
	[ProgId("torvodexOLAPYukonExtension.WildcardSearch")]
	[ComVisible(true)]
	public class CMISWildcardSearch : IMISWildcardSearch, IObjectSafety
	{
		/// <summary>
		/// These are bit flags; OR'd together they give 0x3, the only value this class ever
		/// reports.
		/// </summary>
		private const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001;
		private const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002;
		private const int S_OK = 0;

		#region Public Methods
		/// <summary>
		/// member filed for ohters wants to call.
		/// </summary>
		/// <param name="strValue">a string to be checked</param>
		/// <param name="strMask">a string contains wildcards</param>
		/// <returns>return true if a string fits to a filter, otherwise, false will be returned.</returns>
		[ComVisible(true)]
		public bool FitsToFilter(string strValue, string strMask) 
		{
			return WildcardSearch.FitsToFilter(strValue, strMask);
		}
		#endregion 

		#region IObjectSafety Members
		/// <summary>
		/// The riid argument is ignored, so every interface gets the same answer: both flags
		/// supported, both enabled, and S_OK.
		/// </summary>
		int IObjectSafety.GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
		{
			pdwSupportedOptions = (INTERFACESAFE_FOR_UNTRUSTED_CALLER| INTERFACESAFE_FOR_UNTRUSTED_DATA);
			pdwEnabledOptions = (INTERFACESAFE_FOR_UNTRUSTED_CALLER| INTERFACESAFE_FOR_UNTRUSTED_DATA);
			return S_OK;
		}

		/// <summary>
		/// Accepts any mask and option values without storing them and always returns S_OK, so the
		/// reported options never change.
		/// </summary>
		int IObjectSafety.SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
		{
			return S_OK;
		}
		#endregion
	}

	public class WildcardSearch
	{
		#region Public Methods
		/// <summary>
		/// This routine will match the input string against a mask.
		/// </summary>
		/// <param name="strValue">a string to be checked</param>
		/// <param name="strMask">a string contains wildcards</param>
		/// <returns>return true if a string fits to a filter, otherwise, false will be returned.</returns>
		public static bool FitsToFilter(string strValue, string strMask)
		{
			// Stays false for a null value or mask, for a mask made only of blanks or semicolons,
			// and when any step throws.
			bool bReturn = false;

			try
			{
				ArrayList aRegularExpressions=new ArrayList();

				// if one of the strings is null, then return false.
				if (strValue != null && strMask != null)
				{
					// For example, "*.cub; sales?" splits into "*.cub" and " sales?", and each
					// part is trimmed before conversion.
					string[] arrayMasks = strMask.Split(';');
					aRegularExpressions.Clear();

					foreach(string mask in arrayMasks)
					{
						if (mask.Trim() != "")
						{
							// Convert the mask to regular expression syntax
							string newMask;

							newMask = mask.Trim();

							// precede regular characters by '\' and escape unidentifiaable characters
							newMask = Regex.Escape(newMask);

							//convert wildcard tokens (? and *) to regular expression search tokens (. and .*) respectively
							newMask = newMask.Replace("\\*", "(.)*");
							// Escape has already turned '*' into "\*" and '?' into "\?", so
							// "*.cub" becomes "(.)*\.cub". Without Singleline, '.' does not match
							// '\n', so a wildcard cannot stand for a newline.
							newMask = newMask.Replace("\\?", "(.)");

							// the evaluation has to be performed on the entire input string
							// instead of on a part of it.
							newMask = "^" + newMask + "$";

							aRegularExpressions.Add(newMask);
						}
					}

					// Every expression is tried even after a match, but the result is the same as
					// stopping early: true if any mask matches. "Q1.CUB" matches "^(.)*\.cub$"
					// because case is ignored.
					foreach(string expression in aRegularExpressions)
					{
						// the default regular expression must be IgnoreCase.
						if (Regex.IsMatch(strValue, expression, RegexOptions.IgnoreCase))
						{
							bReturn = true;
						}
					}
				}
			}
			catch (Exception)
			{
				// Any exception from splitting, escaping or matching is swallowed and reported as
				// no match.
				bReturn = false;
			}

			return bReturn;
		}
		#endregion
	}
}
