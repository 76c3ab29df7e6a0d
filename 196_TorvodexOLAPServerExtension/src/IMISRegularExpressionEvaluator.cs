/*
 * Dual COM interface through which clients call the case-insensitive regular expression check.
 */
using System.Runtime.InteropServices;
namespace Torvodex.OLAP.ServerExtension
{
	/// <summary>
	/// Summary description for IMISRegularExpressionEvaluator.
	/// </summary>
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
	[ComVisible(true)]
	public interface IMISRegularExpressionEvaluator
	{
		bool FitsToFilter(string strValue, string strMask);
	}
}
