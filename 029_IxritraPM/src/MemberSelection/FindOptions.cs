/*
 * Holds the search text, where and how to search, and case sensitivity.
 */
namespace Ixritra.PM.MemberSelection
{
	public class FindOptions
	{
		public string FindString	= string.Empty;
		public FindInOption FindIn;
		public FindTypeOption FindType;
		public bool CaseSensitive;
	}
}
