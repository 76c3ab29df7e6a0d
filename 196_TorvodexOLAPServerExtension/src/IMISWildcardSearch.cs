/*
 * Dual COM interface through which clients call the semicolon-separated wildcard mask check.
 */
using System.Runtime.InteropServices;

namespace Torvodex.OLAP.ServerExtension
{
	/// <summary>
	/// IMPLICIT PUBLIC INTERRFACE
	/// </summary>
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
	[ComVisible(true)]
	public interface IMISWildcardSearch
	{
		bool FitsToFilter(string strValue, string strMask);
	}
}
